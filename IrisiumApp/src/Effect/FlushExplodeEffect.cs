/*
 * A bright additive flash at the given point. The image runs a single Out phase whose counter
 * lasts 13 steps at exactly the high graphics level and 8 steps otherwise. Each Update advances
 * the counter, sets alpha and scale from its Ratio, and clears IsActive when it finishes. Draw
 * shows the image only while it is active.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;

namespace IrisiumApp.Effect
{
    /// <summary>
    /// 壊れる前の強い光
    /// </summary>
    public class FlushExplodeEffect : Effect
    {
        /// <summary>
        /// Out is the only phase, so the switches in Update and Draw always take the Out branch.
        /// </summary>
        private enum Status
        {
            Out,//消える
        }

        private Image image;
        private GameContainer container;

        private Status status;
        private LimitCounter statusCounter;

        /// <summary>
        /// 有効か
        /// </summary>
        public bool IsActive
        {
            get;
            private set;
        }

        public FlushExplodeEffect(GameContainer container, float x, float y)
        {
            this.container = container;

            this.image = new Image(container.Screen
                , this.container.Resouce.EffectBreakExplode
                , this.GetType().Name + "_image");
            this.image.Hotspot.Center();
            this.image.BlendMode = BlendMode.Add;

            this.statusCounter = new LimitCounter();
            this.status = Status.Out;
            // This test uses ==, so only GameGraphic_High itself selects 13 steps. Every other
            // level gets 8.
            if (this.container.Option.Data.GraphicLevel == OptionManager.GameGraphic_High) 
                this.statusCounter.Start(13);
            else
                this.statusCounter.Start(8);


            this.IsActive = true;
            this.image.DrawArea.X = x;
            this.image.DrawArea.Y = y;
        }

        public void Update(int frame, StageEnvironment environment)
        {
            float darkAlpha;

            if (this.IsActive == false)
                return;

            this.statusCounter.Update();

             darkAlpha = 0;
            
            switch (this.status)
            {
                case Status.Out:

                    darkAlpha = this.statusCounter.Ratio;

                    this.image.Color.Alpha = (int)(this.statusCounter.Ratio * 255);
                    // The flash has alpha 255 at scale 1 when Ratio is 1, and alpha 0 at scale 4
                    // when Ratio is 0.
                    this.image.Scale.X = (1 - this.statusCounter.Ratio) * 3 + 1;
                    this.image.Scale.Y = (1 - this.statusCounter.Ratio) * 3 + 1;

                    // This check runs after the counter update and the visual changes, so the
                    // final values are set on the call that deactivates.
                    if (this.statusCounter.IsFinish == true)
                    {
                        this.IsActive = false;
                    }
                    break;
                default:
                    break;

            }
        }

        public void Draw(int frame, StageEnvironment environment)
        {
            if (this.IsActive == false)
                return;

            switch (this.status)
            {
                case Status.Out:
                    this.image.Draw();
                    break;
                default:
                    break;
            }
        }

        public void Unload()
        {
            this.image.Unload();
        }
    }
}

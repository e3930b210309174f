/*
 * Plays a white flash at a fixed point in three phases driven by one counter: a 2-tick grow-in, a
 * 10-tick flickering hold and a 15-tick fade-out. Update advances the counter, and when it
 * finishes, moves to the next phase and restarts the counter with that phase's length. Draw picks
 * its scale and alpha from the current phase and the counter's Ratio. The effect deactivates when
 * the fade-out counter finishes.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;
namespace IrisiumApp.Effect
{
    public class WhiteBreakExplodeEffect : Effect
    {
        public bool IsActive { get; private set; }

        private Image image;
        private GameContainer container;

        private float rotate;

        private enum Status
        {
            In, Active, Out
        }

        private Status status;
        LimitCounter statusCounter;

        public WhiteBreakExplodeEffect(GameContainer container, float x, float y)
        {
            this.container = container;

            this.image = new Image(container.Screen, this.container.Resouce.EffectBreakWhiteLight, this.GetType().Name + "_image");
            this.image.Hotspot.Center();

            this.image.BlendMode = BlendMode.Add;

            this.status = Status.In;

            this.IsActive = true;

            this.statusCounter = new LimitCounter();
            this.statusCounter.Start(2);

            this.image.DrawArea.X = x;
            this.image.DrawArea.Y = y;
            this.rotate = 0;
        }

        public void Update(int frame, StageEnvironment environment)
        {
            if (!this.IsActive) return;

            // The counter is advanced before the phase check, so a phase can switch on the same
            // Update in which its counter finishes.
            this.statusCounter.Update();

            switch (this.status)
            {
                case Status.In:
                    if (this.statusCounter.IsFinish)
                    {
                        this.status = Status.Active;
                        this.statusCounter.Start(10);
                    }
                    break;

                case Status.Active:
                    if (this.statusCounter.IsFinish)
                    {
                        this.status = Status.Out;
                        this.statusCounter.Start(15);
                    }
                    break;

                case Status.Out:
                    if (this.statusCounter.IsFinish)
                    {
                        this.IsActive = false;
                    }
                    break;
            }
        }

        public void Draw(int frame, StageEnvironment environment)
        {
            if (!this.IsActive) return;
            {
                switch (this.status)
                {
                    case Status.In:
                        // Grow-in: Ratio 1 gives scale 0.2, and Ratio 0 gives 3.2.
                        this.image.Scale.X = (1 - this.statusCounter.Ratio) * 3 + 0.2f;
                        this.image.Scale.Y = (1 - this.statusCounter.Ratio) * 3 + 0.2f;
                        this.image.Draw();
                        break;

                    case Status.Active:
                        // Hold: the scale jitters by a few hundredths around 2, and alpha is drawn
                        // again between 200 and 250 each frame, making the flash flicker.
                        var val = container.Random.Get(-3, 3) / 100f;
                        this.image.Scale.X = 2 + val;
                        this.image.Scale.Y = 2 + val;
                        this.image.Color.Alpha = container.Random.Get(200, 250);
                        this.image.Draw();
                        break;

                    case Status.Out:
                        // Fade-out: alpha drops from 150 to 0 and scale from 2.8 to 0.8 as Ratio
                        // goes from 1 to 0; at Ratio 0.5 the alpha is 75 and the scale 1.8.
                        this.image.Color.Alpha = (int)(this.statusCounter.Ratio * 150);
                        this.image.Scale.X = this.statusCounter.Ratio * 2 + 0.8f;
                        this.image.Scale.Y = this.statusCounter.Ratio * 2 + 0.8f;
                        this.image.Draw();
                        break;
                }
            }
        }

        public void Unload()
        {
            if (this.image != null)
            {
                this.image.Unload();
            }
        }
    }
}

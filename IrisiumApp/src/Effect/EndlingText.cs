/*
 * Shows one 512×64 line of text, chosen by textIndex, with an animated entry and exit. SetStatus
 * records the phase and restarts the shared counter for 15 steps on In and on Out. Update advances
 * the counter, then shapes scale and alpha for the current phase. The line holds in Active until
 * End starts Out, and IsActive clears when Out's counter finishes. Draw renders at the fixed x, y
 * given to the constructor.
 */
using System;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;


namespace IrisiumApp.Effect
{
    /// <summary>
    /// 文章
    /// </summary>
    public class EndlingText : Effect
    {
        private enum Status
        {
            /// <summary>
            /// 出現
            /// </summary>
            In,
            /// <summary>
            /// アクティブ
            /// </summary>
            Active,
            /// <summary>
            /// 消える
            /// </summary>
            Out,
        }

        private GameContainer container;
        private Image image;
        private float x;
        private float y;

        private Status status;
        private LimitCounter statusCounter;

        /// <summary>
        /// 有効
        /// </summary>
        public bool IsActive
        {
            get;
            protected set;
        }

        public EndlingText(GameContainer container, float x, float y, int textIndex)
        {
            this.container = container;
            this.x = x;
            this.y = y;
            this.image = new Image(this.container.Screen, this.container.Resouce.EffectEndingText, this.GetType().Name + "_image");
            this.image.Frame.Width = 512;
            this.image.Frame.Height = 64;
            // The hotspot sits at the frame centre (256, 32), so scaling spreads out from the
            // middle of the line.
            this.image.Hotspot.X = 512 / 2;
            this.image.Hotspot.Y = 64 / 2;
            this.image.Frame.Index = textIndex;

            //出現までに時間を掛ける
            this.statusCounter = new LimitCounter();
            this.SetStatus(Status.In);

            this.IsActive = true;
        }

        /// <summary>
        /// Active has no case here, so entering it leaves the counter as In left it. Update has no
        /// Active case either, so scale and alpha keep their last In values.
        /// </summary>
        private void SetStatus(Status status)
        {
            this.status = status;
            switch (status)
            {
                case Status.In:
                    this.statusCounter.Start(15);
                    break;
                case Status.Out:
                    this.statusCounter.Start(15);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// End can be called in any phase. Called during In, it cuts the entry short and restarts
        /// the counter for Out.
        /// </summary>
        public void End()
        {
            this.SetStatus(Status.Out);
        }

        public void Update(int frame, StageEnvironment environment)
        {
            this.statusCounter.Update();

            switch (this.status)
            {
                case Status.In:
                    // The switch to Active does not restart the counter, so the formulas below
                    // still apply In's final values on the switching call.
                    if (this.statusCounter.IsFinish == true)
                    {
                        SetStatus(Status.Active);
                    }
                    // In runs from X scale 6, Y scale 0 and alpha 0 at Ratio 1 to X 1, Y 1 and
                    // alpha 255 at Ratio 0. Out runs the same values in reverse.
                    this.image.Scale.X = 1 + 5 * this.statusCounter.Ratio;
                    this.image.Scale.Y = 1 - this.statusCounter.Ratio;
                    this.image.Color.Alpha = (int)((1 - this.statusCounter.Ratio) * 255);
                    break;
                case Status.Out:
                    if (this.statusCounter.IsFinish == true)
                    {
                        this.IsActive = false;
                    }
                    this.image.Scale.X = 1 + 5 * (1 - this.statusCounter.Ratio);
                    this.image.Scale.Y = this.statusCounter.Ratio;
                    this.image.Color.Alpha = (int)(this.statusCounter.Ratio * 255);


                    break;
            }
        }

        public void Draw(int frame, StageEnvironment environment)
        {
            // The stored x, y are passed to the image at draw time. DrawArea is never set in this
            // class.
            this.image.Draw(x, y);
        }

        public void Unload()
        {
            this.image.Unload();
        }
    }
}

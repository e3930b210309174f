/*
 * Fades a full-window black overlay in and out. SetStatus chooses a state and, for In and Out,
 * restarts the counter with the frame count given to the constructor. Update advances the counter
 * and moves In to Active and Out to Disable once it finishes. Draw works out alpha from MaxAlpha
 * and the counter's Ratio before drawing. The expected order is SetStatus, then Update and Draw
 * each frame.
 */
using Irisium;

using IrisiumApp.Container;

namespace IrisiumApp.Scene
{
    public class BlackScreen
    {
        GameContainer container;

        /// <summary>
        /// Defaults to Disable as the first enum member, so nothing draws until SetStatus is
        /// called.
        /// </summary>
        Status status;
        Irisium.LimitCounter statusCounter;

        Image image;

        /// <summary>
        /// Peak alpha the overlay reaches, given by the caller.
        /// </summary>
        int MaxAlpha;
        int changeFrameCount;

        public BlackScreen(GameContainer container, int maxAlpha, int frameCount)
        {
            this.container = container;

            image = new Image(this.container.Screen, this.container.Resouce.EffectBlackScreen, this.GetType().Name + "_image");
            // Stretches the source to the window plus a 0.1 margin. An 800-wide window with a
            // 100-wide source gives 8.1.
            image.Scale.X = this.container.WindowWidth / image.SourceArea.Width + 0.1f;
            image.Scale.Y = this.container.WindowHeight / image.SourceArea.Height + 0.1f;
            image.Hotspot.Center();
            image.DrawArea.X = this.container.WindowWidth / 2f;
            image.DrawArea.Y = this.container.WindowHeight / 2f;

            this.changeFrameCount = frameCount;
            this.MaxAlpha = maxAlpha;

            this.statusCounter = new LimitCounter();
        }

        public void Unload()
        {
            image.Unload();
        }

        public void SetStatus(Status status)
        {
            this.status = status;
            switch (this.status)
            {
                case Status.Disable: break;
                // Only In and Out restart the counter, so Active and Disable keep whatever Ratio
                // it last had.
                case Status.In: statusCounter.Start(this.changeFrameCount); break;
                case Status.Active:break;
                case Status.Out:statusCounter.Start(this.changeFrameCount); break;
            }
        }

        public void Update(int frame)
        {
            if (this.status == Status.Disable) return;
            // The counter also ticks in Active, though only In and Out act on finishing.
            this.statusCounter.Update();

            switch (this.status)
            {
                case Status.In:
                    if (this.statusCounter.IsFinish) {
                        // Goes through SetStatus, which does not restart the counter for Active.
                        SetStatus(Status.Active);
                    }
                    break;
                case Status.Out:
                    if (this.statusCounter.IsFinish) {
                        SetStatus(Status.Disable);
                    }
                    break;
            }

        }

        public void Draw(int frame)
        {
            if (this.status == Status.Disable) return;

            switch (this.status)
            {
                // Alpha is set here rather than in Update. In uses MaxAlpha*(1-Ratio), so for
                // MaxAlpha 200, Ratio 1 gives 0, 0.25 gives 150 and 0 gives 200. Active reuses
                // that formula with the counter's final Ratio.
                case Status.In: image.Color.Alpha = (int)(MaxAlpha * (1 - this.statusCounter.Ratio)); break;
                case Status.Active: image.Color.Alpha = (int)(MaxAlpha * (1 - this.statusCounter.Ratio)); break;
                // Out uses Ratio directly, so 200 at Ratio 1 falls to 0 at Ratio 0.
                case Status.Out: image.Color.Alpha = (int)(MaxAlpha * this.statusCounter.Ratio); break;
            }

            image.Draw();
        }

        /// <summary>
        /// Public because callers pass these values to SetStatus.
        /// </summary>
        public enum Status
        {
            Disable,
            In,
            Active,
            Out,
        }

    }
}

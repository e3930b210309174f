/*
 * Base class for round touch buttons. A subclass supplies the text image, and this class runs the
 * Disable, In, Active, Out cycle with a LimitCounter. Start and End set the state and restart the
 * counter, and Update moves to Active or Disable when the counter finishes. Draw fades the text
 * and grows or shrinks the circle behind it. PushCheck reports a touch-down inside the circle only
 * while the button is Active, and plays the push sound on a hit.
 */
using System;
using XPT = Sce.PlayStation.Core;
using Irisium;
using IrisiumApp.Container;

namespace IrisiumApp.Scene.Button
{
    public class Button
    {
        protected enum Status
        {
            Disable,

            In,

            Active,

            Out,
        }

        GameContainer container;

        protected Status status;

        protected LimitCounter statusCounter;
        /// <summary>
        /// Counter lengths for the In and Out steps. Subclasses can change them before Start or End
        /// runs.
        /// </summary>
        protected int inFrameMax;
        protected int outFrameMax;

        /// <summary>
        /// Left null here. Each subclass must create it, because Draw and Unload use it.
        /// </summary>
        protected Image image;
        protected Image circleImage;

        ImagePoint imagePoint;

        public Button(GameContainer container)
        {
            this.container = container;
            statusCounter = new LimitCounter();
            inFrameMax = 10;
            outFrameMax = 10;

            image = null;
            status = Status.Disable;

            circleImage = new Image(container.Screen, this.container.Resouce.UiButtonCircle, GetType().Name + "_circleImage");
            circleImage.Hotspot.Center();

            imagePoint = new ImagePoint();
        }

        public void Start()
        {
            // Calling Start again while the button is already showing does not restart the
            // animation.
            if (status == Status.Active || status == Status.In) return;

            status = Status.In;
            statusCounter.Start(inFrameMax);
        }

        public void End()
        {
            // End on a hidden or already-leaving button does nothing.
            if (status == Status.Out || status == Status.Disable) return;

            if (status != Status.Disable)
            {
                status = Status.Out;
                statusCounter.Start(outFrameMax);
            }
        }

        public virtual void Update(int frame)
        {
            if (status == Status.Disable) return;

            switch (status)
            {
                case Status.In:
                    statusCounter.Update();
                    if (statusCounter.IsFinish)
                    {
                        status = Status.Active;
                    }
                    break;

                case Status.Out:
                    statusCounter.Update();
                    if (statusCounter.IsFinish)
                    {
                        status = Status.Disable;
                    }
                    break;
            }
        }

        public virtual void Draw(int frame)
        {
            if (status == Status.Disable) return;

            switch (status)
            {
                case Status.In:
                    // At Ratio 1 the circle is four times larger and invisible. At Ratio 0 it
                    // reaches the Active values of scale 1 and alpha 100.
                    circleImage.Color.Alpha = (int)(100 * (1 - statusCounter.Ratio));
                    circleImage.Scale.X = 1 + 3 * statusCounter.Ratio;
                    circleImage.Scale.Y = 1 + 3 * statusCounter.Ratio;

                    image.Color.Alpha = (int)(255 * (1 - statusCounter.Ratio));
                    break;

                case Status.Active:
                    circleImage.Color.Alpha = 100;
                    circleImage.Scale.X = 1;
                    circleImage.Scale.Y = 1;

                    // Pulses the text alpha between 150 and 250 with the frame count.
                    image.Color.Alpha = (int)(Irisium.Math.Sin(frame / 2f) * 50) + 200;
                    break;

                case Status.Out:
                    // Out runs the In curve the other way: Ratio 1 matches Active, and Ratio 0 is
                    // large and transparent.
                    circleImage.Color.Alpha = (int)(100 * statusCounter.Ratio);
                    circleImage.Scale.X = 1 + 3 * (1 - statusCounter.Ratio);
                    circleImage.Scale.Y = 1 + 3 * (1 - statusCounter.Ratio);

                    image.Color.Alpha = (int)(255 * statusCounter.Ratio);
                    break;
            }

            // Both images draw at their own DrawArea, so subclasses position them there.
            circleImage.Draw();
            image.Draw();
        }

        public bool PushCheck(IPointStatus point)
        {
            // Only a fully shown button accepts presses, so touches during fade-in or fade-out are
            // ignored.
            if (status == Status.Disable || status == Status.In || status == Status.Out) return false;

            if (point.Status == PointControlStatus.Down)
            {
                // The hit test uses the circle, not the text image, and only for points in the
                // Down state.
                bool isCollision = CollisionCheck.ObjectOnPoint(circleImage, point.X, point.Y);
                if (isCollision)
                {
                    container.Resouce.SoundUiPush.Play();
                }
                return isCollision;
            }

            return false;
        }

        public void Unload()
        {
            image.Unload();
            circleImage.Unload();
        }
    }
}

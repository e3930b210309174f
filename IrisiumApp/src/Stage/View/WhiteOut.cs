/*
 * Draws a full-window white overlay that fades in, holds and fades out. SetStatus starts the
 * counter for the fades, 150 frames for In and 300 for Out. Update advances the counter and moves
 * In to White, and Out to Disable, when it finishes, while White holds until a caller sets Out.
 * Alpha is computed in Draw rather than Update, from the counter Ratio plus a random flicker.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Irisium;
using IrisiumApp.Container;

namespace IrisiumApp.Stage.View
{
    class WhiteOut
    {
        public enum Status
        {
            Disable,
            In,
            White,
            Out,
        }

        Image image;
        Status status;
        LimitCounter statusCounter;

        GameContainer container;

        public WhiteOut(GameContainer container)
        {
            this.container = container;
            this.image = new Image(this.container.Screen, this.container.Resouce.StageWhiteOut, (this.GetType().Name + "_image"));
            // Scale is the window-to-source ratio plus 0.1, so the centered image overlaps every
            // edge. For example, a 960-wide window over a 64-wide source gives 15.1.
            this.image.Scale.X = this.container.WindowWidth / this.image.SourceArea.Width + 0.1f;
            this.image.Scale.Y = this.container.WindowHeight / this.image.SourceArea.Height + 0.1f;
            this.image.Hotspot.Center();
            // Position is set once here; Draw passes no coordinates.
            this.image.DrawArea.X = this.container.WindowWidth / 2.0f;
            this.image.DrawArea.Y = this.container.WindowHeight / 2.0f;
            this.image.BlendMode = BlendMode.Normal;

            this.statusCounter = new LimitCounter();
            this.status = Status.Disable;
        }

        public void Unload()
        {
            this.image.Unload();
        }

        public void SetStatus(Status status)
        {
            this.status = status;

            switch (this.status)
            {
                case Status.Disable:
                    break;

                case Status.In:
                    this.statusCounter.Start(150);
                    break;

                case Status.White:
                    break;

                case Status.Out:
                    this.statusCounter.Start(300);
                    break;
            }
        }

        public void Update(int frame, StageEnvironment environment)
        {
            if(this.status == Status.Disable)return;

            this.statusCounter.Update();
            switch (this.status)
            {
                case Status.Disable:
                    break;

                case Status.In:
                    // White has no counter of its own, so the overlay stays opaque until Out is
                    // set.
                    if (this.statusCounter.IsFinish) this.SetStatus(Status.White);
                    break;

                case Status.White:
                    break;

                case Status.Out:
                    if (this.statusCounter.IsFinish) this.SetStatus(Status.Disable);
                    break;
            }
        }

        public void Draw(int frame)
        {
            if (this.status == Status.Disable) return;

            switch (this.status)
            {
                case Status.In:
                    // Base alpha 220 is scaled by the counter, and a Random.Get(0, 30) term adds a
                    // slight flicker each frame; at a Ratio of 0.5 the base is 110.
                    this.image.Color.Alpha = (int)(220 * (1.0f - this.statusCounter.Ratio)) + this.container.Random.Get(0, 30);
                    break;

                case Status.White:
                    // Fully opaque while holding, with no flicker.
                    this.image.Color.Alpha = 255;
                    break;

                case Status.Out:
                    this.image.Color.Alpha = (int)(220 * this.statusCounter.Ratio) + this.container.Random.Get(0, 30);
                    break;
            }

            this.image.Draw();
        }
    }
}

/*
 * Animates back-layer crystal sprites that rise from below the window, scroll left more slowly
 * than the front crystals, and can brake, stop, accelerate or go through a lift sequence. SetState
 * sets each state's start position or counter length. Update advances the state, then applies the
 * stage scroll and wraps the crystal around a 1250 px span. CrystalBackCollection forwards Update,
 * Draw and SetState to every crystal.
 */
using System;
using System.Collections.Generic;

namespace IrisiumApp.Stage.View
{
    public class CrystalBack
    {
        public enum Status
        {
            Disable,
            InUp,
            OutDown,
            Brake,
            Stop,
            Accele,
            Active,
            ToLift,
        }

        private Irisium.ImageResource resouce;
        private Irisium.Image image;
        private Container.GameContainer container;

        private float X;
        private float Y;
        private float differenceY;
        private Status status;
        private Irisium.LimitCounter statusCounter;
        private float lastRengeForLift;
        private static float RengeForLift = 1000f;

        /// <summary>
        /// BottomY is exactly one window height below ActiveY, so InUp at 10 px per frame takes
        /// WindowHeight/10 frames, for example 60 frames for a 600 px window.
        /// </summary>
        private float BottomY { get { return this.container.WindowHeight * 2 - 80 ; } }
        private float ActiveY { get { return this.container.WindowHeight - 80; } }

        public CrystalBack(Container.GameContainer container, Irisium.ImageResource resouce, float x)
        {
            this.container = container;
            image = new Irisium.Image(container.Screen, resouce, this.GetType().Name + "_image");
            image.Hotspot.X = 0;
            image.Hotspot.Y = 64;
            this.X = x;
            this.Y = 0;
            // This is a fixed vertical jitter for each crystal, so a row does not line up; it is
            // added only when drawing.
            this.differenceY = this.container.Random.Get(-10, 10);
            this.status = Status.Disable;
            statusCounter = new Irisium.LimitCounter();
        }

        public void Update(int frame, StageEnvironment environment)
        {
            if (this.status == Status.Disable) return;
            statusCounter.Update();

            switch (this.status)
            {
                case Status.InUp:
                    this.Y -= 10f;
                    if (this.Y < this.ActiveY)
                    {
                        this.Y = this.ActiveY;
                        this.status = Status.Active;
                    }
                    break;
                case Status.OutDown:
                    this.Y += 10f;
                    // From ActiveY, which is 80 px above the window height, the crystal passes
                    // that height and disables after 9 frames.
                    if (this.Y > this.container.WindowHeight) this.status = Status.Disable;
                    break;
                case Status.Active:
                    break;
                case Status.Brake:
                    if (statusCounter.IsFinish) this.status = Status.Stop;
                    break;
                case Status.Stop:
                    break;
                case Status.Accele:
                    // Accele adds an extra leftward push of 3·(1 − Ratio) px per frame on top of
                    // the stage scroll.
                    this.X -= 3 * (1 - statusCounter.Ratio);
                    if (statusCounter.IsFinish) this.status = Status.Active;
                    break;
                case Status.ToLift:
                    // The lift spends lastRengeForLift by step each frame, where step runs from 1
                    // at Ratio 0 to 21 at Ratio 1, so the 1000 range lasts between about 48 and
                    // 1000 frames. X also moves 0.7 px per unit of step.
                    float step = statusCounter.Ratio * 20 + 1;
                    this.lastRengeForLift -= step;
                    this.X -= (step * 0.7f);
                    if (this.lastRengeForLift <= 0)
                    {
                        this.status = Status.Stop;
                    }
                    break;
            }

            // The stage scroll applies in every non-disabled state, including Stop and Brake, at a
            // seventh of SpeedX.
            this.X -= environment.SpeedX / 7f;

            // A crystal left of -250 jumps 1250 px right. Draw skips crystals still beyond the
            // window width, so they wait off screen until they scroll in.
            if (this.X < -250) this.X += 1250f;
        }

        public void Draw(int frame,StageEnvironment environment)
        {
            if (this.status == Status.Disable) return;
            if (X > container.WindowWidth) return;
            // The crystal is tinted at 180/255 of the stage light, darker than the front crystals,
            // and drawn fully opaque.
            image.Color.Red = (int)(180f * environment.RedLight.Value);
            image.Color.Green = (int)(180f * environment.GreenLight.Value);
            image.Color.Blue = (int)(180f * environment.BlueLight.Value);
            image.Color.Alpha = 255;
            image.Draw(this.X, this.Y + this.differenceY + 50);
        }

        public void Unload()
        {
            image.Unload();
        }

        public void SetState(Status state)
        {
            this.status = state;
            switch (state)
            {
                case Status.InUp:
                    this.Y = this.BottomY;
                    break;
                case Status.Active:
                    this.Y = this.ActiveY;
                    break;
                case Status.Brake:
                    statusCounter.Start(120);
                    break;
                case Status.Accele:
                    statusCounter.Start(150);
                    break;
                case Status.ToLift:
                    this.lastRengeForLift = CrystalBack.RengeForLift;
                    statusCounter.Start(90);
                    break;
            }
        }
    }

    public class CrystalBackCollection : List<CrystalBack>
    {
        public CrystalBackCollection() : base() { }
        public void Update(int frame, StageEnvironment environment)
        {
            foreach (var item in this)
            {
                item.Update(frame, environment);
            }
        }

        public void Draw(int frame, StageEnvironment environment)
        {
            foreach (var item in this)
            {
                item.Draw(frame, environment);
            }
        }

        public void SetState(CrystalBack.Status state)
        {
            foreach (var item in this) item.SetState(state);
        }
    }
}

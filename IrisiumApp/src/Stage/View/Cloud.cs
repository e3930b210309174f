/*
 * Moves and draws a cloud sprite through several altitude phases: drifting low over the sea,
 * easing up to the sky, flying off the top, sinking away, or rising back up for the ending. Each
 * Cloud keeps its position in the image's DrawArea and scales its horizontal speed by disp, so
 * clouds with different disp values form parallax layers. Every state wraps the cloud from the
 * left edge back to the right. CloudCollection forwards Update, Draw, SetState and ChangeToSky to
 * every cloud in the list.
 */
using System;
using System.Collections.Generic;

namespace IrisiumApp.Stage.View
{
    public class Cloud
    {
        public enum State
        {
            Disable,
            OnTheSea,
            ToSkyFormSea,
            OnTheSky,
            ToOverThsSky,
            Down,
            EndingUp,
        }

        private Irisium.ImageResource resouce;
        private Irisium.Image image;

        private float X
        {
            get { return image.DrawArea.X; }
            set { image.DrawArea.X = value; }
        }

        private float Y
        {
            get { return image.DrawArea.Y; }
            set { image.DrawArea.Y = value; }
        }

        /// <summary>
        /// Gives the visible width as the DrawArea width times the same factor used for Scale.X.
        /// Update uses it to tell when the cloud has fully left the left edge.
        /// </summary>
        private float Width
        {
            get { return image.DrawArea.Width * this.widthScale; }
        }

        private Container.GameContainer container;
        private float disp;
        private float widthScale = 0;
        private Irisium.LimitCounter stateCounter;
        private State state;
        private float onTheSeaY;
        private float onTheSkyY;

        public Cloud(Container.GameContainer container, Irisium.ImageResource resouce, float disp, float x, float onTheSeaY, float onTheSkyY, float widthScale, Irisium.BlendMode blendMode, float colorRatio)
        {
            this.container = container;
            this.widthScale = widthScale;
            image = new Irisium.Image(container.Screen, resouce, this.GetType().Name + "_image");
            image.BlendMode = blendMode;
            image.Scale.X = this.widthScale;
            image.Color.Red = (int)(255 * colorRatio);
            image.Color.Green = (int)(255 * colorRatio);
            image.Color.Blue = 255;
            this.disp = disp;
            this.X = x;
            this.Y = onTheSeaY;
            this.onTheSeaY = onTheSeaY;
            this.onTheSkyY = onTheSkyY;
            this.stateCounter = new Irisium.LimitCounter();

            this.state = State.Disable;
        }

        public void Update(int frame, StageEnvironment environment)
        {
            // Unlike Cave, Disable returns here before the counter ticks, so a disabled cloud's
            // counter is frozen.
            if(this.state == State.Disable) return ;
            stateCounter.Update();
            switch (this.state)
            {
                case State.OnTheSea :
                    // Over the sea a cloud moves at a sixth of its sky speed for the same disp. Y
                    // is reassigned every frame, so the cloud stays pinned to its row.
                    this.Y = this.onTheSeaY;
                    this.X -= environment.SpeedX/6f * this.disp;
                    break;
                case State.OnTheSky:
                    this.Y = this.onTheSkyY;
                    this.X -= environment.SpeedX * this.disp;
                    break;
                case State.ToOverThsSky :
                    // The cloud climbs 10·disp + 10 px per frame and gets an extra 10 px leftward
                    // push, until it is 100 px above the top of the screen.
                    this.Y -= 10 * this.disp + 10f;
                    this.X -= environment.SpeedX * this.disp + 10f;
                    if (this.Y < -100f) this.state = State.Disable;
                    break;
                case State.ToSkyFormSea :
                    // Eases from sea height to sky height over 180 frames; sin of (1 - Ratio)·π/2
                    // runs from 0 up to 1 as the counter runs, and the horizontal speed uses the
                    // same factor.
                    this.Y = this.onTheSeaY + (this.onTheSkyY - this.onTheSeaY) * (float)Irisium.Math.Sin((1 - stateCounter.Ratio) * Irisium.Math.PI / 2);
                    this.X -= environment.SpeedX * (float)Irisium.Math.Sin((1 - stateCounter.Ratio) * Irisium.Math.PI / 2) * this.disp;
                    if (stateCounter.IsFinish) this.state = State.OnTheSky;
                    break;
                case State.Down :
                    // Down reads the counter last started by ChangeToSky, because SetState(Down)
                    // does not restart it. The horizontal speed always includes a fixed 5 px times
                    // disp, and the cloud disables 300 px below the window.
                    this.Y += 0.9f * this.disp;
                    this.X -= (5f + environment.SpeedX/3f * (float)Irisium.Math.Sin((1 - stateCounter.Ratio) * Irisium.Math.PI / 2)) * this.disp;
                    if(this.Y > this.container.WindowHeight + 300) this.state = State.Disable;
                    break;
                case State.EndingUp :
                    // The cloud rises by 0.2·(1.2 − disp) px per frame, so clouds with smaller
                    // disp climb faster; for example, disp 0.2 gives 0.2 px and disp 0.7 gives 0.1
                    // px.
                    this.Y -= 0.2f * (1.2f - disp);
                    if(this.Y < this.onTheSkyY) this.SetState(State.OnTheSky);
                    this.X -= environment.SpeedX * this.disp;
                    break;
            }

            // Once the right edge passes x 0, the cloud reappears at the right while keeping the
            // overshoot; for example, X -310 with width 300 gives rightEdge -10, and X becomes
            // WindowWidth - 10.
            float rightEdge = this.X + this.Width;
            if(rightEdge < 0) this.X = this.container.WindowWidth + rightEdge;
        }

        public void Draw(int frame, StageEnvironment environment)
        {
            if (this.state == State.Disable) return;
            // Draw replaces the tint set in the constructor with the stage lighting on every call.
            image.Color.Red = (int)(255f * environment.RedLight.Value);
            image.Color.Green = (int)(255f * environment.GreenLight.Value);
            image.Color.Blue = (int)(255f * environment.BlueLight.Value);
            image.Draw();
        }

        public void Unload()
        {
            image.Unload();
        }

        public void SetState(State state)
        {
            this.state = state;
            switch (this.state)
            {
                case State.OnTheSky :
                    this.Y = this.onTheSkyY;
                    break;
                case State.Down :
                    this.Y = this.onTheSkyY;
                    break;
                case State.EndingUp :
                    // EndingUp starts at a fixed Y of 450, and Update raises the cloud until it is
                    // above onTheSkyY, then switches it to OnTheSky.
                    this.Y = 450;
                    break;
            }
        }

        public void ChangeToSky()
        {
            // Entering the sea-to-sky transition here starts the 180-frame counter that its easing
            // reads; SetState alone would not start it.
            this.state = State.ToSkyFormSea;
            this.stateCounter.Start(180);
        }
    }

    public class CloudCollection : List<Cloud>
    {
        public CloudCollection() : base() { }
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

        public void SetState(Cloud.State state)
        {
            foreach (var item in this) item.SetState(state);
        }

        public void ChangeToSky()
        {
            foreach (var item in this) item.ChangeToSky();
        }
    }

}

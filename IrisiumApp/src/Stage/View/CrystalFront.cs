/*
 * Animates front-layer crystal sprites, each with an additive glow above it, that rise into view,
 * scroll left at a third of the stage speed, and dip or recover during braking and acceleration.
 * SetState sets a state's start position or counter. Update advances the state, ticks the glow
 * phase, applies the scroll and wraps the crystal at -250 px. Draw tints the crystal by the stage
 * light and draws the glow only at Normal graphics or higher. CrystalFrontCollection forwards
 * calls to every crystal.
 */
using System;
using System.Collections.Generic;

namespace IrisiumApp.Stage.View
{
    public class CrystalFront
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
        private Irisium.Image imageLight;
        private Container.GameContainer container;

        private float X;
        private float Y;
        private float differenceY;
        private Status status;
        private Irisium.LimitCounter statusCounter;
        private int lightControlCounter;
        private float lastRengeForLift;
        private static float RengeForLift = 1000f;

        private float BottomY { get { return this.container.WindowHeight * 2 - 10; } }
        private float ActiveY { get { return this.container.WindowHeight - 10; } }

        public CrystalFront(Container.GameContainer container, Irisium.ImageResource resouce, float x)
        {
            this.container = container;
            image = new Irisium.Image(container.Screen, resouce, this.GetType().Name + "_image");
            image.Hotspot.X = 0;
            image.Hotspot.Y = 128;
            imageLight = new Irisium.Image(container.Screen, container.Resouce.StageCrystalLight, this.GetType().Name + "_image");
            imageLight.Hotspot.Center();
            imageLight.BlendMode = Irisium.BlendMode.Add;
            imageLight.Scale.X = 5f;
            // Each glow gets its own vertical stretch from Random.Get(3, 5), while its horizontal
            // stretch stays at 5 for all crystals.
            imageLight.Scale.Y = this.container.Random.Get(3,5);
            this.X = x;
            this.Y = 0;
            this.differenceY = this.container.Random.Get(-20, 20);
            this.status = Status.Disable;
            statusCounter = new Irisium.LimitCounter();
            // This gives each glow a random starting phase, so the crystals do not pulse in step.
            lightControlCounter = this.container.Random.Get(0, 628);
        }

        public void Update(int frame, StageEnvironment environment)
        {
            if (this.status == Status.Disable) return;
            // The glow phase advances only while the crystal is enabled.
            this.lightControlCounter++;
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
                    this.Y += 13f;
                    // From ActiveY, 10 px above the window height, the crystal must travel 160 px
                    // at 13 px per frame, so it disables after 13 frames.
                    if (this.Y > this.container.WindowHeight + 150) this.status = Status.Disable;
                    break;
                case Status.Active:
                    break;
                case Status.Brake:
                    // Brake and Accele set Y outright rather than moving it. At Ratio 0, Brake
                    // puts the crystal 30 px below ActiveY and Accele puts it at ActiveY; at Ratio
                    // 1 the two are reversed.
                    this.Y = this.ActiveY + (30 * (1 - statusCounter.Ratio));
                    if (statusCounter.IsFinish) this.status = Status.Stop;
                    break;
                case Status.Stop:
                    break;
                case Status.Accele:
                    this.Y = this.ActiveY + (30 * statusCounter.Ratio);
                    if (statusCounter.IsFinish) this.status = Status.Active;
                    break;
                case Status.ToLift:
                    // The lift uses the same budget as the back crystals, 1000 units spent at 1 to
                    // 21 per frame, but here it adds no horizontal movement.
                    float step = statusCounter.Ratio * 20 + 1;
                    this.lastRengeForLift -= step;
                    if (this.lastRengeForLift <= 0)
                    {
                        this.status = Status.Stop;
                    }
                    break;
            }

            // The front crystals scroll at SpeedX/3, against SpeedX/7 for the back layer, giving
            // parallax.
            this.X -= environment.SpeedX / 3f;

            if (this.X < -250) this.X += 1250f;
        }

        public void Draw(int frame, StageEnvironment environment)
        {
            if (this.status == Status.Disable) return;
            if (X > container.WindowWidth) return;
            image.Color.Red = (int)(255f * environment.RedLight.Value);
            image.Color.Green = (int)(255f * environment.GreenLight.Value);
            image.Color.Blue = (int)(255f * environment.BlueLight.Value);
            // The crystal is drawn at alpha 175 out of 255, unlike the opaque back crystals.
            image.Color.Alpha = 175;
            image.Draw(this.X, this.Y + this.differenceY + 50);
            if (this.container.Option.Data.GraphicLevel >= Container.OptionManager.GameGraphic_Normal)
            {
                // The glow's alpha pulses between 150 and 250, and sin(counter/10) repeats about
                // every 63 frames.
                imageLight.Color.Alpha = (int)(((float)Irisium.Math.Sin(this.lightControlCounter / 10f) * 50) + 200);
                // The glow is centred 128 px right of the crystal's X and 50 px above its Y, and
                // it ignores the per-crystal jitter.
                imageLight.Draw(this.X + 128, this.Y - 50f);
            }
        }

        public void Unload()
        {
            image.Unload();
            imageLight.Unload();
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
                    this.lastRengeForLift = CrystalFront.RengeForLift;
                    statusCounter.Start(90);
                    break;
            }
        }
    }

    public class CrystalFrontCollection : List<CrystalFront>
    {
        public CrystalFrontCollection() : base() { }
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

        public void SetState(CrystalFront.Status state)
        {
            foreach (var item in this) item.SetState(state);
        }

    }
}

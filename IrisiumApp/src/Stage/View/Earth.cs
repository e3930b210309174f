/*
 * Draws the planet as a base image plus an additively blended light layer, both scaled and tinted
 * together through timed phases. The phases are zooming in from large to normal, zooming out from
 * normal to large, rising in from below while brightening, and the reverse of that for the ending.
 * SetStatus places the planet at the bottom centre of the window and starts the phase counter.
 * Update moves ZoomOut on to Active when its counter ends, then recomputes scale, colour and
 * position from the counter's Ratio.
 */
using System;

namespace IrisiumApp.Stage.View
{
    public class Earth
    {
        public enum Status
        {
            Disable,
            ZoomOut,
            ZoomIn,
            Active,
            DownOut,
            EndingIn,
        }

        private Container.GameContainer container = null;
        private Irisium.Image image = null;
        private Irisium.Image imageLight = null;
        private Status status;
        private Irisium.LimitCounter statusCounter;
        private float x;
        private float y;

        public Earth(Container.GameContainer container)
        {
            this.container = container;
            image = new Irisium.Image(this.container.Screen, this.container.Resouce.StageEarth, this.GetType().Name + "_image");
            image.Hotspot.X = 256;
            image.Hotspot.Y = 224;
            image.Scale.X = 2;
            imageLight = new Irisium.Image(this.container.Screen, this.container.Resouce.StageEarthLight, this.GetType().Name + "_imageLight");
            imageLight.Hotspot.X = 256;
            imageLight.Hotspot.Y = 224;
            imageLight.Scale.X = 2;
            imageLight.BlendMode = Irisium.BlendMode.Add;
            this.status = Status.Disable;
            statusCounter = new Irisium.LimitCounter();
        }

        public void Unload()
        {
            image.Unload();
            imageLight.Unload();
        }
        
        public void Update(int frame)
        {
            // The counter ticks even while the planet is disabled.
            statusCounter.Update();
            switch (status)
            {
                case Status.Disable: break;
                case Status.Active: break;
                // Only ZoomOut hands off automatically. It goes through SetStatus, so Active also
                // resets the position, and the second switch then applies Active's scale in the
                // same frame.
                case Status.ZoomOut : if (statusCounter.IsFinish) this.SetStatus(Status.Active); break;
            }

            float va = 1f;
            switch (status)
            {
                case Status.Disable: break;
                case Status.Active :
                    image.Scale.X = 2f;
                    imageLight.Scale.X = 2f;
                    image.Scale.Y = 1f;
                    imageLight.Scale.Y = 1f;
                    break;
                case Status.ZoomIn :
                    // At Ratio 0, va is 1, giving a scale of 12 by 11; at Ratio 1, va is 0, giving
                    // the normal 2 by 1.
                    va = (float)Irisium.Math.Cos(Irisium.Math.PI / 2 * statusCounter.Ratio);
                    image.Scale.X = 2f + (10f * va);
                    imageLight.Scale.X = 2f + (10f * va);
                    image.Scale.Y = 1 + (10f * va);
                    imageLight.Scale.Y = 1 + (10f * va);
                    break;
                case Status.ZoomOut :
                    // This mirrors ZoomIn: the scale starts at 2 by 1 at Ratio 0 and grows to 12
                    // by 11 at Ratio 1.
                    va = 1 - (float)Irisium.Math.Cos(Irisium.Math.PI / 2 * statusCounter.Ratio);
                    image.Scale.X = 2f + (10f * va);
                    imageLight.Scale.X = 2f + (10f * va);
                    image.Scale.Y = 1 + (10f * va);
                    imageLight.Scale.Y = 1 + (10f * va);
                    break;
                case Status.DownOut :
                    va = 1 - (float)Irisium.Math.Cos(Irisium.Math.PI / 2 * statusCounter.Ratio);
                    // The colour runs from dark blue (0, 0, 100) at Ratio 0 to white at Ratio 1,
                    // while the height scale grows from 0 to 1 along the eased curve va.
                    image.Color.Red = (int)(255 * statusCounter.Ratio);
                    image.Color.Green = (int)(255 * statusCounter.Ratio);
                    image.Color.Blue = 100 + (int)(155 * statusCounter.Ratio);
                    imageLight.Color.Red = (int)(255 * statusCounter.Ratio);
                    imageLight.Color.Green = (int)(255 * statusCounter.Ratio);
                    imageLight.Color.Blue = 100 + (int)(155 * statusCounter.Ratio);
                    image.Scale.X = 2f;
                    imageLight.Scale.X = 2f;
                    image.Scale.Y = 1 * va;
                    imageLight.Scale.Y = 1 * va;
                    
                    // The planet rises from 300 px below the window bottom at Ratio 0 to the
                    // bottom edge at Ratio 1, drifting left 0.4 px per frame.
                    this.y = this.container.WindowHeight + (300 * (1 - statusCounter.Ratio));
                    this.x -= (0.4f);
                    break;
                case Status.EndingIn :
                    // EndingIn is DownOut reversed on a linear curve: the planet is white, full
                    // height and at the bottom edge at Ratio 0, and dark blue, flat and 200 px
                    // lower at Ratio 1.
                    image.Color.Red = (int)(255 * (1 - statusCounter.Ratio));
                    image.Color.Green = (int)(255 * (1 - statusCounter.Ratio));
                    image.Color.Blue = 100 + (int)(155 * (1 - statusCounter.Ratio));
                    imageLight.Color.Red = (int)(255 * (1 - statusCounter.Ratio));
                    imageLight.Color.Green = (int)(255 * (1 - statusCounter.Ratio));
                    imageLight.Color.Blue = 100 + (int)(155 * (1 - statusCounter.Ratio));
                    image.Scale.X = 2f;
                    imageLight.Scale.X = 2f;
                    image.Scale.Y = 1 * (1 - statusCounter.Ratio);
                    imageLight.Scale.Y = 1 * (1 - statusCounter.Ratio);
                    
                    this.y = this.container.WindowHeight + 200 * statusCounter.Ratio;
                    break;
            }
        }

        public void Draw(int frame)
        {
            if (this.status == Status.Disable) return;
            image.Draw(this.x, this.y);
            // The light layer is drawn after the planet and 10 px higher. Both layers share the
            // hotspot (256, 224), so (x, y) marks that point of each image.
            imageLight.Draw(this.x, this.y - 10f);
        }

        public void SetStatus(Status status)
        {
            this.status = status;

            switch (this.status)
            {
                // Active sets no colour, so the planet keeps whatever tint DownOut or EndingIn
                // last applied.
                case Status.Active:
                    this.y = this.container.WindowHeight;
                    this.x = this.container.WindowWidth/2f;
                    break;
                case Status.ZoomIn :
                    this.y = this.container.WindowHeight;
                    this.x = this.container.WindowWidth/2f;
                    // Counter lengths differ per phase, counted in Update ticks: 1800 here, 600
                    // for ZoomOut, 1200 for DownOut and 200 for EndingIn.
                    statusCounter.Start(1800);
                    break;
                case Status.ZoomOut :
                    this.y = this.container.WindowHeight;
                    this.x = this.container.WindowWidth/2f;
                    statusCounter.Start(600);
                    break;
                case Status.DownOut :
                    this.y = this.container.WindowHeight;
                    this.x = this.container.WindowWidth/2f;
                    statusCounter.Start(1200);
                    break;
                case Status.EndingIn:
                    // EndingIn starts 200 px low, but the first Update then recomputes y from
                    // Ratio.
                    this.y = this.container.WindowHeight + 200;
                    this.x = this.container.WindowWidth/2f;
                    statusCounter.Start(200);
                    break;
            }
        }
    }
}

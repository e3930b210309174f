/*
 * Shows a rifle shot as a beam stretched from the start point out to the shot's range, with a
 * flickering light band over it that is restarted only for berserker shots. Start places and
 * rotates both images identically and scales their width to the range. Update advances two
 * counters, and Draw fades the images from their values. The effect stays active until both
 * counters report finished.
 */
using System;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;
namespace IrisiumApp.Effect
{
    public class RifleBulletFireEffect : Effect
    {
        private Image image;
        private Image imageLight;
        private LimitCounter limitCount;
        private LimitCounter lightCount;
        public bool IsActive { get; private set; }

        private GameContainer container;

        public RifleBulletFireEffect(GameContainer container)
        {
            this.container = container;
            this.image = new Image(container.Screen, this.container.Resouce.WeaponRifleBullet, this.GetType().Name + "_image");
            this.image.Frame.Width = 512;
            this.image.Frame.Height = 64;
            this.image.Hotspot.X = 0;
            this.image.Hotspot.Y = 32;

            this.image.BlendMode = BlendMode.Add;

            this.imageLight = new Image(container.Screen, this.container.Resouce.EffectRifleLight, this.GetType().Name + "_image");
            this.imageLight.Frame.Width = 512;
            this.imageLight.Frame.Height = 32;
            this.imageLight.Hotspot.X = 0;
            this.imageLight.Hotspot.Y = 20;

            this.imageLight.BlendMode = BlendMode.Add;

            // The beam counts 8 ticks and the light 12, so the light can outlast the beam and keep
            // the effect active longer.
            this.limitCount = new LimitCounter(8);
            this.lightCount = new LimitCounter(12);
        }
        public void Start(float x, float y, float rotate, float renge, bool isBerserker)
        {
            this.limitCount.Start();
            // Only berserker shots restart the light counter; otherwise it keeps whatever state it
            // had, and its Ratio still feeds the light's height and alpha.
            if (isBerserker)this.lightCount.Start();

            this.image.DrawArea.X = x;
            this.image.DrawArea.Y = y;
            this.image.Rotate = rotate;
            // Both frames are 512 pixels wide with the hotspot at their left edge, so a scale of
            // renge / 512 makes the beam reach exactly renge pixels along the rotation; a range of
            // 1024 gives scale 2.
            this.image.Scale.X = renge / 512f;

            this.imageLight.DrawArea.X = x;
            this.imageLight.DrawArea.Y = y;
            this.imageLight.Rotate = rotate;
            this.imageLight.Scale.X = renge / 512f;

            this.IsActive = true;
        }

        public void Update(int frame, StageEnvironment environment)
        {
            if (!this.IsActive) return;

            // A random light frame is chosen each tick to make the band flicker.
            this.imageLight.Frame.Index = container.Random.Get(0, 3);

            // The band's height follows the light counter: Ratio 1 gives three times the frame
            // height, and Ratio 0 flattens it to nothing.
            this.imageLight.Scale.Y = this.lightCount.Ratio * 3;

            if (this.limitCount.IsFinish && this.lightCount.IsFinish)
            {
                this.IsActive = false;
            }

            this.limitCount.Update();
            this.lightCount.Update();
        }

        public void Draw(int frame, StageEnvironment environment)
        {
            if (!this.IsActive) return;
            {
                {
                    this.image.Color.BottomRight.Alpha = (int)(this.limitCount.Ratio * 255);
                    this.image.Color.TopRight.Alpha = (int)(this.limitCount.Ratio * 255);
                    // The left corners are fully transparent and the right corners carry the
                    // fading alpha, so the beam is a gradient that is clear at its start and
                    // strongest at the far end; at Ratio 0.5 the far end has alpha 127.
                    this.image.Color.BottomLeft.Alpha = 0;
                    this.image.Color.TopLeft.Alpha = 0;

                    this.image.Draw();

                    // The light band uses the same left-to-right gradient but tops out at alpha
                    // 180.
                    this.imageLight.Color.BottomRight.Alpha = (int)(this.lightCount.Ratio * 180);
                    this.imageLight.Color.TopRight.Alpha = (int)(this.lightCount.Ratio * 180);
                    this.imageLight.Color.BottomLeft.Alpha = 0;
                    this.imageLight.Color.TopLeft.Alpha = 0;

                    this.imageLight.Draw();
                }
            }
        }

        public void Unload()
        {
            this.image.Unload();
            this.imageLight.Unload();
        }
    }
}

/*
 * Animates a single splash particle thrown from a rifle hit. It flies along its angle with
 * decaying speed, falls under an accumulating downward pull and fades out over a random lifetime
 * of 30 to 60 ticks. A second, shorter counter shapes the opening frames so the particle starts as
 * a thin streak along its angle before settling into its small size.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;
namespace IrisiumApp.Effect
{
    public class RifleHitSplush : Effect
    {
        public bool IsActive { get; private set; }

        private ImageChain image;
        private LimitCounter limitCount;
        private LimitCounter initFireCount;

        private GameContainer container;

        private float X
        {
            get => this.image.DrawArea.X;
            set => this.image.DrawArea.X = value;
        }
        private float Y
        {
            get => this.image.DrawArea.Y;
            set => this.image.DrawArea.Y = value;
        }

        private float rotate;
        private float speed;
        private float scale;
        private float gravityY;
        private IStageListener stage;

        public RifleHitSplush(GameContainer container, float x, float y, float rotate, float speed, IStageListener stage)
        {
            this.container = container;
            this.image = new ImageChain(container.Screen, this.container.ChainRender.EffectRifleSplush);
            this.image.Frame.Width = 256;
            this.image.Frame.Height = 256;

            this.image.Hotspot.X = 128;
            this.image.Hotspot.Y = 128;
            this.image.Frame.Index = 0;
            this.X = x;
            this.Y = y;
            this.gravityY = 0;
            this.rotate = rotate;

            // The base size is a random fraction from 0.02 to about 0.1, so the resting particle
            // spans roughly 5 to 25 pixels of the 256-pixel frame.
            this.scale = this.container.Random.Get(2, 10) / 100f;

            this.limitCount = new LimitCounter(this.container.Random.Get(30, 60));
            this.limitCount.Start();
            this.initFireCount = new LimitCounter(this.container.Random.Get(1, 8));
            this.initFireCount.Start();
            this.speed = speed;

            this.IsActive = true;

            this.stage = stage;
        }

        public void Update(int frame, StageEnvironment environment)
        {
            if (!this.IsActive) return;

            if (this.limitCount.IsFinish)
            {
                this.IsActive = false;
            }
            this.limitCount.Update();
            this.initFireCount.Update();

            this.X += (float)Math.Cos(this.rotate) * this.speed;
            // gravityY is added after the angled move and then grows by 0.2 each tick, so the fall
            // speeds up: 0 on the first Update, 0.2 on the second and 0.4 on the third.
            this.Y += (float)Math.Sin(this.rotate) * this.speed + gravityY;
            this.gravityY += 0.2f;
            // Speed keeps 92 percent each tick, so the sideways throw dies away while gravity
            // keeps growing.
            this.speed *= 0.92f;
        }

        public void Draw(int frame, StageEnvironment environment)
        {
            if (!this.IsActive) return;
            {
                {
                    this.image.Rotate = this.rotate;
                    // While the initial counter's Ratio is near 1, the width gets an extra 1 and
                    // the height is multiplied by almost 0, giving a long thin streak. As that
                    // Ratio reaches 0, both axes settle to limitCount.Ratio * scale.
                    this.image.Scale.X = this.limitCount.Ratio * this.scale + this.initFireCount.Ratio * 1f;
                    this.image.Scale.Y = this.limitCount.Ratio * this.scale * (1 - this.initFireCount.Ratio);
                    // A random draw of 0 flashes the particle at up to full alpha, and other draws
                    // cap it at 100, which makes it sparkle.
                    if (container.Random.Get(0, 5) == 0) this.image.Color.Alpha = (int)(this.limitCount.Ratio * 255);
                    else this.image.Color.Alpha = (int)(this.limitCount.Ratio * 100);
                    this.image.Draw();
                }
            }
        }

        public void Unload()
        {
            if (this.image != null)
            {
            }
        }
    }
}

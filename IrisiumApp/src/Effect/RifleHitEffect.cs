/*
 * Plays a rifle impact: a bright additive burst that shrinks and fades at the hit point, and, on
 * High graphics or above, a stream of smoke puffs thrown out from it. RifleHitEffect creates
 * RifleHitSmokeEffect instances during its Update and passes them to the stage listener given at
 * construction, so the stage drives each puff from then on. Both classes start their ten-tick
 * counter in the constructor, so they play as soon as they are built. Both move along their angle
 * by a speed that decays each tick.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;
namespace IrisiumApp.Effect
{
    public class RifleHitEffect : Effect
    {
        public bool IsActive { get; private set; }

        private Image image;
        private LimitCounter limitCount;

        private GameContainer container;

        /// <summary>
        /// Position is kept directly in the image's draw area, so moving the effect moves where
        /// Draw places the sprite.
        /// </summary>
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
        private IStageListener stage;

        public RifleHitEffect(GameContainer container, float x, float y, float rotate, IStageListener stage)
        {
            this.container = container;
            this.image = new Image(container.Screen, this.container.Resouce.EnemyBulletVulcanBreak, this.GetType().Name + "_image");
            this.image.Frame.Width = 64;
            this.image.Frame.Height = 64;
            this.image.Hotspot.X = 32;
            this.image.Hotspot.Y = 32;
            this.image.Frame.Index = 0;
            this.image.BlendMode = BlendMode.Add;

            this.X = x;
            this.Y = y;
            this.rotate = rotate;

            this.limitCount = new LimitCounter(10);
            this.limitCount.Start();
            this.speed = 0;

            this.IsActive = true;

            this.stage = stage;
        }

        public void Update(int frame, StageEnvironment environment)
        {
            if (!this.IsActive) return;

            // Speed starts at 0 in the constructor, and multiplying by 0.75 keeps it there, so the
            // burst stays at its hit point.
            this.speed *= 0.75f;

            if (this.limitCount.IsFinish)
            {
                this.IsActive = false;
            }

            this.limitCount.Update();


            this.X += (float)Math.Cos(this.rotate) * this.speed;
            this.Y += (float)Math.Sin(this.rotate) * this.speed;

            if (container.Option.Data.GraphicLevel >= OptionManager.GameGraphic_High)
            {
                // A smoke puff is spawned whenever frame is divisible by the computed step. Its
                // angle is rotate turned by pi, pointing the opposite way, plus up to 0.5 radians
                // of random spread.
                if (frame % ((this.limitCount.Count - this.limitCount.Count) / 2 + 2) == 0) this.stage.CreateEffect(new RifleHitSmokeEffect(container, this.X, this.Y, this.rotate + (float)Math.PI + container.Random.Get(-50, 50) / 100f));
            }
        }

        public void Draw(int frame, StageEnvironment environment)
        {
            if (!this.IsActive) return;
            {
                {
                    this.image.Rotate = this.rotate;
                    // The burst shrinks with the counter: Ratio 1 gives scale 1.6 and full alpha,
                    // and Ratio 0 gives scale 0.1 and alpha 0.
                    this.image.Scale.X = this.limitCount.Ratio * 1.5f + 0.1f;
                    this.image.Scale.Y = this.limitCount.Ratio * 1.5f + 0.1f;
                    this.image.Color.Alpha = (int)(this.limitCount.Ratio * 255);
                    this.image.Draw();
                }
            }
        }

        public void Unload()
        {
            if (this.image != null)
            {
                this.image.Unload();
            }
        }
    }

    public class RifleHitSmokeEffect : Effect
    {
        public bool IsActive { get; private set; }

        private Image image;
        private LimitCounter limitCount;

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

        public RifleHitSmokeEffect(GameContainer container, float x, float y, float rotate)
        {
            this.container = container;
            this.image = new Image(container.Screen, this.container.Resouce.EnemyBulletVulcanBreak, this.GetType().Name + "_image");
            this.image.Frame.Width = 64;
            this.image.Frame.Height = 64;
            this.image.Hotspot.X = 32;
            this.image.Hotspot.Y = 32;
            // Frame 1 of the same sheet as the burst, drawn with normal rather than additive
            // blending.
            this.image.Frame.Index = 1;
            this.image.BlendMode = BlendMode.Normal;

            this.X = x;
            this.Y = y;
            this.rotate = rotate;

            this.limitCount = new LimitCounter(10);
            this.limitCount.Start();
            // Initial speed is about 10 to 20 units (the random integer divided by 10) and is cut
            // by 10 percent before each move. A start of 15 moves 13.5 on the first Update.
            this.speed = this.container.Random.Get(100, 200) / 10f;

            this.IsActive = true;
        }

        public void Update(int frame, StageEnvironment environment)
        {
            if (!this.IsActive) return;

            this.speed *= 0.9f;

            if (this.limitCount.IsFinish)
            {
                this.IsActive = false;
            }

            this.limitCount.Update();


            this.X += (float)Math.Cos(this.rotate) * this.speed;
            this.Y += (float)Math.Sin(this.rotate) * this.speed;
        }

        public void Draw(int frame, StageEnvironment environment)
        {
            if (!this.IsActive) return;
            {
                {
                    this.image.Rotate = this.rotate;
                    // The reverse of the burst: the puff grows from 0.5 at Ratio 1 to 2.0 at Ratio
                    // 0, while its alpha drops from 200 to 0.
                    this.image.Scale.X = (1 - this.limitCount.Ratio) * 1.5f + 0.5f;
                    this.image.Scale.Y = (1 - this.limitCount.Ratio) * 1.5f + 0.5f;
                    this.image.Color.Alpha = (int)(this.limitCount.Ratio * 200);
                    this.image.Draw();
                }
            }
        }

        public void Unload()
        {
            if (this.image != null)
            {
                this.image.Unload();
            }
        }
    }
}

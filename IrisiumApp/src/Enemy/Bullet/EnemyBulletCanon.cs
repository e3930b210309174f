/*
 * Heavy cannon shell that flies opposite to the given angle at a random starting speed. It is
 * drawn as a flickering fire sprite with an additive glow on top. Each frame its speed decays
 * toward a floor while its vertical drift grows by a fixed step, so the path bends. It spawns fire
 * trail effects on some frames and finishes once it leaves the window. It hits for 60, and its
 * destruction spawns a break-explosion effect.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;
using IrisiumApp.Effect;

namespace IrisiumApp.Enemy.Bullet
{
    public class EnemyBulletCanon : EnemyBullet
    {
        private Image image;
        private Image imageLight;
        private float rotate;
        private float speed;
        private float gravityY;
        public override float X
        {
            get
            {
                return image.DrawArea.X;
            }
            set
            {
                image.DrawArea.X = value;
                imageLight.DrawArea.X = value;
            }
        }
        public override float Y
        {
            get
            {
                return image.DrawArea.Y;
            }
            set
            {
                image.DrawArea.Y = value;
                imageLight.DrawArea.Y = value;
            }
        }

        public EnemyBulletCanon(GameContainer container, IStageListener stage, float x, float y, float rotate)
            : base(container, stage)
        {
            image = new Image(
                this.container.Screen,
                this.container.Resouce.EffectFire,
                GetType().Name + "_image");
            image.Hotspot.Center();
            image.Scale.X = 0.5f;
            image.Scale.Y = 0.5f;
            image.BlendMode = BlendMode.AlphaBlend;

            imageLight = new Image(
                this.container.Screen,
                this.container.Resouce.EffectBreakExplodeLight,
                GetType().Name + "_imageLight");
            imageLight.Hotspot.Center();
            imageLight.BlendMode = BlendMode.Add;

            // The shell travels opposite to the given angle: a rotate of 0 moves it toward
            // negative X.
            this.rotate = rotate + (float)Math.PI;
            speed = this.container.Random.Get(20, 40);
            X = x;
            Y = y;

            power = 60;

            // The starting vertical drift is roughly -6.0 to -2.0 (a tenth of the random draw).
            // That gives an upward kick, which each update then reduces by 0.2.
            gravityY = this.container.Random.Get(-60, -20) / 10.0f;
        }

        public override void Update(int frame)
        {
            // Position moves with the current speed before the speed decays, so the first step
            // uses the full random speed.
            X += (float)Math.Cos(rotate) * speed;
            Y += (float)Math.Sin(rotate) * speed + gravityY;

            float size;

            size = container.Random.Get(50, 100) / 100.0f;
            image.Scale.X = size;
            image.Scale.Y = size;

            imageLight.Scale.X = size;
            imageLight.Scale.Y = size;

            imageLight.Color.Alpha = container.Random.Get(0, 100) + 150;

            // Speed shrinks by 10% per frame but is held at 10. From 30 it falls to 27, 24.3 and
            // so on, reaching the floor after about 11 frames.
            speed *= 0.9f;
            gravityY += 0.2f;

            if (speed < 10.0f) speed = 10.0f;

            // Fire trail effects are spawned only on frames where the random draw is 0.
            if (container.Random.Get(0, 3) == 0) stage.CreateFireEffect(X, Y, rotate);

            // Leaving the window only marks the shell finished; no Destroy effect is produced on
            // this path.
            if (X < 0 || X > container.WindowWidth ||
                Y < 0 || Y > container.WindowHeight) IsFinished = true;

            image.Color.Alpha = container.Random.Get(0, 100) + 150;

            image.Rotate -= 0.8f;
        }

        public override void Draw(int frame, float redRatio, float greenRatio, float blueRatio)
        {
            image.Draw();
            imageLight.Draw();
        }

        /// <summary>
        /// After this, X and Y must not be read or written, since both go through the released
        /// images.
        /// </summary>
        public override void Unload()
        {
            image.Unload();
            image = null;

            imageLight.Unload();
            imageLight = null;
        }

        public override void Destroy()
        {
            stage.CreateEffect(
                new BreakExplodeEffect(container, X, Y, 10, container.Random.Get(300, 1000) / 100.0f));
        }
    }
}

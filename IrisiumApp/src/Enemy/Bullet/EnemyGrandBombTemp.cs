/*
 * Ground bomb that starts still at the given point and accelerates toward negative X, gaining 0.1
 * speed per frame. It leaves mini explosions every fifth frame and debris every third. The core
 * sprite turns slowly, and the additive glow is drawn at about five times size with the core's
 * rotation. It finishes when it leaves the window, deals the base damage of 10, and spawns a break
 * explosion when destroyed.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;
using IrisiumApp.Effect;

namespace IrisiumApp.Enemy.Bullet
{
    public class EnemyGrandBombTemp : EnemyBullet
    {
        private Image image;
        private Image imageLight;
        private float rotate;
        private float speed;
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

        public EnemyGrandBombTemp(GameContainer container, IStageListener stage, float x, float y)
            : base(container, stage)
        {
            image = new Image(
                this.container.Screen,
                this.container.Resouce.EnemyBulletVulcan,
                GetType().Name + "_image");
            image.Hotspot.Center();

            imageLight = new Image(
                this.container.Screen,
                this.container.Resouce.EnemyBulletEnergyLight,
                GetType().Name + "_imageLight");
            imageLight.Hotspot.Center();
            imageLight.BlendMode = BlendMode.Add;

            rotate += Math.PI;
            speed = 0;
            X = x;
            Y = y;
        }

        public override void Update(int frame)
        {
            // Speed rises before the move, so after n frames the bomb has covered 0.1 * n(n+1)/2
            // units: 10 frames cover 5.5 and 100 frames cover 505.
            speed += 0.1f;
            X -= speed;
            Y += 0;

            // Effect timing uses the frame count passed in, not the bomb's age, so the first mini
            // explosion can come on any of its first five updates.
            if (frame % 5 == 0)
            {
                stage.CreateEffect(new BreakMiniExplodeEffect(container, X, Y,
                    container.Random.Get(300, 1000) / 100.0f));
            }

            if (frame % 3 == 0)
            {
                stage.CreateEffect(new BreakPartsGrandEffect(container, X, Y));
            }

            if (X < 0 || X > container.WindowWidth ||
                Y < 0 || Y > container.WindowHeight) IsFinished = true;

            image.Color.Alpha = container.Random.Get(0, 100) + 150;

            image.Rotate -= 0.1f;

            // The glow scale jitters between about 4.8 and 5.2 around a base of 5.
            float scale = container.Random.Get(-20, 20) / 100.0f + 5.0f;

            imageLight.Color.Alpha = container.Random.Get(0, 100) + 150;
            imageLight.Scale.X = scale;
            imageLight.Scale.Y = scale;
            imageLight.Rotate = image.Rotate;
        }

        public override void Draw(int frame, float redRatio, float greenRatio, float blueRatio)
        {
            // Unlike the chain-image bullets, the glow is drawn over the core.
            image.Draw();
            imageLight.Draw();
        }

        /// <summary>
        /// After Unload, X and Y must not be used, since they read and write the released images.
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

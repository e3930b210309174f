/*
 * Rapid-fire round that moves opposite to the given angle. It starts at 12 units per frame on the
 * hard level and 8 otherwise, slowing by 1% per frame down to a floor of 0.5. Its core spins
 * quickly and flickers, and the glow copies the core's rotation while pulsing in size. It deals 20
 * damage and finishes when it leaves the window. On destruction it hands its heading and current
 * speed to a break effect.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;
using IrisiumApp.Effect;

namespace IrisiumApp.Enemy.Bullet
{
    public class EnemyBulletVulcan : EnemyBullet
    {
        private ImageChain image;
        private ImageChain imageLight;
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

        public EnemyBulletVulcan(GameContainer container, IStageListener stage, float x, float y, float rotate)
            : base(container, stage)
        {
            image = new ImageChain(this.container.Screen, this.container.ChainRender.EnemyBulletVulcan);
            image.Hotspot.Center();

            imageLight = new ImageChain(this.container.Screen, this.container.ChainRender.EnemyBulletLight);
            imageLight.Hotspot.Center();

            this.rotate = rotate + (float)Math.PI;

            // Difficulty changes only the launch speed here, not the damage.
            if (this.container.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
                speed = 12;
            else
                speed = 8;

            power = 20;
            X = x;
            Y = y;
        }

        public override void Update(int frame)
        {
            X += (float)Math.Cos(rotate) * speed;
            Y += (float)Math.Sin(rotate) * speed;

            // At 1% decay, speed reaches the 0.5 floor after about 276 frames from 8, or about 317
            // frames from 12.
            speed *= 0.99f;

            if (speed < 0.5f) speed = 0.5f;

            if (X < 0 || X > container.WindowWidth ||
                Y < 0 || Y > container.WindowHeight) IsFinished = true;

            float scale = container.Random.Get(-20, 20) / 100.0f + 1.0f;

            imageLight.Color.Alpha = container.Random.Get(0, 100) + 150;
            imageLight.Scale.X = scale;
            imageLight.Scale.Y = scale;
            // The glow takes the core's rotation from before this frame's turn, because the core
            // is rotated afterwards.
            imageLight.Rotate = image.Rotate;

            image.Color.Alpha = container.Random.Get(0, 100) + 150;

            image.Rotate -= 0.8f;
        }

        public override void Draw(int frame, float redRatio, float greenRatio, float blueRatio)
        {
            imageLight.Draw();
            image.Draw();
        }

        public override void Unload()
        { }

        public override void Destroy()
        {
            // The current speed is passed on, so a round hit late in its flight produces a break
            // effect based on its slowed speed.
            stage.CreateEffect(new VulcanBreakEffect(container, X, Y, rotate, speed));
        }
    }
}

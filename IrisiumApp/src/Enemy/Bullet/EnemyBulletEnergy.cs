/*
 * Slow energy orb that travels in a straight line opposite to the given angle at a constant 5
 * units per frame, dealing 40 damage. Each frame its glow layer flickers in alpha, pulses in size
 * and spins, while the core sprite is left as created. It finishes on leaving the window. Destroy
 * and Unload do nothing, so a hit removes the orb with no effect.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;

namespace IrisiumApp.Enemy.Bullet
{
    public class EnemyBulletEnergy : EnemyBullet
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

        public EnemyBulletEnergy(GameContainer container, IStageListener stage, float x, float y, float rotate)
            : base(container, stage)
        {
            image = new ImageChain(this.container.Screen, this.container.ChainRender.EnemyBulletEnergy);
            image.Hotspot.Center();

            imageLight = new ImageChain(this.container.Screen, this.container.ChainRender.EnemyBulletLight);
            imageLight.Hotspot.Center();

            this.rotate = rotate + (float)Math.PI;
            speed = 5;

            power = 40;
            X = x;
            Y = y;
        }

        public override void Update(int frame)
        {
            X += (float)Math.Cos(rotate) * speed;
            Y += (float)Math.Sin(rotate) * speed;

            if (X < 0 || X > container.WindowWidth ||
                Y < 0 || Y > container.WindowHeight) IsFinished = true;

            // The scale jitters around 1.0 by up to about 0.2 either way (the random draw divided
            // by 100).
            float scale = container.Random.Get(-20, 20) / 100.0f + 1.0f;

            imageLight.Color.Alpha = container.Random.Get(0, 100) + 150;
            imageLight.Scale.X = scale;
            imageLight.Scale.Y = scale;

            // The rotation step grows with the frame number, so the glow spins faster the later in
            // the stage the orb exists; at frame 310 it turns 2 radians per update.
            imageLight.Rotate -= frame / 155.0f;
        }

        public override void Draw(int frame, float redRatio, float greenRatio, float blueRatio)
        {
            // The glow is drawn first so the core sprite sits on top of it.
            imageLight.Draw();
            image.Draw();
        }

        public override void Unload()
        { }

        public override void Destroy()
        { }
    }
}

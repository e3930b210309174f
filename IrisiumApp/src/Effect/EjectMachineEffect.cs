/*
 * A spent machine-gun case: a shell sprite flung with a random velocity that gains one unit of
 * downward speed each step, plus a glow sprite that follows it. Its lifetime is a random 20 to 50
 * counter steps. Update moves, spins and fades the shell, places the glow on it, and flickers the
 * glow, with both shifted by the stage speed. Draw shows the glow only at the high graphics level
 * or above.
 */
using System;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;

namespace IrisiumApp.Effect
{
    /// <summary>
    /// マシンガンのエフェクト
    /// </summary>
    public class EjectMachineEffect : Effect
    {
        private ImageChain image;
        private ImageChain imageLight;
        private LimitCounter aliveCount;
        private GameContainer container;
        private float rotate;
        private float moveX;
        private float moveY;
        private float moveRotate;

        public bool IsActive
        {
            get;
            private set;
        }

        public EjectMachineEffect(GameContainer container, float x, float y)
        {
            this.container = container;

            this.image = new ImageChain(container.Screen, this.container.ChainRender.EffectEjectRifleBullet);
            this.image.Hotspot.Center();
            this.image.Scale.X = 0.7f;
            this.image.Scale.Y = 0.7f;

            this.imageLight = new ImageChain(container.Screen, this.container.ChainRender.EffectEjectLight);
            this.imageLight.Hotspot.Center();

            this.rotate = container.Random.Get(0, 614) / 100f;
            aliveCount = new LimitCounter(this.container.Random.Get(20, 50));
            aliveCount.Start();

            IsActive = true;
            this.image.DrawArea.X = x;
            this.image.DrawArea.Y = y;
            // The case starts with 0 to 8 px toward negative X and 3 to 5 px toward negative Y per
            // step. moveY++ in Update then reverses the rise, so the case arcs.
            moveX = this.container.Random.Get(-8, 0);
            moveY = this.container.Random.Get(-5, -3);
            // The spin is 0.1 to 2.5 radians per step and is subtracted from Rotate in Update.
            moveRotate = this.container.Random.Get(10, 250) / 100f;
        }

        public void Update(int frame, StageEnvironment environment)
        {
            if (this.IsActive == false)
                return;

            this.aliveCount.Update();
            if (this.aliveCount.IsFinish == true) this.IsActive = false;



            this.moveY++;
            // A tenth of the stage SpeedX and SpeedY is taken off each step. For example, SpeedX
            // 40 shifts the case 4 px further toward negative X.
            this.image.DrawArea.X += moveX - environment.SpeedX / 10;
            this.image.DrawArea.Y += moveY - environment.SpeedY / 10;
            this.image.Rotate -= moveRotate;
            this.image.Color.Alpha = (int)(255 * this.aliveCount.Ratio);

            this.imageLight.DrawArea.X = this.image.DrawArea.X;
            this.imageLight.DrawArea.Y = this.image.DrawArea.Y;
            // A Random.Get(0, 5) result of zero picks the dim value of 50 instead of 150, which
            // makes the glow flicker. Both values scale with Ratio.
            if (container.Random.Get(0, 5) != 0) this.imageLight.Color.Alpha = (int)(150 * this.aliveCount.Ratio);
            else imageLight.Color.Alpha = (int)(50 * this.aliveCount.Ratio);
        }

        public void Draw(int frame, StageEnvironment environment)
        {
            if (this.IsActive == false) return;

            this.image.Draw();
            // The glow is skipped below GameGraphic_High.
            if (container.Option.Data.GraphicLevel >= OptionManager.GameGraphic_High) this.imageLight.Draw();
        }

        public void Unload()
        {

        }
    }
}

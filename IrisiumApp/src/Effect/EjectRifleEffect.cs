/*
 * A spent rifle case: a shell sprite launched with a random velocity, given one more unit of
 * downward speed each step, and spun by 0.3 radians per step. A glow sprite tracks it. Both last
 * for a fixed 30-step LimitCounter. The glow's alpha mixes a Ratio-scaled base with random
 * flicker, and Draw shows the glow only at the high graphics level or above.
 */
using System;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;

namespace IrisiumApp.Effect
{
    /// <summary>
    /// ライフルのエフェクト
    /// </summary>
    public class EjectRifleEffect : Effect
    {
        private ImageChain image;
        private ImageChain imageLight;
        private LimitCounter aliveCount;
        private GameContainer container;
        private float rotate;
        private float moveX;
        private float moveY;

        public bool IsActive
        {
            get;
            private set;
        }

        public EjectRifleEffect(GameContainer container, float x, float y)
        {
            this.container = container;

            this.image = new ImageChain(container.Screen, this.container.ChainRender.EffectEjectRifleBullet);
            this.image.Hotspot.Center();
            this.imageLight = new ImageChain(container.Screen, this.container.ChainRender.EffectEjectLight);
            this.imageLight.Hotspot.Center();

            this.rotate = container.Random.Get(0, 614) / 100f;
            aliveCount = new LimitCounter(30);
            aliveCount.Start();

            IsActive = true;
            this.image.DrawArea.X = x;
            this.image.DrawArea.Y = y;
            // The case starts at 1 to 5 px toward negative X and 3 to 10 px toward negative Y per
            // step. Because moveY++ runs before each move, a start of -6 rises 5, then 4, and so
            // on.
            moveX = this.container.Random.Get(-5, -1);
            moveY = this.container.Random.Get(-10, -3);
        }

        public void Update(int frame, StageEnvironment environment)
        {
            if (this.IsActive == false) 
                return;

            this.aliveCount.Update();
            // IsFinish is read after this call's counter update, so IsActive clears on the same
            // call. The case still moves once more on that call.
            if (this.aliveCount.IsFinish == true) this.IsActive = false;

            this.moveY++;
            this.image.DrawArea.X += moveX;
            this.image.DrawArea.Y += moveY;
            this.image.Rotate -= 0.3f;

            // Both the base of 200 and the random 0 to 50 are scaled by Ratio. At Ratio 1 alpha
            // lands in 200 to 250, and at Ratio 0.5 in about 100 to 125.
            this.imageLight.Color.Alpha = (int)(200 * aliveCount.Ratio)
               + (int)( container.Random.Get(0,50) *aliveCount.Ratio);

            // The glow is placed after the shell moves, so both share this step's position.
            this.imageLight.DrawArea.X = this.image.DrawArea.X;
            this.imageLight.DrawArea.Y = this.image.DrawArea.Y;
        }

        public void Draw(int frame, StageEnvironment environment)
        {
            if (this.IsActive == false) return;

            this.image.Draw();

            if (container.Option.Data.GraphicLevel >= OptionManager.GameGraphic_High) this.imageLight.Draw();
        }

        public void Unload()
        {

        }
    }
}

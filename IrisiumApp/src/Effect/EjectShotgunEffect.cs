/*
 * A spent shotgun shell: a single image launched with a random velocity, given one more unit of
 * downward speed each step so it arcs back, and spun by 0.3 radians per step. A 30-step
 * LimitCounter ends it. After that, Update and Draw return at once, and Unload releases the image.
 */
using System;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;

namespace IrisiumApp.Effect
{
    /// <summary>
    /// ショットガンのエフェクト
    /// </summary>
    public class EjectShotgunEffect : Effect
    {
        private Image image;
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

        public EjectShotgunEffect(GameContainer container, float x, float y)
        {
            this.container = container;

            // The image name is built from the type name, so every instance passes the same name
            // string.
            this.image = new Image(container.Screen
                , this.container.Resouce.EffectEjectShotgunBullet
                , this.GetType().Name + "_image");

            this.image.Hotspot.Center();
            this.image.BlendMode = BlendMode.Normal;

            this.rotate = container.Random.Get(0, 614) / 100f;
            aliveCount = new LimitCounter(30);
            aliveCount.Start();

            IsActive = true;
            this.image.DrawArea.X = x;
            this.image.DrawArea.Y = y;
            // The starting velocity matches the rifle case: 1 to 5 px toward negative X and 3 to
            // 10 px toward negative Y per step.
            moveX = this.container.Random.Get(-5, -1);
            moveY = this.container.Random.Get(-10, -3);
        }


        public void Update(int frame, StageEnvironment environment)
        {
            if (this.IsActive == false) 
                return;

            this.aliveCount.Update();
            if (this.aliveCount.IsFinish == true) 
                this.IsActive = false;

            // moveY is incremented before the move, so the first step already uses the start value
            // plus one.
            this.moveY++;
            this.image.DrawArea.X += moveX;
            this.image.DrawArea.Y += moveY;
            this.image.Rotate -= 0.3f;
        }

        public void Draw(int frame, StageEnvironment environment)
        {
            if (this.IsActive == false) 
                return;

            this.image.Draw();
        }

        public void Unload()
        {
            this.image.Unload();
        }
    }
}

/*
 * An additive ball centred at the given point with a random angle, living for 180 counter steps.
 * Each Update sets a jittered scale proportional to Ratio and a near-full alpha. The ball's
 * position never changes after the constructor.
 */
using System;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;

namespace IrisiumApp.Effect
{
    /// <summary>
    /// ラストフラッシュのエフェクト　ラストフラッシュ後の爆発
    /// </summary>
    public class LastFlushBall : Effect
    {
        private Image image;
        private LimitCounter limitCount;
        private GameContainer container;
        private float rotate;

        public bool IsActive
        {
            get;
            private set;
        }

        public LastFlushBall(GameContainer container, float x, float y)
        {
            this.container = container;

            this.image = new Image(container.Screen, this.container.Resouce.EffectLastFlushBall, this.GetType().Name + "_image");
            this.image.Hotspot.Center();

            this.image.BlendMode = BlendMode.Add;

            this.rotate = container.Random.Get(0, 614) / 100f;
            // At 180 steps, this is the longest fixed lifetime among these effects.
            limitCount = new LimitCounter(180);
            this.IsActive = true;
            this.limitCount.Start();
            this.image.DrawArea.X = x;
            this.image.DrawArea.Y = y;
            this.image.Rotate = rotate;
        }


        public void Update(int frame, StageEnvironment environment)
        {
            if (this.IsActive == false)
                return;

            //ちょっと更新
            if (this.limitCount.IsFinish == true)
            {
                // IsFinish is read before the counter update, so deactivation lands one call after
                // the counter finishes.
                this.IsActive = false;
            }
            this.limitCount.Update();

            // Scale is Ratio × (2 + random 0 to 0.5), drawn separately for each axis every step.
            // For example, Ratio 0.5 gives 1.0 to about 1.25, so the ball wobbles while its size
            // follows Ratio.
            this.image.Scale.X =this.limitCount.Ratio * (container.Random.Get(0, 50) / 100f + 2);
            this.image.Scale.Y =this.limitCount.Ratio *  (container.Random.Get(0, 50) / 100f + 2);
            // Alpha ignores Ratio and stays between 200 and about 250 on every step.
            this.image.Color.Alpha = 200+container.Random.Get(0, 50);
        }

        public void Draw(int frame, StageEnvironment environment)
        {
            if (this.IsActive == false)
                return;

            this.image.Draw();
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

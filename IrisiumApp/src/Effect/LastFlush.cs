/*
 * A flickering additive streak. The image is placed at the given point with a random angle and a
 * random whole-number X and Y scale, then lives for a 30-step counter. Update changes only alpha,
 * mixing a Ratio-scaled base with random noise. Position and size stay as the constructor set
 * them.
 */
using System;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;

namespace IrisiumApp.Effect
{
    /// <summary>
    /// ラストフラッシュのエフェクト
    /// </summary>
    public class LastFlush : Effect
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

        public LastFlush(GameContainer container, float x, float y)
        {
            this.container = container;

            this.image = new Image(container.Screen, this.container.Resouce.EffectLastFlush, this.GetType().Name + "_image");
            // The hotspot is (16, 32) rather than the centre, so rotation and scale pivot about
            // that point of the image.
            this.image.Hotspot.X = 16;
            this.image.Hotspot.Y = 32;
            this.image.BlendMode = BlendMode.Add;

            // The angle is a random value from 0 to about 6.14 radians.
            this.rotate = container.Random.Get(0, 614) / 100f;
            limitCount = new LimitCounter(30);
            this.IsActive = true;
            this.limitCount.Start();
            this.image.DrawArea.X = x;
            this.image.DrawArea.Y = y;
            this.image.Rotate = rotate;

            // Each axis gets its own value from Random.Get(1, 3), so the streak can be stretched
            // unevenly.
            this.image.Scale.X = this.container.Random.Get(1, 3);
            this.image.Scale.Y = this.container.Random.Get(1, 3);
        }


        public void Update(int frame, StageEnvironment environment)
        {
            if (this.IsActive == false)
                return;

            //ちょっと更新
            if (this.limitCount.IsFinish == true)
            {
                this.IsActive = false;
            }
            // IsFinish is read before this update, so the flash ends one call after the counter
            // finishes.
            this.limitCount.Update();
            // At Ratio 1 alpha is 200 plus 0 to 50 of noise. At Ratio 0 only the noise remains, so
            // the streak flickers faintly before it ends.
            this.image.Color.Alpha = (int)(this.limitCount.Ratio * 200) + this.container.Random.Get(0,50);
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

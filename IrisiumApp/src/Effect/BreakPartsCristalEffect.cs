/*
 * Scatters one crystal fragment outward from a point. It starts 10 to 50 units away in a random
 * direction and keeps moving along that same angle. Its speed loses 2% per update, and a vertical
 * term that grows by 1 each update is also added to y. A 30-step LimitCounter sets lifetime and
 * fade, and Update tests IsFinish before advancing. Draw applies the spin and an alpha of Ratio
 * times 180 through the image, whose draw area the x and y properties wrap.
 */
using System;
using IrisiumApp.Container;
using Irisium;
using Sce.PlayStation.Core;


namespace IrisiumApp.Effect
{
    /// <summary>
    /// 破壊時のエフェクト
    /// </summary>
    public class BreakPartsCristalEffect : Effect
    {
        // 処理がアクティブか。
        public bool IsActive { get; protected set; }

        private GameContainer container;

        // 画像
        private ImageChain image;

        private LimitCounter limitCount;

        private float rotate;
        private float speed;
        private float gravity;
        private float moveRotate;
        private float angle;

        private float x
        {
            get
            {
                return image.DrawArea.X;
            }
            set
            {
                image.DrawArea.X = value;
            }

        }
        private float y
        {
            get
            {
                return image.DrawArea.Y;
            }
            set
            {
                image.DrawArea.Y = value;
            }
        }

        public BreakPartsCristalEffect(GameContainer container, float x, float y)
        {

            this.container = container;

            // Scale is Random.Get(30, 200) / 100, about 0.3 to 2, on both axes.
            float rate = this.container.Random.Get(30, 200) / 100.0f;

            this.image = new ImageChain(container.Screen, this.container.ChainRender.EffectBreakCrystalParts);
            this.image.Frame.Width = 64;
            this.image.Frame.Height = 64;
            this.image.Hotspot.X = 32;
            this.image.Hotspot.Y = 32;
            this.image.Scale.X = rate;
            this.image.Scale.Y = rate;
            this.image.Frame.Index = this.container.Random.Get(0, 2);

            this.rotate = container.Random.Get(0, 614) / 100f;
            // angle, about 0 to 6.14 radians, is the outward direction. It is used both for the
            // start offset and for every update's motion, while rotate only spins the sprite.
            this.angle = container.Random.Get(0, 614) / 100f;

            this.limitCount = new LimitCounter(30);
            limitCount.Start();

            float range = this.container.Random.Get(10, 50);
            this.x = x + ((float)Irisium.Math.Cos(angle) * range);
            this.y = y + ((float)Irisium.Math.Sin(angle) * range);
            this.gravity = this.container.Random.Get(-10, 0);
            this.moveRotate = this.container.Random.Get(-10, 10) / 50.0f;

            this.IsActive = true;	// 自分自身を活性において生成	
            this.speed = this.container.Random.Get(30,60) / 10.0f;
        }

        public void Update(int frame, IrisiumApp.Stage.StageEnvironment environment)
        {

            if (!this.IsActive)
            {
                return;
            }
            this.speed *= 0.98f;

            if (this.limitCount.IsFinish)
            {
                this.IsActive = false;
            }
            this.limitCount.Update();

            // For example, with angle 0, speed 4 after damping and gravity -5, x grows by 4 and y
            // changes by -5 on this update, and gravity then becomes -4.
            this.y += (float)Irisium.Math.Sin(this.angle) * this.speed + this.gravity;
            this.x += (float)Irisium.Math.Cos(this.angle) * this.speed;
            this.rotate += moveRotate;
            this.gravity++;
        }

        public void Draw(int frame, IrisiumApp.Stage.StageEnvironment environment)
        {

            if (!IsActive)
            {
                return;
            }

            this.image.Rotate = this.rotate;
            this.image.Color.Alpha = (int)(limitCount.Ratio * 180);

            this.image.Draw();
        }

        public void Unload()
        {
        }

    }
}

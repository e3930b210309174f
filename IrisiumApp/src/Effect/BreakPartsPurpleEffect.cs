/*
 * Throws one purple fragment from a point along an arc. Its x and y are stored straight in the
 * image's draw area. On each update a vertical velocity is added to y and then increased by 1, a
 * horizontal velocity is added to x and then cut to 96%, and the spin advances. A 30-step
 * LimitCounter sets lifetime and fade, with IsFinish tested before the counter advances. Draw sets
 * rotation and an alpha of Ratio times 180.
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
    public class BreakPartsPurpleEffect : Effect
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
        private float moveX;
        private float moveRotate;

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

        public BreakPartsPurpleEffect(GameContainer container, float x, float y)
        {

            this.container = container;

            // Scale comes from Random.Get(30, 70) / 100, about 0.3 to 0.7, on both axes of the
            // 32×32 cell.
            float rate = this.container.Random.Get(30, 70) / 100.0f;

            this.image = new ImageChain(container.Screen, this.container.ChainRender.EffectBreakPurpleParts);
            this.image.Frame.Width = 32;
            this.image.Frame.Height = 32;
            this.image.Hotspot.X = 16;
            this.image.Hotspot.Y = 16;
            this.image.Scale.X = rate;
            this.image.Scale.Y = rate;
            this.image.Frame.Index = this.container.Random.Get(0, 4);

            this.rotate = container.Random.Get(0, 614) / 100f;

            this.limitCount = new LimitCounter(30);
            limitCount.Start();
            this.x = x;
            this.y = y;
            // For example, a starting vertical velocity of -6 makes y fall by 6, 5, 4, 3, 2 and 1
            // before it starts to increase.
            this.gravity = this.container.Random.Get(-10, 0);
            // Horizontal velocity is Random.Get(-50, 70) / 10, about -5 to 7, and shrinks by 4%
            // after each move.
            this.moveX = this.container.Random.Get(-50, 70) / 10.0f;
            this.moveRotate = this.container.Random.Get(-10, 10) / 50.0f;

            this.IsActive = true;	// 自分自身を活性において生成	
        }

        public void Update(int frame, IrisiumApp.Stage.StageEnvironment environment)
        {

            if (!this.IsActive)
            {
                return;
            }
            this.speed--;

            if (this.limitCount.IsFinish)
            {
                this.IsActive = false;
            }
            this.limitCount.Update();

            this.y += gravity;
            this.x += moveX;
            this.rotate += moveRotate;
            this.gravity++;
            this.moveX *= 0.96f;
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

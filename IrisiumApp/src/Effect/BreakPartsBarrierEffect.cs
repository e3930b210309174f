/*
 * Throws one barrier fragment from a point in a simple arc. Each update adds a vertical velocity
 * that grows by 1, adds a horizontal velocity that keeps 96% of its value, and spins the sprite,
 * writing straight into the image's draw area. A 60-step LimitCounter sets lifetime and fade.
 * Update checks IsFinish before advancing, so the piece deactivates on the update after the
 * counter finishes. Draw applies the rotation and an alpha of Ratio times 180.
 */
using System;
using Irisium;
using Sce.PlayStation.Core;
using IrisiumApp.Container;

namespace IrisiumApp.Effect
{
    /// <summary>
    /// 破壊時のエフェクト
    /// </summary>
    public class BreakPartsBarrierEffect : Effect
    {
        // 処理がアクティブか。
        public bool IsActive { get; protected set; }

        private GameContainer container;

        //画像
        private ImageChain image;

        private LimitCounter limitCount;

        private float rotate;
        private float speed;
        private float gravity;
        private float moveX;
        private float moveRotate;

        /// <summary>
        /// x and y read and write the image's draw position, so changing them moves the sprite
        /// directly.
        /// </summary>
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

        public BreakPartsBarrierEffect(GameContainer container, float x, float y)
        {

            this.container = container;

            float rate = this.container.Random.Get(100, 200) / 100.0f;

            this.image = new ImageChain(container.Screen, this.container.ChainRender.EffectBreakBarrierParts);
            this.image.Frame.Width = 32;
            this.image.Frame.Height = 32;
            this.image.Hotspot.X = 16;
            this.image.Hotspot.Y = 16;
            this.image.Scale.X = rate;
            this.image.Scale.Y = rate;
            // Frames are 32×32 cells centred on their hotspot, and one cell is picked at random.
            this.image.Frame.Index = this.container.Random.Get(0, 4);

            this.rotate = container.Random.Get(0, 614) / 100f;

            this.limitCount = new LimitCounter(60);
            limitCount.Start();
            this.x = x;
            this.y = y;
            // Vertical velocity starts at zero or below and rises by 1 per update. For example,
            // from -15, y decreases for 15 updates and then increases.
            this.gravity = this.container.Random.Get(-15, 0);
            this.moveX = this.container.Random.Get(-110, 110) / 10.0f;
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

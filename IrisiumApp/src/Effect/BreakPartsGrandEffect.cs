/*
 * Throws one crystal or rock chunk from a point, picking either sheet at random, in an arc. Its
 * vertical velocity grows by 2 per update, and its horizontal velocity keeps 96% of its value.
 * Horizontal motion also subtracts a fifth of the stage environment's SpeedX, so the chunk shifts
 * against that speed. A 30-step LimitCounter sets lifetime. Draw does not fade alpha; instead it
 * scales red, green and blue together by Ratio, so the chunk reaches black at Ratio 0.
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
    public class BreakPartsGrandEffect : Effect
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

        public BreakPartsGrandEffect(GameContainer container, float x, float y)
        {

            this.container = container;

            float rate = this.container.Random.Get(60, 130) / 100.0f;

            // A Random.Get(0, 2) result of 0 picks the crystal sheet, and any other result picks
            // the rock sheet. Both are cut into 64×64 cells centred on their hotspot.
            if (this.container.Random.Get(0, 2) == 0) this.image = new ImageChain(container.Screen, this.container.ChainRender.EffectBreakCrystalParts);
            else this.image = new ImageChain(container.Screen, this.container.ChainRender.EffectBreakGrandParts);
            this.image.Frame.Width = 64;
            this.image.Frame.Height = 64;
            this.image.Hotspot.X = 32;
            this.image.Hotspot.Y = 32;
            this.image.Scale.X = rate;
            this.image.Scale.Y = rate;
            this.image.Frame.Index = this.container.Random.Get(0, 4);

            this.rotate = container.Random.Get(0, 614) / 100f;

            this.limitCount = new LimitCounter(30);
            limitCount.Start();
            this.x = x;
            this.y = y;
            // Vertical velocity starts between -20 and -10 and gains 2 each update. For example,
            // from -16, y decreases for 8 updates and then increases.
            this.gravity = this.container.Random.Get(-20, -10);
            // Horizontal velocity is drawn from -10 to 3, weighted toward negative x.
            this.moveX = this.container.Random.Get(-100, 30) / 10.0f;
            this.moveRotate = this.container.Random.Get(-30, 30) / 50.0f;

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
            // For example, with moveX 2 and SpeedX 10, x changes by 2 - 2 = 0 on this update.
            this.x += moveX - environment.SpeedX / 5f;
            this.rotate += moveRotate;
            this.gravity += 2;
            this.moveX *= 0.96f;
        }

        public void Draw(int frame, IrisiumApp.Stage.StageEnvironment environment)
        {

            if (!IsActive)
            {
                return;
            }

            this.image.Rotate = this.rotate;
            this.image.Color.Red = (int)(limitCount.Ratio * 255);
            this.image.Color.Green = (int)(limitCount.Ratio * 255);
            this.image.Color.Blue = (int)(limitCount.Ratio * 255);

            this.image.Draw();
        }

        public void Unload()
        {
        }

    }
}

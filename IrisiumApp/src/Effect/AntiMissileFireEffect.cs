/*
 * Draws a short additive beam from a start point along a given angle, stretched to a given length,
 * that flickers and then deactivates itself. The constructor sets up the image and starts a
 * 10-step LimitCounter. Update clears IsActive once the counter has finished, and only then
 * advances it. While active, Draw picks a random thickness and alpha, both scaled by the counter's
 * Ratio.
 */
using System;
using Irisium;
using Sce.PlayStation.Core;

namespace IrisiumApp.Effect
{
	/// <summary>
	/// 対ミサイル迎撃エフェクト
	/// </summary>
	public class AntiMissileFireEffect : Effect
	{
		// 処理がアクティブか。
		public bool IsActive { get; private set; }

        // 画像
        private Image image;

        private LimitCounter limitCount;
        private IrisiumApp.Container.GameContainer container;

		public AntiMissileFireEffect (IrisiumApp.Container.GameContainer container,float x,float y,float angle,float renge) {
            this.container = container;
			this.image = new Image (this.container.Screen, this.container.Resouce.EnemyBulletEnergyRifle, this.GetType ().Name + "_image");
			this.image.Frame.Width = 256;
			this.image.Frame.Height = 64;
			this.image.Hotspot.X = 0;
			this.image.Hotspot.Y = 32;
            this.image.BlendMode = Irisium.BlendMode.Add;
			this.image.DrawArea.X = x;
			this.image.DrawArea.Y = y;
			this.image.Rotate = angle;
			// The frame is 256 wide and its hotspot is on the left edge, so dividing by 256 makes
			// the drawn length equal renge; for example, renge 128 gives scale 0.5.
			this.image.Scale.X = renge / 256;
			this.limitCount = new LimitCounter (10);
			this.limitCount.Start ();

			this.IsActive = true;	// 自分自身を活性において生成	

		}

		public void Update (int frame, IrisiumApp.Stage.StageEnvironment environment) {

			if (!this.IsActive) {
				return;
			}

			// カウントが終了してたらアクションの終了
			if (this.limitCount.IsFinish) {
				this.IsActive = false;
			}

			// カウントを進める
			this.limitCount.Update ();

		}

		public void Draw (int frame, IrisiumApp.Stage.StageEnvironment environment) {

			if (!this.IsActive) {
				return;
			}

			// それっぽい感じで見えるように
			this.image.Scale.Y = this.container.Random.Get (0, 100) / 100f * this.limitCount.Ratio;
			this.image.Color.TopLeft.Alpha = this.container.Random.Get (50, (int)(this.limitCount.Ratio * 200) + 50);
			this.image.Draw ();
		}

		public void Unload () {
            if (this.image != null)
            {
                this.image.Unload();
            }
		}

	}
}

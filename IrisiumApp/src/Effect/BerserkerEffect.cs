/*
 * Plays a one-shot additive burst at a point with a random rotation. It grows in scale while its
 * alpha follows a sine curve over a 10-step LimitCounter. Update advances the counter before
 * testing IsFinish and still applies growth and alpha on the update that deactivates it. Draw
 * renders only while active, and Unload releases the image.
 */
using System;
using Irisium;
using Sce.PlayStation.Core;


namespace IrisiumApp.Effect
{
	/// <summary>
	/// 破壊時のエフェクト
	/// </summary>
	public class BerserkerEffect : Effect
	{
		// 処理がアクティブか。
		public bool IsActive { get; private set; }

        // 画像
        private Image image;

        private LimitCounter limitCount;
        private IrisiumApp.Container.GameContainer container;

		public BerserkerEffect (IrisiumApp.Container.GameContainer container, float x, float y) {
            this.container = container;
			this.image = new Image (this.container.Screen, this.container.Resouce.EffectBerserker, this.GetType ().Name + "_image");
			this.image.Hotspot.Center ();
			this.image.BlendMode = Irisium.BlendMode.Add;
			this.image.DrawArea.X = x;
			this.image.DrawArea.Y = y;
			// Random.Get up to PI*200, divided by 100, gives a rotation of about 0 to 2π radians
			// in steps of 0.01.
			this.image.Rotate = (float)(this.container.Random.Get(0, (int)(Irisium.Math.PI * 200)) / 100f);
			this.image.Scale.X = 0;
			this.image.Scale.Y = 0;
			this.limitCount = new LimitCounter (10);
			this.limitCount.Start ();

			this.IsActive = true;	// 自分自身を活性において生成	

		}

		public void Update (int frame, IrisiumApp.Stage.StageEnvironment environment) {

			if (!this.IsActive) {
				return;
			}

			this.limitCount.Update ();

			// カウントが終了してたらアクションの終了
			if (this.limitCount.IsFinish) {
				this.IsActive = false;
			}

			this.image.Scale.X += 0.7f * this.limitCount.Ratio;
			this.image.Scale.Y += 0.7f * this.limitCount.Ratio;
			// sin(Ratio×π) is 0 at Ratio 0 and at Ratio 1, so alpha peaks at 255 when Ratio is
			// 0.5.
			this.image.Color.Alpha = (int)(255 * System.Math.Sin (this.limitCount.Ratio * Irisium.Math.PI));
		}

		public void Draw(int frame,IrisiumApp.Stage.StageEnvironment environment){
			if (!this.IsActive) {
				return;
			}
			this.image.Draw ();
		}

		public void Unload () {
			this.image.Unload ();
		}

	}
}

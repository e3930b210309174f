/*
 * Plays an explosion flash at a randomly offset point near the given position. It steps through
 * the Delay, In, Active and Out phases, all timed by one LimitCounter that is restarted at each
 * phase change. Update advances the counter before the switch, so a phase sees IsFinish on the
 * same update that drives it. Draw renders the main image in In, Active and Out. It also draws the
 * glow image at the main image's position whenever the graphics level is not below
 * GameGraphic_High.
 */
using System;
using Irisium;
using Sce.PlayStation.Core;


namespace IrisiumApp.Effect
{
	/// <summary>
	/// 破壊時のエフェクト
	/// </summary>
	public class BreakExplodeEffect : Effect
	{
		// 処理がアクティブか。
		public bool IsActive { get; private set; }

        // 画像
        private ImageChain image;
        private ImageChain lightImage;

        private float rotate;
        private float speed; //爆破力
        private Status status;
        private LimitCounter statusCounter;
        private IrisiumApp.Container.GameContainer container;

        enum Status { Delay, In, Active, Out }
        
        public BreakExplodeEffect(IrisiumApp.Container.GameContainer container, float x, float y, int renge, float speed)
            : this(container, x, y, renge, speed, 0)
        {
        }

        /// <summary>
        /// delay counts the counter steps before the flash starts. Zero or a negative value goes
        /// straight to In with a 3-step counter, while leaving Delay starts In with 2 steps.
        /// </summary>
        public BreakExplodeEffect(IrisiumApp.Container.GameContainer container, float x, float y, int renge, float speed, int delay)
		{
            this.container = container;
            this.image = new ImageChain(container.Screen, this.container.ChainRender.EffectBreakExplode);
            this.image.Hotspot.Center();
            this.lightImage = new ImageChain(container.Screen, this.container.ChainRender.EffectBreakExplodeLight);
            this.lightImage.Hotspot.Center();
            this.statusCounter = new LimitCounter();
            if (delay > 0)
            {
                this.status = Status.Delay;
                this.statusCounter.Start(delay);
            }
            else
            {
                this.status = Status.In;
                this.statusCounter.Start(3);
            }
			this.IsActive = true;	// 自分自身を活性において生成	
			this.speed = speed;
			// Each offset is drawn from -renge to renge, so the flash lands inside a square around
			// (x, y). Atan2(offsetY, offsetX) records the direction of that offset from the
			// centre.
			float offsetX = this.container.Random.Get(renge * -1, renge);
			float offsetY = this.container.Random.Get(renge * -1, renge);
            this.image.DrawArea.X = x + offsetX;
            this.image.DrawArea.Y = y + offsetY;
			this.rotate = Irisium.Math.Atan2 (offsetY, offsetX);
		}

		public void Update (int frame, IrisiumApp.Stage.StageEnvironment environment) {

			if (!this.IsActive) {
				return;
			}

            this.statusCounter.Update();
			int alpha = 0;
			switch (this.status) {
                case Status.Delay:
                    if (this.statusCounter.IsFinish)
                    {
                        this.status = Status.In;
                        this.statusCounter.Start(2);
                    }
				    break;
			    case Status.In:
                    // Scale is 1.2 at Ratio 0 and 0.2 at Ratio 1; for example, Ratio 0.5 gives
                    // 0.7.
                    this.image.Scale.X = ((1 - this.statusCounter.Ratio) * 1) + 0.2f;
                    this.image.Scale.Y = ((1 - this.statusCounter.Ratio) * 1) + 0.2f;
    
                    if (this.statusCounter.IsFinish)
                    {
				        this.status = Status.Active;
				        this.statusCounter.Start(5);
			        }
				    break;
			    case Status.Active:
				    // Each update jitters the scale a few percent around 1 and redraws alpha
				    // between about 200 and 255, and both images share that flicker.
				    float size = this.container.Random.Get (-3, 3) / 100f;
				    this.image.Scale.X = 1 +size;
				    this.image.Scale.Y = 1 +size;
                    alpha = this.container.Random.Get(200, 255);
                    this.image.Color.Alpha = alpha;
                    this.lightImage.Color.Alpha = alpha;

				    this.image.Color.Red = 255; 
				    this.image.Color.Green = 255;
				    this.image.Color.Blue = 255;

				    // カウントが終了してたら終わらせる
				    if (this.statusCounter.IsFinish) {
					    this.status = Status.Out;
					    this.statusCounter.Start(5);
				    }
				    break;
			    case Status.Out:

				    // 見えなくさせていく
                    alpha = (int)(this.statusCounter.Ratio * 255);
                    this.image.Color.Alpha = alpha;
                    this.lightImage.Color.Alpha = alpha;
                    // While fading, scale is 1.5 at Ratio 0 and 0.8 at Ratio 1, and alpha is Ratio
                    // times 255.
                    this.image.Scale.X = ((1 - this.statusCounter.Ratio) * 0.7f) + 0.8f;
                    this.image.Scale.Y = ((1 - this.statusCounter.Ratio) * 0.7f) + 0.8f;

                    // カウントが終了してたら終わらせる
				    if (this.statusCounter.IsFinish) {
                        this.IsActive = false;
				    }
				    break;
			    }
                // This runs after every phase, Delay included, so the glow always stays at 1.5
                // times the main image's current scale.
                this.lightImage.Scale.X = this.image.Scale.X * 1.5f;
                this.lightImage.Scale.Y = this.image.Scale.Y * 1.5f;
                this.speed *= 0.9f;
		}

		public void Draw (int frame, IrisiumApp.Stage.StageEnvironment environment) {
			if (!this.IsActive) {
				return;
			}

			// 状態により処理を分ける
			switch (this.status) {
			case Status.In:
                this.image.Draw();
				break;
			case Status.Active:
                this.image.Draw();
				break;
			case Status.Out:
                this.image.Draw();
				break;
            }
            //光
            if (!(this.container.Option.Data.GraphicLevel < IrisiumApp.Container.OptionManager.GameGraphic_High))
                this.lightImage.Draw(this.image.DrawArea.X, this.image.DrawArea.Y);
		}

		public void Unload () {
		}

	}
}

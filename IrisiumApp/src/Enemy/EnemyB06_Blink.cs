/*
 * Draws one fading afterimage of the boss, offset sideways from a centre point, for a 15-frame
 * blink in or out. Start places it and arms the counter, then Update moves it and sets its alpha
 * while Draw shows it until the counter finishes and the status returns to Disable.
 */
using System;
using Irisium;
using IrisiumApp.Container;
namespace IrisiumApp.Enemy
{
	// EnemyBody06_Blink
	public class EnemyB06_Blink
	{
		private ImageChain image;
		private IrisiumApp.Container.GameContainer container;
		private EnemyB06_Blink.Status status;
		private LimitCounter statusCounter;
		private float x;
		private float y;
		private float bodyX;
		private float bodyY;
		private int blinkIndex;
		private int ImageIndex;

		public EnemyB06_Blink(GameContainer container)
		{
			this.container = container;
			image = new ImageChain(this.container.Screen, container.ChainRender.EnemySetBoss6Blink);
			image.Frame.Width = 128;
			image.Frame.Height = 128;
			image.Hotspot.X = 64.0f;
			image.Hotspot.Y = 64.0f;
			image.Scale.X = 1.0f;
			image.Scale.Y = 1.0f;
			statusCounter = new LimitCounter();
			status = Status.Disable;
		}
		public void Start(EnemyB06_Blink.Status status,float x, float y,int blinkIndex,float rotate,int ImageIndex)
		{
			this.status = status;
			this.blinkIndex = blinkIndex;
			bodyX = x;
			bodyY = y;
			this.x = x;
			this.y = y;
			image.Rotate = rotate;
			this.ImageIndex = ImageIndex;
			statusCounter.Start(15);
			image.Color.Alpha = 0;


		}
		public void Update(int frame)
		{
			if (status == Status.Disable) return;

			statusCounter.Update();
			switch (status)
			{
				case EnemyB06_Blink.Status.In:
					// In spreads the copy out from bodyX by 70 pixels per unit of blinkIndex
					// scaled by Ratio; for blinkIndex -2 at Ratio 1 that is bodyX - 140.
					x = bodyX + statusCounter.Ratio * 70.0f * blinkIndex;
					// Alpha is highest for index 0 and drops as abs(blinkIndex) nears BlinkCount /
					// 2 (integer division). In uses (1 - Ratio) where Out uses Ratio, so the two
					// fade in opposite directions.
					image.Color.Alpha = (int)(80.0f * (EnemyB06.BlinkCount / 2 - Irisium.Math.Abs(blinkIndex))*(1.0f-statusCounter.Ratio));
					break;
				case EnemyB06_Blink.Status.Out:
					// Out adds to the current x each frame instead of offsetting from bodyX, so
					// the drift builds up over the whole phase.
					x = x + statusCounter.Ratio * 5.0f * blinkIndex;
					image.Color.Alpha = (int)(80.0f * (EnemyB06.BlinkCount / 2 - Irisium.Math.Abs(blinkIndex)) * statusCounter.Ratio);
					break;
			}

			if (statusCounter.IsFinish) status = Status.Disable;
		}
		public void Draw(int frame)
		{
			if (status == Status.Disable) return;

			image.Frame.Index = ImageIndex;
			image.Draw(x, y);
		}
		public void Unload()
		{

		}
		public enum Status 
		{
			Disable,
			Out,
			In,
		}
	}
}

/*
 * Shows a single red afterimage that fades out over a few frames. `Start` sets its position and
 * lifetime in frames, `Update` counts the lifetime down and sets alpha from it, and `Draw` does
 * nothing once the count reaches zero.
 */
using System;
using Irisium;
using IrisiumApp.Container;

namespace IrisiumApp.Enemy
{
    public class EnemyP06_Blink
    {
		private ImageChain image;
		private float x, y;
		private GameContainer container;

		private int blinkFrameMax;
		private int blinkFrame;

		public EnemyP06_Blink(GameContainer container)
		{
			this.container = container;

			// 画像の初期化
			image = new ImageChain(this.container.Screen, container.ChainRender.EnemySetLittle);
			image.Frame.Width = 64;
			image.Frame.Height = 64;
			image.Frame.Index = 7;
			image.Hotspot.X = 64f / 2f;
			image.Hotspot.Y = 64f / 2f;

			image.Color.Red = 255;
			image.Color.Green = 0;
			image.Color.Blue = 0;

			// Alpha is the remaining frames divided by this value, so lifetimes above 10 begin at
			// full opacity or more.
			blinkFrameMax = 10;
		}

		/// <summary>
		/// 解放
		/// </summary>
		public void Unload()
		{

		}

		/// <summary>
		/// 残像を起動する。
		/// </summary>
		public void Start(int blinkCount, float x, float y)
		{
			// The lifetime is counted in `Update` calls; each call removes one frame.
			this.blinkFrame = blinkCount;
			image.DrawArea.X = x;
			image.DrawArea.Y = y;
		}

		public void Update(int frame)
		{
			if (blinkFrame == 0) return;
			blinkFrame--;
			// For example, `Start(4)` followed by one update leaves 3 frames, giving an alpha of
			// (int)(3/10*255)=76.
			image.Color.Alpha = (int)(blinkFrame / (float)blinkFrameMax * 255);
		}

		public void Draw(int frame)
		{
			if (blinkFrame == 0) return;
			image.Draw();
		}
    }
}

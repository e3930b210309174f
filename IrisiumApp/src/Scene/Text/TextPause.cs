/*
 * Shows the PAUSE caption, cell 5, a third of the way down the window at 1.5 times size with
 * additive blending. While Active it replaces the base alpha with a slow pulse.
 */
using System;
using Sce.PlayStation.Core;
using Irisium;

namespace IrisiumApp.Scene.Text
{
	/// <summary>
	/// PAUSE表記用のクラス
	/// </summary>
	public class TextPause : Text
	{
		float alphaSeed;
		#region /* 公開メソッド定義  */
		// コンストラクタ
		public TextPause( IrisiumApp.Container.GameContainer container )
				:base(container)
		{
			//------- イメージの読み込み ------//
			image = new Image(container.Screen, container.Resouce.UiText, this.GetType().Name+"_image");
		
			//------- イメージのフレーム設定 ------//
			image.Frame.Width		= 512;
			image.Frame.Height		= 64;
			image.Frame.Index 		= 5;

			//------- イメージの中心位置の設定 ------//		
			image.Hotspot.X		= 256;
			image.Hotspot.Y		= 32;
					
			//------- 拡大・縮小率の設定 ------//
			image.Scale.X	= 1.5f;
			image.Scale.Y	= 1.5f;
			
			//------- ブレンドモードの設定 -------//
			image.BlendMode 	= BlendMode.Add;
			
			//------- イメージの描画位置 ------//
			image.DrawArea.X		= container.WindowWidth/2f;
			image.DrawArea.Y		= container.WindowHeight/3f;
		}
		
		// 更新モジュール
		public override void Update( int frame )
		{
			base.Update(frame);
			
			// 透明度を調整する
			if( status == Status.Active ) {
				alphaSeed += 0.2f;
				// base.Update writes 255 first and this line replaces it. alphaSeed grows by 0.2
				// per update, so the alpha swings between 150 and 250, with one cycle about every
				// 31 updates.
				image.Color.Alpha = (int)(Irisium.Math.Cos(alphaSeed)*50+200);
			}
		}
		#endregion
	}
}

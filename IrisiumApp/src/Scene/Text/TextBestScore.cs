/*
 * Shows the yellow best-score label, cell 6 of the result text sheet, with its top-left corner at
 * the given point and scaled to 0.7. It keeps the base fade timing but sets the alpha again in
 * Draw, so the Active state pulses instead of staying at 255.
 */
using System;
using Sce.PlayStation.Core;
using Irisium;

namespace IrisiumApp.Scene.Text
{
	/// <summary>
	/// ベストスコア
	/// </summary>
	public class TextBestScore : Text
	{
		#region /* 公開メソッド定義  */
		// コンストラクタ
		public TextBestScore( IrisiumApp.Container.GameContainer container, float x, float y  )
			:base(container)
		{
			//------- イメージの読み込み ------//
			image = new Image(container.Screen, container.Resouce.UiResultText, this.GetType().Name+"_image");
		
			//------- イメージのフレーム設定 ------//
			image.Frame.Width		= 512;
			image.Frame.Height		= 32;
			image.Frame.Index 		= 6;

			//------- イメージの中心位置の設定 ------//		
			image.Hotspot.X		= 0;
			image.Hotspot.Y		= 0;
					
			//------- 拡大・縮小率の設定 ------//
			image.Scale.X	= 0.7f;
			image.Scale.Y	= 0.7f;
			
			//------- イメージの描画位置 ------//
			image.DrawArea.X		= x;
			image.DrawArea.Y		= y;
			
			//------- イメージの描画色 ------//
			image.Color.Red = 255;
			image.Color.Green = 255;
			image.Color.Blue = 0;
		}
		
		// 描画
		public override void Draw( int frame )
		{
			//------- ステータスチェック ------//
			if( status == Status.Disable )
				return;
			
			//------- ステータスの確認　-------//
			switch( status )
			{
				case Status.In:;
					image.Color.Alpha = (int)(255*(1-statusCounter.Ratio));
					break;
				
				case Status.Active:;
					// Sin of frame/2 swings the alpha between 50 and 250 around 150. For example,
					// frame 3 gives Sin(1.5) of about 0.997 and an alpha of 249.
					image.Color.Alpha = (int)(Irisium.Math.Sin(frame/2f)*100)+150;
					break;
				
				case Status.Out:;
					image.Color.Alpha = (int)(255*statusCounter.Ratio);
					break;
					
			}
			
			image.Draw();
		}
		#endregion
	}
}

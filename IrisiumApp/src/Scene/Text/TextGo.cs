/*
 * Shows the GO caption, cell 1 of the text sheet, at the window centre at twice its size, and
 * stretches it away as it leaves. outFrameMax is 3 against an inFrameMax of 10, so its fade-out is
 * much shorter than its fade-in.
 */
using System;
using Sce.PlayStation.Core;
using Irisium;

namespace IrisiumApp.Scene.Text
{
	/// <summary>
	/// GOの表記表記用のクラス
	/// </summary>
	public class TextGo : Text
	{
		#region /* 公開メソッド定義  */
		// コンストラクタ
		public TextGo( IrisiumApp.Container.GameContainer container )
			:base(container)
		{
			//------- イメージの読み込み ------//
			image = new Image(container.Screen, container.Resouce.UiText, this.GetType().Name+"_image");
		
			//------- イメージのフレーム設定 ------//
			image.Frame.Width		= 512;
			image.Frame.Height		= 64;
			image.Frame.Index 		= 1;

			//------- イメージの中心位置の設定 ------//		
			image.Hotspot.X		= 256;
			image.Hotspot.Y		= 32;
					
			//------- 拡大・縮小率の設定 ------//
			image.Scale.X	= 2.0f;
			image.Scale.Y	= 2.0f;
			
			//------- ブレンドモードの設定 -------//
			image.BlendMode 	= BlendMode.Add;
			
			//------- イメージの描画位置 ------//
			image.DrawArea.X		= container.WindowWidth/2f;
			image.DrawArea.Y		= container.WindowHeight/2f;
			
			//------- フレーム数初期化 ------//
			inFrameMax = 10;
			outFrameMax = 3;
		}
		
		// 更新
		public override void Update( int frame )
		{
			base.Update(frame);
			
			if( status == Status.Out ) {
				// During Out the width becomes 2+7*(1-Ratio) and the height 2*Ratio. At a Ratio of
				// 0.5 that is 5.5 wide and 1 high, and any other status resets both to 2.
				image.Scale.X	= 2.0f+(1-statusCounter.Ratio)*7;
				image.Scale.Y	= statusCounter.Ratio*2;
			}
			else {
				image.Scale.X	= 2.0f;
				image.Scale.Y	= 2.0f;
			}
		}
		#endregion
	}
}

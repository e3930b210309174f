/*
 * Sets up the base caption with cell 2 of the text sheet, centred horizontally at a fixed height
 * of 120, enlarged 1.5 times and blended additively. Fading and drawing come unchanged from Text.
 */
using System;
using Sce.PlayStation.Core;
using Irisium;

namespace IrisiumApp.Scene.Text
{
	/// <summary>
	/// CLEAR表記用のクラス
	/// </summary>
	public class TextClear : Text
	{
		#region /* 公開メソッド定義  */
		// コンストラクタ
		public TextClear( IrisiumApp.Container.GameContainer container )
			:base(container)
		{
			//------- イメージの読み込み ------//
			image = new Image(container.Screen, container.Resouce.UiText, this.GetType().Name+"_image");
		
			//------- イメージのフレーム設定 ------//
			image.Frame.Width		= 512;
			image.Frame.Height		= 64;
			image.Frame.Index 		= 2;

			//------- イメージの中心位置の設定 ------//		
			image.Hotspot.X		= 256;
			// 256,32 is the centre of the 512 by 64 cell, so DrawArea marks the middle of the
			// caption.
			image.Hotspot.Y		= 32;
					
			//------- 拡大・縮小率の設定 ------//
			image.Scale.X	= 1.5f;
			image.Scale.Y	= 1.5f;
			
			//------- ブレンドモードの設定 -------//
			image.BlendMode 	= BlendMode.Add;
			
			//------- イメージの描画位置 ------//
			image.DrawArea.X		= container.WindowWidth/2f;
			image.DrawArea.Y		= 120;
		}
		#endregion
	}
}

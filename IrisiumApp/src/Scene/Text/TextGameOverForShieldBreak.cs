/*
 * Sets up the base caption with cell 3 of the text sheet, centred on the window's width at a third
 * of its height, enlarged 1.5 times and blended additively. Fading and drawing are left to Text.
 */
using System;
using Sce.PlayStation.Core;
using Irisium;

namespace IrisiumApp.Scene.Text
{
	/// <summary>
	/// シールドブレイクによるゲームオーバー表記用クラス
	/// </summary>
	public class TextGameOverForShieldBreak : Text
	{
		#region /* 公開メソッド定義  */
		// コンストラクタ
		public TextGameOverForShieldBreak( IrisiumApp.Container.GameContainer container )
			:base(container)
		{
			//------- イメージの読み込み ------//
			image = new Image(container.Screen, container.Resouce.UiText, this.GetType().Name+"_image");
		
			//------- イメージのフレーム設定 ------//
			image.Frame.Width		= 512;
			image.Frame.Height		= 64;
			image.Frame.Index 		= 3;

			//------- イメージの中心位置の設定 ------//		
			image.Hotspot.X		= 256;
			// 256,32 is the middle of the 512 by 64 cell, so DrawArea gives the caption's centre.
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
		#endregion
	}
}

/*
 * Shows cell 3 of the result text sheet as a label anchored at its top-left corner on the given
 * point, scaled to 0.7. It uses the base fade and drawing unchanged.
 */
using System;
using Sce.PlayStation.Core;
using Irisium;

namespace IrisiumApp.Scene.Text
{
	/// <summary>
	/// ライフ
	/// </summary>
	public class TextResultLife : Text
	{
		#region /* 公開メソッド定義  */
		// コンストラクタ
		public TextResultLife( IrisiumApp.Container.GameContainer container, float x, float y  )
			:base(container)
		{
			//------- イメージの読み込み ------//
			image = new Image(container.Screen, container.Resouce.UiResultText, this.GetType().Name+"_image");
		
			//------- イメージのフレーム設定 ------//
			image.Frame.Width		= 512;
			image.Frame.Height		= 32;
			image.Frame.Index 		= 3;

			//------- イメージの中心位置の設定 ------//		
			image.Hotspot.X		= 0;
			// A 0,0 hotspot anchors the label by its top-left corner at x and y.
			image.Hotspot.Y		= 0;
					
			//------- 拡大・縮小率の設定 ------//
			image.Scale.X	= 0.7f;
			image.Scale.Y	= 0.7f;
			
			//------- イメージの描画位置 ------//
			image.DrawArea.X		= x;
			image.DrawArea.Y		= y;
		}
		#endregion
	}
}

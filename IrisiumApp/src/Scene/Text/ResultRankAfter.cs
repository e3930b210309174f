/*
 * Draws the rank panel that slides in from the left during the rank-change animation.
 * ResultRankManager passes the rotate counter's Ratio and the rank value minus one. That Ratio
 * drives the alpha, the scale and the x offset together.
 */
using System;
using Sce.PlayStation.Core;
using Irisium;

namespace IrisiumApp.Scene.Text
{
	/// <summary>
	/// 「次」の評価
	/// </summary>
	public class ResultRankAfter
	{
		#region /* フィールド定義 */
		IrisiumApp.Container.GameContainer	container = null;							// リソースコンテナクラスへの参照				
		Image 				 image = null;												// イメージ    	
		#endregion

		#region /* 公開メソッド定義  */
		// コンストラクタ
		public ResultRankAfter( IrisiumApp.Container.GameContainer container )
		{
			//------- イメージの読み込み ------//
			image = new Image(container.Screen, container.Resouce.UiRank, this.GetType().Name+"_image");
			
			//------- イメージのフレーム設定 ------//
			image.Frame.Width		= 64;
			image.Frame.Height		= 64;
			image.Frame.Index 		= 0;

			//------- イメージの中心位置の設定 ------//		
			image.Hotspot.X		= 32;
			image.Hotspot.Y		= 32;
		}
		
		// 描画
		public void Draw( int frame, float centerX, float centerY, float ratio, int rankIndex )
		{			
			//------- 表示フレーム番号設定 ------//
			image.Frame.Index 	= rankIndex;
			
			//------- 透明度の設定 ------//
			image.Color.TopLeft.Alpha			= (int)(250*ratio);
			image.Color.BottomLeft.Alpha		= (int)(250*ratio);
			// The left corners go from 0 at Ratio 0 to 250 at Ratio 1, and the right corners from
			// 150 to 250, so a left-to-right gradient evens out as the panel arrives.
			image.Color.TopRight.Alpha			= 150+(int)(100*ratio);
			image.Color.BottomRight.Alpha		= 150+(int)(100*ratio);
				
			//------- 拡大・縮小率の設定 ------//
			image.Scale.X	= 0.5f + 0.5f * ratio;
			// The scale grows from 0.5 to 1. The Draw below places the panel (Ratio-1)*PanelWidth
			// from the centre: 50 left at Ratio 0, centred at Ratio 1.
			image.Scale.Y	= 0.5f + 0.5f * ratio;
			
			//------- 描画 ------//
			image.Draw(centerX+ratio*ResultRankManager.PanelWidth-ResultRankManager.PanelWidth,centerY);
		}

		// イメージの開放
		public void Unload()
		{
			image.Unload();
		}
		#endregion
	}
}

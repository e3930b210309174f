/*
 * Draws the current rank panel. As the rotate counter's Ratio rises, it shrinks, fades and moves
 * right, making room for the panel that ResultRankAfter slides in.
 */
using System;
using Sce.PlayStation.Core;
using Irisium;

namespace IrisiumApp.Scene.Text
{
	/// <summary>
	/// 結果シーンの評価用クラス
	/// </summary>
	public class ResultRankNow
	{		
		#region /* フィールド定義 */
		IrisiumApp.Container.GameContainer	container = null;							// リソースコンテナクラスへの参照				
		Image 				 image = null;												// イメージ    	
		#endregion

		#region /* 公開メソッド定義  */
		// コンストラクタ
		public ResultRankNow( IrisiumApp.Container.GameContainer container )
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
			image.Color.TopLeft.Alpha			= 100+(int)(150*(1-ratio));
			image.Color.BottomLeft.Alpha		= 100+(int)(150*(1-ratio));
			image.Color.TopRight.Alpha			= (int)(255*(1-ratio));
			// At Ratio 0 the left corners are 250 and the right corners 255. At Ratio 1 they drop
			// to 100 and 0.
			image.Color.BottomRight.Alpha		= (int)(255*(1-ratio));

			//------- 拡大・縮小率の設定 ------//
			image.Scale.X	= 0.5f + 0.5f * (1-ratio);
			// The scale falls from 1 at Ratio 0 to 0.5 at Ratio 1. The Draw below moves the panel
			// from the centre to PanelWidth, 50 units, to the right.
			image.Scale.Y	= 0.5f + 0.5f * (1-ratio);

			//------- 描画 ------//
			image.Draw(centerX+ratio*ResultRankManager.PanelWidth,centerY);
		}

		// イメージの開放
		public void Unload()
		{
			image.Unload();
		}
		#endregion
	}
}

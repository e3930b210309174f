/*
 * Draws the faint half-size panel to the right of the current rank, using the rank value plus one
 * from ResultRankManager. As the Ratio it receives rises, the panel moves further right and fades
 * out.
 */
using System;
using Sce.PlayStation.Core;
using Irisium;

namespace IrisiumApp.Scene.Text
{
	/// <summary>
	/// 前
	/// </summary>
	public class ResultRankBefore
	{
		#region /* フィールド定義 */
		IrisiumApp.Container.GameContainer	container = null;					// リソースコンテナクラスへの参照				
		Image 				 image = null;							// イメージ    	
		#endregion

		#region /* 公開メソッド定義  */
		// コンストラクタ
		public ResultRankBefore( IrisiumApp.Container.GameContainer container )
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
			image.Color.TopLeft.Alpha			= (int)(100*(1-ratio));
			image.Color.BottomLeft.Alpha		= (int)(100*(1-ratio));
			// Only the left corners carry alpha, from 100 at Ratio 0 down to 0 at Ratio 1, so the
			// panel fades toward its right edge.
			image.Color.TopRight.Alpha			= 0;
			image.Color.BottomRight.Alpha		= 0;
				
			//------- 拡大・縮小率の設定 ------//
			image.Scale.X	= 0.5f;
			// The panel stays at half size. The Draw below puts it (Ratio+1)*PanelWidth right of
			// the centre: 50 at Ratio 0 and 100 at Ratio 1.
			image.Scale.Y	= 0.5f;
			
			//------- 描画 ------//
			image.Draw(centerX+ratio*ResultRankManager.PanelWidth+ResultRankManager.PanelWidth,centerY);
		}

		// イメージの開放
		public void Unload()
		{
			image.Unload();
		}
		#endregion
	}
}

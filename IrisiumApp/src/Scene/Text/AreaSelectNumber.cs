/*
 * Wraps one rotated 16 by 32 cell of the result-number sheet. The owner picks the cell with
 * SetNumber and draws it at a point with an alpha it passes in, so this class keeps no fade state
 * of its own.
 */
using System;
using Sce.PlayStation.Core;
using Irisium;

namespace IrisiumApp.Scene.Text
{
	/// <summary>
	/// 数字を表示するためのクラス
	/// </summary>
	public class AreaSelectNumber
	{
		#region /* フィールド定義 */
		IrisiumApp.Container.GameContainer	container = null;							// リソースコンテナクラスへの参照
		Image  					image = null;											// イメージ			
		#endregion

		#region /* 公開メソッド定義  */
		// コンストラクタ
		public AreaSelectNumber( IrisiumApp.Container.GameContainer container )
		{
			this.container = container;
			
			//------- イメージの読み込み ------//
			image = new Image(this.container.Screen, this.container.Resouce.UiResultNumber, this.GetType().Name+"_image");
			
			//------- イメージのフレーム設定 ------//
			image.Frame.Width		= 16;
			image.Frame.Height		= 32;
			
			//------- 拡大・縮小率の設定 ------//
			image.Scale.X	= 1.0f;
			image.Scale.Y	= 1.0f;
					
			//------- イメージの回転度数 ------//		
			image.Rotate		= (float)Irisium.Math.PI/2;
		}
		
		// 指定番号の設定
		public void SetNumber( int number )
		{
			// The number is used directly as the cell index, so the caller decides which values
			// map to digits or to other cells.
			image.Frame.Index = number;
		}
		
		// 描画
		public void Draw( float x, float y, int alpha )
		{
			//------- 透明度の設定 ------//
			image.Color.Alpha		= alpha;
						
			//------- 描画 ------//
			image.Draw(x,y);
		}

		// イメージの開放
		public void Unload()
		{
			image.Unload();
		}
		#endregion
	}
}

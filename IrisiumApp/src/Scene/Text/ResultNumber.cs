/*
 * Wraps one 16 by 32 cell of the result-number sheet that is re-aimed on every draw. Draw sets the
 * cell index and the alpha and then draws, so one object can show a different digit each frame.
 * The bonus and combo texts each keep an array of these, one object per place.
 */
using System;
using Sce.PlayStation.Core;
using Irisium;

namespace IrisiumApp.Scene.Text
{
	/// <summary>
	/// 数字を表示するためのクラス
	/// </summary>
	public class ResultNumber
	{
		#region /* フィールド定義 */
		IrisiumApp.Container.GameContainer	container = null;							// リソースコンテナクラスへの参照
		Image  					image = null;											// イメージ			
		#endregion

		#region /* 公開メソッド定義  */
		// コンストラクタ
		public ResultNumber( IrisiumApp.Container.GameContainer container )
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
		}
		
		//------- 描画 ------//
		public void Draw( float x, float y, int index, int alpha )
		{	
			//------- 番号の設定 ------//
			image.Frame.Index = index;
			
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

/*
 * Draws one cell of the area-name sheet, turned a quarter turn about its centre, with an alpha set
 * by a four-state status and a LimitCounter. Start and End set the status to In or Out and restart
 * the counter with 10. Update advances the counter only while the status is not Disable. Draw
 * reads the counter's Ratio to choose the alpha, then draws at the given point. Until Start is
 * called, Update and Draw do nothing.
 */
using System;
using Sce.PlayStation.Core;
using Irisium;

namespace IrisiumApp.Scene.Text
{
	/// <summary>
	/// エリア選択シーンのエリア名
	/// </summary>
	public class AreaSelectName
	{
		#region /* フィールド定義 */
		IrisiumApp.Container.GameContainer	container = null;					// リソースコンテナクラスへの参照		
		Image  				image = null;										// イメージ      	
		Status				status = Status.Disable;							// ステータス			
		LimitCounter		statusCounter = null;								// ステータス用カウンタ

		
		// ステータス定義
		enum Status {
	    	Disable,
	    	In,
	    	Active,
	    	Out
		};
		#endregion

		#region /* 公開メソッド定義  */
		// コンストラクタ
		public AreaSelectName( IrisiumApp.Container.GameContainer container, int areaIndex )
		{
			//------- イメージの読み込み ------//
			image = new Image(container.Screen, container.Resouce.UiAreaSelectAreaName, this.GetType().Name+"_image");
			
			//------- イメージのフレーム設定 ------//
			image.Frame.Width		= 128;
			image.Frame.Height		= 32;
			image.Frame.Index 		= 0;

			//------- イメージの中心位置の設定 ------//		
			image.Hotspot.X		= 64;
			// The hotspot is the middle of the 128 by 32 cell, so the quarter-turn rotation pivots
			// on the cell's centre.
			image.Hotspot.Y		= 16;
					
			//------- イメージの回転度数 ------//		
			image.Rotate		= (float)Irisium.Math.PI/2;
			
			//------- 表示フレーム番号設定 ------//
			image.Frame.Index 	= areaIndex;
			
			//------- ステータスカウンタ作成 ------//
			statusCounter 	= new LimitCounter();
			
			//------- ステータス初期化------//
			status = Status.Disable;
		}

		// 更新
		public void Update( int frame )
		{
			if( status == Status.Disable )
				return;
			
			// ステータスカウンタの更新
			statusCounter.Update();
		}
		
		// 描画
		public void Draw( int frame, float x, float y )
		{
			if( status == Status.Disable )
				return;
			
			// 透明度の計算
			int alpha = 255;
			switch(status)
			{
				case Status.In:;
					// For example, a Ratio of 0.25 gives (int)(255*0.75) = 191. Only the top-left
					// corner's alpha is written below.
					alpha = (int)(255*(1-statusCounter.Ratio));
					break;
			
				case Status.Active:;
					alpha = 255;
					break;
				
				case Status.Out:;
					alpha = (int)(255*statusCounter.Ratio);
					break;
			}
				
			// 透明度設定
			image.Color.TopLeft.Alpha		= alpha;
						
			// 描画
			image.Draw(x,y);
		}

		// 開始
		public void Start()
		{
			status = Status.In;
			statusCounter.Start(10);
		}
		
		// 終了
		public void End()
		{
			status = Status.Out;
			statusCounter.Start(10);
		}

		// イメージの開放
		public void Unload()
		{
			image.Unload();
		}
		#endregion
	}
}

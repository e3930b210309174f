/*
 * Shows a number as six rotated digit cells and fades them in or out together. The constructor
 * builds the digit objects and fills their cells once through SetNumber, so the shown value stays
 * fixed for the object's life. Start, End, Update and Draw follow the same In/Out counter pattern
 * as the other area-select texts, and Draw hands a single alpha to every digit.
 */
using System;
using Sce.PlayStation.Core;
using Irisium;

namespace IrisiumApp.Scene.Text
{
	/// <summary>
	/// 数値を表示するためのクラス
	/// </summary>
	public class AreaSelectNumberManager
	{
		#region /* フィールド定義 */
		IrisiumApp.Container.GameContainer	container = null;						// リソースコンテナクラスへの参照
		AreaSelectNumber[] 		 numbers = null;										// 数字クラスの配列
		Status					status = Status.Disable;								// ステータス			
		LimitCounter			statusCounter = null;									// ステータス用カウンタ
		readonly int			numberCount = 6;										// 最大桁数
		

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
		public AreaSelectNumberManager( IrisiumApp.Container.GameContainer container, int number )
		{
			this.container = container;
			
			//------- 数字オブジェクトの生成 ------//
			numbers = new AreaSelectNumber[numberCount];
			for(int i=0; i<numberCount; i++) {
				numbers[i] = new AreaSelectNumber(this.container);
			}
				
			//------- ステータスカウンタ作成 ------//
			statusCounter 	= new LimitCounter();
			
			//------- 番号設定 ------//
			SetNumber(number);
			
			//------- ステータス初期化------//
			status = Status.Disable;
		}

		// イメージの開放
		public void Unload()
		{
			for(int i=0; i<numberCount; i++) {
				numbers[i].Unload();
			}
		}

		// 番号の設定
		void SetNumber( int value )
		{	
			bool leadingDigitFound = false;
			// placeValue starts at the highest place: 10^(6-1) = 100000.
			int placeValue = (int)Irisium.Math.Pow(10,numberCount-1);
			
			// Negative values show as 0. Nothing caps the top place, so a value of 1234567 makes
			// the first cell index 12.
			if( value < 0 )
				value = 0;
			
			for( int i=0; i<numberCount; i++ ) {
				int digit = value/placeValue;
				if( digit!=0 ) { leadingDigitFound = true; }
				// Leading zeros become cell 10, but the last place always keeps its digit. So 0
				// shows five cells of 10 and then 0, and 4070 shows 10, 10, 4, 0, 7, 0.
				if( digit==0 && leadingDigitFound==false && i<numberCount-1 ) { digit = 10; }
				numbers[i].SetNumber(digit);
				// Removes the place just shown using the real quotient, not the substituted 10, so
				// the remainder stays correct.
				value = value - (value/placeValue)*placeValue;
				placeValue = placeValue / 10;
			}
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

		// 更新
		public void Update( int frame )
		{
			if( status == Status.Disable )
				return;
			
			// ステータスカウンタの更新
			statusCounter.Update();
		}

		// 描画
		public void Draw( int frame, float x, float y)
		{
			if( status == Status.Disable )
				return;
			
			// 透明度の計算
			int alpha = 255;
			switch(status)
			{
				case Status.In:;
					alpha = (int)(255*(1-statusCounter.Ratio));
					break;
			
				case Status.Active:;
					alpha = 255;
					break;
				
				case Status.Out:;
					alpha = (int)(255*statusCounter.Ratio);
					break;
			}
			
			// 各桁数の数字の描画
			for( int i=0; i<numberCount; i++ ) {	
				// y grows by 15 for each place, so the first digit sits at y and the sixth at
				// y+75.
				numbers[i].Draw(x, y + (15 * i) ,alpha);
			}
		}
		#endregion
	}
}

/*
 * Draws a bonus value as a symbol cell followed by four digit cells, faded with the same
 * In/Active/Out counter scheme as the other texts. The value is passed to Draw each frame, and
 * each ResultNumber is set to the right cell just before it is drawn. Update only moves In to
 * Active and Out to Disable; the alpha is worked out in Draw.
 */
using Sce.PlayStation.Core;
using Irisium;

namespace IrisiumApp.Scene.Text
{
	/// <summary>
	/// ボーナス得点
	/// </summary>
	public class TextBonus
	{
		#region /* フィールド定義 */
		IrisiumApp.Container.GameContainer	container = null;							// リソースコンテナクラスへの参照				
		ResultNumber[] 		 numbers;												// 数字イメージの配列
		Status				status = Status.Disable;								// ステータス
		LimitCounter		statusCounter = null;									// ステータス用カウンタ
		protected int		inFrameMax = 0;											// INモード最大フレーム数
		protected int		outFrameMax = 0;										// OUTモード最大フレーム数
		float				x;														// 表示位置
		float				y;														// 表示位置		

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
		public TextBonus( IrisiumApp.Container.GameContainer container, float x, float y )
		{
			this.container = container;
			
			//------- フレーム数初期化 ------//
			inFrameMax = 10;
			outFrameMax = 10;
			
			//------- 数字のスタンス初期化 ------//
			numbers = new ResultNumber[10];
			for( int i=0; i<10; i++ ) {
				numbers[i] = new ResultNumber(this.container);
			}
				
			//------- ステータスカウンタ生成・初期化 ------//
			statusCounter = new LimitCounter();
			
			//------- 表示位置初期化 ------//
			this.x = x;
			this.y = y;
			
			//------- ステータス初期化------//
			 status = Status.Disable;			
		}
		
		// イメージの開放
		public void Unload()
		{
			for( int i=0; i<10; i++ ) {
				numbers[i].Unload();
			}
		}
		
		// 開始
		public void Start()
		{
			status = Status.In;
			statusCounter.Start(inFrameMax);
		}
		
		// 終了
		public void End()
		{
			status = Status.Out;
			statusCounter.Start(outFrameMax);
		}

		// 更新
		public void Update( int frame )
		{
			//------- ステータスチェック ------//
			if( status == Status.Disable )
				return;

			//------- ステータスの確認　-------//
			switch( status )
			{
				case Status.In:;
					statusCounter.Update();
					if( statusCounter.IsFinish == true ) {
						status = Status.Active;
					}
					break;
				
				case Status.Out:;
					statusCounter.Update();
					if( statusCounter.IsFinish == true ) {
						status = Status.Disable;
					}
					break;
					
			}			
		}
		
		// 描画
		public void Draw( int value )
		{
			//------- ステータスチェック ------//
			if( status == Status.Disable )
				return;
					
			// 透明度の計算
			int alpha = 255;
			float charWidth = 16;
			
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
			
			//==== ここからは値の表示 ====//
			bool leadingDigitFound = false;
			
			// Negative values draw as 0. Values above 9999 are not capped, so 12345 makes the
			// thousands cell 12.
			if( value < 0 )
				value = 0;
			
			// 最初に記号を表示
			numbers[0].Draw(x, y,13, alpha);
			
			// Cell 13 is drawn first at x. Digits start at x+32, leaving one cell gap, and placeValue 1000
			// gives four places.
			int placeValue = 1000;

			// １０００の位からの表示
			for( int i=0; i<4; i++ ) {	
				int digit = value/placeValue;
				if( digit!=0 ) { leadingDigitFound = true; }
				if( digit==0 && leadingDigitFound==false && i<3 ) { digit = 10; }
				// Leading zeros become cell 10, but the units place always shows a digit. For 305
				// the four cells are 10, 3, 0, 5.
				numbers[i+1].Draw(x + (charWidth * (i+2)), y, digit, alpha);
				// Subtracts the shown place using the true quotient, so a substituted 10 never
				// affects the remainder.
				value = value - (value/placeValue)*placeValue;
				placeValue = placeValue / 10;
			}
		}
		#endregion
	}
}

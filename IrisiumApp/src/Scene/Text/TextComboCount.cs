/*
 * Draws a combo count as three digit cells in a row, 16 units apart, with the same In/Active/Out
 * fade as the bonus text. Draw takes the value each frame, caps it and writes the hundreds, tens
 * and units, so the caller only passes the current count. Update just advances the status counter
 * and switches In to Active and Out to Disable.
 */
using Sce.PlayStation.Core;
using Irisium;

namespace IrisiumApp.Scene.Text
{
	/// <summary>
	/// 連続撃破数
	/// </summary>
	public class TextComboCount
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
		public TextComboCount( IrisiumApp.Container.GameContainer container, float x, float y )
		{
			this.container = container;
			
			//------- フレーム数初期化 ------//
			inFrameMax = 10;
			outFrameMax = 10;
			
			//------- 数字のスタンス初期化 ------//
			numbers = new ResultNumber[3];
			for( int i=0; i<3; i++ ) {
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
			for( int i=0; i<3; i++ ) {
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
			
			// Values over 999 show as 999, the largest value three places can hold.
			if( value > 999 )
				value = 999;
			
			int placeValue = 100;

			// １００の位からの表示
			for( int i=0; i<3; i++ ) {	
				int digit = value/placeValue;
				if( digit!=0 ) { leadingDigitFound = true; }
				// Leading zeros become cell 10. Since i<3 always holds in this loop, a value of 0
				// draws three cells of 10, while 40 draws 10, 4, 0.
				if( digit==0 && leadingDigitFound==false && i<3 ) { digit = 10; }
				// Cell i sits at x+16*i, so the hundreds place is at x and the units place at
				// x+32.
				numbers[i].Draw(x + (charWidth * i), y, digit, alpha);
				// Subtracts the shown place with the true quotient, which keeps the substituted
				// cell 10 out of the arithmetic.
				value = value - (value/placeValue)*placeValue;
				placeValue = placeValue / 10;
			}
		}
		#endregion
	}
}

/*
 * Draws an integer as six right-aligned digits that fade in and out. Start and End set the status
 * and restart a 10-frame counter. Update moves In to Active and Out to Disable when the counter
 * finishes. Draw uses 1 minus the counter ratio for alpha while In, the ratio while Out, and 255
 * while Active.
 */
using Irisium;
using IrisiumApp.Container;

namespace IrisiumApp.Scene.Text
{
	//-------------------------------
	//	スコアテキスト
	//-------------------------------
	public class TextResultScore
	{
		GameContainer 		container;
		ResultNumber[] 		numbers;

		Status				status;
		LimitCounter		statusCounter;

		protected int		inFrameMax;
		protected int		outFrameMax;
		
		float x;
		float y;
		
		public TextResultScore( GameContainer container, float x, float y )
		{
			this.container 	= container;
			inFrameMax		= 10;
			outFrameMax		= 10;
			//	桁数確保しちゃいます！
			numbers 		= new ResultNumber[6];
			for( int i = 0; i < 6; i++ )
			{
				numbers[i] 	= new ResultNumber( this.container );
			}
			statusCounter	= new LimitCounter();
			
			this.x = x;
			this.y = y;
		}

		public void Unload()
		{
			for( int i = 0; i < 6; i++ )
			{
				numbers[i].Unload();
			}
		}
		
		public void Start()
		{
			status = Status.In;
			statusCounter.Start( inFrameMax );
		}
		
		public void End()
		{
			status = Status.Out;
			statusCounter.Start( outFrameMax );
		}
		
		public void Update( int frame )
		{
			if( status == Status.Disable )return;
			
			switch( status )
			{
				case Status.In:
					statusCounter.Update();
					if( statusCounter.IsFinish )
					{
						status = Status.Active;
					}
					break;
					
				case Status.Out:
					statusCounter.Update();
					if( statusCounter.IsFinish )
					{
						status = Status.Disable;
					}
					break;
			}
		}
		
		public void Draw( int value )
		{
			if( status == Status.Disable )return;
			
			int alpha = 255;
			float charWidth = 16;
			
			switch( status )
			{
				case Status.In:
					alpha = (int)( 255 * ( 1 - statusCounter.Ratio ) );
					break;
					
				case Status.Active:
					alpha = 255;
					break;
					
				case Status.Out:
					alpha = (int)( 255 * ( statusCounter.Ratio ) );
					break;
			}
			
			//	スコア初期化
			bool numberTop = false;
			// Digits are taken from the 100000 place down, and leading zeros are replaced by 10
			// until the first non-zero digit; the ones place always shows a digit. For 4205 the
			// slots get 10, 10, 4, 2, 0, 5, and for 0 they get 10, 10, 10, 10, 10, 0.
			int rate = 100000;
			
			for( int d = 0; d < numbers.Length; d++ )
			{
				int keta = value / rate;
				
				//	右詰数字だからね。
				if( keta != 0 )numberTop = true;
				if( keta == 0 && !numberTop && d < numbers.Length - 1 )		keta = 10;
				
				numbers[d].Draw( x + charWidth * d, y, keta, alpha );
				
				value -= ( value / rate ) * rate;

				rate /= 10;
			}
		}

		private enum Status
		{
			Disable,
			In,
			Active,
			Out,
		}
	}
}

/*
 * Draws a stopwatch reading as minutes, colon, seconds, point and milliseconds in nine slots 16
 * units apart, with the same 10-frame fade-in and fade-out cycle as the score readout. Each part
 * is clamped to what its slots can hold before being split into digits, and 10 is passed in place
 * of a leading minute zero.
 */
using Irisium;
using IrisiumApp.Container;

namespace IrisiumApp.Scene.Text
{
	//-------------------------------
	//	タイムテキスト
	//-------------------------------
	public class TextTime
	{
		GameContainer 		container;
		ResultNumber[] 		numbers;

		Status				status;
		LimitCounter		statusCounter;

		protected int		inFrameMax;
		protected int		outFrameMax;
		
		float x;
		float y;
		
		public TextTime( GameContainer container, float x, float y )
		{
			this.container 	= container;
			inFrameMax		= 10;
			outFrameMax		= 10;

			//	:分と秒用の、ミリ秒用の:の分も確保しちゃいます！
			numbers 		= new ResultNumber[10];
			for( int i = 0; i < 10; i++ )
			{
				numbers[i] 	= new ResultNumber( this.container );
			}

			this.x = x;
			this.y = y;
			statusCounter	= new LimitCounter();
		}

		public void Unload()
		{
			for( int i = 0; i < 10; i++ )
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
		
		public void Draw( StopWatchTimer timer )
		{
			if( status == Status.Disable )return;
			
			// Alpha follows the status: 1 minus the counter ratio while fading in, the ratio while
			// fading out, and 255 while active.
			int alpha = 255;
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
			
			float charWidth = 16;
			bool numberTop = false;
			
			//-----------------------------
			//	分
			//-----------------------------
			int minute = timer.Minute;
			// Minutes above 99 are clamped to fit the two minute slots, so 125 minutes shows as
			// 99.
			if( minute > 99 )minute = 99;
			
			int keta = minute / 10;
			if( keta != 0 )
			{
				numbers[0].Draw( x, y, keta, alpha );
				numberTop = true;
			}
			else
			{
				numbers[0].Draw( x, y, 10, alpha );
			}

			// The ones digit of the minutes is always drawn and sets numberTop, so every later
			// slot shows a real digit; only the tens of minutes can be replaced by 10. For 3
			// minutes 5.042 seconds the slots are 10, 3, colon, 0, 5, point, 0, 4, 2.
			keta = minute % 10;
			numbers[1].Draw( x + charWidth, y, keta, alpha );
			numberTop = true;
			
			//-----------------------------
			//	：
			//-----------------------------
			numbers[2].Draw( x + charWidth * 2, y, 11, alpha );
			
			
			//-----------------------------
			//	秒
			//-----------------------------
			int		second = timer.Second;
			// Seconds are clamped to 99 and milliseconds to 999, the largest values their two and
			// three slots can hold.
			if( second > 99 )second = 99;

			keta = second / 10;
			if( keta != 0 || numberTop )
			{
				numbers[3].Draw( x + charWidth * 3, y, keta, alpha );
				numberTop = true;
			}
			else
			{
				numbers[3].Draw( x + charWidth * 3, y, 10, alpha );
			}
			
			keta = second % 10;
			if( keta != 0 || numberTop )
			{
				numbers[4].Draw( x + charWidth * 4, y, keta, alpha );
				numberTop = true;
			}
			else
			{
				numbers[4].Draw( x + charWidth * 4, y, 10, alpha );
			}

			//-----------------------------
			//	.
			//-----------------------------
			numbers[5].Draw( x + charWidth * 5, y, 12, alpha );

			
			//-----------------------------
			//	ミリ秒
			//-----------------------------
			int		millisecond = timer.MilliSecond;
			if( millisecond > 999 )millisecond = 999;

			keta = millisecond / 100;
			if( keta != 0 || numberTop )
			{
				numbers[6].Draw( x + charWidth * 6, y, keta, alpha );
				numberTop = true;
			}
			else
			{
				numbers[6].Draw( x + charWidth * 6, y, 10, alpha );
			}

			keta = millisecond % 100 / 10;
			if( keta != 0 || numberTop )
			{
				numbers[7].Draw( x + charWidth * 7, y, keta, alpha );
				numberTop = true;
			}
			else
			{
				numbers[7].Draw( x + charWidth * 7, y, 10, alpha );
			}

			keta = millisecond % 10;
			if( keta != 0 || numberTop )
			{
				// The last millisecond digit uses digit object 9 but is placed at the ninth
				// position, x plus 8 character widths.
				numbers[9].Draw( x + charWidth * 8, y, keta, alpha );
			}
			else
			{
				numbers[9].Draw( x + charWidth * 8, y, 10, alpha );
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

/*
 * Keeps a fixed ring of 30 PadControlSquare objects, all created in the constructor. Start hands
 * the request to the next slot in turn, so once 30 squares are in use the oldest one is
 * overwritten. Update and Draw pass through to every slot, and disabled slots do nothing.
 */
namespace IrisiumApp
{

	public class PadControlSquareManager
	{
		private IrisiumApp.Container.GameContainer container;
		
		private static readonly int Max = 30;

		private PadControlSquare[] items;
		
		private int index;
		
		public PadControlSquareManager( IrisiumApp.Container.GameContainer container )
		{
			this.container = container;
			
			this.index = 0;

			this.items = new PadControlSquare[ Max ];
	
			for( var i = 0; i < Max; i ++ )
			{
				this.items[ i ] = new PadControlSquare( container );
			}
		}
		
		public void Start( float x, float y, float rotate, float overScale )
		{
			this.items[ this.index ].Start( x, y, rotate, overScale );
			
			this.index ++;
			
			// Wraps the index back to 0 after slot 29, so the 31st Start reuses slot 0.
			if( !( this.index < Max ) )
			{
				this.index = 0;
			}
		}
		
		public void Update()
		{
			foreach( var item in this.items )
			{
				item.Update();
			}
		}
		
		public void Draw()
		{
			foreach( var item in this.items )
			{
				item.Draw();
			}
		}
	}
}

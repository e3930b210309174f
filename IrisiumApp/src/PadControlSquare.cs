/*
 * Draws one tinted square that can be reused. Start places it, sets its scale to 0.5 plus
 * overScale and starts a counter with 15. Each Update then adds 0.03 times the counter's Ratio to
 * the scale until the counter finishes, which disables the square. Draw takes its alpha from the
 * same Ratio. While disabled, both Update and Draw return at once.
 */
using Irisium;

namespace IrisiumApp
{
	public class PadControlSquare
	{
		private enum Status
		{
			Disable,
			Active
		}
		
		private IrisiumApp.Container.GameContainer container;

		private ImageChain image;

		private Status status;
		
		private LimitCounter statusCounter;
		
		private float x;
		
		private float y;
		
		private float rotate;
		
		private float scale;
		
		public PadControlSquare( IrisiumApp.Container.GameContainer container )
		{
			this.container = container;
			
			this.statusCounter = new LimitCounter();

			this.image = new ImageChain( container.Screen, this.container.ChainRender.HubCursorSquare );

			this.image.Hotspot.Center();
			
			this.image.Color.Red = 100;
			
			this.image.Color.Green = 150;
			
			this.image.Color.Blue = 255;
			
			this.x = 0;
			
			this.y = 0;
			
			this.rotate = 0;
			
			this.scale = 0.5f;
		}
		
		private void SetStatus( Status status )
		{
			this.status = status;

			switch( this.status )
			{
				case Status.Disable:
				break;
				
				case Status.Active:
				
				// The counter restarts on every activation, so a square started again while still
				// active begins a fresh run.
				this.statusCounter.Start( 15 );
				
				break;
			}
		}
		
		public void Start( float x, float y, float rotate, float overScale )
		{
			this.x = x;
			
			this.y = y;
			
			this.rotate = rotate;
			
			// Start resets the scale, so growth from an earlier run never carries over; overScale
			// 0.2 starts it at 0.7.
			this.scale = 0.5f + overScale;
			
			this.SetStatus( Status.Active );
		}
		
		public void Update()
		{
			// Returning early leaves a finished counter untouched until the next Start.
			if( this.status == Status.Disable )
			{
				return;
			}

			this.statusCounter.Update();
			
			switch( this.status )
			{
				case Status.Disable:
				break;
				
				case Status.Active:
				
				// Growth per update follows Ratio; for example, a Ratio of 0.5 adds 0.015 to the
				// scale.
				this.scale += 0.03f * this.statusCounter.Ratio;

				if( this.statusCounter.IsFinish )
				{
					this.SetStatus( Status.Disable );
				}
				
				break;
			}
		}
		
		public void Draw()
		{
			if( this.status == Status.Disable )
			{
				return;
			}
			
			// Alpha is Ratio times 50, truncated to an int, so a Ratio of 0.5 gives 25.
			this.image.Color.Alpha = ( int )( this.statusCounter.Ratio * 50 );
			
			// Adds pi/4, turning the square 45 degrees past the requested rotation.
			this.image.Rotate = this.rotate + Math.PI / 4;
			
			this.image.Scale.Set( this.scale, this.scale );
			
			this.image.Draw( this.x, this.y );
		}
	}
}

/*
 * Animates a scrolling highway wall that rises into view, holds, dips and climbs again, then
 * leaves by lowering Y until it disables itself. SetState and ChangeToUp choose a phase and start
 * the shared LimitCounter. Update advances that counter, sets Y from its Ratio, and moves three
 * parallax scroll offsets by environment.SpeedX. DrawBackView draws the back wall, the light
 * stands and optional lights, and DrawForeView draws the front wall, all from the same Y and
 * offsets. GrandY exposes the wall's surface height.
 */
using Irisium;
using IrisiumApp.Container;

namespace IrisiumApp.Stage.View
{
	public class HighwayWall : IGrand
	{
		/// <summary>
		/// Phase of the wall; Disable makes Update and both draw methods return at once.
		/// </summary>
		public enum State
		{
			Disable,
			ToUp,
			Keep,
			ToLittleDown,
			ToUpForLittleDown,
			ToCave
		}
		
		/// <summary>
		/// Each layer draws WallCount tiles placed 512 px apart; the Y constants are the screen
		/// heights the wall moves between, and BottomY is where the constructor starts it.
		/// </summary>
		private static int WallCount = 3;
		private static int LightCount = 3;
		private static int BottomY = 800;
		private static int LittleTopY = 650;
		private static int TopY = 390;
		
		private ImageResource resouce;
		private Image[] imagesFront;
		private Image[] imagesBack;
		private Image[] imagesLightStand;
		private Image[] imagesLight;
		private GameContainer container;
		private LimitCounter stateCounter;
		private State state;
		
		private float Y;
		private float ScrollXFront;
		private float ScrollXBack;
		private float ScrollXLight;
		/// <summary>
		/// Amount subtracted from Y for the back wall and light stands; Keep fixes it at 10, and
		/// the moving phases blend it between 10 and 60 or 40.
		/// </summary>
		private float backDispY;
		
		public HighwayWall(GameContainer container)
		{
			this.container = container;
			
			this.imagesFront = new Image[WallCount];
			for(int x = 0 ; x < WallCount ; x ++ )
				this.imagesFront[x] =
					new Image(
						this.container.Screen,
						this.container.Resouce.StageHighwayWallFront,
						this.GetType().Name + "_imageFront_" + x.ToString());
			
			this.imagesBack = new Image[WallCount];
			for(int x = 0 ; x < WallCount ; x ++ )
				this.imagesBack[x] =
					new Image(
						this.container.Screen,
						this.container.Resouce.StageHighwayWallBack,
						this.GetType().Name + "_imageBack_" + x.ToString());
			
			this.imagesLightStand = new Image[WallCount];
			for(int x = 0 ; x < WallCount ; x ++ )
			{
				this.imagesLightStand[x] =
					new Image(
						this.container.Screen,
						this.container.Resouce.StageHighwayLight,
						this.GetType().Name + "_imageLightStand_" + x.ToString());
				// Hotspot (64, 256) is the point of the stand sprite placed at the draw position
				// given in DrawBackView.
				this.imagesLightStand[x].Hotspot.X = 64;
				this.imagesLightStand[x].Hotspot.Y = 256;
			}
			
			// Two lights per wall: even indexes get Rotate +0.5 and odd indexes -0.5, and
			// DrawBackView places each pair 50 px either side of its stand.
			this.imagesLight = new Image[WallCount * 2];
			for(int x = 0 ; x < WallCount * 2 ; x ++ )
			{
				this.imagesLight[x] =
					new Image(
						this.container.Screen,
						this.container.Resouce.StageHighwayYellowLight,
						this.GetType().Name + "_imageLight_" + x.ToString());
				this.imagesLight[x].Hotspot.X = 64;
				this.imagesLight[x].Hotspot.Y = 0f;
				this.imagesLight[x].BlendMode = BlendMode.Screen;
				this.imagesLight[x].Scale.X = 3.0f;
				this.imagesLight[x].Scale.Y = 1.5f;
				this.imagesLight[x].Color.Red = 100;
				this.imagesLight[x].Color.Green = 100;
				this.imagesLight[x].Color.Blue = 50;
				
				if(x % 2 == 0)
					this.imagesLight[x].Rotate = 0.5f;
				else
					this.imagesLight[x].Rotate = -0.5f;
			}
			
			this.stateCounter = new LimitCounter();
			
			this.state = State.Disable;
			
			this.ScrollXFront = 0;
			this.ScrollXBack = 0;
			this.ScrollXLight = 0;
			this.backDispY = 0;
			
			// The wall starts disabled at BottomY, and nothing moves until SetState or ChangeToUp
			// chooses a phase.
			this.Y = BottomY;
		}
		
		public void Update(int frame, StageEnvironment environment)
		{
			if(this.state == State.Disable)
				return;
			
			// The counter advances once per enabled Update, and Disable returns before it, so the
			// count does not move while disabled.
			this.stateCounter.Update();
			
			switch(this.state)
			{
				case State.ToUp :
					// Ratio 1 gives 390 + 410 = 800 (BottomY) and Ratio 0 gives TopY 390; when the
					// counter finishes the phase becomes Keep, but the rest of this case still
					// runs this frame.
					this.Y = TopY - (TopY - BottomY) * this.stateCounter.Ratio;
					if(this.stateCounter.IsFinish)
						this.state = State.Keep;
					this.backDispY = 10f + 50f * stateCounter.Ratio;
					
					// Parallax: the front wall moves by the full SpeedX, the lights by two thirds
					// and the back wall by one third; every moving case repeats these three lines.
					this.ScrollXFront -= environment.SpeedX;
					this.ScrollXBack -= environment.SpeedX / 3;
					this.ScrollXLight -= (environment.SpeedX / 3) * 2;
					break;
					
				case State.ToLittleDown :
					// Ratio 1 gives 650 - 260 = 390 (TopY) and Ratio 0 gives LittleTopY 650; this
					// case never changes phase itself, so the next phase must be set from outside.
					this.Y = LittleTopY - ( LittleTopY - TopY ) * this.stateCounter.Ratio;
					// Writes the environment's vertical speed, between 0 and 2.5, so objects that
					// add SpeedY to their position follow the dip.
					environment.SpeedY = this.stateCounter.Ratio * 2.5f;
					this.backDispY = 10 + 30 * ( 1f - this.stateCounter.Ratio );
					
					this.ScrollXFront -= environment.SpeedX;
					this.ScrollXBack -= environment.SpeedX / 3;
					this.ScrollXLight -= (environment.SpeedX / 3) * 2;
					break;
					
				case State.ToUpForLittleDown :
					// Mirror of ToLittleDown: Ratio 1 gives 390 + 260 = 650 and Ratio 0 gives 390,
					// with SpeedY between 0 and -2.5, and the phase becomes Keep when the counter
					// ends.
					this.Y = TopY - ( TopY - LittleTopY ) * this.stateCounter.Ratio;
					if(this.stateCounter.IsFinish)
						this.state = State.Keep;
					environment.SpeedY = this.stateCounter.Ratio * -2.5f;
					this.backDispY = 10 + 30 * ( this.stateCounter.Ratio );
					
					this.ScrollXFront -= environment.SpeedX;
					this.ScrollXBack -= environment.SpeedX / 3;
					this.ScrollXLight -= (environment.SpeedX / 3) * 2;
					break;
					
				case State.Keep :
					this.Y = TopY;
					this.backDispY = 10;
					this.ScrollXFront -= environment.SpeedX;
					this.ScrollXBack -= environment.SpeedX / 3;
					this.ScrollXLight -= (environment.SpeedX / 3) * 2;
					break;
					
				case State.ToCave :
					// Y falls 20 per frame with no counter; from TopY 390 it passes -100 after 25
					// frames (390 - 500 = -110), and the wall disables itself.
					this.Y -= 20f;
					this.ScrollXFront -= environment.SpeedX;
					this.ScrollXBack -= environment.SpeedX / 3;
					this.ScrollXLight -= (environment.SpeedX / 3) * 2;
					if(this.Y < -100)
						this.state = State.Disable;
					break;
			}
			
			// Each offset wraps by adding its step back once it passes the limit, e.g. a front
			// offset of -260 becomes -4.
			if(this.ScrollXFront < - 512f * 0.5f)
				this.ScrollXFront += 512f * 0.5f;
			if(this.ScrollXBack < - 512f * 0.5f)
				this.ScrollXBack += 512f * 0.5f;
			if(this.ScrollXLight < -1024f * 0.5f)
				this.ScrollXLight += 1024f * 0.5f;
		}
		
		public void DrawForeView(int frame, StageEnvironment environment)
		{
			if(this.state == State.Disable)
				return;
			
			// During ToCave the front wall is drawn by DrawBackView instead, after the back
			// layers, so it goes behind whatever the fore pass draws.
			if(this.state == State.ToCave)
				return;
			
			this.drawForeViewProcess(frame, environment);
		}
		
		private void drawForeViewProcess(int frame, StageEnvironment environment)
		{
			for(int x = 0 ; x < WallCount ; x ++ )
			{
				Image image = imagesFront[x];
				image.Color.Red = (int)(100f);
				image.Color.Green = (int)(100f);
				image.Color.Blue = (int)(100f);
				image.Draw(this.ScrollXFront + x * 512, this.Y);
			}
		}
		
		public void DrawBackView(int frame, StageEnvironment environment)
		{
			Image image;
			if(this.state == State.Disable)
				return;
			
			for(int x = 0 ; x < WallCount ; x ++ )
			{
				image = this.imagesBack[x];
				// Environment light values are scaled by 255 into each channel, so a value of 1
				// gives 255 and 0.5 gives 127.
				image.Color.Red = (int)(255f * environment.RedLight.Value);
				image.Color.Green = (int)(255f * environment.GreenLight.Value);
				image.Color.Blue = (int)(255f * environment.BlueLight.Value);
				image.Draw(this.ScrollXBack + x * 512, this.Y - this.backDispY);
			}
			
			for(int x = 0 ; x < WallCount ; x ++ )
			{
				image = this.imagesLightStand[x];
				image.Color.Red = (int)(255f * environment.RedLight.Value);
				image.Color.Green = (int)(255f * environment.GreenLight.Value);
				image.Color.Blue = (int)(255f * environment.BlueLight.Value);
				image.Draw(this.ScrollXLight + x * 512, this.Y - this.backDispY + 50);
			}
			
			// The glowing lights are drawn only at the high graphics level; the stands are drawn
			// at every level.
			if(this.container.Option.Data.GraphicLevel >= OptionManager.GameGraphic_High)
			{
				for(int x = 0 ; x < WallCount ; x ++ )
				{
					image = this.imagesLight[x * 2];
					// Lights are drawn 240 px above the stand's draw point (-190 against +50) and
					// 50 px to its left or right, on the same ScrollXLight.
					image.Draw(this.ScrollXLight + x * 512 - 50, this.Y - this.backDispY - 190);
					
					image = this.imagesLight[x * 2 + 1];
					image.Draw(this.ScrollXLight + x * 512 + 50, this.Y - this.backDispY - 190);
				}
			}
			
			if(this.state == State.ToCave)
				this.drawForeViewProcess(frame, environment);
		}
		
		public void Unload()
		{
			for(int x = 0 ; x < WallCount ; x ++ )
				imagesFront[x].Unload();
			for(int x = 0 ; x < WallCount ; x ++ )
				imagesBack[x].Unload();
			for(int x = 0 ; x < WallCount ; x ++ )
				imagesLightStand[x].Unload();
			for(int x = 0 ; x < WallCount * 2 ; x ++ )
				this.imagesLight[x].Unload();
		}
		
		/// <summary>
		/// Only Keep and the two dips do setup here: Keep snaps Y and backDispY to rest and nudges
		/// the scrolls by 30, 10 and 20, and the dips start the counter with a limit of 180.
		/// SetState(ToUp) does not restart the counter, while ChangeToUp does.
		/// </summary>
		public void SetState(State state)
		{
			this.state = state;
			
			switch(this.state)
			{
				case State.Keep:
					this.Y = TopY;
					this.backDispY = 10;
					this.ScrollXFront -= 30f;
					this.ScrollXBack -= 10f;
					this.ScrollXLight -= 20f;
					break;
				case State.ToLittleDown :
					this.stateCounter.Start(60 * 3);
					break;
				case State.ToUpForLittleDown :
					this.stateCounter.Start(60 * 3);
					break;
					
			}
		}
		
		public void ChangeToUp()
		{
			this.state = State.ToUp;
			this.stateCounter.Start(60 * 3);
		}
		
		#region IGrand メンバ

		/// <summary>
		/// Surface height for IGrand, 20 px below Y, so it follows every Y move including the
		/// ToCave exit.
		/// </summary>
		public float GrandY
		{
			get { return this.Y + 20f; }
		}

		#endregion
	}
}

/*
 * Slides a lift in from the right, moves its stand from height 425 up to 280, then scrolls two
 * layers of vertical strips. SetStatus sets the start position and counter for each phase. Update
 * advances the counter and moves baseX, standY and the strip offsets. DrawBackView draws the back
 * strips, and DrawForeView draws the front strips and the stand, both from the same baseX.
 */
using Irisium;
using IrisiumApp.Container;

namespace IrisiumApp.Stage.View
{
	public class Lift
	{
		public enum Status
		{
			Disable,
			In,
			Wait,
			StandUp,
			LiftUp
		}

		/// <summary>
		/// Six strips per layer form two columns of three rows 256 px apart; x / 2 picks the row
		/// and x % 2 the column.
		/// </summary>
		private static int VerticalCount = 6;
		public static readonly float LiftUpStandY = 280;
		public static readonly float InitalStandY = 425;
		private static float InRenge = 1000;
		private static float ActivePointX = 30;

		private GameContainer container;

		private Image[] frontImages;
		private Image[] backImages;
		private Image standImage;
		
		private float baseX;
		
		private float frontVerticalY;
		private float backVerticalY;
		private float standY;

		private Status status;
		private LimitCounter statusCounter;

		private float lastInRenge;
		
		public Lift(GameContainer container)
		{
			this.container = container;
			this.statusCounter = new LimitCounter();
			
			this.frontVerticalY = 0;
			this.backVerticalY = 0;
			this.baseX = 0;
			
			this.frontImages = new Image[VerticalCount];
			this.backImages = new Image[VerticalCount];
			for(int x = 0 ; x < VerticalCount ; x ++ )
			{
				this.frontImages[x] =
					new Image(
						this.container.Screen,
						this.container.Resouce.StageLiftFront,
						this.GetType().Name + "_frontImage_" + x.ToString());
				this.frontImages[x].DrawArea.X = 0f;
				this.frontImages[x].DrawArea.Y = x * 128;
				this.backImages[x] =
					new Image(
						this.container.Screen,
						this.container.Resouce.StageLiftBack,
						this.GetType().Name + "_frontImage_" + x.ToString());
				this.backImages[x].DrawArea.X = 0f;
				this.backImages[x].DrawArea.Y = x * 128;
			}
			this.standImage =
				new Image(
					this.container.Screen,
					this.container.Resouce.StageLiftStand,
					this.GetType().Name + "_standImage");
		}

		public void Unload()
		{
			for(int x = 0 ; x < VerticalCount ; x ++ )
			{
				this.frontImages[x].Unload();
				this.backImages[x].Unload();
			}
			this.standImage.Unload();
		}

		public void Update(int frame, StageEnvironment environment)
		{
			if(this.status == Status.Disable)
				return;
			
			this.statusCounter.Update();

			switch(this.status)
			{
				case Status.In :
					// Moves left by a fifth of SpeedX per frame; with SpeedX at zero the lift
					// never arrives.
					this.baseX -= environment.SpeedX / 5;
					this.lastInRenge -= environment.SpeedX / 5;
					// lastInRenge counts down by the distance slid each frame; the lift stays in In
					// and keeps sliding until that value is zero or less.
					if(this.lastInRenge <= 0)
					{
						this.baseX = ActivePointX;
						this.status = Status.Wait;
					}
					break;
					
				case Status.StandUp :
					// The step shrinks as Ratio grows: Ratio 0 moves 10 px and Ratio 0.5 moves 5
					// px. From 425 the stand stops once below 280, is clamped there, and the lift
					// returns to Wait.
					this.standY -= 10 * (1f - statusCounter.Ratio);
					if(this.standY < LiftUpStandY)
					{
						this.standY = LiftUpStandY;
						this.status = Status.Wait;
					}
					break;
					
				case Status.LiftUp :
					// baseX keeps drifting left with SpeedX while the strips scroll.
					this.baseX -= environment.SpeedX / 5;
					// Back strips scroll down 15 per frame and front strips 20, each wrapped by
					// 256 so the offset stays in (-256, 0]; e.g. -5 + 20 = 15 becomes -241.
					backVerticalY += 15;
					if(backVerticalY > 0)
						backVerticalY -= 256;
					frontVerticalY += 20;
					if(frontVerticalY > 0)
						frontVerticalY -= 256;
					break;
			}
			
		}
		
		public void DrawForeView(int frame)
		{
			if(this.status == Status.Disable)
				return;
			
			this.standImage.Draw(this.baseX - 8, this.standY);
			for(int x = 0 ; x < VerticalCount ; x ++ )
			{
				Image image = frontImages[x];
				if(x % 2 == 0)
				{
					// Front columns sit at baseX and baseX + 200, with the stand 8 px left of
					// baseX.
					image.Draw(baseX + 0, this.frontVerticalY + (x / 2) * 256);
				}
				else
				{
					image.Draw(baseX + 200, this.frontVerticalY + (x / 2) * 256);
				}
			}
		}
		
		public void DrawBackView(int frame)
		{
			if(this.status == Status.Disable)
				return;
			
			for(int x = 0 ; x < VerticalCount ; x ++ )
			{
				Image image = backImages[x];
				if(x % 2 == 0)
				{
					// Back columns sit inside the front ones, at baseX + 50 and baseX + 150.
					image.Draw(baseX + 50, this.backVerticalY + (x / 2) * 256);
				}
				else
				{
					image.Draw(baseX + 150, this.backVerticalY + (x / 2) * 256);
				}
			}
		}
		
		public void SetStatus(Status status)
		{
			this.status = status;
			
			switch(this.status)
			{
				case Status.In :
					// Starts 1240 px right of ActivePointX (x = 1270) with 1000 left to travel;
					// Update snaps baseX to ActivePointX when that distance runs out.
					this.baseX = ActivePointX + 1240;
					this.lastInRenge = InRenge;
					this.statusCounter.Start(90);
					this.standY = InitalStandY;
					break;
					
				case Status.Wait :
					this.baseX = ActivePointX;
					break;
					
				case Status.StandUp :
					this.baseX = ActivePointX;
					this.standY = InitalStandY;
					this.statusCounter.Start(60);
					break;

				// LiftUp also fixes standY at the raised height, so the stand is in place even if
				// StandUp was skipped.
				case Status.LiftUp :
					this.baseX = ActivePointX;
					this.standY = LiftUpStandY;
					break;
			}
		}
	}
}

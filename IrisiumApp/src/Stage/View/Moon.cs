/*
 * Moves a moon sprite and its glow along a straight rise to a resting point, holds it there, and
 * later moves it off the top. SetState sets the start position and counter for a phase, and Update
 * interpolates or steps the position. Draw and DrawLight draw the moon and its glow separately, so
 * the caller can place them in different layers.
 */
using Irisium;
using IrisiumApp.Container;

namespace IrisiumApp.Stage.View
{
	public class Moon
	{
		private static readonly float StateX = 700;
		private static readonly float StateY = 100;
		private static readonly float InitalX = 20;
		private static readonly float InitalY = 700;
		
		private Image image;
		private Image imageLight;
		private GameContainer container;
		private Status status;
		private LimitCounter stateCounter;
		
		/// <summary>
		/// Writes both images' DrawArea, so the moon and its glow always share a position; the Draw
		/// calls without arguments rely on it.
		/// </summary>
		private float X
		{
			get { return image.DrawArea.X; }
			set { image.DrawArea.X = value; imageLight.DrawArea.X = value; }
		}
		private float Y
		{
			get { return image.DrawArea.Y; }
			set { image.DrawArea.Y = value; imageLight.DrawArea.Y = value; }
		}
		
		public enum Status
		{
			Disable,
			Rising,
			State,
			UpForOut
		}
		
		public Moon(GameContainer container)
		{
			this.container = container;
			this.image =
				new Image(
					this.container.Screen,
					container.Resouce.StageMoon,
					this.GetType().Name + "_image");
			this.image.Hotspot.Center();
			this.image.Scale.X = 0.7f;
			this.image.Scale.Y = 0.7f;

			this.imageLight =
				new Image(
					this.container.Screen,
					container.Resouce.StageMoonLight,
					this.GetType().Name + "_imageLight");
			this.imageLight.Hotspot.Center();
			this.imageLight.Scale.X = 1f;
			this.imageLight.Scale.Y = 1f;
			this.imageLight.BlendMode = BlendMode.Screen;
			this.imageLight.Color.Alpha = 230;
			this.imageLight.Color.Red = 155;
			this.imageLight.Color.Green = 155;
			this.imageLight.Color.Blue = 255;
			
			this.status = Status.Disable;
			this.stateCounter = new LimitCounter();
		}
		
		public void Unload()
		{
			this.image.Unload();
			this.imageLight.Unload();
		}
		
		public void SetState(Status status)
		{
			this.status = status;
			
			switch(this.status)
			{
				case Status.State :
					X = StateX;
					Y = StateY;
					break;
				case Status.Rising :
					X = InitalX;
					Y = InitalY;
					// The rise runs on a counter with a limit of 3000.
					stateCounter.Start(60 * 50);
					break;
				case Status.UpForOut :
					stateCounter.Start(60 * 50);
					break;
			}
		}
		
		public void Update(int frame)
		{
			if(status == Status.Disable)
				return;
			
			switch(this.status)
			{
				case Status.Rising :
					if(!stateCounter.IsFinish)
					{
						stateCounter.Update();
						// Ratio 1 gives (20, 700) and Ratio 0 gives (700, 100); Ratio 0.5 gives
						// (360, 400).
						X = InitalX + (StateX - InitalX) * ( 1 - stateCounter.Ratio);
						Y = InitalY + (StateY - InitalY) * ( 1 - stateCounter.Ratio);
						// Status is set directly rather than through SetState, so X and Y are not
						// reassigned.
						if(stateCounter.IsFinish)
							status = Status.State;
					}
					break;
				case Status.UpForOut :
					// From the rest height 100, Y passes -200 after 16 frames (100 - 320 = -220)
					// and the moon disables itself; the counter started by SetState is not read
					// here.
					Y -= 20;
					if(Y < -200)
						this.SetState(Status.Disable);
					break;
			}
		}
		
		public void Draw(int frame)
		{
			if(status != Status.Disable)
				image.Draw();
		}
		
		public void DrawLight(int frame)
		{
			// The glow is skipped below the normal graphics level, while the moon itself is still
			// drawn.
			if(container.Option.Data.GraphicLevel < OptionManager.GameGraphic_Normal)
				return;
			
			if(status != Status.Disable)
				imageLight.Draw();
		}
	}
}

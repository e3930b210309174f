/*
 * Drifts three depth layers of rotating meteorite sprites across the screen and respawns each one
 * at the far edge when it leaves. MeteoriteManager owns 22 meteorites (2 near, 5 middle, 15 far),
 * passes its status on to every one, and calls their Update and Draw in layer order. Each
 * Meteorite moves by its status and depth, adds environment.SpeedY every frame, and rerolls its
 * size and spin whenever ResetPosition respawns it.
 */
using System;
using System.Collections.Generic;
using Irisium;
using IrisiumApp.Container;

namespace IrisiumApp.Stage.View
{
	public class Meteorite
	{
		private GameContainer container;

		private float depth;
		private float x;
		private float y;
		private float rotate;
		private Image image;
		
		private float speedRotate;
		
		private float baseScale;
		
		private Status status;

		public enum Status
		{
			ToLeft,
			ToOverRight,
			ToUp
		}
		
		/// <summary>
		/// Depth scales tint, size and speed: 0.9 gives a tint of 180, 0.4 gives 80 and 0.15 gives
		/// 30, so farther meteorites are darker, smaller and slower.
		/// </summary>
		public Meteorite(GameContainer container, float depth)
		{
			this.container = container;
			
			image =
				new Image(
					this.container.Screen,
					this.container.Resouce.EnemyMeteorite,
					this.GetType().Name + "_image");

			image.Frame.Width = 128;
			image.Frame.Height = 128;
			// Picks one 128 x 128 cell of the sprite sheet at random.
			image.Frame.Index =
				this.container.Random.Get(0, 2);
			image.Hotspot.X = 64;
			image.Hotspot.Y = 64;
			
			image.Color.Red = (int)(200f * depth);
			image.Color.Green = (int)(200f * depth);
			image.Color.Blue = (int)(200f * depth);
			
			this.depth = depth;
			this.status = Status.ToLeft;
			
			upSpeed = 0f;
			
			// Initalize rolls scale and spin through ResetPosition, then replaces that position
			// with x in 850 to 1650 and y in 0 to 480.
			this.Initalize();
		}
		
		public void Unload()
		{
			this.image.Unload();
		}

		public void SetStatus(Status status)
		{
			this.status = status;
			
			switch(this.status)
			{
				case Status.ToUp :
					upSpeed = 0f;
					break;
			}
		}

		public void Initalize()
		{
			this.ResetPosition();
			
			this.x = this.container.Random.Get(850, 1650);
			this.y = this.container.Random.Get(0, 480);
		}

		/// <summary>
		/// The respawn point depends on status: ToLeft jumps 900 to 1300 right of where it left,
		/// ToOverRight jumps the same distance left, and ToUp goes to a random x with y moved 580
		/// down; size and spin are rerolled each time.
		/// </summary>
		void ResetPosition()
		{
			switch(this.status)
			{
				case Status.ToLeft :
					this.x += this.container.Random.Get(900, 1300);
					this.y = this.container.Random.Get(0, 480);
					break;
					
				case Status.ToOverRight :
					this.x -= this.container.Random.Get(900, 1300);
					this.y = this.container.Random.Get(0, 480);
					break;
					
				case Status.ToUp :
					this.x =
						this.container.Random.Get(0, 850);
					this.y += 580f;
					break;
				
			}
			
			// Each axis is scaled separately by about 1.0 to 1.5 times depth, so meteorites can be
			// slightly stretched.
			image.Scale.X = container.Random.Get(100, 150) / 100f * this.depth;
			image.Scale.Y = container.Random.Get(100, 150) / 100f * this.depth;
			
			// (int)(PI * 200) is 628, so the start angle is 0 to about 6.28, a full turn in
			// radians; spin is up to 0.03 per frame either way.
			rotate = container.Random.Get(0, (int)(Irisium.Math.PI * 200d)) / 100f;
			speedRotate = container.Random.Get(-30, 30) / 1000f;
			
		}
		
		float upSpeed;
		
		public void Update(int frame, StageEnvironment Environment)
		{
			switch(this.status)
			{
				case Status.ToLeft :
					// Moves left by a tenth of SpeedX times depth; after passing -50 the meteorite
					// respawns at about x 850 to 1250.
					this.x -= Environment.SpeedX * 0.1f * this.depth;
					if(this.x < -50f)
						ResetPosition();
					break;
					
				case Status.ToOverRight :
					// Ten times the ToLeft rate for the same depth, and it respawns once past
					// WindowWidth.
					this.x += Environment.SpeedX * 1f * this.depth;
					if(this.x > this.container.WindowWidth)
						ResetPosition();
					break;
					
				case Status.ToUp :
					// upSpeed rises by 0.01 per frame, so it takes about 3000 frames to reach the
					// cap of 30; SetStatus(ToUp) resets it to zero.
					if(upSpeed < 30)
						upSpeed += 0.01f;
					this.y -= upSpeed * 1f * this.depth;
					if(this.y < -100f)
						ResetPosition();
					break;
			}
			
			// Added in every status, so any SpeedY set on the environment, as HighwayWall does
			// during its dips, shifts the meteorites too.
			y += Environment.SpeedY;

			rotate += speedRotate;
		}
		
		public void Draw(int frame, StageEnvironment Environment)
		{
			image.Rotate = rotate;
			image.Draw(this.x, this.y);
		}
		
		
	}
	
	public class MeteoriteCollection : List<Meteorite>
	{
		
	}
	
	public class MeteoriteManager
	{
		/// <summary>
		/// Disable stops both Update and Draw; the other three map onto the Meteorite statuses,
		/// with Active mapping to ToLeft.
		/// </summary>
		private enum Status
		{
			Disable,
			Active,
			ToOverRight,
			ToUp
		}

		private Status status;
		private MeteoriteCollection frontMeteorites;
		private MeteoriteCollection back1Meteorites;
		private MeteoriteCollection back2Meteorites;
		private GameContainer container;
		
		public MeteoriteManager(GameContainer container)
		{
			this.container = container;
			
			this.frontMeteorites = new MeteoriteCollection();
			for(int x = 0 ; x < 2 ; x ++ )
				this.frontMeteorites.Add(new Meteorite(container, 0.9f));
			
			this.back1Meteorites = new MeteoriteCollection();
			for(int x = 0 ; x < 5 ; x ++ )
				this.back1Meteorites.Add(new Meteorite(container, 0.4f));
			
			this.back2Meteorites = new MeteoriteCollection();
			for(int x = 0 ; x < 15 ; x ++ )
				this.back2Meteorites.Add(new Meteorite(container, 0.15f));
		}
		
		public void Unload()
		{
			foreach(Meteorite meteorite in this.frontMeteorites)
				meteorite.Unload();
			foreach(Meteorite meteorite in this.back1Meteorites)
				meteorite.Unload();
			foreach(Meteorite meteorite in this.back2Meteorites)
				meteorite.Unload();
		}
		
		private void SetStatus(Status status)
		{
			this.status = status;
			
			switch(this.status)
			{
				case Status.Active :
					// Rerolls every meteorite first, with ResetPosition using each one's previous
					// status, before all of them switch to ToLeft; the x and y rolled by Initalize
					// replace that respawn position either way.
					this.Initalize();
					foreach(Meteorite meteorite in this.frontMeteorites)
						meteorite.SetStatus(Meteorite.Status.ToLeft);
					foreach(Meteorite meteorite in this.back1Meteorites)
						meteorite.SetStatus(Meteorite.Status.ToLeft);
					foreach(Meteorite meteorite in this.back2Meteorites)
						meteorite.SetStatus(Meteorite.Status.ToLeft);
					break;
					
				case Status.ToOverRight :
					foreach(Meteorite meteorite in this.frontMeteorites)
						meteorite.SetStatus(Meteorite.Status.ToOverRight);
					foreach(Meteorite meteorite in this.back1Meteorites)
						meteorite.SetStatus(Meteorite.Status.ToOverRight);
					foreach(Meteorite meteorite in this.back2Meteorites)
						meteorite.SetStatus(Meteorite.Status.ToOverRight);
					break;
					
				case Status.ToUp :
					foreach(Meteorite meteorite in this.frontMeteorites)
						meteorite.SetStatus(Meteorite.Status.ToUp);
					foreach(Meteorite meteorite in this.back1Meteorites)
						meteorite.SetStatus(Meteorite.Status.ToUp);
					foreach(Meteorite meteorite in this.back2Meteorites)
						meteorite.SetStatus(Meteorite.Status.ToUp);
					break;
			}
			 
		}
		
		public void Update(int frame, StageEnvironment environment)
		{
			if(this.status == Status.Disable)
				return;
			
			// Near meteorites move only at the normal graphics level or above, while Draw still
			// draws them at every level.
			if(container.Option.Data.GraphicLevel >= OptionManager.GameGraphic_Normal)
			{
				foreach(Meteorite meteorite in this.frontMeteorites)
					meteorite.Update(frame, environment);
			}
			foreach(Meteorite meteorite in this.back1Meteorites)
				meteorite.Update(frame, environment);
			foreach(Meteorite meteorite in this.back2Meteorites)
				meteorite.Update(frame, environment);
		}
		
		
		public void Draw(int frame, StageEnvironment environment)
		{
			if(this.status == Status.Disable)
				return;
			
			// Far layer first and near layer last, so nearer meteorites cover farther ones.
			foreach(Meteorite meteorite in this.back2Meteorites)
				meteorite.Draw(frame, environment);
			foreach(Meteorite meteorite in this.back1Meteorites)
				meteorite.Draw(frame, environment);
			foreach(Meteorite meteorite in this.frontMeteorites)
				meteorite.Draw(frame, environment);
		}

		private void Initalize()
		{
			foreach(Meteorite meteorite in this.frontMeteorites)
				meteorite.Initalize();
			foreach(Meteorite meteorite in this.back1Meteorites)
				meteorite.Initalize();
			foreach(Meteorite meteorite in this.back2Meteorites)
				meteorite.Initalize();
		}
		
		public void Start()
		{
			this.SetStatus(Status.Active);
		}
		
		/// <summary>
		/// Disable leaves each meteorite where it is; a later Start rerolls them all.
		/// </summary>
		public void End()
		{
			this.SetStatus(Status.Disable);
		}
		
		public void ToOverRight()
		{
			this.SetStatus(Status.ToOverRight);
		}
		
		public void ToUp()
		{
			this.SetStatus(Status.ToUp);
		}
	}
}

/*
 * One segment of a boss arm: a sprite anchored at (X, Y) that swings back and forth between its
 * base angle and 1.2 below it. It reports its far end in EndX and EndY so that another bar or a
 * gun can hang there. The owner moves the anchor with PositionUpdate and calls Update every frame.
 * After Drop, the bar falls under gravity instead of swinging.
 */
using IrisiumApp.Container;
using IrisiumApp.Stage;
using Irisium;

namespace IrisiumApp.Enemy
{
	
	public class EnemyB03_Bar
	{
		
		/// <summary>
		/// Stop is final: ArmRotateStop sets it, and Update never changes it again.
		/// </summary>
		private RotateCourse couse;
		
		private GameContainer container;
		private float rotate;
		private LimitCounter rotateCounter;
		private float baseAngle;
		
		private ImageChain image;

		private LimitCounter dropCounter;
		private float dropMoveY;
		private float dropMoveX;
		private float dropMoveRotate;
		private bool isDrop;

		private enum RotateCourse
		{
			ToPlus,
			ToMinus,
			Stop
		}

		public float X { get; private set; }
		public float Y { get; private set; }
		public float EndX { get; private set; }
		public float EndY { get; private set; }
		
		public EnemyB03_Bar(GameContainer container, float baseAngle)
		{
			this.container = container;
			this.baseAngle = baseAngle;
			rotateCounter = new LimitCounter();
			couse = RotateCourse.ToPlus;
			
			image = new ImageChain(this.container.Screen, this.container.ChainRender.EnemySetBoss34);
			image.SourceArea.Left = 0f;
			image.SourceArea.Top = 160f;
			image.SourceArea.Width = 128f;
			image.SourceArea.Height = 32f;
			image.DrawArea.Width = 128f;
			image.DrawArea.Height = 32f;
			image.Hotspot.X = 16f;
			image.Hotspot.Y = 16f;

			rotate = this.baseAngle;

			isDrop = false;
			dropCounter = new LimitCounter();
		}
		
		public void ArmRotateStop()
		{
			couse = RotateCourse.Stop;
		}
		
		public void PositionUpdate(float x, float y)
		{
			X = x;
			Y = y;
		}

		public void Update(int frame, StageEnvironment environment)
		{

			if (isDrop)
			{
				X += dropMoveX;
				Y += dropMoveY;
				dropMoveY += 0.8f;
				rotate += dropMoveRotate * (1f - dropCounter.Ratio);
			}
			else
			{
				rotateCounter.Update();
				// The step scales with rotateCounter.Ratio and is then clamped; for example, base
				// -1 keeps rotate within -2.2 to -1.
				if (!(rotateCounter.IsFinish || couse == RotateCourse.Stop))
				{
					if (couse == RotateCourse.ToPlus)
					{
						rotate += 0.05f * rotateCounter.Ratio;
					}
					else if (couse == RotateCourse.ToMinus)
					{
						rotate -= 0.05f * rotateCounter.Ratio;
					}
					if (rotate < baseAngle - 1.2f) rotate = baseAngle - 1.2f;
					if (rotate > baseAngle) rotate = baseAngle;
				}
				else
				{
					// When a swing ends, the direction flips and a new swing of random length
					// starts. A stopped bar only restarts the counter.
					if (couse == RotateCourse.ToPlus) couse = RotateCourse.ToMinus;
					else if (couse == RotateCourse.ToMinus) couse = RotateCourse.ToPlus;

					rotateCounter.Start(container.Random.Get(5, 60));
				}
				
				
				// The end point is 96 pixels from the anchor along rotate.
				EndX = X + (float)Math.Cos(rotate) * 96;
				EndY = Y + (float)Math.Sin(rotate) * 96;
			}
		}
		
		public void Draw(int frame, StageEnvironment environment, bool isAlive)
		{
			if (isAlive)
			{
				image.Color.Red = (int)(100f * environment.RedLight.Value);
				image.Color.Green = (int)(100f * environment.GreenLight.Value);
				image.Color.Blue = (int)(100f * environment.BlueLight.Value);
			}
			else
			{
				image.Color.Red = (int)(255f * environment.RedLight.Value);
				image.Color.Green = (int)(255f * environment.RedLight.Value);
				image.Color.Blue = (int)(255f * environment.BlueLight.Value);
			}
			image.Rotate = rotate;
			image.Draw(X, Y);
			
		}

		public void Drop()
		{
			dropCounter.Start(90);
			// Launch velocity of about -8 to 5 across and -10 to -5 vertically, with spin of up to
			// about 0.1 per frame.
			dropMoveX = container.Random.Get(-80, 50) / 10f;
			dropMoveY = container.Random.Get(-100, -50) / 10f;
			dropMoveRotate = container.Random.Get(-10, 10) / 100f;
			isDrop = true;
		}
		
		public void Unload()
		{
		}
	}
}

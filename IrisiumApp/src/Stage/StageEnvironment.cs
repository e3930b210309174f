/*
 * Holds a stage's shared environment state: an optional ground object, horizontal and vertical
 * speeds, and three colour channels held as ChangeValue objects that start at 1. Update advances
 * only the colour channels, while callers set the speeds and ground and read them back unchanged.
 */
using Irisium;
using IrisiumApp.Stage.View;

namespace IrisiumApp.Stage
{
	public class StageEnvironment
	{
		private IrisiumApp.Container.GameContainer container;
		private IGrand grand;

		public IGrand Grand
		{
			// The ground can be set from outside but read only inside this class; other code asks
			// through IsGrand and GrandY.
			private get
			{
				return grand;
			}
			set
			{
				grand = value;
			}
		}


		public bool IsGrand
		{
			get
			{
				{
					return Grand != null;
				}
			}
		}


		public float GrandY
		{
			get
			{
				{
					// With no ground, it reports a Y 100 past the window height, for example 580
					// for a window 480 high.
					if (Grand != null)
					return Grand.GrandY;
					else
					return container.WindowHeight + 100f;
				}
			}
		}


		private float speedX;

		public float SpeedX
		{
			get
			{
				return speedX;
			}
			set
			{
				speedX = value;
			}
		}


		private float speedY;

		public float SpeedY
		{
			get
			{
				return speedY;
			}
			set
			{
				speedY = value;
			}
		}


		private ChangeValue redLight;

		public ChangeValue RedLight
		{
			get
			{
				return redLight;
			}
			set
			{
				redLight = value;
			}
		}


		private ChangeValue greenLight;

		public ChangeValue GreenLight
		{
			get
			{
				return greenLight;
			}
			set
			{
				greenLight = value;
			}
		}


		private ChangeValue blueLight;

		public ChangeValue BlueLight
		{
			get
			{
				return blueLight;
			}
			set
			{
				blueLight = value;
			}
		}


		public StageEnvironment(IrisiumApp.Container.GameContainer container)
		{
			{
				{
					this.container = container;
					RedLight = new ChangeValue(1f);
					GreenLight = new ChangeValue(1f);
					BlueLight = new ChangeValue(1f);
					Grand = null;
					SpeedX = 0f;
					SpeedY = 0f;
				}
			}
		}


		public void Update(int frame)
		{
			{
				{
					// Each call steps every colour channel once, in the order red, green, blue.
					RedLight.Update();
					GreenLight.Update();
					BlueLight.Update();
				}
			}
		}
	}
}

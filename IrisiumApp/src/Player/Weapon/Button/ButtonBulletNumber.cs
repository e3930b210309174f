/*
 * One digit glyph of the bullet counter, with colour and alpha animated by status. Number is the
 * sprite frame index itself, and the manager also stores 10 in leading positions. SetStatus
 * chooses colours and starts counters, and Update advances fading or blinking each frame.
 */
using Irisium;
using IrisiumApp.Container;

namespace IrisiumApp.Player.Weapon.Button
{
	public class ButtonBulletNumber
	{
		public int Number
		{
			get
			{
				return image.Frame.Index;
			}

			set
			{
				image.Frame.Index = value;
			}
		}

		ImageChain image;

		public enum Status
		{
			Active,
			FadeIn,
			RecoverBlink,
			AlarmBlink,
			ErrorBlink,
			CoolTimeBlink,
		}

		Status status;

		LimitCounter statusCounter;

		float blinkSeed;

		public ButtonBulletNumber(GameContainer container)
		{
			image = new ImageChain(container.Screen, container.ChainRender.ButtonNumber);
			image.Frame.Width = 8;
			image.Frame.Height = 16;
			image.Hotspot.X = 4;
			image.Hotspot.Y = 8;

			blinkSeed = 0;

			statusCounter = new LimitCounter();

			SetStatus(Status.Active);
		}

		public void SetStatus(Status status)
		{
			// A FadeIn request is dropped while any other status is showing, so firing does not
			// cancel an alarm, error or recover blink.
			if (status == Status.FadeIn && !(this.status == Status.Active || this.status == Status.FadeIn))
				return;

			this.status = status;

			switch (this.status)
			{
				case Status.Active:
					SetActiveColor();
					break;
				case Status.FadeIn:
					SetActiveColor();
					// FadeIn lasts three updates and then returns to Active.
					statusCounter.Start(3);
					break;
				case Status.RecoverBlink:
					SetActiveColor();
					blinkSeed = 0;
					// RecoverBlink lasts 60 updates. AlarmBlink and ErrorBlink have no counter and
					// keep blinking until another status is set.
					statusCounter.Start(60);
					break;
				case Status.AlarmBlink:
					SetAlarmColor();
					blinkSeed = 0;
					break;
				case Status.ErrorBlink:
					SetErrorColor();
					blinkSeed = 0;
					break;
			}
		}

		void SetActiveColor()
		{
			image.Color.Alpha = 255;
			image.Color.Red = 255;
			image.Color.Green = 255;
			image.Color.Blue = 255;
		}

		void SetAlarmColor()
		{
			image.Color.Alpha = 255;
			image.Color.Red = 255;
			image.Color.Green = 255;
			image.Color.Blue = 0;
		}

		void SetErrorColor()
		{
			image.Color.Alpha = 255;
			image.Color.Red = 255;
			image.Color.Green = 0;
			image.Color.Blue = 0;
		}

		public void Update(int frame)
		{
			switch (status)
			{
				case Status.Active:
					break;

				case Status.FadeIn:
					// Alpha is 50 + (1 - Ratio) * 200, so it stays between 50 and 250.
					image.Color.Alpha = 50 + (int)((1.0f - statusCounter.Ratio) * 200);
					statusCounter.Update();
					if (statusCounter.IsFinish)
						SetStatus(Status.Active);
					break;

				case Status.RecoverBlink:
					blinkSeed += 0.5f;
					// The sine blink keeps alpha between 55 and 255.
					image.Color.Alpha = (int)(Math.Sin(blinkSeed) * 100 + 155);
					statusCounter.Update();
					if (statusCounter.IsFinish)
						SetStatus(Status.Active);
					break;

				case Status.AlarmBlink:
					blinkSeed += 0.5f;
					image.Color.Alpha = (int)(Math.Sin(blinkSeed) * 100 + 155);
					break;

				case Status.ErrorBlink:
					// ErrorBlink advances its phase twice as fast as the other blinks.
					blinkSeed += 1.0f;
					image.Color.Alpha = (int)(Math.Sin(blinkSeed) * 100 + 155);
					break;
			}

		}

		public void Draw(int frame, float x, float y, float rotate)
		{
			image.Rotate = rotate;
			image.Draw(x, y);
		}

		public void Unload()
		{
		}

	}
}

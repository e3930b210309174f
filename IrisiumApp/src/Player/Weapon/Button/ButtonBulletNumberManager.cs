/*
 * Shows a bullet count as four ButtonBulletNumber digits laid along a slanted line, and forwards
 * every update, status and unload to all four.
 */
using System;
using IrisiumApp.Container;

namespace IrisiumApp.Player.Weapon.Button
{
	public class ButtonBulletNumberManager
	{
		static int LineCount = 4;

		ButtonBulletNumber[] numbers;

		int number;

		public int Number
		{
			get
			{
				return number;
			}
			set
			{
				// Splits the value into decimal digits from thousands down. Positions before the
				// first nonzero digit get frame 10, but the last position always gets a digit. For
				// example, 42 gives 10,10,4,2, and 0 or a negative value gives 10,10,10,0. A value
				// of 10000 or more puts seed/1000 in the first slot, so 12345 gives frame 12.
				number = value;
				int seed = value;
				bool counted = false;

				double ratio = Math.Pow(10, LineCount - 1);

				for (int i = 0; i < LineCount; i++)
				{
					if (ratio <= seed)
					{
						numbers[i].Number = seed / (int)ratio;
						seed -= numbers[i].Number * (int)ratio;
						counted = true;
					}
					else
					{
						if (counted || i == LineCount - 1)
						{
							numbers[i].Number = 0;
						}
						else
						{
							numbers[i].Number = 10;
						}
					}

					ratio /= 10;
				}
			}
		}

		public ButtonBulletNumberManager(GameContainer container)
		{
			numbers = new ButtonBulletNumber[LineCount];
			for (int i = 0; i < LineCount; i++)
				numbers[i] = new ButtonBulletNumber(container);
		}

		public void Unload()
		{
			for (int i = 0; i < LineCount; i++)
				numbers[i].Unload();
		}

		public void Update(int frame)
		{
			foreach (ButtonBulletNumber number in numbers)
			{
				number.Update(frame);
			}
		}

		public void Draw(int frame, float x, float y, float rotate)
		{
			for (int i = 0; i < LineCount; i++)
			{
				ButtonBulletNumber number = numbers[i];

				// Offsets come from i - 2, that is -2 to 1. After truncation x shifts by -11, -5,
				// 0, 5 and y by 15, 7, 0, -7, tracing a diagonal.
				float seed = i - LineCount / 2.0f;

				number.Draw(frame, x + (int)(seed * 5.5f), y - (int)(seed * 7.5f), rotate);
			}
		}

		public void SetStatus(ButtonBulletNumber.Status status)
		{
			for (int i = 0; i < LineCount; i++)
			{
				numbers[i].SetStatus(status);
			}
		}
	}
}

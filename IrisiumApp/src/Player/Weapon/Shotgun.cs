/*
 * Pump shotgun weapon: draws it in hand or carried, fires pellet spreads and drives the pump
 * animation. Control or PadControl calls Fire, which spawns fifteen bullets through the stage,
 * starts fireDelayLimit and lowers BulletCount. When that delay ends, UpdateEquip plays the pump,
 * ejects a shell and schedules a vibration. The BulletCount setter forwards counts and low-ammo
 * warnings to the button given to SetWeaponButton. Fire and the berserker methods expect that
 * button to be registered.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Effect;
using IrisiumApp.Player.Weapon.Button;
using IrisiumApp.Stage;

namespace IrisiumApp.Player.Weapon
{
	public class Shotgun : IWeapon
	{
		GameContainer container;

		public int BulletCount
		{
			get
			{
				return bulletCount;
			}
			// Forwards to the button only once one is registered. At 15 or fewer it sets
			// AlarmBlink, and at 0 or fewer it then sets ErrorBlink, so an empty gun ends in
			// ErrorBlink. Counts above 15 change no status.
			private set
			{
				bulletCount = value;

				if (weaponButtonChange != null)
				{
					weaponButtonChange.ChangeBulletCount(value);

					if (bulletCount <= 15)
					{
						weaponButtonChange.SetBulletNumberStatus(ButtonBulletNumber.Status.AlarmBlink);
					}

					if (bulletCount <= 0)
					{
						weaponButtonChange.SetBulletNumberStatus(ButtonBulletNumber.Status.ErrorBlink);
					}
				}
			}
		}

		public float Rotate
		{
			get
			{
				return image.Rotate;
			}
			set
			{
				image.Rotate = value;
			}
		}

		public float Scale
		{
			get
			{
				return scale;
			}

			set
			{
				scale = value;
				image.Scale.X = value;
				image.Scale.Y = value;
			}
		}

		/// <summary>
		/// Muzzle offset from the arm point in unscaled pixels, 65 along and 2 across; DrawEquip
		/// turns it into an angle and a length.
		/// </summary>
		public float FirePointFormArmWidth
		{
			get
			{
				return 65;
			}
		}

		public float FirePointFormArmHeight
		{
			get
			{
				return 2;
			}
		}


		Image image;

		Image fireImage;

		bool IsEquip;
		int bulletCount;

		IWeaponButtonChange weaponButtonChange;

		IWeapoinListener weaponListener;

		IStageListener stage;

		/// <summary>
		/// Delay between a shot and the pump action; neither fire path fires until it finishes.
		/// </summary>
		LimitCounter fireDelayLimit;

		/// <summary>
		/// Length of the pumped pose, during which the gun shows frame 1.
		/// </summary>
		LimitCounter ejectAnimationLimit;

		int shockCount;

		float scale;

		LimitCounter firedAnimationCounter;

		/// <summary>
		/// Random muzzle flash variant; DrawEquip draws frame muzzleFireType * 2.
		/// </summary>
		int muzzleFireType;

		LimitCounter carryAnimationCounter;

		LimitCounter ejectVibrateCounter;

		public Shotgun(GameContainer container, IWeapoinListener listener, IStageListener playerActionListener)
		{
			this.container = container;
			this.weaponListener = listener;
			this.stage = playerActionListener;

			image = new Image(this.container.Screen, this.container.Resouce.WeaponShotgun, GetType().Name + "_image");
			image.Frame.Width = 128;
			image.Frame.Height = 64;
			image.Hotspot.X = 64;
			image.Hotspot.Y = 32;

			fireImage = new Image(this.container.Screen, this.container.Resouce.WeaponShotgunFire, GetType().Name + "_fireImage");
			fireImage.Frame.Width = 128;
			fireImage.Frame.Height = 64;
			fireImage.Hotspot.X = 32;
			fireImage.Hotspot.Y = 32;
			fireImage.BlendMode = BlendMode.Add;
			fireImage.Scale.X = 1.5f;
			fireImage.Scale.Y = 1.5f;

			fireDelayLimit = new LimitCounter();

			ejectAnimationLimit = new LimitCounter(4);

			firedAnimationCounter = new LimitCounter(3);

			// Set before any button is registered, so the setter skips the button here and Button
			// reads the 50 itself.
			BulletCount = 50;

			IsEquip = false;

			muzzleFireType = 0;

			weaponButtonChange = null;

			carryAnimationCounter = new LimitCounter();

			ejectVibrateCounter = new LimitCounter(3);
		}

		public void SetWeaponButton(IWeaponButtonChange weaponButtonChange)
		{
			this.weaponButtonChange = weaponButtonChange;
		}


		public void DrawEquip(float x, float y, PlayerState state, StageEnvironment environment, float berserkerRatio)
		{
			if (!IsEquip)
			{
				return;
			}

			// The berserker tint overrides the stage light. Otherwise the light values are scaled
			// by 120 when BrownDown and by 255 in other states.
			if (berserkerRatio > 0)
			{
				image.Color.Red = 255;
				image.Color.Green = 150;
				image.Color.Blue = 150;
			}
			else
			{
				if (state == PlayerState.BrownDown)
				{
					image.Color.Red = (int)(120 * environment.RedLight.Value);
					image.Color.Green = (int)(120 * environment.GreenLight.Value);
					image.Color.Blue = (int)(120 * environment.BlueLight.Value);

					image.Draw();
				}
				else
				{
					image.Color.Red = (int)(255 * environment.RedLight.Value);
					image.Color.Green = (int)(255 * environment.GreenLight.Value);
					image.Color.Blue = (int)(255 * environment.BlueLight.Value);
				}
			}

			image.Draw(x, y);

			float fx = FirePointFormArmWidth;
			float fy = FirePointFormArmHeight;
			// atan2(fx, fy) - PI/2 gives the muzzle angle relative to the barrel. For 65 and 2
			// that is about -0.031 rad, and fl is about 65.03 times scale.
			float fr = (float)(Math.Atan2(fx, fy) - Math.PI / 2);
			float fl = (float)Math.Sqrt((fx * fx) + (fy * fy)) * scale;

			fireImage.Frame.Index = muzzleFireType * 2;
			fireImage.Rotate = Rotate;
			fireImage.Color.Blue = 0;
			// Flash colour, alpha and size all follow firedAnimationCounter.Ratio, up to scale
			// 2.5; blue 0 leaves a yellow tint.
			fireImage.Color.Red = (int)(firedAnimationCounter.Ratio * 255);
			fireImage.Color.Green = (int)(firedAnimationCounter.Ratio * 255);
			fireImage.Color.Alpha = (int)(firedAnimationCounter.Ratio * 255);
			fireImage.Scale.X = firedAnimationCounter.Ratio * 2.5f;
			fireImage.Scale.Y = firedAnimationCounter.Ratio * 2.5f;

			fireImage.Draw(x + (float)Math.Cos(fr + Rotate) * fl, y + (float)Math.Sin(fr + Rotate) * fl);
		}

		public void UpdateAlways(int frame, float berserkerRatio)
		{
			if (!carryAnimationCounter.IsFinish)
				carryAnimationCounter.Update();
		}

		public void UpdateEquip(int frame, float armPointX, float armPointY, float berserkerRatio)
		{
			firedAnimationCounter.Update();

			if (!fireDelayLimit.IsFinish)
			{
				fireDelayLimit.Update();
				// On the update where the fire delay finishes, the pump starts: pumped frame and
				// left-hand pose, a recoil shock, the reload sound, a shell effect, and a 3-update
				// countdown to vibration.
				if (fireDelayLimit.IsFinish)
				{
					image.Frame.Index = 1;
					weaponListener.ChangeLeftHnadIndex(1);
					ejectAnimationLimit.Start();

					weaponListener.Shock(container.Random.Get(8, 8), container.Random.Get(8, 12), container.Random.Get(70, 80) / 100.0f);

					container.Resouce.SoundReloadShotgun.Play();

					float ex = 15;
					float ey = -5;

					// The shell spawns 15 px from the arm point at about 0.32 rad from the barrel,
					// derived from the (15, -5) offset.
					float er = (float)(Math.Atan2(ex, ey) - Math.PI / 2);

					float e_x = armPointX + (float)Math.Cos(er + Rotate) * 15;
					float e_y = armPointY + (float)Math.Sin(er + Rotate) * 15;

					stage.CreateEffect(new EjectShotgunEffect(container, e_x, e_y));

					ejectVibrateCounter.Start();
				}
			}

			if (!ejectVibrateCounter.IsFinish)
			{
				ejectVibrateCounter.Update();
				if (ejectVibrateCounter.IsFinish)
				{
					container.Vibrate(30);
				}
			}

			if (!ejectAnimationLimit.IsFinish)
			{
				ejectAnimationLimit.Update();
				// When the pump pose ends, the gun and left hand return to frame 0, and touch
				// firing is possible again.
				if (ejectAnimationLimit.IsFinish)
				{
					weaponListener.ChangeLeftHnadIndex(0);
					image.Frame.Index = 0;
				}
			}
		}

		/// <summary>
		/// Does nothing on an empty gun. Berserker shortens the delay from 10 to 3 updates and
		/// softens the shock.
		/// </summary>
		void Fire(float controlPointX, float controlPointY, float armX, float armY, float berserkerRatio)
		{
			if (BulletCount > 0)
			{
				container.Vibrate(50);

				if (berserkerRatio == 0)
				{
					fireDelayLimit.Start(10);
					weaponListener.Shock(container.Random.Get(10, 20), container.Random.Get(5, 10), container.Random.Get(30, 50) / 100.0f);
				}
				else
				{
					fireDelayLimit.Start(3);
					weaponListener.Shock(container.Random.Get(5, 10), container.Random.Get(2, 5), container.Random.Get(10, 20) / 100.0f);
				}

				container.Resouce.SoundShotgunFire.Play();
				firedAnimationCounter.Start();
				muzzleFireType = container.Random.Get(0, 3);

				float x = 15;
				float y = 3;

				// Pellets start about 15.3 px from the arm at roughly -0.20 rad from the barrel,
				// from the (15, 3) offset. This length is not multiplied by scale.
				float r = (float)(Math.Atan2(x, y) - Math.PI / 2);
				float l = (float)Math.Sqrt((x * x) + (y * y));

				for (var i = 0; i < 15; i++)
				{
					// Each of the 15 pellets deviates from Rotate by a random value from -250 to
					// 250 divided by 1000, about 0.25 rad either way.
					stage.CreateShotgunBullet(armX + (float)Math.Cos(r + Rotate) * l, armY + (float)Math.Sin(r + Rotate) * l, Rotate + container.Random.Get(-250, 250) / 1000.0f);
				}

				BulletCount -= 1;

				// The last shell switches the plate to Alarm unless berserker is active; in that
				// case BerserkerEnd chooses the status later.
				if (BulletCount == 0 && berserkerRatio == 0)
					weaponButtonChange.SetStatus(Button.Button.Status.Alarm);

				// Has no effect while the digits blink, because ButtonBulletNumber accepts FadeIn
				// only from Active or FadeIn.
				weaponButtonChange.SetBulletNumberStatus(ButtonBulletNumber.Status.FadeIn);
			}
		}

		public void Control(IPointStatus point, float x, float y, float berserkerRatio)
		{
			// A touch fires on Push only when both the fire delay and the pump pose are done.
			if (point.Status == PointControlStatus.Push && fireDelayLimit.IsFinish && ejectAnimationLimit.IsFinish)
			{
				Fire(point.X, point.Y, x, y, berserkerRatio);
			}

			if (point.Status == PointControlStatus.Up)
				shockCount = 0;
		}

		public void PadControl(PadControl pad, float armPointX, float armPointY, float berserkerRatio)
		{
			ButtonStatus rt = container.Screen.Buttons.Get(ButtonType.ButtonR1);
			ButtonStatus lt = container.Screen.Buttons.Get(ButtonType.ButtonL1);

			// Fires on an R1 or L1 push once fireDelayLimit has finished.
			if ((rt.IsPush || lt.IsPush) && fireDelayLimit.IsFinish)
			{
				Fire(pad.X, pad.Y, armPointX, armPointY, berserkerRatio);
			}

			if ((rt.IsUp || lt.IsUp))
				shockCount = 0;
		}

		/// <summary>
		/// Draws the holstered gun only when it is not equipped. The pose depends on the player
		/// state, and carryAnimationCounter.Ratio adds up to 10 px of offset and -0.5 rad of swing.
		/// States not listed draw nothing.
		/// </summary>
		public void DraweCarry(float x, float y, PlayerState state, StageEnvironment environment, float berserkerRatio)
		{
			if (IsEquip)
			{
				return;
			}

			if (berserkerRatio > 0)
			{
				image.Color.Red = 255;
				image.Color.Green = 150;
				image.Color.Blue = 150;
			}
			else
			{
				if (state == PlayerState.BrownDown)
				{
					image.Color.Red = (int)(120 * environment.RedLight.Value);
					image.Color.Green = (int)(120 * environment.GreenLight.Value);
					image.Color.Blue = (int)(120 * environment.BlueLight.Value);
				}
				else
				{
					image.Color.Red = (int)(220 * environment.RedLight.Value);
					image.Color.Green = (int)(220 * environment.GreenLight.Value);
					image.Color.Blue = (int)(220 * environment.BlueLight.Value);
				}
			}

			switch (state)
			{
				case PlayerState.Stand:
				case PlayerState.LiftStandUp:
					image.Rotate = 2.2f - carryAnimationCounter.Ratio * 0.5f;
					image.DrawArea.X = x + 22 * scale + carryAnimationCounter.Ratio * 10;
					image.DrawArea.Y = y + 5 * scale - carryAnimationCounter.Ratio * 10;
					image.Draw();
					break;

				case PlayerState.Fly:
					image.Rotate = 2.2f - carryAnimationCounter.Ratio * 0.5f;
					image.DrawArea.X = x + 5 * scale + carryAnimationCounter.Ratio * 10;
					image.DrawArea.Y = y + 3 * scale - carryAnimationCounter.Ratio * 10;
					image.Draw();
					break;

				case PlayerState.SlowDown:
				case PlayerState.LastSceneDown:
				case PlayerState.FlyToGrand:
					image.Rotate = 2.2f - carryAnimationCounter.Ratio * 0.5f;
					image.DrawArea.X = x + 12 * scale + carryAnimationCounter.Ratio * 10;
					image.DrawArea.Y = y + 4 * scale - carryAnimationCounter.Ratio * 10;
					image.Draw();
					break;

				case PlayerState.BrownDown:
					image.Rotate = 0.9f - carryAnimationCounter.Ratio * 0.5f;
					image.DrawArea.X = x + 0 + 12 * scale + carryAnimationCounter.Ratio * 10;
					image.DrawArea.Y = y + -20 + 4 * scale - carryAnimationCounter.Ratio * 10;
					image.Draw();
					break;
			}
		}

		public void Equip(float berserkerRatio)
		{
			IsEquip = true;
		}

		public void Carry(float berserkerRatio)
		{
			IsEquip = false;
			// Starts the 3-update holster swing, which UpdateAlways advances even when the gun is
			// not equipped.
			carryAnimationCounter.Start(3);
		}

		public void DrawHub(int frame)
		{
		}

		public void DrawHubBack(int frame)
		{
		}


		public void Unload()
		{
			image.Unload();
			fireImage.Unload();
		}

		public void Reload(int bulletCount)
		{
			// Goes through the setter so the button shows the new count. It sets a warning status
			// at 15 or fewer but never clears one.
			BulletCount = bulletCount;
		}

		public void BerserkerStart()
		{
			weaponButtonChange.SetStatus(IrisiumApp.Player.Weapon.Button.Button.Status.Berserker);
		}

		public void BerserkerEnd()
		{
			// Returns the plate to Alarm when the gun is empty and to Active otherwise.
			if (BulletCount == 0)
				weaponButtonChange.SetStatus(IrisiumApp.Player.Weapon.Button.Button.Status.Alarm);
			else
				weaponButtonChange.SetStatus(IrisiumApp.Player.Weapon.Button.Button.Status.Active);
		}
	}
}

/*
 * Draws and animates one weapon-select plate in the side panel and passes taps on it to the
 * player. The owning weapon registers this object through SetWeaponButton at the end of the
 * constructor. After that, the weapon pushes bullet counts and status changes into it, and the
 * plate forwards the count to a four-digit ButtonBulletNumberManager. Update must run each frame
 * before DrawBack and Draw, because it advances the slide, selection and shake values that both
 * draw methods read. While the status is Disable, nothing updates or draws.
 */
using Irisium;
using IrisiumApp.Container;

namespace IrisiumApp.Player.Weapon.Button
{
	public class Button : IWeaponButtonChange
	{
		/// <summary>
		/// Sets plate position and number-plate tint. In slides in and then becomes Active; Out
		/// slides away and then becomes Disable; Alarm and Berserker change only the tint.
		/// </summary>
		public enum Status
		{
			Disable,
			In,
			Active,
			Alarm,
			Berserker,
			Out,
		}

		IWeapoinListener player;

		protected GameContainer container;

		bool isSelected;

		/// <summary>
		/// Vertical anchor of the plate; every drawing offset and the SelectCheck hit band are
		/// measured from it.
		/// </summary>
		float y;

		/// <summary>
		/// Selection fade between 0 and 1. It is the alpha of the select circle and light, and it
		/// sets how fast the circle orbits.
		/// </summary>
		float selectingAnimationRatio;

		float selectingCircleRotate;

		ImageChain imagePlateInside;

		ImageChain imagePlateOutside;

		ImageChain imagePlateNumber;

		ImageChain imageSelectCircle;

		ImageChain imageSelectLight;

		ImageChain imageBulletMark;

		ImageChain imageWeaponMark;


		ChangeCircle changeCircle;

		IWeapon weapon;

		/// <summary>
		/// Picks the sprite pair in the bullet and weapon mark sheets: frame weaponIndex*2 when
		/// unselected and weaponIndex*2+1 when selected.
		/// </summary>
		int weaponIndex;

		ButtonBulletNumberManager bulletNumber;

		/// <summary>
		/// Random shake added to every drawn position while damageFlushCounter runs; reset to zero
		/// once it finishes.
		/// </summary>
		float damageShockX = 0;

		float damageShockY = 0;

		LimitCounter damageFlushCounter;

		Status status;

		LimitCounter statusCounter;

		/// <summary>
		/// Horizontal slide offset added to every drawn x: -100 when In starts and 0 once Active.
		/// </summary>
		float baseX = 0;

		/// <summary>
		/// Phase for the Alarm and Berserker colour pulses; SetStatus resets it to 0.
		/// </summary>
		float plateNumberAlphaSeed = 0;

		public Button(GameContainer container, IWeapon weapon, IWeapoinListener player, int weaponIndex, int y)
		{
			this.container = container;
			this.weapon = weapon;
			this.player = player;

			changeCircle = new ChangeCircle(this.container);

			this.y = y;
			selectingAnimationRatio = 0;
			isSelected = false;
			this.weaponIndex = weaponIndex;

			this.weapon = weapon;

			bulletNumber = new ButtonBulletNumberManager(container);
			// The count is read once here; later counts arrive through ChangeBulletCount from the
			// weapon.
			bulletNumber.Number = weapon.BulletCount;

			imagePlateInside = new ImageChain(this.container.Screen, this.container.ChainRender.ButtonPlateInside);
			imagePlateInside.Hotspot.Center();
			imagePlateInside.Scale.X = 0.7f;
			imagePlateInside.Scale.Y = 0.7f;
			// Tilted parts share the angle PI/-3.5, about -0.90 rad, so they line up along one
			// slant; the digits in Draw use the same angle plus 0.06.
			imagePlateInside.Rotate = (float)Math.PI / -3.5f;
			imagePlateInside.Color.Alpha = 200;
			imagePlateInside.Color.Alpha = 255;

			imagePlateOutside = new ImageChain(this.container.Screen, this.container.ChainRender.ButtonPlateOutside);
			imagePlateOutside.Hotspot.X = 32;
			imagePlateOutside.Hotspot.Y = 32;
			imagePlateOutside.Scale.X = 0.7f;
			imagePlateOutside.Scale.Y = 0.7f;
			imagePlateOutside.Rotate = (float)Math.PI / -3.5f;
			imagePlateOutside.Color.Alpha = 200;
			imagePlateOutside.Color.Alpha = 255;

			imagePlateNumber = new ImageChain(this.container.Screen, this.container.ChainRender.ButtonPlateNumber);
			imagePlateNumber.Hotspot.X = 32;
			imagePlateNumber.Hotspot.Y = 32;
			imagePlateNumber.Scale.X = 0.7f;
			imagePlateNumber.Scale.Y = 0.7f;
			imagePlateNumber.Rotate = (float)Math.PI / -3.5f;
			imagePlateNumber.Color.Alpha = 180;

			imageSelectCircle = new ImageChain(this.container.Screen, this.container.ChainRender.ButtonPlateSelectCircle);
			imageSelectCircle.Hotspot.Center();

			imageSelectLight = new ImageChain(this.container.Screen, this.container.ChainRender.ButtonPlateSelectLight);
			imageSelectLight.Hotspot.X = 32;
			imageSelectLight.Hotspot.Y = 32;
			imageSelectLight.Scale.X = 0.7f;
			imageSelectLight.Scale.Y = 0.7f;
			imageSelectLight.Rotate = (float)Math.PI / -3.5f;

			imageBulletMark = new ImageChain(this.container.Screen, this.container.ChainRender.ButtonBulletMark);
			imageBulletMark.Hotspot.X = 16;
			imageBulletMark.Hotspot.Y = 16;
			imageBulletMark.Scale.X = 0.6f;
			imageBulletMark.Scale.Y = 0.6f;
			imageBulletMark.Frame.Width = 32;
			imageBulletMark.Frame.Height = 32;
			imageBulletMark.Frame.Index = this.weaponIndex * 2;

			imageWeaponMark = new ImageChain(this.container.Screen, this.container.ChainRender.ButtonWeaponMark);
			imageWeaponMark.Hotspot.X = 32;
			imageWeaponMark.Hotspot.Y = 8;
			imageWeaponMark.Scale.X = 0.9f;
			imageWeaponMark.Scale.Y = 1.0f;
			imageWeaponMark.Frame.Width = 64;
			imageWeaponMark.Frame.Height = 16;
			imageWeaponMark.Frame.Index = this.weaponIndex * 2;
			imageWeaponMark.Rotate = (float)Math.PI / -3.5f;

			selectingCircleRotate = 0;

			damageFlushCounter = new LimitCounter();

			statusCounter = new LimitCounter();

			// Starts hidden, so the plate ignores Update, Draw and taps until a caller sets
			// another status.
			SetStatus(Status.Disable);

			damageShockX = 0;

			damageShockY = 0;

			// Registration comes last so the weapon only calls back into a fully built button.
			weapon.SetWeaponButton(this);
		}

		/// <summary>
		/// Every call resets the colour phase. In and Out restart statusCounter at 60 and 15
		/// updates, so calling In again restarts the slide from -100.
		/// </summary>
		public void SetStatus(Status status)
		{
			this.status = status;

			plateNumberAlphaSeed = 0;

			switch (this.status)
			{
				case Status.In:
					baseX = -100;
					statusCounter.Start(60);
					break;
				case Status.Active:
					baseX = 0;
					break;
				case Status.Berserker:
					break;
				case Status.Alarm:
					break;
				case Status.Out:
					baseX = 0;
					statusCounter.Start(15);
					break;
			}
		}

		public void Update(int frame)
		{
			if (status == Status.Disable)
				return;

			bulletNumber.Update(frame);
			changeCircle.Update(frame, status);

			switch (status)
			{
				case Status.In:
					// Slide-in: baseX is Ratio times -100, so Ratio 0.5 puts the plate at -50.
					// When the counter finishes, the plate becomes Active with baseX 0.
					baseX = statusCounter.Ratio * -100;
					statusCounter.Update();
					if (statusCounter.IsFinish)
					{
						SetStatus(Status.Active);
					}
					imagePlateNumber.Color.Red = 100;
					imagePlateNumber.Color.Green = 100;
					imagePlateNumber.Color.Blue = 250;
					break;
				case Status.Out:
					// Slide-out uses (1 - Ratio), so Ratio 0.25 gives -75. It ends in Disable,
					// which stops updating and drawing.
					baseX = (1 - statusCounter.Ratio) * -100;
					statusCounter.Update();
					if (statusCounter.IsFinish)
					{
						SetStatus(Status.Disable);
					}
					imagePlateNumber.Color.Red = 100;
					imagePlateNumber.Color.Green = 100;
					imagePlateNumber.Color.Blue = 250;
					break;

				case Status.Active:
					imagePlateNumber.Color.Red = 100;
					imagePlateNumber.Color.Green = 100;
					imagePlateNumber.Color.Blue = 250;
					break;
				case Status.Alarm:
					// Alarm pulses red and blue in opposite phase, each between 0 and 200,
					// advancing 0.8 rad per update.
					plateNumberAlphaSeed += 0.8f;
					imagePlateNumber.Color.Red = (int)(100 * Math.Cos(plateNumberAlphaSeed) + 100);
					imagePlateNumber.Color.Green = 0;
					imagePlateNumber.Color.Blue = (int)(100 * Math.Cos(plateNumberAlphaSeed + Math.PI) + 100);
					break;
				case Status.Berserker:
					// Berserker pulses red between 50 and 250 at 0.2 rad per update, with random
					// green and blue flicker.
					plateNumberAlphaSeed += 0.2f;
					imagePlateNumber.Color.Red = (int)(100 * Math.Cos(plateNumberAlphaSeed) + 150);
					imagePlateNumber.Color.Green = container.Random.Get(0, 100);
					imagePlateNumber.Color.Blue = container.Random.Get(0, 100);
					break;
			}

			if (isSelected)
			{
				// Eases toward 1 by a sixth of the remaining gap per update (0, 0.17, 0.31, ...).
				// When unselected it decays by a twentieth per update, so fading out is slower
				// than fading in.
				selectingAnimationRatio += (1.0f - selectingAnimationRatio) / 6.0f;
				imageBulletMark.Frame.Index = weaponIndex * 2 + 1;
				imageWeaponMark.Frame.Index = weaponIndex * 2 + 1;
			}
			else
			{
				selectingAnimationRatio -= selectingAnimationRatio / 20.0f;
				imageBulletMark.Frame.Index = weaponIndex * 2;
				imageWeaponMark.Frame.Index = weaponIndex * 2;
			}

			// The circle angle grows by ratio/1.75 rad per update, so it spins fastest when fully
			// selected and slows as the selection fades.
			selectingCircleRotate += (selectingAnimationRatio) / 1.75f;

			if (!damageFlushCounter.IsFinish)
			{
				damageFlushCounter.Update();
				// Shake amplitude scales with damageFlushCounter.Ratio, up to 10 horizontally and
				// 3 vertically.
				damageShockX = container.Random.Get(-10, 10) * damageFlushCounter.Ratio;
				damageShockY = container.Random.Get(-3, 3) * damageFlushCounter.Ratio;
			}
			else
			{
				damageShockX = 0;
				damageShockY = 0;
			}
		}

		/// <summary>
		/// Draws the change circle; call before Draw so it sits underneath the plate.
		/// </summary>
		public void DrawBack(int frame)
		{
			if (status == Status.Disable)
				return;

			changeCircle.Draw(frame, 20 + damageShockX + baseX, y - 15);
		}

		/// <summary>
		/// Later draws cover earlier ones: number plate, orbiting select circle, digits, inside and
		/// outside plates, the two marks, and the select light on top.
		/// </summary>
		public void Draw(int frame)
		{
			if (status == Status.Disable)
				return;

			imagePlateNumber.Draw(20 + damageShockX + baseX, y - 10 + damageShockY);

			imageSelectCircle.Color.Alpha = (int)(selectingAnimationRatio * 255);
			// The select circle orbits at radius 14 around the plate centre (20 + baseX, y - 10).
			imageSelectCircle.Draw((float)Math.Cos(selectingCircleRotate) * 14 + 20 + baseX + damageShockX, (float)Math.Sin(selectingCircleRotate) * 14 + y - 10 + damageShockY);

			bulletNumber.Draw(frame, 58 + damageShockX + baseX, y - 40 + damageShockY, (float)Math.PI / -3.5f + 0.06f);
			imagePlateInside.Draw(20 + damageShockX + baseX, y - 10 + damageShockY);
			imagePlateOutside.Draw(20 + damageShockX + baseX, y - 10 + damageShockY);
			imageBulletMark.Draw(20 + damageShockX + baseX, y - 10 + damageShockY);
			imageWeaponMark.Draw(38 + damageShockX + baseX, y - 50 + damageShockY);

			imageSelectLight.Color.Alpha = (int)(selectingAnimationRatio * 255);
			imageSelectLight.Draw(20 + damageShockX + baseX, y - 10 + damageShockY);
		}

		/// <summary>
		/// The hit test uses only the band y-70 &lt; Y &lt; y+10 and ignores X. Plates that are
		/// Disable or Out never match.
		/// </summary>
		public bool SelectCheck(IPointStatus point)
		{
			if (status == Status.Disable || status == Status.Out)
				return false;

			if (point.Y > y - 70 && point.Y < y + 10)
				return true;

			return false;
		}

		/// <summary>
		/// Calls while already selected do nothing, so the player is asked to change weapon once
		/// per selection.
		/// </summary>
		public void SelectWeapon()
		{
			if (!isSelected)
			{
				player.ChangeWeapon(weapon);
				isSelected = true;
				changeCircle.Start();
			}
		}

		/// <summary>
		/// Runs unconditionally, so it also ends the change circle on a plate that was not
		/// selected.
		/// </summary>
		public void UnselectWeapon()
		{
			isSelected = false;
			changeCircle.End();
		}


		public void Unload()
		{
			bulletNumber.Unload();
			changeCircle.Unload();
		}

		public void Damage()
		{
			// Each call restarts the shake counter at 5 updates.
			damageFlushCounter.Start(5);
		}

		/// <summary>
		/// Called by the weapon's BulletCount setter; the manager splits the value into digits.
		/// </summary>
		public void ChangeBulletCount(int bulletCount)
		{
			bulletNumber.Number = bulletCount;
		}

		public void SetBulletNumberStatus(ButtonBulletNumber.Status status)
		{
			bulletNumber.SetStatus(status);
		}
	}
}

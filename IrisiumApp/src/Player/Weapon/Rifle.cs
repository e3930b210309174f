/*
 * Implements a scoped rifle. It draws the rifle held or stowed, runs a zoom HUD made of grid
 * lines, a center mark, a lock marker and a backdrop, and fires single shots. A press, by touch in
 * Control or by pad buttons in PadControl, starts the zoom and fades the HUD in. While the press
 * is held, moveRatio decays so the sway shrinks, and dragging pushes it back up. Releasing calls
 * Fire, which starts the fire delay. UpdateEquip runs every frame, and when that delay ends it
 * plays the eject and reload effects. The input handlers and UpdateEquip share hudStatus,
 * hudActiveRatio, moveRatio and lastX/lastY.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Player.Weapon.Button;
using IrisiumApp.Player.Weapon.Hub;

namespace IrisiumApp.Player.Weapon
{
	public class Rifle:IWeapon
	{
		/// <summary>
		/// Zoom HUD lifecycle: In fades up, Active holds, Out fades down, and Disable hides the HUD
		/// and forces hudActiveRatio to 0.
		/// </summary>
		enum HudStatus
		{
			Disable,
			In,
			Active,
			Out
		}
		
		private GameContainer container;
		
		private Irisium.Image image;
		
		private Irisium.Image fireImage;
		
		private bool IsEquip;
		
		private float scale;
		
		/// <summary>
		/// Only the rifle image is scaled. fireImage sets its own scale in DrawEquip, and scale
		/// also multiplies the muzzle and bullet offsets.
		/// </summary>
		public float Scale
		{
			get{ return scale;}
			set{
				scale = value;
				image.Scale.X = value;
				image.Scale.Y = value;
			}
		}
		
		public float FirePointFormArmWidth
		{
			get
			{
				return 115;
			}
		}
		
		public float FirePointFormArmHeight
		{
			get
			{
				return 2;
			}
		}
		
		
		private int bulletCount;
		/// <summary>
		/// The button is null during construction, so the first assignment of 26 only stores the
		/// value. At 15 or fewer rounds the display blinks as an alarm. At 0 both calls run, and
		/// the error blink, set last, wins.
		/// </summary>
		public int BulletCount
		{
			get{ return bulletCount; }
			private set{
				bulletCount = value;
				if(weaponButtonChange != null)
				{
					weaponButtonChange.ChangeBulletCount(value);
					if(bulletCount <= 15)
					{
						weaponButtonChange.SetBulletNumberStatus(ButtonBulletNumber.Status.AlarmBlink);
					}
					if(bulletCount <= 0)
					{
						weaponButtonChange.SetBulletNumberStatus(ButtonBulletNumber.Status.ErrorBlink);
					}
				}
			}
		}

		private IWeaponButtonChange weaponButtonChange;
		
		private LimitCounter ejectAnimationLimit;
		
		/// <summary>
		/// Sway factor from 0 to 1 that scales the random spread in Fire. It decays while the aim
		/// is held and rises with drag in SightShock.
		/// </summary>
		float moveRatio;

		private IWeapoinListener weaponListener;
		
		public float Rotate
		{
			get
			{
				return image.Rotate;
			}
			set{
				image.Rotate = value;
			}
		}
		
		private Stage.IStageListener stage;
		
		
		private LimitCounter fireDelayLimit;
		
		private int shockCount;
		
		
		private float lastMoveRatio;
		
		private HudStatus hudStatus;
		
		private HubSniperVertical[] HubVerticals;
		private HubSniperHorizontal[] HubHorizontals;
		private HubSniperCenter HubCenter;
		private HubSniperLocksite HubLocksite;
		private HubSniperBack hubBack;
		
		/// <summary>
		/// Both images use 128-wide frames. The hotspots at (10,32) and (32,64) place the grip and
		/// the flash origin at the rotation pivot. Twenty vertical and twenty horizontal grid
		/// pieces are made: indices 0–9 sit before the aim point and 10–19 after it.
		/// </summary>
		public Rifle (GameContainer container, IWeapoinListener listener, Stage.IStageListener playerActionListener)
		{
			this.container = container;
			weaponListener = listener;
			stage = playerActionListener;
			image = new Irisium.Image(this.container.Screen,this.container.Resouce.WeaponRifle, GetType().Name+"_image");
			image.Frame.Width = 128;
			image.Frame.Height =  64;
			image.Hotspot.X = 10;
			image.Hotspot.Y = 32;
			fireImage = new Irisium.Image(this.container.Screen, this.container.Resouce.WeaponMachingunFire, GetType().Name+"_fireImage");
			fireImage.Frame.Width = 128;
			fireImage.Frame.Height = 128;
			fireImage.Hotspot.X = 32;
			fireImage.Hotspot.Y = 64;
			fireImage.BlendMode = BlendMode.Add;
			
			fireImage.Scale.X = 2;
			fireImage.Scale.Y = 2;
			shockCount = 0;
			fireDelayLimit = new LimitCounter();
			ejectAnimationLimit = new LimitCounter(4);
			firedAnimationCounter = new LimitCounter(4);
			IsEquip = false;
			
			HubVerticals = new HubSniperVertical[20];
			HubHorizontals = new HubSniperHorizontal[20];
			for(int i = 0;i < 20; i++)
			{
				HubVerticals[i] = new HubSniperVertical(this.container);
				HubHorizontals[i] = new HubSniperHorizontal(this.container);
			}
			HubCenter = new HubSniperCenter(this.container);
			HubLocksite = new HubSniperLocksite(this.container);
			hubBack = new HubSniperBack(this.container);
			moveRatio = 1;
			BulletCount = 26;
			isControling = false;
			weaponButtonChange = null;
			
			carryAnimationCounter = new LimitCounter();
			ejectVibrateCounter = new LimitCounter(6);
		}
		
		public void SetWeaponButton(IWeaponButtonChange weaponButtonChange)
		{
			this.weaponButtonChange = weaponButtonChange;
		}
		
		private void SetHudStatus(HudStatus status)
		{
			hudStatus = status;
		}
		
		private float scaleOffset;
		
		private int muzzleFireType;
		
		private LimitCounter firedAnimationCounter;
		
		/// <summary>
		/// Draws only while equipped. The muzzle flash fades with firedAnimationCounter.Ratio, so
		/// color, alpha and a 3x2 scale all shrink to nothing as that ratio falls.
		/// </summary>
		public void DrawEquip (float x, float y, PlayerState state, Stage.StageEnvironment environment, float berserkerRatio)
		{
			if(IsEquip==false) return;
			
			if(berserkerRatio > 0)
			{
				image.Color.Red = 255;
				image.Color.Green = 150;
				image.Color.Blue = 150;
			}
			else
			{
				if(state == PlayerState.BrownDown)
				{
					image.Color.Red = (int)(120 * environment.RedLight.Value);
					image.Color.Green = (int)(120 * environment.GreenLight.Value);
					image.Color.Blue = (int)(120 * environment.BlueLight.Value);
				}
				else
				{
					image.Color.Red = (int)(255 * environment.RedLight.Value);
					image.Color.Green = (int)(255 * environment.GreenLight.Value);
					image.Color.Blue = (int)(255 * environment.BlueLight.Value);
				}
			}

			image.Draw(x, y);
			
			
			float tx = 123;
			float ty = 0;
			
			// Atan2(123, 0) is π/2, so r is 0 and the flash sits 123*scale along the barrel's
			// current rotation.
			float r = (float)Math.Atan2(tx, ty) - (float)(Math.PI/2d);		
			float ar = (float)Math.Sqrt(tx * tx + ty * ty) * scale;
			
			
			// Even frame indices 0, 2 and 4 are used, picked by the random muzzleFireType from
			// Fire.
			fireImage.Frame.Index = muzzleFireType * 2;
			fireImage.Rotate = Rotate;
			fireImage.Color.Blue = 0;
			fireImage.Color.Red = (int)(firedAnimationCounter.Ratio * 255);
			fireImage.Color.Green = (int)(firedAnimationCounter.Ratio * 255);
			fireImage.Color.Alpha = (int)(firedAnimationCounter.Ratio * 255);
			fireImage.Scale.X = firedAnimationCounter.Ratio * 3;
			fireImage.Scale.Y = firedAnimationCounter.Ratio * 2;
			fireImage.Draw(x + (float)Math.Cos(r + Rotate) * ar , y + (float)Math.Sin(r + Rotate) * ar);
			
		}
		
		private bool isControling;
		
		public void UpdateAlways(int frame, float berserkerRatio)
		{
			if(carryAnimationCounter.IsFinish == false)carryAnimationCounter.Update();
		}
		
		private float hudActiveRatio;
		
		private float lastX;
		
		private float lastY;
		
		private LimitCounter carryAnimationCounter;
		
		private LimitCounter ejectVibrateCounter;
		
		/// <summary>
		/// Order matters here. The HUD fade, sway decay and grid layout use the previous input
		/// position, and the fire-delay expiry then starts the eject counters checked just below.
		/// </summary>
		public void UpdateEquip (int frame, float armPointX, float armPointY, float berserkerRatio)
		{
			firedAnimationCounter.Update();
			HubLocksite.Update(frame, moveRatio);
			switch(hudStatus)
			{
			case HudStatus.Disable:
					hudActiveRatio = 0;
				break;
			case HudStatus.In:
				// Adds 0.2 per frame. The status becomes Active only once the sum exceeds 1, and
				// the ratio is then clamped to 1.
				if(hudActiveRatio < 1)
				{
					hudActiveRatio += 0.2f;
					if(hudActiveRatio > 1)
					{
						SetHudStatus(HudStatus.Active);
						hudActiveRatio = 1;
					}
				}
				break;
				
			case HudStatus.Out:
				// Subtracts 0.3 per frame. From 1 the ratio goes 0.7, 0.4, 0.1, -0.2, so it
				// reaches Disable on the fourth frame.
				if(hudActiveRatio > 0)
				{
					hudActiveRatio -= 0.3f;
					if(hudActiveRatio <= 0)
					{
						SetHudStatus(HudStatus.Disable);
						hudActiveRatio = 0;
					}
				}
				break;
			}
			
			// Sway shrinks only while aiming with no shot pending. From 1, ten frames give 0.88^10
			// ≈ 0.28, or 0.7^10 ≈ 0.03 in berserker mode. Any other time it resets to 1.
			if(fireDelayLimit.IsFinish && isControling)
			{
				if(berserkerRatio == 0)
				{
					moveRatio *= 0.88f;
				}
				else
				{
					moveRatio *= 0.7f;
				}
			}
			else
			{
				moveRatio = 1;
			}
			
			

			
			hubBack.Update(frame, lastX, lastY, hudActiveRatio);
			// The grid spacing grows with the fade, up to 40 px when the HUD is fully active.
			float hubMargin = 40 * hudActiveRatio;
			
			for(int i = 0; i < 10; i++)
			{
				// Lines step leftward from the spacing multiple at or below lastX. With lastX=130
				// and spacing 40, the base is 120 and the lines are 80, 40, 0 and so on. Alpha
				// falls linearly to 0 at 400 px: 80 gives 255-50/400*255 ≈ 223. A line counts as
				// major when (int)(tx/40) is divisible by 4, so 0 is major and 80 is not.
				float tx = (int)(lastX/hubMargin)*hubMargin - (i+1) * hubMargin;
				int alp = (int)((255 - (lastX - tx) / 400 * 255) * hudActiveRatio);
				HubVerticals[i].Update(tx,lastY, alp, ((int)(tx/40))%4 == 0);
			}
			for(int i = 0; i < 10; i++)
			{
				// Starts one spacing past the next multiple above lastX. With 130 and 40,
				// (int)(4.25) is 4, giving 160+40=200 first.
				float tx = (int)(lastX/hubMargin + 1) * hubMargin + (i+1) * hubMargin;
				int alp = (int)((255 - (tx - lastX) / 400 * 255) * hudActiveRatio);
				HubVerticals[i+10].Update(tx,lastY, alp, ((int)(tx/40))%4 == 0);
			}
			for(int i = 0; i < 10; i++)
			{
				float ty = (int)(lastY/hubMargin)*hubMargin - (i+1) * hubMargin;
				int alp = (int)((255 - (lastY - ty) / 400 * 255) * hudActiveRatio);
				HubHorizontals[i].Update(lastX,ty, alp, ((int)(ty/40))%4 == 0);
			}
			for(int i = 0; i < 10; i++)
			{
				float ty = (int)(lastY/hubMargin + 1) * hubMargin + (i+1) * hubMargin;
				int alp = (int)((255 - (ty - lastY) / 400 * 255) * hudActiveRatio);
				HubHorizontals[i+10].Update(lastX,ty, alp, ((int)(ty/40))%4 == 0);
			}


			
			HubCenter.Update(lastX, lastY,150);
			
			HubLocksite.SetTargetPosition(lastX, lastY);

			
			// When the shot delay runs out, the rifle switches to its eject frame, starts the
			// eject animation, shakes the view, plays the reload sound, spawns a casing, and arms
			// a delayed vibration.
			if(fireDelayLimit.IsFinish == false)
			{
				fireDelayLimit.Update();
				if(fireDelayLimit.IsFinish == true)
				{
					image.Frame.Index = 1;
					weaponListener.ChangeRightHnadIndex(1);
					ejectAnimationLimit.Start();
					weaponListener.Shock(container.Random.Get(8, 10),  container.Random.Get(8, 10), container.Random.Get(15, 25)/100f);
					container.Resouce.SoundReloadRifle.Play();
					
					float tx = 33;
					float ty = -5;
					// Atan2(33, -5) is about 1.72 rad, so r ≈ 0.15 rad. The casing spawns 30 px
					// from the arm point at that angle off the rifle rotation, and this distance
					// does not scale.
					float r = (float)Math.Atan2(tx, ty) - (float)(Math.PI/2d);		
					float ex = armPointX + (float)Math.Cos(r + Rotate) * 30;
					float ey = armPointY + (float)Math.Sin(r + Rotate) * 30;
					stage.CreateEffect(new Effect.EjectRifleEffect(container, ex, ey));
					ejectVibrateCounter.Start();
				}
			}
			
			if(ejectVibrateCounter.IsFinish == false)
			{
				ejectVibrateCounter.Update();
				if(ejectVibrateCounter.IsFinish == true)
				{
					container.Vibrate(50);
				}
			}
			
			// After 4 counts, the rifle and the right hand both return to frame 0.
			if(ejectAnimationLimit.IsFinish == false)
			{
				ejectAnimationLimit.Update();
				if(ejectAnimationLimit.IsFinish == true)
				{
					weaponListener.ChangeRightHnadIndex(0);
					image.Frame.Index = 0;
				}
			}
		}
		
		/// <summary>
		/// A shot needs ammo, an expired delay and a finished eject. The HUD is set to Disable on
		/// every call, even when no shot is fired.
		/// </summary>
		private void Fire(float pointX, float pointY, float armX, float armY, float berserkerRatio)
		{
			if(BulletCount > 0 && fireDelayLimit.IsFinish == true && ejectAnimationLimit.IsFinish ==true && fireDelayLimit.IsFinish == true  && ejectAnimationLimit.IsFinish == true)
			{
				container.Vibrate(80);
				if(berserkerRatio == 0)
				{
					// The delay of 17 counts (10 in berserker mode) also blocks sway decay, and
					// its expiry triggers the eject in UpdateEquip.
					fireDelayLimit.Start(17);
				}
				else
				{
					fireDelayLimit.Start(10);
				}
	
				firedAnimationCounter.Start();
				
				container.Resouce.SoundRifleFire.Play();
				container.Resouce.SoundRifleFireAfter.Play();
				muzzleFireType = container.Random.Get(0,3);

				float tx = 115;
				float ty = 3;
				// Atan2(115, 3) − π/2 ≈ -0.026 rad, and the radius is √13234 ≈ 115.04 times scale.
				// Together they give the muzzle point relative to the arm.
				float r = (float)Math.Atan2(tx, ty) - (float)(Math.PI/2d);		
				float ar = (float)Math.Sqrt(tx * tx + ty * ty) * scale;
		
				float bx = armX + (float)Math.Cos(r + Rotate) * ar;
				float by = armY + (float)Math.Sin(r + Rotate) * ar;
				
				float nx = armX - bx;
				float ny = armY - by;

				
				// Spread is applied to the rifle rotation before the hit check. A roll of 40 with
				// moveRatio 0.28 adds 0.4*0.28 = 0.112 rad, and full sway allows up to ±0.5 rad.
				Rotate += container.Random.Get(-50, 50)/100f * moveRatio;
				
				stage.RifleBulletHitCheck(bx, by, Rotate, berserkerRatio > 0);
				
				weaponListener.Shock(container.Random.Get(15, 20),  container.Random.Get(5, 8), container.Random.Get(30, 40)/100f);
				
				BulletCount--;
				if(BulletCount <= 0)
				{
					HudEnable(false);
					if(berserkerRatio == 0)weaponButtonChange.SetStatus(Button.Button.Status.Alarm);
				}
				// This runs after the BulletCount setter, so it replaces the alarm or error blink
				// the setter just chose.
				weaponButtonChange.SetBulletNumberStatus(ButtonBulletNumber.Status.FadeIn);
			}
			SetHudStatus(HudStatus.Disable);
		}
		
		/// <summary>
		/// Drag is measured as |x|+|y|. Over 10 it adds 0.05 to moveRatio (0.03 in berserker mode),
		/// and over 3 it adds 0.02 (0.01). The result is capped at 1. The zoom sound plays whenever
		/// sway climbs back above 0.1 after being below it.
		/// </summary>
		private void SightShock(float x, float y, float berserkerRatio)
		{
			float ax = Math.Abs(x);
			float ay = Math.Abs(y);
			float acl = ax + ay;
			
			if(acl > 10)
			{
				if(berserkerRatio == 0)
				{
					moveRatio += 0.05f;
				}
				else
				{
					moveRatio += 0.03f;
				}
			}
			else if(acl > 3)
			{
				if(berserkerRatio == 0)
				{
					moveRatio += 0.02f;
				}
				else
				{
					moveRatio += 0.01f;
				}
			}
			
			if(moveRatio > 1)moveRatio = 1;
			
			if(Math.Abs(lastMoveRatio) < 0.1 && moveRatio > 0.1f)
			{
				container.Resouce.SoundZoom.Play();
			}
			
			lastMoveRatio = moveRatio;
		}
		
		/// <summary>
		/// Resets sway to full, anchors the lock marker at the press point and begins the HUD
		/// fade-in.
		/// </summary>
		private void ZoomStart(float x, float y)
		{
			moveRatio = 1;
			container.Resouce.SoundZoom.Play();
			HubLocksite.SetInitalPoint(x, y);
			SetHudStatus(HudStatus.In);
		}
		
		/// <summary>
		/// Fire is called before isControling and lastX/lastY are refreshed, so a release fires
		/// with the arm position passed in. A press only restarts the zoom when the HUD is not
		/// already In or Active.
		/// </summary>
		public void Control (IPointStatus point, float x, float y, float berserkerRatio)
		{
			if(point.Status == PointControlStatus.Up)
			{
				Fire(point.X, point.Y, x, y, berserkerRatio);
			}
			if(point.Status == PointControlStatus.Down  && hudStatus != HudStatus.Active && hudStatus != HudStatus.In)
			{
				ZoomStart(point.X, point.Y);
			}
			isControling = (point.Status == PointControlStatus.Down);
			lastX = point.X;
			lastY = point.Y;
			if(point.Status == PointControlStatus.Down && point.Status != PointControlStatus.Push)
			{
				SightShock(point.DragX, point.DragY, berserkerRatio);
			}
			if(point.Status == PointControlStatus.Up)shockCount = 0;
		}
		
		/// <summary>
		/// Button4 and Button1 both act as fire/zoom. Pad drag is tripled before SightShock, so a
		/// drag of (2,2) counts as 12 and gets the larger increment.
		/// </summary>
		public void PadControl (PadControl pad, float armPointX, float armPointY, float berserkerRatio)
		{
			
			Irisium.ButtonStatus fire = container.Screen.Buttons.Get(ButtonType.Button4);
			Irisium.ButtonStatus zoom = container.Screen.Buttons.Get(ButtonType.Button1);
			if(fire.IsUp == true || zoom.IsUp == true)
			{
				Fire(pad.X, pad.Y, armPointX, armPointY, berserkerRatio);
			}
			if((fire.IsDown == true || zoom.IsDown == true)  && hudStatus != HudStatus.Active && hudStatus != HudStatus.In)
			{
				ZoomStart(pad.X, pad.Y);
			}
			isControling = (fire.IsDown == true || zoom.IsDown == true);
			lastX = pad.X;
			lastY = pad.Y;
			if((fire.IsDown == true || zoom.IsDown == true) && !(fire.IsPush == true || zoom.IsPush == true))
			{
				SightShock(pad.DragX * 3, pad.DragY * 3, berserkerRatio);
			}
			if(fire.IsUp == true || zoom.IsUp == true)shockCount = 0;
			
		}

		
		/// <summary>
		/// Draws only while stowed. Each player state has its own resting angle and offset, and
		/// carryAnimationCounter.Ratio adds up to 1 rad of rotation, +20 px in x and −40 px in y
		/// for the stow motion.
		/// </summary>
		public void DraweCarry (float x, float y, PlayerState state, Stage.StageEnvironment environment, float berserkerRatio)
		{
			if(IsEquip==true) return;
			
			if(berserkerRatio > 0)
			{
				image.Color.Red = 255;
				image.Color.Green = 150;
				image.Color.Blue = 150;
			}
			else
			{
				if(state == PlayerState.BrownDown)
				{
					image.Color.Red = (int)(120 * environment.RedLight.Value);
					image.Color.Green = (int)(120 * environment.GreenLight.Value);
					image.Color.Blue = (int)(120 * environment.BlueLight.Value);
				}
				else
				{
					image.Color.Red = (int)(200 * environment.RedLight.Value);
					image.Color.Green = (int)(200 * environment.GreenLight.Value);
					image.Color.Blue = (int)(200 * environment.BlueLight.Value);
				}
			}
			
			
			switch(state)
			{
			case PlayerState.Stand:
				image.Rotate = -(float)Math.PI / 2 + carryAnimationCounter.Ratio * 1;
				image.DrawArea.X  = x + 10 * scale + carryAnimationCounter.Ratio * 20;
				image.DrawArea.Y  = y + 50 * scale - carryAnimationCounter.Ratio * 40;
				image.Draw();
				break;
			case PlayerState.Fly:
				image.Rotate = -(float)Math.PI / 3 + carryAnimationCounter.Ratio * 1;
				image.DrawArea.X  = x - 40 * scale + carryAnimationCounter.Ratio * 20;
				image.DrawArea.Y  = y + 50 * scale - carryAnimationCounter.Ratio * 40;
				image.Draw();
				break;
			case PlayerState.SlowDown:
			case PlayerState.LastSceneDown:
			case PlayerState.FlyToGrand:
				image.Rotate = -(float)Math.PI / 3 + carryAnimationCounter.Ratio * 1;
				image.DrawArea.X  = x - 35 * scale + carryAnimationCounter.Ratio * 20;
				image.DrawArea.Y  = y + 50 * scale - carryAnimationCounter.Ratio * 40;
				image.Draw();
				break;
			case PlayerState.LiftStandUp:
				image.Rotate = -(float)Math.PI / 2 + carryAnimationCounter.Ratio * 1;
				image.DrawArea.X  = x + 10 * scale + carryAnimationCounter.Ratio * 20;
				image.DrawArea.Y  = y + 50 * scale - carryAnimationCounter.Ratio * 40;
				image.Draw();
				break;
			case PlayerState.BrownDown:
				// −π + 0.3 turns the rifle nearly upside down. The fixed +55/−25 px offsets do not
				// scale with scale.
				image.Rotate = -(float)Math.PI / 1 + 0.3f + carryAnimationCounter.Ratio * 1;
				image.DrawArea.X  = x + 55 - 35 * scale + carryAnimationCounter.Ratio * 20;
				image.DrawArea.Y  = y - 25+ 50 * scale - carryAnimationCounter.Ratio * 40;
				image.Draw();
				break;
			}
		}
		
		/// <summary>
		/// Toggles each HUD piece's own enable flag. This is separate from hudStatus, which DrawHub
		/// checks.
		/// </summary>
		private void HudEnable(bool value)
		{
			hubBack.IsEnable = value;
			HubCenter.IsEnable = value;
			for(int i = 0; i < 20; i++)
			{
				HubVerticals[i].IsEnable = value;
				HubHorizontals[i].IsEnable =value;
			}
			HubLocksite.IsEnable = value;
		}
		
		public void Equip (float berserkerRatio)
		{
			IsEquip = true;
			moveRatio = 1;
			// An empty rifle is equipped with its HUD pieces disabled, so zooming shows nothing
			// until Reload re-enables them.
			if(bulletCount <= 0) HudEnable(false);
			else HudEnable(true);
		}
		
		public void Carry (float berserkerRatio)
		{
			IsEquip = false;
			// The stow animation runs for 3 counts. UpdateAlways advances it even while the rifle
			// is not equipped.
			carryAnimationCounter.Start(3);
		}
		
		/// <summary>
		/// Grid, center and lock marker are drawn in the same pass. The backdrop is drawn
		/// separately in DrawHubBack, so callers can layer it underneath.
		/// </summary>
		public void DrawHub (int frame)
		{
			if(hudStatus != HudStatus.Disable)
			{
				for(int i = 0; i < 20; i++)
				{
					HubVerticals[i].Draw();
					HubHorizontals[i].Draw();
				}
				HubCenter.Draw();
				HubLocksite.Draw();
			}
		}
		
		public void DrawHubBack (int frame)
		{
			if(hudStatus != HudStatus.Disable)hubBack.Draw(frame);
		}
		
		public void Unload()
		{
			image.Unload();
			fireImage.Unload();
			for(int i = 0; i < 20; i++)
			{
				HubVerticals[i].Unload();
				HubHorizontals[i].Unload();
			}
			HubCenter.Unload();
			HubLocksite.Unload();
			hubBack.Unload();
		}
		
		/// <summary>
		/// Goes through the BulletCount setter so the button display updates, then turns the HUD
		/// pieces back on.
		/// </summary>
		public void Reload(int bulletCount)
		{
			BulletCount = bulletCount;
			HudEnable(true);
		}

		public void BerserkerStart ()
		{
			weaponButtonChange.SetStatus(Button.Button.Status.Berserker);
		}
		
		/// <summary>
		/// Restores the alarm state only when the magazine is exactly empty, and otherwise shows
		/// the button as active.
		/// </summary>
		public void BerserkerEnd ()
		{
			if(BulletCount == 0)	weaponButtonChange.SetStatus(Button.Button.Status.Alarm);
			else					weaponButtonChange.SetStatus(Button.Button.Status.Active);
		}

	}
}

/*
 * Runs a machine gun weapon: touch or pad input fires bullets through the stage listener while
 * ammo lasts, and each shot also drives recoil shock, muzzle flash, lock-site HUD feedback, the
 * ammo button display and controller vibration. Firing is rate-limited by fireDelayLimit, which
 * UpdateEquip counts down each frame and which spawns a shell-eject effect on the frame it runs
 * out. shockCount rises with each shot of a burst, widening spread and recoil, and goes back to
 * zero on release. Drawing switches between the equipped pose with muzzle flash and a carried
 * pose, chosen by IsEquip, which Equip and Carry toggle.
 */
using System;
using Sce.PlayStation.Core.Input;
using Irisium;
using IrisiumApp.Stage;
using IrisiumApp.Container;
using IrisiumApp.Player.Weapon.Hub;
using IrisiumApp.Player.Weapon.Button;
using IrisiumApp.Effect;

namespace IrisiumApp.Player.Weapon
{
	public class Machinegun:IWeapon
	{
		private GameContainer container=null;
		private Irisium.Image image=null;
		private Irisium.Image fireImage=null;
		private bool IsEquip = false;

		/// <summary>
		/// Ammo left; change it through BulletCount so the ammo button display stays in sync.
		/// </summary>
		private int bulletCount;
		public int BulletCount {
			get{
				return bulletCount;
			}
			// Mirrors each new count to the button when one is attached; with none attached, as
			// when the constructor sets 800, only the field changes. A count of 0 meets both
			// tests, so ErrorBlink is set after AlarmBlink and is the one that stays.
			private set{
				bulletCount=value;
				if (weaponButtonChange != null) {
					weaponButtonChange.ChangeBulletCount (value);
					if(bulletCount<=200)weaponButtonChange.SetBulletNumberStatus(ButtonBulletNumber.Status.AlarmBlink);
					if(bulletCount<= 0)weaponButtonChange.SetBulletNumberStatus(ButtonBulletNumber.Status.ErrorBlink);
				}
			}
		}

		/// <summary>
		/// Minimum gap before the next vibration, so a sustained burst does not vibrate on every
		/// shot.
		/// </summary>
		private LimitCounter vibrateDelayCounter;
		private LimitCounter fireDelayLimit;
		/// <summary>
		/// Drives the muzzle flash; Fire restarts it and DrawEquip derives the flash colour, alpha
		/// and size from its ratio.
		/// </summary>
		private LimitCounter firedAnimationCounter;
		/// <summary>
		/// Started by Carry and advanced by UpdateAlways, so the swing into the carried pose keeps
		/// playing even while the weapon is not equipped.
		/// </summary>
		private LimitCounter carryAnimationCounter;

		private float scale;

		public float Rotate
		{
			get{ return image.Rotate; }
			set{ image.Rotate=value;}
		}

		public float Scale
		{
			get{ return scale; }
			set{ scale=value; image.Scale.X = value ; image.Scale.Y = value ; }
		}


		/// <summary>
		/// These match the 60 and 2 barrel offsets that Fire uses to place each new bullet.
		/// </summary>
		public float FirePointFormArmWidth
		{
			get{ return 60; }
		}
		public float FirePointFormArmHeight
		{
			get{ return 2; }
		}


		IWeapoinListener weaponListener;


		private IWeaponButtonChange weaponButtonChange;

		IStageListener stage;

		public Machinegun(GameContainer container, IWeapoinListener listener,IStageListener playerActionListener)
		{
			this.container = container;
			weaponListener = listener;
			stage = playerActionListener;

			image = new Irisium.Image (this.container.Screen, this.container.Resouce.WeaponMachingun,this.GetType().Name + "_image");
			image.Frame.Width = 128;
			image.Frame.Height = 64;
			image.Hotspot.X = 64;
			image.Hotspot.Y = 32;

			fireImage = new Irisium.Image (this.container.Screen, this.container.Resouce.WeaponMachingunFire,this.GetType().Name + "_fireImage");
			fireImage.Frame.Width = 128;
			fireImage.Frame.Height = 128;
			fireImage.Hotspot.X = 32;
			fireImage.Hotspot.Y = 64;
			fireImage.BlendMode = Irisium.BlendMode.Add;
			fireImage.Scale.X =1.5f;
			fireImage.Scale.Y = 1.5f;
			// Two-step counter, so each shot's flash lasts only a couple of updates.
			firedAnimationCounter = new LimitCounter (2);
			shockCount = 0;

			this.fireDelayLimit = new LimitCounter();

			IsEquip = false;

			hubLockSite = new HubMachinegunLocksite (this.container);

			BulletCount = 800;

			muzzleFireType = 0;

			weaponButtonChange  = null;

			carryAnimationCounter=new LimitCounter();

			vibrateDelayCounter = new LimitCounter ();
		}




		public void SetWeaponButton(IWeaponButtonChange weaponButtonChange)
		{
			this.weaponButtonChange = weaponButtonChange;
		}


		/// <summary>
		/// Draws nothing while carried, since DraweCarry covers that case. Lighting: berserker mode
		/// uses a fixed reddish tint; otherwise the stage light values scale a base of 120 when
		/// BrownDown or 255 for other states.
		/// </summary>
		public void DrawEquip (float x, float y, PlayerState state,StageEnvironment environment,float berserkerRatio)
		{

			if (!IsEquip)return;
			if (berserkerRatio > 0) {
				image.Color.Red=255;
				image.Color.Green=150;
				image.Color.Blue=150;
			}else{
				if (state == PlayerState.BrownDown) {
					image.Color.Red = (int)(120*environment.RedLight.Value);
					image.Color.Green =(int)(120*environment.GreenLight.Value);
					image.Color.Blue = (int)(120*environment.BlueLight.Value);
				}else{
					image.Color.Red = (int)(255*environment.RedLight.Value);
					image.Color.Green =(int)(255*environment.GreenLight.Value);
					image.Color.Blue = (int)(255*environment.BlueLight.Value);
				}
			}
			 
			image.Draw (x, y);
			float fx = 60;
			float fy = 4;
			// Turns the barrel offset (60, 4) into an angle and length so the flash stays on the
			// muzzle as the gun rotates: Atan2(60, 4) - PI/2 gives about -0.067 rad, and the
			// length is about 60.1 times scale.
			float rotate = (float)(Irisium.Math.Atan2 (fx, fy) - Irisium.Math.PI / 2);
			float tch = (float)Irisium.Math.Sqrt (fx * fx + fy * fy) * this.scale;

			// The sprite sheet is indexed in steps of two, so the randomly chosen muzzle type
			// selects every other frame.
			fireImage.Frame.Index = muzzleFireType * 2;
			fireImage.Rotate =Rotate;
			fireImage.Color.Blue=100;
			// With a ratio of 0 the flash has zero alpha and zero scale, so it disappears between
			// shots.
			fireImage.Color.Red=(int)(firedAnimationCounter.Ratio*155)+100;
			fireImage.Color.Green=(int)(firedAnimationCounter.Ratio*155)+100;
			fireImage.Color.Alpha=(int)(firedAnimationCounter.Ratio*255);
			fireImage.Scale.X=firedAnimationCounter.Ratio*2;
			fireImage.Scale.Y=firedAnimationCounter.Ratio*2;

			fireImage.Draw (x + (float)Irisium.Math.Cos (rotate + Rotate) * tch,
				           y + (float)Irisium.Math.Sin (rotate + Rotate) * tch);

		}
		public void UpdateAlways(int frame,float berserkerRatio)
		{
			if(!carryAnimationCounter.IsFinish)carryAnimationCounter.Update ();
		}
		/// <summary>
		/// Call once per frame while equipped; fireDelayLimit only counts down here, so without
		/// these calls Control and PadControl would never fire again after the first shot.
		/// </summary>
		public void UpdateEquip (int frame, float armPointX, float armPointY,float berserkerRatio)
		{
			vibrateDelayCounter.Update ();

			if (!fireDelayLimit.IsFinish) {
				fireDelayLimit.Update ();
				// True only on the update where the delay reaches its end, so each shot ejects
				// exactly one shell.
				if (fireDelayLimit.IsFinish) {

					float firePointX = 20;
					float firePointY = 0;
					float rotate = (float)(Irisium.Math.Atan2 (firePointX, firePointY) - Irisium.Math.PI / 2);

					// Places the shell 20 units from the arm point along the gun's current
					// rotation.
					float localFirePointX = armPointX + (float)Irisium.Math.Cos (rotate + Rotate) * 20;
					float localFirePointY = armPointY + (float)Irisium.Math.Sin (rotate + Rotate) * 20;


					var timer = new StopWatchTimer ();

					timer.Start ();
					stage.CreateEffect (new EjectMachineEffect (container, localFirePointX, localFirePointY));
					timer.Stop ();
				}
			}
				

			hubLockSite.Update ();
			firedAnimationCounter.Update ();


		}

		int muzzleFireType;
		int shockCount=0;

		/// <summary>
		/// With no ammo left, nothing happens here; empty-trigger feedback goes through
		/// hubLockSite.EmptyFire in the callers. It uses weaponButtonChange without a null check,
		/// so SetWeaponButton must have been called first.
		/// </summary>
		private void Fire(float controlX,float controlY,float firePointX,float firePointY,float berserkerRatio)
		{



			if (BulletCount > 0) {
				firedAnimationCounter.Start();


				// Draws again until the type differs from the previous shot, so consecutive
				// flashes always change frame.
				while (true) {
					int type = container.Random.Get (0, 4);
					if (type != muzzleFireType) {
						muzzleFireType = type;
						break;
					}
				}

				// Outside berserker mode the delay is always 2 updates; in berserker mode it is
				// randomised and the shock's first argument has a lower range. In both modes the
				// last shock argument grows with the burst: 0.10 on the first shot, up to 0.30
				// once shockCount reaches 10.
				if (berserkerRatio == 0) {
					fireDelayLimit.Start (2);
					weaponListener.Shock(
						container.Random.Get(3,4),
						container.Random.Get(5,10),
						container.Random.Get(10,10+(shockCount)*2)/100.0f);
				} else {
					fireDelayLimit.Start (container.Random.Get(1,2));
					weaponListener.Shock(
						container.Random.Get(2,3),
						container.Random.Get(5,10),
						container.Random.Get(10,10+(shockCount)*2)/100.0f);
				}

				container.Resouce.SoundWeaponMachingunFire.Play ();

				float fx = 60;
				float fy = 2;
				float rotate = (float)(Irisium.Math.Atan2 (fx, fy) - Irisium.Math.PI / 2);
				float tch = (float)Irisium.Math.Sqrt (fx * fx + fy * fy) * this.scale;


				// Spread scales with shockCount/15 and is taken before the increment below: the
				// first shot of a burst flies exactly along Rotate, and at shockCount 10 the
				// offset can reach about 110 * 0.667 / 1000 ≈ ±0.073 rad.
				stage.CreateMachineGunBullet (
					firePointX + (float)Irisium.Math.Cos (rotate + Rotate) * tch,
					firePointY + (float)Irisium.Math.Sin (rotate + Rotate) * tch,
					Rotate+(container.Random.Get (-110,110) * (shockCount/15.0f))/1000.0f);

				BulletCount-=1;
				// The last bullet disables the lock-site HUD. The button goes to Alarm only
				// outside berserker mode; BerserkerEnd sets it later.
				if (bulletCount <= 0) {
					hubLockSite.IsEnable = false;
					if (berserkerRatio == 0) weaponButtonChange.SetStatus (Button.Button.Status.Alarm);
				}
				weaponButtonChange.SetBulletNumberStatus(ButtonBulletNumber.Status.FadeIn);

				// Capped at 10, which limits both the spread and the recoil growth.
				if (shockCount < 10)shockCount++;
	
				hubLockSite.Fire (controlX,controlY,shockCount);

				// Vibrates for a random length, then blocks further vibration for a random 3–7
				// counter steps.
				if ( vibrateDelayCounter.IsFinish ) {
					container.Vibrate (container.Random.Get (5, 15));
					vibrateDelayCounter.Start(container.Random.Get (3, 7));
				}

			} 

		}

		/// <summary>
		/// Down fires while held once the delay has elapsed. The empty-trigger effect receives true
		/// on the Push event and false on each held Down update. Releasing resets the burst state.
		/// </summary>
		public void Control(IPointStatus point,float firePointX,float firePointY,float berserkerRatio)
		{


			if (point.Status == PointControlStatus.Down) {
				if (fireDelayLimit.IsFinish) {

					Fire (point.X, point.Y, firePointX, firePointY,berserkerRatio);
				}
			}

			if (point.Status == PointControlStatus.Push && BulletCount <= 0) {
				hubLockSite.EmptyFire (point.X,point.Y,true);
			}else if (point.Status == PointControlStatus.Down && BulletCount <= 0) {
				hubLockSite.EmptyFire (point.X,point.Y,false);
			}

			if (point.Status == PointControlStatus.Up) {
				shockCount=0;
				hubLockSite.FireFinished();
			}
		}
		/// <summary>
		/// Same logic as Control, but either Button4 or Button1 works as the trigger and the pad
		/// position stands in for the touch point.
		/// </summary>
		public void PadControl (PadControl pad,float firePointX,float firePointY,float berserkerRatio)
		{
			var buttonSqr = container.Screen.Buttons.Get (ButtonType.Button4);
			var buttonCircle = container.Screen.Buttons.Get (ButtonType.Button1);

			if ((buttonSqr.IsDown || buttonCircle.IsDown) && fireDelayLimit.IsFinish ) {
					Fire (pad.X, pad.Y,firePointX,firePointY,berserkerRatio);
			}

			if ((buttonSqr.IsPush || buttonCircle.IsPush) && BulletCount <= 0) {
				hubLockSite.EmptyFire (pad.X,pad.Y,true);
			}else if ((buttonSqr.IsDown || buttonCircle.IsDown) && BulletCount <= 0) {
				hubLockSite.EmptyFire (pad.X,pad.Y,false);
			}

			if (buttonSqr.IsUp || buttonCircle.IsUp) {
				shockCount=0;
				hubLockSite.FireFinished();
			}
		}

		/// <summary>
		/// Draws only while not equipped. Each pose offsets and rotates the gun from the carry
		/// point; the carry counter ratio adds up to 10 units of slide and 0.5 rad of rotation.
		/// States without a case draw nothing.
		/// </summary>
		public void DraweCarry(float x,float y,PlayerState state,StageEnvironment environment,float berserkerRatio)
		{
			if (IsEquip)return;
			if (berserkerRatio > 0) {
				image.Color.Red=255;
				image.Color.Green=150;
				image.Color.Blue=150;
			}else{
				if (state == PlayerState.BrownDown) {
					image.Color.Red = (int)(120*environment.RedLight.Value);
					image.Color.Green =(int)(120*environment.GreenLight.Value);
					image.Color.Blue = (int)(120*environment.BlueLight.Value);
				}else{
					image.Color.Red = (int)(255*environment.RedLight.Value);
					image.Color.Green =(int)(255*environment.GreenLight.Value);
					image.Color.Blue = (int)(255*environment.BlueLight.Value);
				}
			}
			switch (state) {
				case PlayerState.Stand:
					image.Rotate=2.5f-carryAnimationCounter.Ratio*0.5f;
					image.DrawArea.X = x+0*scale+carryAnimationCounter.Ratio*10;
					image.DrawArea.Y = y+10 *scale-carryAnimationCounter.Ratio*10;
					image.Draw ();
					break;
				case PlayerState.Fly:

					image.Rotate=2.5f-carryAnimationCounter.Ratio*0.5f;
					image.DrawArea.X = x-10 * scale+carryAnimationCounter.Ratio*10;
					image.DrawArea.Y = y+2 * scale-carryAnimationCounter.Ratio*10;
					image.Draw ();
					break;
				case PlayerState.SlowDown:
				case PlayerState.LastSceneDown:
				case PlayerState.FlyToGrand:
					image.Rotate=2.45f-carryAnimationCounter.Ratio*0.5f;
					image.DrawArea.X = x+1*scale+carryAnimationCounter.Ratio*10;
					image.DrawArea.Y = y+10 *scale-carryAnimationCounter.Ratio*10;
					image.Draw ();
					break;
				case PlayerState.LiftStandUp:

					image.Rotate=2.5f-carryAnimationCounter.Ratio*0.5f;
					image.DrawArea.X = x+0 *scale+carryAnimationCounter.Ratio*10;
					image.DrawArea.Y = y+10*scale-carryAnimationCounter.Ratio*10;
					image.Draw ();
					break;
				case PlayerState.BrownDown:
					image.Rotate=1.2f-carryAnimationCounter.Ratio*0.5f;
					// BrownDown uses fixed -5/-20 offsets on top of the scaled ones and a much
					// smaller base angle than the other poses.
					image.DrawArea.X = x+-5+12*scale+carryAnimationCounter.Ratio*10;
					image.DrawArea.Y = y+-20+4*scale-carryAnimationCounter.Ratio*10;
					image.Draw();
					break;
			}
	
		}



		/// <summary>
		/// Resets the lock-site HUD and enables it only if ammo remains, so equipping an empty gun
		/// shows no lock site.
		/// </summary>
		public void Equip(float berserkerRatio)
		{

			IsEquip =true;

			hubLockSite.Initalize();
			if(bulletCount<=0)hubLockSite.IsEnable=false;else hubLockSite.IsEnable=true;
		}
		public void Carry(float berserkerRatio)
		{


			IsEquip = false;
			carryAnimationCounter.Start(3);

		}


		private HubMachinegunLocksite hubLockSite;

		public void DrawHub(int frame)
		{
			hubLockSite.Draw ();
		}

		public void DrawHubBack(int frame)
		{
			hubLockSite.DrawBack ();
		}

		public void Unload()
		{
			image.Unload ();
			fireImage.Unload ();

			hubLockSite.Unload ();
		}

		/// <summary>
		/// Needs SetWeaponButton to have been called first. RecoverBlink is applied after the
		/// setter's own status, so it overrides the alarm or error blink.
		/// </summary>
		public void Reload(int bulletCount)
		{
			BulletCount = bulletCount;
			weaponButtonChange.SetBulletNumberStatus(ButtonBulletNumber.Status.RecoverBlink);
			hubLockSite.IsEnable=true;
		}

		public void BerserkerStart()
		{
			weaponButtonChange.SetStatus (Button.Button.Status.Berserker);
		}
		/// <summary>
		/// Once berserker mode ends, the button returns to Alarm only for an exactly empty gun and
		/// to Active otherwise.
		/// </summary>
		public void BerserkerEnd()
		{
			if (BulletCount == 0)
				weaponButtonChange.SetStatus (Button.Button.Status.Alarm);
			else
				weaponButtonChange.SetStatus (Button.Button.Status.Active);
		}
	}
}

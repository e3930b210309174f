/*
 * Runs the player ship. Each frame Update ticks the counters and the berserker drain, moves the
 * ship by fly-move easing and by state, aims and fires from touch or pad, and rolls the draw
 * jitter. Draw then stacks the carried weapons, the left arm, the vernier, the body, the equipped
 * weapon, the right arm and the shield in that order. Recoil from Shock is shared state:
 * UpdateTarget turns it into an aim-angle offset and an arm displacement, and Update and Draw both
 * subtract that displacement. Shield hit points decide IsAlive and game over, and reaching zero
 * disables the player and ends berserk.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Effect;
using IrisiumApp.Enemy;
using IrisiumApp.Player.Weapon;
using IrisiumApp.Scene;
using IrisiumApp.Stage;
using IrisiumApp.Stage.View;

namespace IrisiumApp.Player
{
	/// <summary>
	/// Holds the body image, both arms, four weapons, a shield and a vernier, and reports effects,
	/// damage, reloads and berserk changes to the stage listener.
	/// </summary>
	public class Player : IWeapoinListener
	{
		/// <summary>
		/// Full and Limit both set the ratio to 1 and start berserk on every weapon. Only Limit
		/// decays, by 0.002 per Update, so it lasts about 500 updates, draining 1 shield HP every
		/// third frame until the ratio drops below zero.
		/// </summary>
		public enum BerserkerMode
		{
			None, 
			Limit, 
			Full, 
		}
		public enum FlyMoveType
		{
			Disable, 
			ToFast, 
			ToSlow, 
		}
		/// <summary>
		/// These ids index Weapons, and WEAPON_ID_MAX is its length.
		/// </summary>
		public const int WEAPON_ID_MACHINEGUN = 0;
		public const int WEAPON_ID_SHOTGUN = 1;
		public const int WEAPON_ID_RIFLE = 2;
		public const int WEAPON_ID_ROCKET_LUNCHER = 3;
		public const int WEAPON_ID_MAX = 4;

		private Image imgae;

		private GameContainer container;

		private IStageListener stage;

		private LeftArm leftArm;

		private RightArm rightArm;

		/// <summary>
		/// Offset from the body position to the arm pivot, fixed at (-8, -5) by the constructor.
		/// </summary>
		private readonly float armPointX;

		private readonly float armPointY;

		/// <summary>
		/// Recoil displacement, recomputed in UpdateTarget and subtracted from the arm pivot.
		/// </summary>
		private float shockPointX;

		private float shockPointY;

		/// <summary>
		/// Aim point taken from the latest touch more than 50 units right of the ship, reset to
		/// (800, 400) by SetDefaultTarget.
		/// </summary>
		private float lastTouchPointX;

		private float lastTouchPointY;

		/// <summary>
		/// Started by Shock. Its Ratio scales both the recoil displacement and the recoil rotation.
		/// </summary>
		private LimitCounter shockLimit;

		private float shockBackPower;

		private float shockRotatePower;

		private IWeapon currentWeapon;

		private Shield shiled;

		private PlayerState state;

		private float flyMoveTargetY;

		private float flyMoveTargetX;

		private float flyMoveWidth;

		private float flyMoveHeight;

		/// <summary>
		/// Position captured when SetFlyMoveTarget starts. Width and height are offsets from it
		/// that the easing scales.
		/// </summary>
		private float flyMoveLastX;

		private float flyMoveLastY;

		private FlyMoveType flyMoveType;

		private LimitCounter flyMoveCounter;

		/// <summary>
		/// Jitter added only to the drawn position, never to X and Y. Rolled in Update from
		/// VernierHighPowerShock.
		/// </summary>
		private float blurX;

		private float blurY;

		/// <summary>
		/// Times the LiftStandUp phase (60) and the BrownDown phase (300).
		/// </summary>
		private LimitCounter statusCounter;

		private Vernier vernier;

		private IScenePlayListener scenePlay;

		private float breakDropY;

		private float rotate;

		/// <summary>
		/// Reused buffer for converting touch points into image coordinates.
		/// </summary>
		private ImagePoint imagePoint;

		private BerserkerMode berserkerMode;

		/// <summary>
		/// 0 when not berserk, and starts at 1. Any value above 0 switches Player, the arms and the
		/// shield to the red tint.
		/// </summary>
		private float berserkerRatio;

		public IWeapon[] Weapons {
			get;
			private set;
		}

		public IWeapon CurrentWeapon {
			get {
				return currentWeapon;
			}
		}

		/// <summary>
		/// Truncates the float HP, so a shield at 0.5 HP reads as 0 and IsAlive turns false.
		/// </summary>
		public int ShiledHp {
			get {
				return (int)(shiled.Hp);
			}
		}

		public float X {
			get;
			set;
		}

		public float Y {
			get;
			set;
		}

		public bool IsAlive {
			get {
				if (ShiledHp <= 0) {
					return false;
				} else {
					return true;
				}
			}
		}

		/// <summary>
		/// Writes to the arms and every weapon, so it is only usable after they are built.
		/// </summary>
		public float Scale {
			set {
				imgae.Scale.X = value;
				imgae.Scale.Y = value;
				leftArm.Scale = value;
				rightArm.Scale = value;
				foreach (var weapon in Weapons) {
					weapon.Scale = value;
				}
			}
		}

		public Vernier.Status VernierStatus {
			get {
				return vernier.status;
			}
		}

		/// <summary>
		/// Sum of all four bullet counts, recomputed at each Update.
		/// </summary>
		public int TotalAmmo {
			get;
			private set;
		}

		public Player(GameContainer container, IStageListener actionListener, EnemyCollection enemys, IScenePlayListener scenePlay)
		{
			this.container = container;
			// Sprite sheet of 128×128 frames with the pivot at (75, 64).
			imgae = new Image(this.container.Screen, this.container.Resouce.Player, GetType().Name + "_image");
			stage = actionListener;
			this.scenePlay = scenePlay;

			imgae.Frame.Width = 128;
			imgae.Frame.Height = 128;
			imgae.Frame.Index = 0;
			imgae.Hotspot.X = 75;
			imgae.Hotspot.Y = 64;

			leftArm = new LeftArm(this.container);
			rightArm = new RightArm(this.container);

			Weapons = new IWeapon[WEAPON_ID_MAX];
			Weapons[WEAPON_ID_MACHINEGUN] = new Machinegun(this.container, this, stage);
			Weapons[WEAPON_ID_SHOTGUN] = new Shotgun(this.container, this, stage);
			Weapons[WEAPON_ID_RIFLE] = new Rifle(this.container, this, stage);
			Weapons[WEAPON_ID_ROCKET_LUNCHER] = new RocketLuncher(this.container, this, stage, enemys);

			// All four weapons start carried. currentWeapon is null first so that WeaponEquip
			// skips Carry and then equips the machinegun.
			berserkerRatio = 0.0f;
			Weapons[WEAPON_ID_MACHINEGUN].Carry(berserkerRatio);
			Weapons[WEAPON_ID_SHOTGUN].Carry(berserkerRatio);
			Weapons[WEAPON_ID_RIFLE].Carry(berserkerRatio);
			Weapons[WEAPON_ID_ROCKET_LUNCHER].Carry(berserkerRatio);

			currentWeapon = null;
			WeaponEquip(Weapons[WEAPON_ID_MACHINEGUN]);

			armPointX = -8f;
			armPointY = -5f;

			shockPointX = 0;
			shockPointY = 0;

			lastTouchPointX = 0;
			lastTouchPointY = 0;

			X = flyMoveTargetX = 130;
			Y = flyMoveTargetY = 250;

			shockLimit = new LimitCounter();

			state = PlayerState.Fly;

			// Set only after the arms and Weapons exist, since the setter touches them.
			Scale = 0.75f;

			shiled = new Shield(this.container);

			statusCounter = new LimitCounter();

			vernier = new Vernier(this.container);

			flyMoveCounter = new LimitCounter();
			blurX = 0;
			blurY = 0;

			SetDefaultTarget();

			breakDropY = 0;
			rotate = 0;

			// The berserkerMode field starts at None, so this call takes no end path and plays no
			// sound.
			SetBerserkerMode(BerserkerMode.None);

			imagePoint = new ImagePoint();
		}

		/// <summary>
		/// The end path (sound, BerserkerEnd, stage notice) runs only when going from Full or Limit
		/// to None. Setting Full or Limit while already berserk replays the start sound and
		/// restarts every weapon.
		/// </summary>
		public void SetBerserkerMode(BerserkerMode verserkerMode)
		{
			if (verserkerMode == BerserkerMode.None && (berserkerMode == BerserkerMode.Full || berserkerMode == BerserkerMode.Limit)) {
				container.Resouce.SoundBerserkerEnd.Play();
				foreach (var weapon in Weapons) {
					weapon.BerserkerEnd();
				}
				stage.PlayerControlBerserkerEnd();
			}
			berserkerMode = verserkerMode;
			switch (berserkerMode) {
				case BerserkerMode.Full:
					berserkerRatio = 1.0f;
					container.Resouce.SoundBerserkerStart.Play();
					foreach (var weapon in Weapons) {
						weapon.BerserkerStart();
					}
					stage.PlayerControlBerserkerStart();
					break;
				case BerserkerMode.Limit:
					berserkerRatio = 1.0f;
					container.Resouce.SoundBerserkerStart.Play();
					foreach (var weapon in Weapons) {
						weapon.BerserkerStart();
					}
					stage.PlayerControlBerserkerStart();
					break;
				case BerserkerMode.None:
					berserkerRatio = 0.0f;
					break;
			}
		}

		/// <summary>
		/// Disable also ends berserk. Other states only store the value.
		/// </summary>
		public void SetState(PlayerState state)
		{
			this.state = state;
			switch (state) {
				case PlayerState.Disable:
					SetBerserkerMode(BerserkerMode.None);
					break;
				case PlayerState.LiftStandUp:
					// Starts the stand-up 25 above Lift.InitalStandY with a 60-frame counter.
					// Update then lifts Y.
					Y = Lift.InitalStandY - 25;
					statusCounter.Start(60);
					break;
				case PlayerState.BrownDown:
					statusCounter.Start(300);
					break;
			}
		}

		/// <summary>
		/// The order matters: counters and berserk first, then movement, then the aim point built
		/// from the new X and Y, then weapons and input.
		/// </summary>
		public void Update(int frame, StageEnvironment environment, ScenePlay.Status scenePlayStatus, PadControl pad)
		{
			statusCounter.Update();
			vernier.Update(frame, state, environment, berserkerRatio);

			if (berserkerMode == BerserkerMode.Limit) {
				berserkerRatio -= 0.002f;
				// Uses the silent damage path, so draining in Limit can itself trigger game over.
				if (frame % 3 == 0)
					DmageNoShiledOpen(1);
				if (berserkerRatio < 0) {
					SetBerserkerMode(BerserkerMode.None);
				}
			}
			if (berserkerRatio > 0 && frame % 5 == 0) {
				stage.CreateEffect(new BerserkerEffect(container, X, Y));
			}
			// Aiming is allowed only while the scene plays and the ship is neither blown down nor
			// disabled. Otherwise the aim snaps back to (800, 400) every frame.
			bool targeting = false;
			if (scenePlayStatus == ScenePlay.Status.Play && state != PlayerState.BrownDown && state != PlayerState.Disable)
				targeting = true;
			else
				SetDefaultTarget();


			TotalAmmo = Weapons[WEAPON_ID_MACHINEGUN].BulletCount + Weapons[WEAPON_ID_SHOTGUN].BulletCount + Weapons[WEAPON_ID_RIFLE].BulletCount + Weapons[WEAPON_ID_ROCKET_LUNCHER].BulletCount;

			// While blown down, scroll speed follows statusCounter.Ratio times 100 instead of the
			// vernier.
			if (state == PlayerState.BrownDown)
				environment.SpeedX = statusCounter.Ratio * 100;
			else
				environment.SpeedX = vernier.Speed;


			// Eases X and Y between flyMoveLast and flyMoveLast plus width and height, using a
			// quarter sine or cosine of the counter ratio. The type returns to Disable once the
			// counter finishes.
			if (!flyMoveCounter.IsFinish) {
				flyMoveCounter.Update();
				switch (flyMoveType) {
					case FlyMoveType.Disable:
						break;
					case FlyMoveType.ToFast:
						X = flyMoveLastX + (float)Math.Sin(Math.PI / 2 * (1.0f - flyMoveCounter.Ratio)) * flyMoveWidth;
						Y = flyMoveLastY + (float)Math.Sin(Math.PI / 2 * (1.0f - flyMoveCounter.Ratio)) * flyMoveHeight;
						break;
					case FlyMoveType.ToSlow:
						X = flyMoveLastX + (float)Math.Cos(Math.PI / 2 * flyMoveCounter.Ratio) * flyMoveWidth;
						Y = flyMoveLastY + (float)Math.Cos(Math.PI / 2 * flyMoveCounter.Ratio) * flyMoveHeight;
						break;
				}
				if (flyMoveCounter.IsFinish) {
					flyMoveType = FlyMoveType.Disable;
				}
			}

			switch (state) {
				case PlayerState.Fly:
					// Flying cycles frames 0–3.
					imgae.Frame.Index = frame % 4;
					break;
				case PlayerState.Stand:
					imgae.Frame.Index = 8;
					if (environment.IsGrand) {
						Y = environment.GrandY - 45;
					}
					break;
				case PlayerState.SlowDown:
					imgae.Frame.Index = 24;
					break;
				case PlayerState.LastSceneDown:
					imgae.Frame.Index = 48 + frame % 3;
					break;
				// Each frame closes 3% of the gap plus 0.1, so a gap of 100 moves 3.1. Within 3
				// units, or with no ground, the ship snaps to the ground line.
				case PlayerState.FlyToGrand:
					{
						imgae.Frame.Index = 24;
						float grandY = environment.GrandY - 45;
						if (environment.IsGrand && Y < grandY - 3) {
							Y += (grandY - Y) * 0.03f + 0.1f;
							if (Y >= grandY)
								Y = grandY;
						} else {
							// Assigned directly rather than through SetState, then the vernier is
							// closed.
							state = PlayerState.Stand;
							SetVernierStatus(Vernier.Status.Close);
							Y = grandY;
						}
					}
					break;
				case PlayerState.LiftStandUp:
					imgae.Frame.Index = 8;
					// Rises 10×(1−Ratio) per frame until it reaches LiftUpStandY − 35, then goes
					// through SetState to Stand.
					Y -= 10.0f * (float)(1.0f - statusCounter.Ratio);
					if (Y < Lift.LiftUpStandY - 35) {
						Y = Lift.LiftUpStandY - 35;
						SetState(PlayerState.Stand);
					}
					break;
				case PlayerState.BrownDown:
					imgae.Frame.Index = 16;
					// Drifts left by 6×Ratio per frame. Random mini explosions appear only while X
					// stays above 0.
					X -= 6 * statusCounter.Ratio;
					if (container.Random.Get(0, 10) == 0 && X > 0) {
						container.Resouce.SoundExplosion.Play();
						for (int i = 0; i < container.Random.Get(2, 3); i++) {
							stage.CreateEffect(new BreakMiniExplodeEffect(container, X, Y, container.Random.Get(300, 1000) / 100.0f));
						}
					}
					break;
			}
			shockLimit.Update();
			// Arm pivot in world space after recoil, handed to the weapon as its origin.
			float targetPointX = X + armPointX - shockPointX;
			float targetPointY = Y + armPointY - shockPointY;
			shiled.Update(frame, berserkerRatio);
			currentWeapon.UpdateEquip(frame, targetPointX, targetPointY, berserkerRatio);

			// Runs even when not targeting, so the stored aim point stays current for the next
			// targeting frame.
			foreach (var point in container.Screen.TouchPanel.Points) {
				container.Window.ConvertScreenPointToImagePoint(point, imagePoint);
				if (imagePoint.X > this.X + 50) {
					lastTouchPointX = imagePoint.X;
					lastTouchPointY = imagePoint.Y;
				}
			}
			if (targeting) {

				UpdateTarget(lastTouchPointX, lastTouchPointY);

				foreach (var point in container.Screen.TouchPanel.Points) {
					container.Window.ConvertScreenPointToImagePoint(point, imagePoint);
					// Each touch right of the ship drives the weapon and moves the pad point.
					if (imagePoint.X > this.X) {
						currentWeapon.Control(imagePoint, targetPointX, targetPointY, berserkerRatio);
						pad.SetPoint(imagePoint.X, imagePoint.Y);
					}
					// Uses raw screen coordinates, not imagePoint. A drag of more than 40 starting
					// in the top-left 100×50 corner enters Limit berserk, but only if the current
					// area already has a best score above 0.
					if (berserkerMode == BerserkerMode.None && point.Y < 50 && point.X < 100 && point.DragX > 40 && container.Recorder.stageRecord[GameContainer.AreaCount].BestScore > 0) {
						SetBerserkerMode(BerserkerMode.Limit);
					}
				}
				// With no touches at all, aiming and firing come from the pad.
				if (container.Screen.TouchPanel.Points.Count == 0) {
					UpdateTarget(pad.X, pad.Y);
					currentWeapon.PadControl(pad, targetPointX, targetPointY, berserkerRatio);
				}
			}
			foreach (var weapon in Weapons) {
				weapon.UpdateAlways(frame, berserkerRatio);
			}
			// When the vernier shakes, about one frame in four rolls new jitter within
			// ±VernierHighPowerShock.
			if (vernier.VernierHighPowerShock > 0 && container.Random.Get(0, 3) == 0) {
				blurX = container.Random.Get(vernier.VernierHighPowerShock * -1, vernier.VernierHighPowerShock);
				blurY = container.Random.Get(vernier.VernierHighPowerShock * -1, vernier.VernierHighPowerShock);
			}
		}

		/// <summary>
		/// Atan2 of body minus target, plus π, points from the ship to the target. A target 100
		/// units to the right gives atan2(0, −100) + π = 2π, which is straight right. Recoil then
		/// turns the angle by shockRotatePower×Ratio and pushes the arm back along it by
		/// shockBackPower×Ratio.
		/// </summary>
		public void UpdateTarget(float targetX, float targetY)
		{
			float diffX = X - targetX;
			float diffY = Y - targetY;
			float angle = (float)Math.Atan2(diffY, diffX) + (float)Math.PI - shockRotatePower * shockLimit.Ratio;
			leftArm.Rotate = angle;
			rightArm.Rotate = angle;
			currentWeapon.Rotate = angle;
			shockPointX = (float)Math.Cos(angle) * shockBackPower * shockLimit.Ratio;
			shockPointY = (float)Math.Sin(angle) * shockBackPower * shockLimit.Ratio;
		}

		public void Draw(int frame, StageEnvironment environment)
		{
			if (state == PlayerState.Disable) {
				return;
			}
			// The jitter moves only the drawing. X and Y keep their values.
			float drawX = X + blurX;
			float drawY = Y + blurY;
			float ppointX = armPointX - shockPointX;
			float ppointY = armPointY - shockPointY;

			// These three weapons are drawn before the body so that it covers them. The machinegun
			// carry is drawn after the body.
			Weapons[WEAPON_ID_RIFLE].DraweCarry(drawX, drawY, state, environment, berserkerRatio);
			Weapons[WEAPON_ID_ROCKET_LUNCHER].DraweCarry(drawX, drawY, state, environment, berserkerRatio);
			Weapons[WEAPON_ID_SHOTGUN].DraweCarry(drawX, drawY, state, environment, berserkerRatio);

			leftArm.Draw(state, ppointX + drawX, ppointY + drawY, environment, berserkerRatio);
			vernier.Draw(frame, drawX, drawY, state);
			// The berserk tint ignores the stage lights. Blown-down uses them at half strength
			// (120 instead of 255).
			if (berserkerRatio > 0) {
				imgae.Color.Red = 255;
				imgae.Color.Green = 150;
				imgae.Color.Blue = 150;
				imgae.Draw(drawX, drawY);
			} else {
				switch (state) {
					case PlayerState.BrownDown:
						imgae.Color.Red = (int)(120 * environment.RedLight.Value);
						imgae.Color.Green = (int)(120 * environment.GreenLight.Value);
						imgae.Color.Blue = (int)(120 * environment.BlueLight.Value);
						imgae.Draw(drawX, drawY);
						break;
					default:
						imgae.Color.Red = (int)(255 * environment.RedLight.Value);
						imgae.Color.Green = (int)(255 * environment.GreenLight.Value);
						imgae.Color.Blue = (int)(255 * environment.BlueLight.Value);
						imgae.Draw(drawX, drawY);
						break;
				}
			}
			Weapons[WEAPON_ID_MACHINEGUN].DraweCarry(drawX, drawY, state, environment, berserkerRatio);
			currentWeapon.DrawEquip(ppointX + drawX, ppointY + drawY, state, environment, berserkerRatio);
			rightArm.Draw(state, ppointX + drawX, ppointY + drawY, environment, berserkerRatio);
			shiled.Draw(frame, drawX, drawY, berserkerRatio);
		}

		/// <summary>
		/// Aims at (800, 400) and stores it as the last touch, so the next targeting frame starts
		/// from there.
		/// </summary>
		public void SetDefaultTarget()
		{
			UpdateTarget(800, 400);
			lastTouchPointX = 800;
			lastTouchPointY = 400;
		}

		public void DrawHub(int frame)
		{
			currentWeapon.DrawHub(frame);
		}

		public void DrawHubBack(int frame)
		{
			currentWeapon.DrawHubBack(frame);
		}

		/// <summary>
		/// Only stores the recoil. It takes effect on the next UpdateTarget, fading as shockLimit
		/// runs.
		/// </summary>
		public void Shock(int frameCount, float backPower, float rotate)
		{
			shockLimit.Start(frameCount);
			shockBackPower = backPower;
			shockRotatePower = rotate;
		}

		public void ChangeLeftHnadIndex(int index)
		{
			leftArm.Index = index;
		}

		public void ChangeRightHnadIndex(int index)
		{
			rightArm.Index = index;
		}

		/// <summary>
		/// The previous weapon goes back to Carry before the new one is equipped.
		/// </summary>
		void WeaponEquip(IWeapon equipWeapon)
		{
			if (currentWeapon != null)
				currentWeapon.Carry(berserkerRatio);
			currentWeapon = equipWeapon;
			currentWeapon.Equip(berserkerRatio);
		}

		public void ChangeWeapon(IWeapon weapon)
		{
			container.Resouce.SoundChangeWeapon.Play();
			WeaponEquip(weapon);
		}

		public void SetTargetFlyerY(float y)
		{
			flyMoveTargetY = y;
		}

		public void SetTargetFlyerPoint(float x, float y)
		{
			flyMoveTargetX = x;
			flyMoveTargetY = y;
		}

		/// <summary>
		/// Width and height are measured from the current position. For example, from X 130 to x
		/// 300 the width is 170.
		/// </summary>
		public void SetFlyMoveTarget(float x, float y, FlyMoveType type, int frame)
		{
			flyMoveCounter.Start(frame);
			flyMoveLastX = X;
			flyMoveLastY = Y;
			flyMoveWidth = x - X;
			flyMoveHeight = y - Y;
			flyMoveCounter.Start(frame);
			flyMoveType = type;
		}


		public void SetVernierStatus(Vernier.Status status)
		{
			vernier.SetStatus(status);
		}

		public void ChangeVernierStatus(Vernier.Status status)
		{
			vernier.ChangeStatus(status);
		}

		public void SetPosition(float x, float y)
		{
			X = flyMoveTargetX = x;
			Y = flyMoveTargetY = y;
		}

		/// <summary>
		/// Opens the shield flash and reports the hit with the flag set to true. DmageNoShiledOpen
		/// does neither.
		/// </summary>
		public void Damage(int damage)
		{
			shiled.OpenAndDamage(damage);
			stage.PlayerDamage(shiled.Hp, true);
			PlayerBreakCheck();
		}

		public void DmageNoShiledOpen(int damage)
		{
			shiled.Damage(damage);
			stage.PlayerDamage(shiled.Hp, false);

			PlayerBreakCheck();
		}

		/// <summary>
		/// Disables the player, which ends berserk, then signals game over and spawns the
		/// shield-down effect.
		/// </summary>
		void PlayerBreakCheck()
		{
			if (shiled.Hp <= 0) {
				SetState(PlayerState.Disable);
				scenePlay.GameOverForShildBreak();
				stage.CreateEffect(new EffectPlayerShieldDown(container, X, Y));
			}
		}

		public void Unload()
		{
			imgae.Unload();
			leftArm.Unload();
			rightArm.Unload();
			vernier.Unload();
			shiled.Unload();
			for (int i = 0; i < WEAPON_ID_MAX; i++)
				Weapons[i].Unload();
		}

		/// <summary>
		/// Each count goes to the weapon with the matching id, then the stage is told.
		/// </summary>
		public void WeaponReload(int machinegunBulletCount, int shotgunBulletCount, int rifleBulletCount, int rocketBulletCount)
		{
			Weapons[WEAPON_ID_MACHINEGUN].Reload(machinegunBulletCount);
			Weapons[WEAPON_ID_SHOTGUN].Reload(shotgunBulletCount);
			Weapons[WEAPON_ID_RIFLE].Reload(rifleBulletCount);
			Weapons[WEAPON_ID_ROCKET_LUNCHER].Reload(rocketBulletCount);

			stage.Reloaded();
		}

		public void HpRecover()
		{
			shiled.Recover();
		}
	}


	/// <summary>
	/// Front arm, drawn above the body and the equipped weapon. Rotation and frame are set by
	/// Player.
	/// </summary>
	class RightArm
	{
		private GameContainer container;

		private Image image;

		public float Rotate {
			get {
				return image.Rotate;
			}
			set {
				image.Rotate = value;
			}
		}

		public int Index {
			get {
				return image.Frame.Index;
			}
			set {
				image.Frame.Index = value;
			}
		}
		public RightArm(GameContainer container)
		{
			this.container = container;
			image = new Image(this.container.Screen, this.container.Resouce.PlayerRightHand, GetType().Name + "_image");
			// Frames are 128×64 with a centred pivot.
			image.Frame.Width = 128;
			image.Frame.Height = 64;
			image.Hotspot.X = 64;
			image.Hotspot.Y = 32;
		}
		/// <summary>
		/// Uses the same tint rules as the body: red while berserk, stage light at 120 while blown
		/// down, 255 otherwise.
		/// </summary>
		public void Draw(PlayerState state, float x, float y, StageEnvironment environment, float berserkerRatio)
		{
			if (berserkerRatio > 0) {
				image.Color.Red = 255;
				image.Color.Green = 150;
				image.Color.Blue = 150;
			} else {
				switch (state) {
					case PlayerState.BrownDown:
						image.Color.Red = (int)(120 * environment.RedLight.Value);
						image.Color.Green = (int)(120 * environment.GreenLight.Value);
						image.Color.Blue = (int)(120 * environment.BlueLight.Value);
						break;
					default:
						image.Color.Red = (int)(255 * environment.RedLight.Value);
						image.Color.Green = (int)(255 * environment.GreenLight.Value);
						image.Color.Blue = (int)(255 * environment.BlueLight.Value);
						break;
				}
			}

			image.Draw(x, y);
		}

		public float Scale {
			set {
				image.Scale.X = value;
				image.Scale.Y = value;
			}
		}
		public void Unload()
		{
			image.Unload();
		}
	}




	/// <summary>
	/// Keeps HP from 0 to HpMax and draws a brief additive glow when hit or while berserk.
	/// </summary>
	public class Shield
	{
		public static readonly float HpMax = 1000;

		private GameContainer container;

		private Image image;

		private Image imageLight;

		public float Hp {
			get;
			private set;
		}

		/// <summary>
		/// aliveCounter times the 15-frame hit glow. soundDelayCounter throttles the hit sound and
		/// the vibration.
		/// </summary>
		private LimitCounter aliveCounter;

		private LimitCounter soundDelayCounter;

		public Shield(GameContainer contianer)
		{
			container = contianer;
			image = new Image(container.Screen, container.Resouce.Shield, GetType().Name + "_image");
			image.Hotspot.Center();
			image.BlendMode = BlendMode.Add;

			imageLight = new Image(container.Screen, container.Resouce.ShieldLight, GetType().Name + "_image");
			imageLight.Hotspot.Center();
			imageLight.BlendMode = BlendMode.Add;

			aliveCounter = new LimitCounter();
			soundDelayCounter = new LimitCounter();

			Recover();
		}

		public void Recover()
		{
			Hp = HpMax;
		}

		/// <summary>
		/// Sound and vibration fire only when the delay has run out, then rearm for 5–10 frames.
		/// Every hit restarts the glow.
		/// </summary>
		public void OpenAndDamage(float power)
		{
			if (soundDelayCounter.IsFinish) {
				container.Resouce.SoundShild.Play();
				soundDelayCounter.Start(container.Random.Get(5, 10));
				container.Vibrate(container.Random.Get(30, 80));
			}
			aliveCounter.Start(15);
			Hp -= power;

			if (Hp < 0)
				Hp = 0;
		}

		/// <summary>
		/// Lowers HP with no sound, vibration or glow, clamped at 0.
		/// </summary>
		public void Damage(float power)
		{
			Hp -= power;
			if (Hp < 0)
				Hp = 0;
		}

		public void Update(int frame, float berserkerRatio)
		{
			aliveCounter.Update();
			soundDelayCounter.Update();

			// (int)Math.PI is 3, so the bound is 600 and the random rotation is at most 6 radians.
			float rot = container.Random.Get(0, (int)Math.PI * 200) / 100.0f;
			image.Rotate = rot;
			imageLight.Rotate = rot;
			if (!aliveCounter.IsFinish || berserkerRatio > 0) {
				float scaleNoise = container.Random.Get(-20, 20) / 100.0f;
				if (!aliveCounter.IsFinish) {
					// The glow alpha and the extra scale fade with aliveCounter.Ratio from the hit
					// size down to the base scales 1.3 and 1.5.
					image.Color.Alpha = (int)(255 * aliveCounter.Ratio);
					image.Scale.X = 1.3f + 1.0f * aliveCounter.Ratio + scaleNoise;
					image.Scale.Y = 1.3f + 1.0f * aliveCounter.Ratio + scaleNoise;

					imageLight.Scale.X = 1.5f + 1.0f * aliveCounter.Ratio + scaleNoise;
					imageLight.Scale.Y = 1.5f + 1.0f * aliveCounter.Ratio + scaleNoise;
				} else if (berserkerRatio > 0) {
					// At ratio 1 the alpha is 100 plus a roll from 50 to 100, so 150–200, which
					// flickers each frame.
					image.Color.Alpha = (int)(100 * berserkerRatio + container.Random.Get(50, 100) * berserkerRatio);
					image.Scale.X = 1.3f + 1.0f * berserkerRatio + scaleNoise;
					image.Scale.Y = 1.3f + 1.0f * berserkerRatio + scaleNoise;

					imageLight.Scale.X = 1.5f + 1.0f * berserkerRatio + scaleNoise;
					imageLight.Scale.Y = 1.5f + 1.0f * berserkerRatio + scaleNoise;
				}
				if (!aliveCounter.IsFinish)
					imageLight.Color.Alpha = (int)(255 * aliveCounter.Ratio);
				else if (berserkerRatio > 0)
					imageLight.Color.Alpha = (int)(100 * berserkerRatio + container.Random.Get(50, 100) * berserkerRatio);


				// Red while berserk, green otherwise, applied to both layers.
				if (berserkerRatio > 0) {
					image.Color.Red = 255;
					image.Color.Green = 150;
					image.Color.Blue = 150;

					imageLight.Color.Red = 255;
					imageLight.Color.Green = 150;
					imageLight.Color.Blue = 150;
				} else {
					image.Color.Red = 150;
					image.Color.Green = 255;
					image.Color.Blue = 150;

					imageLight.Color.Red = 150;
					imageLight.Color.Green = 255;
					imageLight.Color.Blue = 150;
				}
			}
		}

		/// <summary>
		/// Draws nothing unless a hit glow is running or berserk is active, the same condition
		/// Update uses.
		/// </summary>
		public void Draw(int frame, float x, float y, float berserkerRatio)
		{
			if (!aliveCounter.IsFinish || berserkerRatio > 0) {
				image.Draw(x, y);
				imageLight.Draw(x, y);
			}
		}

		public void Unload()
		{
			image.Unload();
			imageLight.Unload();
		}
	}
}

/*
 * A machine-gun tank that drives left along the ground with its barrel aimed at the player,
 * switches to Out once past X 350, brakes, and leaves to the right. It fires in bursts: when X is
 * under 700 and delayCounter has finished, fireCounter opens a 30-tick window in which
 * VulcanGun.Fire is called on every Update with the current barrel angle, as long as the tank is
 * alive. delayCounter restarts at the same moment, so a burst begins every 150 ticks, or every 120
 * on Hard. An EnemyP03_Gun_Tank_Armor child follows the hull, is drawn over it, and is unloaded
 * along with the gun.
 */
using Irisium;
using IrisiumApp.Player;
using IrisiumApp.Stage;
using IrisiumApp.Container;
using IrisiumApp.Player.Bullet;
using IrisiumApp.Enemy.Weapon;

namespace IrisiumApp.Enemy
{
	/// <summary>
	/// 機銃戦車
	/// 
	/// 雑魚2
	/// </summary>
	public class EnemyP03_Gun_Tank : EnemyTank
	{
		// 画像
		private ImageChain image;
		private ImageChain imageGun;
		private ImageChain imageDamage;
		private ImageChain imageGunDamage;

		private float destroyedRotate;


		// 発射
		private LimitCounter fireCounter;

		// 再発射までの時間計測用
		private LimitCounter delayCounter;



		public override ScoreType ScoreType
		{
			get
			{
				return ScoreType.Score_250;
			}
		}


		/// <summary>
		/// 状態
		/// </summary>
		private enum Status
		{
			Active,
			Out
		}
		private Status status;
		private LimitCounter statusCounter;


		#region ENEMY - 共通

		public override float X { get; protected set; }

		public override float Y { get; protected set; }

		public override float Rotate
		{
			get { return image.Rotate; }
			protected set { image.Rotate = value; }
		}
		#endregion

		private float differenceLevelY;

		private float moveX;

		private float castPointX;



		/// <summary>
		/// PARTS
		/// </summary>
		private VulcanGun gun;

		/// <summary>
		/// 装甲
		/// </summary>
		private EnemyP03_Gun_Tank_Armor ammor;

		public EnemyP03_Gun_Tank(GameContainer container, float x, float y, IStageListener listener, Player.Player player)
			: base(container, listener, player)
		{
			image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittle);
			image.Frame.Width = 128;
			image.Frame.Height = 64;
			image.Frame.Index = 12;
			image.Hotspot.X = 64;
			image.Hotspot.Y = 32;

			imageGun = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittle);
			imageGun.Frame.Width = 128;
			imageGun.Frame.Height = 64;
			imageGun.Frame.Index = 7;
			imageGun.Hotspot.X = 64;
			imageGun.Hotspot.Y = 32;

			imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittleDamage);
			imageDamage.Frame.Width = 128;
			imageDamage.Frame.Height = 64;
			imageDamage.Hotspot.X = 64;
			imageDamage.Hotspot.Y = 32;
			imageDamage.Frame.Index = 12;

			imageGunDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittleDamage);
			imageGunDamage.Frame.Width = 128;
			imageGunDamage.Frame.Height = 64;
			imageGunDamage.Hotspot.X = 64;
			imageGunDamage.Hotspot.Y = 32;
			imageGunDamage.Frame.Index = 7;

			X = x;
			Y = y;
			// This is the starting speed per Update; from -2.5, the Out state needs about 117
			// steps of +0.03 to reach its +1 cap.
			if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
				moveX = -2.5f;
			else
				moveX = -2;
			heavyWaitForShock = 0.95f;

			// The hull has 20 hit points; the armor child has its own 50, or 100 on Hard.
			hp = hpMax = 20;
			
			status = Status.Active;
			statusCounter = new LimitCounter();
			statusCounter.Start();

			castPointX = gameContainer.Random.Get(400, 500);

			// The vulcan is given this tank and the offset (-50, 0); it receives its angle in each
			// Fire call.
			gun = new VulcanGun(gameContainer, this, -50, 0, stageListener, this.player);

			ammor = new EnemyP03_Gun_Tank_Armor(container, x, y, listener, this, this.player);
			childEnemys.Add(ammor);

			fireCounter = new LimitCounter();
			delayCounter = new LimitCounter();
			// Starting the delay here holds the first burst back for 150 ticks after creation,
			// even if the tank spawns left of X 700.
			delayCounter.Start(150);
		}

		#region Enemy:Draw

		public override void Draw(int frame, StageEnvironment environment)
		{
			// マップの色を適用
			SetDefaultColor(image, environment);
			SetDefaultColor(imageGun, environment);

			// The barrel is drawn under the hull, and both use the same jitter offset so they move
			// together.
			imageGun.Draw(X, Y + differenceLevelY);
			image.Draw(X, Y + differenceLevelY);


			if (!damageLimitCount.IsFinish)
			{
				imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255);
				imageDamage.Draw(X, Y + differenceLevelY);
				imageGunDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255);
				imageGunDamage.Draw(X, Y + differenceLevelY);
			}

			foreach (Enemy item in childEnemys)
			{
				item.Draw(frame, environment);
			}
		}
		#endregion

		#region Chara:Update

		public override void Update(int frame, StageEnvironment environment)
		{
			// The vulcan is updated before the re-aim below, while Fire later in this method uses
			// the angle computed in this same frame.
			base.Update(frame, environment);

			// 銃口を更新
			gun.Update(frame);

			// 回転調整
			float vX = player.X - X;
			float vY = player.Y - Y;
			// Rotation 0 is the leftward aim, because a player straight to the left gives atan2 π
			// plus π, a full turn.
			float radian = (float)Math.Atan2(vY, vX) + (float)Math.PI;
			imageGun.Rotate = radian;
			imageGunDamage.Rotate = radian;


			// 破壊カウント中、微妙に震える
			if (!destroyedCounter.IsFinish)
			{
				// During destruction the tank slides left by 2 * (1 - Ratio) per frame, easing
				// from 2 px to 0.
				X -= 2 * (1 - destroyedCounter.Ratio);
			}

			// 状態用
			switch (status)
			{
				#region Active
				case Status.Active:
					// Active moves left until X drops below 350, then hands over to Out for good.
					X += moveX;

					// When Random.Get(0, 5) returns 0, the hull bobs by -3..3 px for one frame;
					// otherwise it is drawn level.
					if(gameContainer.Random.Get(0, 5) == 0)
						differenceLevelY = gameContainer.Random.Get(-3, 3);
					else
						differenceLevelY = 0;

					// 出て来る範囲
					if (X < 350)
						status = Status.Out;

					// GrandY - 32 puts the bottom edge of the 64 px frame, hotspotted at 32, on
					// the ground line.
					Y = environment.GrandY - 32;
					break;
				#endregion

				#region Out
				case Status.Out:
					// Each frame adds 0.03 up to a cap of 1, so the tank slows, stops and reverses
					// instead of turning at once.
					moveX += 0.03f;
					if (moveX > 1)
						moveX = 1f;
					X += moveX;
					Y = environment.GrandY - 32;
					break;
				#endregion
			}

			if (status == Status.Out)
			{
				// Leaving the window is only tested in Out, so spawning off-screen does not end
				// the tank early.
				if (Y < -50 || Y > gameContainer.WindowHeight + 50 || X < -10 || X > gameContainer.WindowWidth)
				{
					IsFinish = true;
				}
			}

			// カウンタを更新
			delayCounter.Update();
			fireCounter.Update();


			// 条件に合致したら射撃
			if (X < 700 && delayCounter.IsFinish)
			{
				// fireCounter and delayCounter start together, so the delay is measured from the
				// start of a burst: a 30-tick burst is followed by a 120-tick pause, or 90 on
				// Hard.
				fireCounter.Start(30);

				if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
					delayCounter.Start(120);
				else
					delayCounter.Start(150);
			}


			// Fire is called on every Update inside the burst window, and the IsAlive check cuts
			// the burst off once the tank has been destroyed.
			if (!fireCounter.IsFinish && IsAlive)
			{
				// 発射
				gun.Fire(imageGun.Rotate);
			}
		}
		#endregion

		#region EnemyTank:LifeDPointX / LifeDPointY

		protected override float LifeDrawPointX
		{
			get { return X; }
		}

		protected override float LifeDrawPointY
		{
			get { return Y; }
		}
		#endregion

		#region Chara:Destroyed

		public override void Destroyed()
		{
			base.Destroyed();
		}
		#endregion

		/// <summary>
		/// The armor is owned by this tank, so it is unloaded here along with the vulcan.
		/// </summary>
		public override void Unload()
		{
			// 子の弾の後始末
			gun.Unload();

			// 子もここでアンロードする。
			ammor.Unload();
		}

		#region EnemyTank:Collion

		/// <summary>
		/// The hit box is 128 by 32 from (X - 64, Y), the lower half of the frame; the shotgun and
		/// rifle checks use the same box.
		/// </summary>
		public override bool CollisionCheckMachingun(MachinegunBullet bullet)
		{
			return
				CollisionCheck.RectangleOnPoint(X - 64, Y, 128, 32, bullet.X, bullet.Y);
		}

		public override bool CollisionCheckShotgun(ShotgunBullet bullet)
		{
			return
				CollisionCheck.RectangleOnPoint(X - 64, Y, 128, 32, bullet.X, bullet.Y);
		}

		public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
		{
			return
				CollisionCheck.RectangleOnPoint(X - 64, Y, 128, 32, rifleBulletX, rifleBulletY);
		}
		#endregion
	}
}

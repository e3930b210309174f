/*
 * A ground tank that drives left along the stage floor, keeps its barrel sprite aimed at the
 * player, and fires its CanonGun while X is under 700, once per 150-tick run of delayCounter.
 * After passing X 350 it switches to Out, brakes, turns round and drives off to the right until it
 * leaves the window. An EnemyP03_Gun_Tank_Armor is built at the same point with this tank as its
 * body and kept in childEnemys, so Draw paints it over the hull and Unload releases it together
 * with the gun. Damage is shown by drawing the EnemySetLittleDamage copies of hull and barrel,
 * with alpha taken from damageLimitCount.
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
	/// キヤノン戦車戦車
	/// 
	/// 雑魚2
	/// </summary>
	public class EnemyP03_Canon_Tank : EnemyTank
	{
		// 画像
		private ImageChain image;
		private ImageChain imageGun;
		private ImageChain imageDamage;
		private ImageChain imageGunDamage;

		private float destroyedRotate;


		// 発射
		private LimitCounter fireCounter;

		// 発射する弾
		private CanonGun gun;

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

		public override float X
		{
			get;
			protected set;
		}

		public override float Y
		{
			get;
			protected set;
		}

		public override float Rotate
		{
			get
			{
				return image.Rotate;
			}
			protected set
			{
				image.Rotate = value;
			}
		}
		#endregion

		private float differenceLevelY;

		private float moveX;

		private float castPointX;

		/// <summary>
		/// 装甲
		/// </summary>
		private EnemyP03_Gun_Tank_Armor ammor;

		public EnemyP03_Canon_Tank(GameContainer container, float x, float y, IStageListener listener, Player.Player player)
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
			imageGun.Frame.Index = 6;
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
			imageGunDamage.Frame.Index = 6;

			
			// The gun is given this tank and the offset (-80, 0); Update feeds it the barrel angle
			// each frame.
			gun = new CanonGun(gameContainer, this, -80, 0, stageListener, this.player);


			X = x;
			Y = y;
			// Horizontal speed per Update is -2 on Hard and -1.5 otherwise; a negative value moves
			// the tank left, and the Out state later raises it toward +1.
			if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
				moveX = -2;
			else
				moveX = -1.5f;
			heavyWaitForShock = 0.95f;

			// These are the hull's hit points; the armor child keeps its own separate hp.
			hp = hpMax = 50;

			status = Status.Active;
			statusCounter = new LimitCounter();
			statusCounter.Start();

			castPointX = gameContainer.Random.Get(400, 500);

			// The armor starts at the same x, y, but from then on it copies X, Y and Rotate from
			// this tank in its own Update.
			ammor = new EnemyP03_Gun_Tank_Armor(container, x, y, listener, this, this.player);
			childEnemys.Add(ammor);

			fireCounter = new LimitCounter();
			delayCounter = new LimitCounter();
		}


		#region Enemy:Draw

		public override void Draw(int frame, StageEnvironment environment)
		{
			// マップの色を適用
			SetDefaultColor(image, environment);
			SetDefaultColor(imageGun, environment);

			// The barrel is drawn before the hull so the hull covers its pivot, and both share the
			// vertical jitter differenceLevelY.
			imageGun.Draw(X, Y + differenceLevelY);
			image.Draw(X, Y + differenceLevelY);


			if (!damageLimitCount.IsFinish)
			{
				// The overlay alpha follows damageLimitCount.Ratio, so a Ratio of 0.5 gives
				// (int)127.5 = 127.
				imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255);
				imageDamage.Draw(X, Y + differenceLevelY);
				imageGunDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255);
				imageGunDamage.Draw(X, Y + differenceLevelY);
			}

			// Children, here the armor, are drawn last so they sit on top of the hull and its
			// damage overlay.
			foreach (Enemy item in childEnemys)
			{
				item.Draw(frame, environment);
			}
		}
		#endregion

		#region Chara:Update

		public override void Update(int frame, StageEnvironment environment)
		{
			// After base.Update the gun is updated with imageGun.Rotate before the re-aim below,
			// so it receives the angle from the previous Update.
			base.Update(frame, environment);

			// 銃口を更新
			gun.Update(frame, imageGun.Rotate);

			// 回転調整
			float vX = player.X - X;
			float vY = player.Y - Y;
			// Adding π turns a player straight to the left (atan2 = π) into 2π, a full turn, so
			// the unrotated barrel frame is the leftward aim.
			float radian = (float)Math.Atan2(vY, vX) + (float)Math.PI;
			imageGun.Rotate = radian;
			imageGunDamage.Rotate = radian;


			// 破壊カウント中、微妙に震える
			if (!destroyedCounter.IsFinish)
			{
				// While destroyedCounter runs, the tank slides left by 2 * (1 - Ratio) each frame:
				// 2 px at Ratio 0, 1 px at 0.5, and nothing once it finishes.
				X -= 2 * (1 - destroyedCounter.Ratio);
			}


			// 状態用
			switch (status)
			{
				#region Active
				case Status.Active:
					// Active only moves the tank; once X drops below 350 the state becomes Out,
					// and no case sets it back.
					X += moveX;

					// When Random.Get(0, 5) returns 0, the tank is drawn with a random offset of
					// -3..3 px for this frame only; otherwise it is drawn level.
					if (gameContainer.Random.Get(0, 5) == 0)
						differenceLevelY = gameContainer.Random.Get(-3, 3);
					else
						differenceLevelY = 0;

					// 出て来る範囲
					if (X < 350)
						status = Status.Out;
					// Y is pinned to the ground every frame, and because the 64 px frame is
					// hotspotted at 32, its bottom edge lands on GrandY.
					Y = environment.GrandY - 32;
					break;
				#endregion

				#region Out
				case Status.Out:
					// moveX rises by 0.03 per frame and is capped at 1; from -2 it crosses zero
					// after about 67 frames and reaches 1 after 100, so the tank brakes and then
					// drives out to the right.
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
				// The off-screen check runs only in Out, so a tank that spawns outside the window
				// is not finished before it drives in.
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
				// Each shot restarts delayCounter for 150 ticks, which sets the spacing between
				// shots; the tank keeps firing in Out for as long as X stays under 700.
				gun.Fire();

				delayCounter.Start(150);
			}
		}
		#endregion

		#region EnemyTank:LifeDPointX / LifeDPointY

		protected override float LifeDrawPointX
		{
			get
			{
				return X;
			}
		}

		protected override float LifeDrawPointY
		{
			get
			{
				return Y;
			}
		}
		#endregion

		#region Chara:Destroyed

		public override void Destroyed()
		{
			base.Destroyed();
		}
		#endregion

		public override void Unload()
		{
			// 子の弾の後始末
			gun.Unload();

			// 子もここでアンロードする。
			ammor.Unload();
		}

		#region EnemyTank:Collion

		/// <summary>
		/// The hit box is 128 wide and 32 high from (X - 64, Y), which is the lower half of the
		/// 128x64 frame centred on the hotspot; all three bullet checks use the same box.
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

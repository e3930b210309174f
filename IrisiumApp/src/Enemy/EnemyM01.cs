/*
 * Runs a large flying enemy that eases in from the right, then drifts while scrolling with the
 * stage, always turning to face the player and firing a charged energy rifle on a fixed cycle. The
 * constructor picks HP by difficulty and starts a 50-frame delay before the first charge. Update
 * first applies the destroyed spin-and-fall or the aim at the player, then moves by the current
 * status, adds horizontal shock, advances the fire cycle and drops the enemy once it leaves the
 * screen. Any bullet that hits also makes the rifle show a charge-break effect at the hit point.
 */
using System;

using Irisium;
using IrisiumApp.Stage;
using Math = Irisium.Math;

namespace IrisiumApp.Enemy
{
	public class EnemyM01 : EnemyBigFlyer
	{
		/// <summary>
		/// Movement phases: In eases toward X 700, Active drifts left to X 600, and DownIn and UpIn
		/// slide vertically until reaching Y 100 or Y 380, after which each becomes Active.
		/// </summary>
		public enum Status
		{
			In,
			Active,
			DownIn,
			UpIn
		}


		private ImageChain image;
		private ImageChain imageDamage;

		private float destroyedRotate;

		private Status status;

		private LimitCounter statusCounter;
		private LimitCounter fireDelayCounter;
		private Weapon.EnergyRifle energyRifle;


		#region Enemy member

		public override Container.ScoreType ScoreType { get { return Container.ScoreType.Score_500; } }
		/// <summary>
		/// The X, Y and Rotate setters write both the normal and damage images, so the damage
		/// overlay, drawn from its own DrawArea, stays on top of the body.
		/// </summary>
		public override float X
		{
			get { return image.DrawArea.X; }
			protected set
			{
				image.DrawArea.X = value;
				imageDamage.DrawArea.X = value;
			}
		}
		public override float Y
		{
			get { return image.DrawArea.Y; }
			protected set
			{
				image.DrawArea.Y = value;
				imageDamage.DrawArea.Y = value;
			}
		}
		public override float Rotate
		{
			get { return image.Rotate; }
			protected set
			{
				image.Rotate = value;
				imageDamage.Rotate = value;
			}
		}

		public EnemyM01(Container.GameContainer container, float x, float y, IStageListener listener, Player.Player player)
			: this(container, x, y, listener, player, Status.In)
		{
		}

		/// <summary>
		/// Both images use frame 1 of a 128x128 sheet with the hotspot at the centre (64, 64), so X
		/// and Y are the sprite's centre and rotation pivots there.
		/// </summary>
		public EnemyM01(Container.GameContainer container, float x, float y, IStageListener listener, Player.Player player, Status startStatus)
			: base(container, listener, player)
		{
			this.image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBig);
			this.image.Frame.Width = 128;
			this.image.Frame.Height = 128;
			this.image.Frame.Index = 1;
			this.image.Hotspot.X = 128.0f / 2.0f ;
			this.image.Hotspot.Y = 128.0f / 2.0f;

			this.imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBigDamage);
			this.imageDamage.Frame.Width = 128;
			this.imageDamage.Frame.Height = 128;
			this.imageDamage.Frame.Index = 1;
			this.imageDamage.Hotspot.X = 128.0f / 2.0f;
			this.imageDamage.Hotspot.Y = 128.0f / 2.0f;

			this.X = x;
			this.Y = y;
			this.heavyWaitForShock = 0.95f;

			// Hard difficulty gives 160 HP; every other level gives 110.
			if (gameContainer.Option.Data.GameLevel == Container.OptionManager.GameLevel_Hard)
			{
				hpMax = hp = 160;
			}
			else
			{
				hpMax = hp = 110;
			}

			this.status = startStatus;
			this.statusCounter = new LimitCounter();

			this.fireDelayCounter = new LimitCounter();
			// The first rifle charge starts 50 frames after spawning; later charges are 380 frames
			// apart.
			this.fireDelayCounter.Start(50);
			this.energyRifle = new Weapon.EnergyRifle(gameContainer, this, -20, 0, listener, player);

		}

		public override void Draw(int frame, StageEnvironment environment)
		{
			SetDefaultColor(this.image, environment);
			this.image.Draw();
			foreach (Enemy enemy in childEnemys)
			{
				enemy.Draw(frame, environment);
			}
			// While the damage counter runs, the overlay's alpha is its Ratio scaled to 0..255.
			if(false == damageLimitCount.IsFinish)
			{
				this.imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255);
				this.imageDamage.Draw();
			}
			this.energyRifle.Draw(frame);
		}

		public override void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame, environment);

			// While the destroyed counter runs, the spin step grows by 0.001 each frame, so
			// rotation speeds up, and each frame it falls by (Max - Count) / 30.
			if (false == destroyedCounter.IsFinish)
			{
				//回転させながら下へ。
				destroyedRotate += 0.001f;
				Y += (destroyedCounter.Max - destroyedCounter.Count) / 30.0f;
				this.Rotate += destroyedRotate;
			}
			else
			{
				float toPlayerX = player.X - X;
				float toPlayerY = player.Y - Y;
				// Atan2 gives the angle from this enemy to the player; subtracting PI turns it
				// half a turn.
				this.Rotate = (float)Math.Atan2(toPlayerY, toPlayerX) - (float)Math.PI;
			}

			energyRifle.Update(frame);
			switch (status)
			{
				case Status.In:
					//右から入場。
					X = (700 - X) * 0.1f + X;
					if (X < 705)
					{
						status = Status.Active;
					}
					Y += environment.SpeedY;
					// In and Active remove the enemy once scrolling carries it above the top or
					// below the bottom edge. DownIn and UpIn skip this test, so they can start
					// off-screen.
					if (Y < 0 || Y > gameContainer.WindowHeight)
					{
						//画面の上か下にいるうちに全滅したら自機が消えただけの風に見えるので消す。
						IsFinish = true;
					}
					break;
				case Status.Active:
					if (X > 600)
					{
						X -= 0.5f;
					}
					Y += environment.SpeedY;
					if (Y < 0 || Y > gameContainer.WindowHeight)
					{
						IsFinish = true;
					}
					break;
				case Status.DownIn:
					Y += 2.0f;
					if (Y > 100)
					{
						status = Status.Active;
					}
					Y += environment.SpeedY;
					break;
				case Status.UpIn:
					Y -= 2.0f;
					if (Y < 380)
					{
						status = Status.Active;
					}
					Y += environment.SpeedY;
					break;
			}
			X += ShockPowerX;

			fireDelayCounter.Update();
			if (fireDelayCounter.IsFinish)
			{
				energyRifle.ChargeStart();
				fireDelayCounter.Start(380);
			}


			// The wide off-screen test, with a 100-pixel margin, is skipped during In, so an enemy
			// spawned past the right edge can still enter.
			if (status != Status.In)
			{
				//外にいる間に全滅したら消す。
				if (X < -100 || X > gameContainer.WindowWidth + 100 || Y < -100 || Y > gameContainer.WindowHeight + 100)
				{
					IsFinish = true;
				}
			}
		}



		protected override float LifeDrawPointX { get { return this.X; } }
		protected override float LifeDrawPointY { get { return this.Y; } }



		public override void Unload()
		{
			energyRifle.Unload();
		}

		public override void Damage(float damage)
		{
			// The rifle is notified before the base class applies the damage.
			this.energyRifle.Damage();
			base.Damage(damage);
		}

		public override bool CollisionCheckMachingun(Player.Bullet.MachinegunBullet bullet)
		{
			// Hits are tested as a range of 45 around the centre; rifle, machine-gun and shotgun
			// hits all use the same test.
			bool collisionFlag = CollisionCheck.Renge(bullet.X, bullet.Y, this.X, this.Y, 45);
			if(collisionFlag)
			{
				this.energyRifle.CreateChargeBreakEffect(bullet.X, bullet.Y);
			}
			return collisionFlag;
		}

		public override bool CollisionCheckShotgun(Player.Bullet.ShotgunBullet bullet)
		{
			bool collisionFlag = CollisionCheck.Renge(bullet.X, bullet.Y, this.X, this.Y, 45);
			if (collisionFlag)
			{
				this.energyRifle.CreateChargeBreakEffect(bullet.X, bullet.Y);
			}
			return collisionFlag;
		}

		public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
		{
			bool collisionFlag = CollisionCheck.Renge(rifleBulletX, rifleBulletY, this.X, this.Y, 45);
			if (collisionFlag)
			{
				this.energyRifle.CreateChargeBreakEffect(rifleBulletX, rifleBulletY);
			}
			return collisionFlag;
		}

		#endregion
	}
}

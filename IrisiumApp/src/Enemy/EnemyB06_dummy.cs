/*
 * Provides a decoy copy of the sixth boss that blinks in, fires an energy rifle, then blinks out.
 * SetPosition places it facing away from the player; SetStatus(BlinkIn) starts the blink copies,
 * and Update moves from BlinkIn to Active after 15 frames, from Active to BlinkOut once the rifle
 * stops firing, and from BlinkOut to Disable after 15 more frames. Bullets that come close only
 * shake and fade it; every collision check returns false, so the decoy never reports a hit.
 */
using System;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Effect;
using IrisiumApp.Player;
using IrisiumApp.Player.Bullet;
using IrisiumApp.Enemy.Weapon;
using IrisiumApp.Stage;
namespace IrisiumApp.Enemy
{
	public class EnemyB06_dummy : Enemy
	{
		private ImageChain image;
		private ImageChain imageCore;
		private ImageChain imageCoreLight;
		private bool isActive;
		private EnemyB06_dummy.Status status;
		private LimitCounter statusCounter;
		private int ImageIndex;
		/// <summary>
		/// One afterimage per BlinkCount, with offsets centred on zero: index i gets i - BlinkCount
		/// / 2.
		/// </summary>
		private EnemyB06_Blink[] blinks;
		private EnergyRifle energyRifle;
		/// <summary>
		/// Grows by 10 for each nearby bullet and sets how far the sprite shakes and fades.
		/// </summary>
		private float shockPower;
		private static readonly float ShockPowerMax = 30.0f;
		public override bool IsCanMissileLock
		{
			get { return isActive; }
		}
		public enum Status
		{
			Disable,
			BlinkOut,
			BlinkIn,
			Active,
		}
		public override float X { get; protected set; }
		public override float Y { get ; protected set; }
		public override float Rotate { get; protected set; }


		public EnemyB06_dummy(GameContainer container, IStageListener listener,Player.Player player, EnemyB06 enemyBody)
			: base(container, listener, player)
		{

			image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss6Body);
			image.Frame.Width = 128;
			image.Frame.Height = 128;
			image.Hotspot.X = 64.0f;
			image.Hotspot.Y = 64.0f;
			image.Scale.X = 1.0f;
			image.Scale.Y = 1.0f;

			imageCore = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss6Core);
			imageCore.Frame.Width = 32;
			imageCore.Frame.Height = 32;
			imageCore.Hotspot.X = 16.0f;
			imageCore.Hotspot.Y = 16.0f;
			imageCore.Scale.X = 1.0f;
			imageCore.Scale.Y = 1.0f;
			imageCore.Frame.Index = 0;

			imageCoreLight = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss6CoreLight);
			imageCoreLight.Hotspot.X = 32.0f;
			imageCoreLight.Hotspot.Y = 32.0f;
			imageCoreLight.Scale.X = 1.7f;
			imageCoreLight.Scale.Y = 1.7f;

			blinks = new EnemyB06_Blink[EnemyB06.BlinkCount];
			for (int i = 0; i < EnemyB06.BlinkCount; i++)
			{
				blinks[i] = new EnemyB06_Blink(gameContainer);
			}

			statusCounter = new LimitCounter();
			ImageIndex = 6;
			energyRifle = new EnergyRifle(gameContainer, this, -20.0f, 0.0f, listener, player, true);
			shockPower = 0.0f;

		}
		public void SetPosition(float x, float y)
		{
			this.X = x;
			this.Y = y;
			image.DrawArea.X = x;
			image.DrawArea.Y = y;

			float sx = player.X - this.X;
			float sy = player.Y - this.Y;
			// Subtracting PI turns the angle toward the player half a turn, so the sprite faces
			// away from the player.
			this.Rotate = (float)Irisium.Math.Atan2(sy, sx) - (float)Irisium.Math.PI;
		}
		public void SetStatus(EnemyB06_dummy.Status status)
		{
			this.status = status;
			switch (this.status)
			{
				case Status.Disable:
					isActive = false;
					break;
				case Status.BlinkIn:
					isActive = false;
					ImageIndex = 6;
					statusCounter.Start(15);
					for (int i = 0; i < EnemyB06.BlinkCount; i++)
					{
						// Blinks start from the current X, Y and Rotate, so SetPosition must be
						// called before BlinkIn.
						blinks[i].Start(EnemyB06_Blink.Status.In, X, Y, i - EnemyB06.BlinkCount / 2, Rotate, ImageIndex);
					}
					image.Color.Alpha = 0;
					break;
				case Status.BlinkOut:
					isActive = false;
					statusCounter.Start(15);
					for (int i = 0; i < EnemyB06.BlinkCount; i++)
					{
						blinks[i].Start(EnemyB06_Blink.Status.Out, X, Y, i - EnemyB06.BlinkCount / 2, Rotate, ImageIndex);
					}
					break;
				case Status.Active:
					shockPower = 0.0f;
					isActive = true;
					// Starting the rifle charge here is what later ends Active, since Update
					// switches to BlinkOut once the rifle is no longer firing.
					energyRifle.ChargeStart(5);
					break;
					
			}
		}
		public override void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame, environment);

			energyRifle.Update(frame);

			// Blinks update and draw whatever the status, so a blink-out keeps playing after the
			// decoy is disabled.
			foreach (var i in blinks) i.Update(frame);
			statusCounter.Update();
			switch (status)
			{
				case EnemyB06_dummy.Status.BlinkIn:
					if (statusCounter.IsFinish) SetStatus(Status.Active);
					break;
				case EnemyB06_dummy.Status.BlinkOut:
					if (statusCounter.IsFinish) SetStatus(Status.Disable);
					break;
				case EnemyB06_dummy.Status.Active:

					// Shock fades by 20 percent per frame and is then capped at 30.
					shockPower *= 0.8f;
					if (shockPower > ShockPowerMax) shockPower = ShockPowerMax;

					
					if (!energyRifle.IsFireing)
					{
						SetStatus(Status.BlinkOut);
					}
					break;

			}

		}
		public override void Draw(int frame, StageEnvironment environment)
		{
			foreach (var i in blinks) i.Draw(frame);
			if (isActive)
			{
				imageCore.Draw(X, Y);
				imageCoreLight.Draw(X, Y);
				image.Rotate = Rotate;
				image.Frame.Index = ImageIndex;
				// At shockPower 30 the alpha drops to 105, and the random jitter below is about
				// plus or minus 3 pixels on each axis.
				image.Color.Alpha = 255-(int)((shockPower / ShockPowerMax)*150.0f);
				image.Draw(X + gameContainer.Random.Get((int)(shockPower * -0.1f),(int)(shockPower * 0.1f)), Y + gameContainer.Random.Get((int)(shockPower * -0.1f), (int)(shockPower * 0.1f)));
				
			}
			energyRifle.Draw(frame);

		}
		public override IrisiumApp.Container.ScoreType ScoreType
		{
			get { return ScoreType.None; }
		}
		protected override float LifeDrawPointX
		{
			get { return X; }
		}
		protected override float LifeDrawPointY
		{
			get { return Y; }
		}
		public override void Unload()
		{
			for (int i = 0; i < EnemyB06.BlinkCount; i++)
			{
				blinks[i].Unload();
			}
			energyRifle.Unload();
			
		}
		public Irisium.ICollisionObject Collision
		{
			get { return image; }
		}


		public override bool CollisionCheckMachingun(MachinegunBullet bullet)
		{
			if (!isActive) return false;

			// Bullets within 80 pixels add shock but are never reported as hits.
			if (CollisionCheck.Renge(X, Y, bullet.X, bullet.Y, 80.0f))
			{
				shockPower += 10.0f;
			}
			return false;
		}
		public override bool CollisionCheckShotgun(ShotgunBullet bullet)
		{
			if (!isActive) return false;

			if (CollisionCheck.Renge(X, Y, bullet.X, bullet.Y, 80.0f))
			{
				shockPower += 10.0f;
			}
			return false;
		}
		public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
		{
			if (!isActive) return false;

			if (CollisionCheck.Renge(X, Y, rifleBulletX, rifleBulletY, 80.0f))
			{
				shockPower += 10.0f;
			}
			return false;
		}
		public override bool CollisionCheckRocket(RocketBullet bullet)
		{
			if (!isActive) return false;

			if (CollisionCheck.Renge(X, Y, bullet.X, bullet.Y, 80.0f))
			{
				shockPower += 10.0f;
			}
			return false;
		}

	}
}

/*
 * Handles a meteorite that may carry an attached enemy: it spins with decaying speed, drifts left
 * and reports its position and angle to the carrier every frame. Hitting the ground destroys it,
 * which releases the carrier and spawns crystal-shard and white explosion effects. Leaving the
 * screen removes it instead, and the carrier is told its base was broken. It gives no score, and
 * all four bullet types are tested against a radius of 60.
 */
using System;

using Irisium;
using IrisiumApp.Stage;
using IrisiumApp.Effect;

namespace IrisiumApp.Enemy
{
	/// <summary>
	/// 隕石。
	/// (母艦依存)
	/// </summary>
	public class EnemyMeteorite : Enemy
	{
		/// <summary>
		/// In and Down move the same way; the only difference is that In switches to Down once Y
		/// passes 100.
		/// </summary>
		private enum Status
		{
			In,
			Down
		}



		private Image image;
		private Image imageDamage;
		private Image imageLight;

		private float destroyedRotate;

		private Status status;

		private LimitCounter statusCounter;
		private float rotateSpeed;
		private float moveX;
		private float moveY;

		/// <summary>
		/// This field may be null; every use checks for that first.
		/// </summary>
		private ICarrierBasedEnemy carrierEnemy;



		#region Enemy member

		public override Container.ScoreType ScoreType { get { return Container.ScoreType.None; } }
		public override float X { get; protected set; }
		public override float Y { get; protected set; }
		public override float Rotate { get; protected set; }

		public EnemyMeteorite(Container.GameContainer container, float x, float y, IStageListener listener, Player.Player player, ICarrierBasedEnemy carrierEnemy)
			: base(container, listener, player)
		{
			this.image = new Irisium.Image(gameContainer.Screen, container.Resouce.EnemyMeteorite, this.GetType().Name + "_image");
			this.image.Frame.Width = 128;
			this.image.Frame.Height = 128;
			// The frame is chosen at random, and the damage image uses the frame two further along
			// the same sheet, so each look has a matching damage frame.
			this.image.Frame.Index = gameContainer.Random.Get(0, 2);
			this.image.Hotspot.X = 128.0f / 2.0f;
			this.image.Hotspot.Y = 128.0f / 2.0f;
			this.image.Scale.X = 1.0f;
			this.image.Scale.Y = 1.0f;

			this.imageDamage = new Irisium.Image(gameContainer.Screen, container.Resouce.EnemyMeteorite, this.GetType().Name + "_imageDamage");
			this.imageDamage.Frame.Width = 128;
			this.imageDamage.Frame.Height = 128;
			this.imageDamage.Frame.Index = image.Frame.Index + 2;
			this.imageDamage.Hotspot.X = 128.0f / 2.0f;
			this.imageDamage.Hotspot.Y = 128.0f / 2.0f;
			this.imageDamage.Scale.X = 1.0f;
			this.imageDamage.Scale.Y = 1.0f;

			this.imageLight = new Irisium.Image(container.Screen, gameContainer.Resouce.StageCrystalLight, this.GetType().Name + "_imageLight");
			this.imageLight.Hotspot.Center();
			this.imageLight.BlendMode = Irisium.BlendMode.Add;
			this.imageLight.Scale.X = 3.0f;
			this.imageLight.Scale.Y = 3.0f;

			this.X = x;
			this.Y = y;
			this.carrierEnemy = carrierEnemy;
			this.heavyWaitForShock = 0.95f;
			this.hp = hpMax = 60;

			this.status = Status.In;
			this.statusCounter = new LimitCounter();
			this.statusCounter.Start();
			// The spin starts between -0.2 and 0.2 radians per frame. Leftward drift is between
			// 0.5 and 2.5 pixels per frame.
			this.rotateSpeed = gameContainer.Random.Get(-20, 20) / 100.0f;
			this.moveX = gameContainer.Random.Get(50, 250) / 100.0f;
			this.moveY = gameContainer.Random.Get(150, 250) / 100.0f;
		}

		public override void Draw(int frame, StageEnvironment environment)
		{
			// Rotation is copied onto both images before drawing, because Rotate is a plain
			// auto-property and does not write the images itself.
			this.image.Rotate = this.Rotate;
			this.imageDamage.Rotate = this.Rotate;

			SetDefaultColor(this.image, environment);
			this.image.Draw(X, Y);
			foreach (Enemy enemy in childEnemys)
			{
				enemy.Draw(frame, environment);
			}
			if(false == damageLimitCount.IsFinish)
			{
				this.imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255);
				this.imageDamage.Draw(X, Y);
			}
		}

		public override void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame,environment);

			// Spin speed decays by 1% each frame, so a start of 0.2 drops to about 0.073 after 100
			// frames.
			rotateSpeed *= 0.99f;
			Rotate += rotateSpeed;
			switch (status)
			{
				case Status.In:
					X -= moveX;
					if (Y > 100)
					{
						status = Status.Down;
					}
					break;
				case Status.Down:
					X -= moveX;
					break;
			}
			X += ShockPowerX;
			// Vertical movement comes only from shock; neither status changes Y.
			Y += ShockPowerY;
			if(null != carrierEnemy)
			{
				// The carrier is moved after shock is applied, so it follows the meteorite's final
				// position for this frame.
				carrierEnemy.UpdatePosition(X, Y, this.Rotate);
			}

			// Ground contact is tested 30 pixels above GrandY and only while alive, so Destroyed
			// runs once.
			if (IsAlive && environment.IsGrand && environment.GrandY - 30 < Y)
			{
				//地面に接触した。
				Destroyed();
			}
			// There is no top bound. Only the left, right and bottom edges, each with a 100-pixel
			// margin, remove the meteorite.
			if (X < -100 || X > gameContainer.WindowWidth + 100 || Y > gameContainer.WindowHeight + 100)
			{
				IsFinish = true;

				if (carrierEnemy != null) carrierEnemy.DestroyForBaseBreaked();
			}
		}



		protected override float LifeDrawPointX { get { return this.X; } }
		protected override float LifeDrawPointY { get { return this.Y; } }



		public override void Unload()
		{
			image.Unload();
			imageDamage.Unload();
			imageLight.Unload();
		}

		public override void Destroyed()
		{
			// The carrier is released before the explosion effects and the base destruction run.
			if (carrierEnemy != null) carrierEnemy.CastOff();
			Explode();
			base.Destroyed();
		}


		private void Explode()
		{
			// Ten crystal shard effects and one white explosion are spawned at the meteorite's
			// centre.
			for (int i = 0; i < 10; i++)
			{
				stageListener.CreateEffect(new BreakPartsCristalEffect(gameContainer, X, Y));
			}
			stageListener.CreateEffect(new WhiteBreakExplodeEffect(gameContainer, X, Y));
		}

		public override bool CollisionCheckMachingun(Player.Bullet.MachinegunBullet bullet)
		{
			return CollisionCheck.Renge(bullet.X, bullet.Y, this.X, this.Y, 60);
		}

		public override bool CollisionCheckShotgun(Player.Bullet.ShotgunBullet bullet)
		{
			return CollisionCheck.Renge(bullet.X, bullet.Y, this.X, this.Y, 60);
		}

		public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
		{
			return CollisionCheck.Renge(rifleBulletX, rifleBulletY, this.X, this.Y, 60);
		}

		public override bool CollisionCheckRocket(Player.Bullet.RocketBullet bullet)
		{
			return CollisionCheck.Renge(bullet.X, bullet.Y, this.X, this.Y, 60);
		}

		#endregion
	}
}

/*
 * Moves a crystal-ball enemy down and to the left while its spin slowly dies out, optionally
 * carrying another enemy through the ICarrierBasedEnemy it is given. Each Update moves the ball,
 * adds the shock push, then passes the final position and rotation to the carrier. The ball ends
 * in one of two ways, each calling a different carrier method: Destroyed when it reaches the
 * ground, or IsFinish once it leaves the screen. Draw stacks the ball, an optional light, the
 * child enemies and a fading damage overlay at the same point.
 */
using System;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;
using IrisiumApp.Effect;
using IrisiumApp.Player.Bullet;
using IrisiumApp.Player;

namespace IrisiumApp.Enemy
{
	/// <summary>
	/// 水晶玉
	/// </summary>
	public class EnemyCristalBall : Enemy
	{
		public override ScoreType ScoreType {
			get { return ScoreType.None; }
		}

		// 描画処理
		private ImageChain image;
		private ImageChain imageDamage;
		private ImageChain imageLight;
		private float destroyedRotate;

		/// <summary>
		/// Position and rotation are kept in plain fields because the ImageChain images are drawn
		/// at explicit coordinates, and Draw copies the rotation into them.
		/// </summary>
		private float positionX;
		private float positionY;
		private float rotateValue;

		public override float X
		{
			get { return positionX; }
			protected set { positionX = value; }
		}

		public override float Y
		{
			get { return positionY; }
			protected set { positionY = value; }
		}

		public override float Rotate
		{
			get { return rotateValue; }
			protected set { rotateValue = value; }
		}


		enum Status
		{
			In,
			Down
		}

		private Status status;
		private LimitCounter statusCounter;

		private float rotateSpeed;
		private float moveX;
		private float moveY;

		private ICarrierBasedEnemy carrierEnemy;

		public EnemyCristalBall(GameContainer container, float x, float y, IStageListener listener, Player.Player player, ICarrierBasedEnemy carrierEnemy)
			: base(container, listener, player)
		{
			// Each 128x128 frame uses hotspot (64, 64), so X and Y refer to the ball's centre.
			image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemyCrystalBall);
			image.Frame.Width = 128;
			image.Frame.Height = 128;
			image.Frame.Index = gameContainer.Random.Get(0, 2);
			image.Hotspot.X = 64;
			image.Hotspot.Y = 64;
			image.Scale.X = 1f;
			image.Scale.Y = 1f;

			imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemyCrystalBall);
			imageDamage.Frame.Width = 128;
			imageDamage.Frame.Height = 128;
			imageDamage.Frame.Index = image.Frame.Index + 2;  // 同じ色違反のダメージ描画を表示
			imageDamage.Hotspot.X = 64;
			imageDamage.Hotspot.Y = 64;
			imageDamage.Scale.X = 1f;
			imageDamage.Scale.Y = 1f;

			imageLight = new ImageChain(gameContainer.Screen, container.ChainRender.EnemyCrystalBallLight);
			imageLight.Hotspot.Center();
			imageLight.Scale.X = 3f;
			imageLight.Scale.Y = 3f;


			X = x;
			Y = y;

			this.carrierEnemy = carrierEnemy;


			heavyWaitForShock = 0.95f;
			hp = hpMax = 40f;

			status = Status.In;
			statusCounter = new LimitCounter();
			statusCounter.Start();

			// These are random integers scaled by 1/100, so a moveY roll of 150 moves the ball 1.5
			// pixels down per frame.
			rotateSpeed = gameContainer.Random.Get(-20, 20) / 100f;
			moveX = gameContainer.Random.Get(50, 250) / 100f;
			moveY = gameContainer.Random.Get(150, 250) / 100f;

		}



		/// <summary>
		/// Rotate is stored only in rotateValue, so both images are given it just before they are
		/// drawn.
		/// </summary>
		public override void Draw(int frame, StageEnvironment environment)
		{
			// 基本描画
			image.Rotate = Rotate;
			imageDamage.Rotate = Rotate;
			SetDefaultColor(image, environment);
			image.Draw(X, Y);

			// 光源
			if (gameContainer.Option.Data.GraphicLevel >= OptionManager.GameGraphic_High) imageLight.Draw(X, Y);

			// 子敵の描画
			foreach (Enemy e in childEnemys)
			{
				e.Draw(frame, environment);
			}

			// ダメージ描画
			if (!damageLimitCount.IsFinish)
			{
				// The overlay fades with the damage counter; a Ratio of 0.5 gives alpha 127.
				imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255);
				imageDamage.Draw(X, Y);
			}


		}

		public override void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame, environment);

			// 回転速度の調整
			rotateSpeed *= 0.99f;
			// The spin is multiplied by 0.99 every frame, so about 37% of the starting speed
			// remains after 100 frames.
			Rotate += rotateSpeed;

			switch (status)
			{
				// In and Down move the ball the same way. In only keeps the off-screen check below
				// from ending a ball that starts above the screen, until Y passes 100.
				case Status.In:
					X -= moveX;
					Y += moveY;


					if (Y > 100)
					{
						status = Status.Down;
					}
					break;
				case Status.Down:
					X -= moveX;
					Y += moveY;
					break;
			}

			X += ShockPowerX;
			Y += ShockPowerY;

			// 母艦が瓦礫破壊で移動させた場合
			if (carrierEnemy != null)
			{
				// This runs after the movement and the shock push, so the carrier gets this
				// frame's final position and rotation.
				carrierEnemy.UpdatePosition(X, Y, Rotate);
			}

			// グランドにぶつかる
			if (IsAlive && environment.IsGrand && environment.GrandY - 30 < Y)
			{
				// The trigger point is 30 pixels above GrandY, and it is checked only while the
				// ball is alive.
				Destroyed();
			}

			if (status != Status.In)
			{
				// 画面外
				if (X < -100 || X > gameContainer.WindowWidth + 100 || Y < -100 || Y > gameContainer.WindowHeight + 100)
				{
					// Leaving the screen ends the ball without Destroyed, so no explosion plays
					// and the carrier gets DestroyForBaseBreaked instead of CastOff.
					IsFinish = true;

					// 母艦が瓦礫破壊で消滅する
					if (carrierEnemy != null) carrierEnemy.DestroyForBaseBreaked();
				}

			}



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

		}

		/// <summary>
		/// 破壊処理
		/// </summary>
		public override void Destroyed()
		{
			if (carrierEnemy != null) carrierEnemy.CastOff();

			Explode();

			base.Destroyed();
		}

		private void Explode()
		{
			for (int i = 0; i < 10; ++i)
			{
				// Ten shard effects and one white burst are all spawned at the ball's current
				// position.
				stageListener.CreateEffect(new BreakPartsCristalEffect(gameContainer, X, Y));
			}
			stageListener.CreateEffect(new WhiteBreakExplodeEffect(gameContainer, X, Y));
		}

		public override bool CollisionCheckMachingun(MachinegunBullet bullet)
		{
			// Every weapon uses the same 60-pixel radius around the centre, slightly less than
			// half the 128-pixel frame.
			return CollisionCheck.Renge(bullet.X, bullet.Y, X, Y, 60.0f);
		}

		public override bool CollisionCheckShotgun(ShotgunBullet bullet)
		{
			return CollisionCheck.Renge(bullet.X, bullet.Y, X, Y, 60.0f);
		}

		public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
		{
			return CollisionCheck.Renge(rifleBulletX, rifleBulletY, X, Y, 60f);
		}

		public override bool CollisionCheckRocket(RocketBullet bullet)
		{
			return CollisionCheck.Renge(bullet.X, bullet.Y, X, Y, 60.0f);
		}

	}
}

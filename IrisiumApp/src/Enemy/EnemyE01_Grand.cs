/*
 * Drives a ground-running variant of the small flyer. It slides along the ground speeding up to
 * the left, crouches while its EnergyGun charges, jumps, and after landing runs off to the right.
 * Update calls SetStatus on each transition, and SetStatus resets that state's speeds, counters
 * and scale. While the destroyed counter runs, the death fall replaces the state machine
 * completely.
 */
using System;
using System.Linq;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Enemy.Weapon;
using IrisiumApp.Stage;


namespace IrisiumApp.Enemy
{
	/// <summary>
	/// 敵Ｅ０１型グランドレースモード用
	/// </summary>
	public class EnemyE01_Grand : EnemyLittleFlyer
	{
		public override ScoreType ScoreType {
			get { return ScoreType.Score_10; }
		}


		public enum Status
		{
			Accele,
			Accele_RandomJump,
			JumpReady,
			Jump,
			Back,
		}




		// 描画処理
		private ImageChain image;
		private ImageChain imageDamage;
		private float destroyedRotate;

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
			protected set { image.Rotate = value; }
		}




		private Status status;
		private float jumpPointX;
		private LimitCounter statusCounter;
		private float moveX;
		private float moveY;

		private EnergyGun energyGun;

		public EnemyE01_Grand(GameContainer container, float x, float y, IStageListener listener, Player.Player player)
			: this(container, x, y, listener, player, Status.Accele)
		{

		}

		public EnemyE01_Grand(GameContainer container, float x, float y, IStageListener listener, Player.Player player, Status startStatus)
			: base(container, listener, player)
		{
			image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittle);
			image.Frame.Width = 64;
			image.Frame.Height = 64;
			image.Frame.Index = 1;
			image.Hotspot.X = 32;
			image.Hotspot.Y = 32;

			imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittleDamage);
			imageDamage.Frame.Width = 64;
			imageDamage.Frame.Height = 64;
			imageDamage.Hotspot.X = 32;
			imageDamage.Hotspot.Y = 32;
			imageDamage.Frame.Index = 1;


			X = x;
			Y = y;

			heavyWaitForShock = 0.95f;
			hp = hpMax = 10f;

			status = startStatus;

			switch (status)
			{
				case Status.Accele:
					jumpPointX = 400;
					break;
				case Status.Accele_RandomJump:
					jumpPointX = gameContainer.Random.Get(400, 700);
					break;
				default:
					jumpPointX = 400;
					break;
			}


			statusCounter = new LimitCounter();
			statusCounter.Start();

			moveX = 0;

			energyGun = new EnergyGun(gameContainer, this, -20.0f, -20.0f, listener, player);
		}


		public override void Draw(int frame, StageEnvironment environment)
		{

			// 基本描画
			SetDefaultColor(image, environment);
			image.Draw();

			// 子敵の描画
			foreach (Enemy e in childEnemys)
			{
				e.Draw(frame, environment);
			}


			// ダメージ描画
			if (!damageLimitCount.IsFinish)
			{
				imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255);
				imageDamage.Draw();
			}


			energyGun.Draw(frame);
		}


		/// <summary>
		/// JumpReady and Jump leave moveY untouched, so the launch speed Update sets just before
		/// SetStatus(JumpReady) carries into the jump.
		/// </summary>
		private void SetStatus(Status status)
		{
			this.status = status;
			switch (this.status)
			{
				case Status.Accele:
					moveX = 0;
					moveY = 0;
					jumpPointX = 400;
					break;
				case Status.Accele_RandomJump:
					moveX = 0;
					moveY = 0;
					jumpPointX = gameContainer.Random.Get(400, 700);
					break;
				case Status.JumpReady:
					// The crouch lasts 6 counter ticks and the jump stretch lasts 10. The gun
					// charge starts when the crouch begins.
					energyGun.ChargeStart();
					moveX = 0;
					statusCounter.Start(6);
					break;
				case Status.Jump:
					moveX = 0;
					statusCounter.Start(10);
					break;
				case Status.Back:
					// A moveX of 5 is above Back's ceiling of 2, so the enemy keeps moving right
					// at 5 pixels per frame, with no vertical motion, until it is culled.
					moveX = 5;
					moveY = 0;
					image.Scale.Y = 1;
					imageDamage.Scale.Y = 1;
					break;
			}
		}

		public override void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame, environment);

			// エネルギー銃更新
			energyGun.Update(frame);

			// Unlike in EnemyE01, the fall replaces the state machine, so a dying enemy no longer
			// runs or jumps.
			if (!destroyedCounter.IsFinish)
			{
				destroyedRotate += 0.003f;
				Y += (destroyedCounter.Max - destroyedCounter.Count) / 30f;
				image.Rotate += destroyedRotate;
			}
			else
			{
				switch (status)
				{
					case Status.Accele:
						// The enemy is pinned to the ground. 32 is half the 64-pixel frame, so the
						// sprite's bottom rests on GrandY.
						Y = environment.GrandY - 32;
						if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard) moveX -= 0.2f;
						else moveX -= 0.1f;
						// Speed builds up each frame. After 10 frames at -0.1, moveX is -1.0 and X
						// has moved 5.5 pixels left.
						X += moveX;

						if (X < jumpPointX)
						{
							moveY = -15.0f;
							SetStatus(Status.JumpReady);
						}
						break;
					case Status.Accele_RandomJump:
						Y = environment.GrandY - 32;
						if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard) moveX -= 0.2f;
						else moveX -= 0.1f;
						X += moveX;

						if (X < jumpPointX)
						{
							// This launches upward at 10 to 20 pixels per frame, where the plain
							// Accele state always uses 15.
							moveY = gameContainer.Random.Get(10, 20) * -1.0f;
							SetStatus(Status.JumpReady);
						}
						break;
					case Status.JumpReady:
						statusCounter.Update();

						// The height scale is 0.5 + 0.5 × Ratio while crouching and 1 + 0.5 ×
						// Ratio during the jump.
						image.Scale.Y = 0.5f + 0.5f * statusCounter.Ratio;
						imageDamage.Scale.Y = 0.5f + 0.5f * statusCounter.Ratio;

						if (statusCounter.IsFinish) SetStatus(Status.Jump);

						break;
					case Status.Jump:
						// Gravity adds 0.7 per frame. A launch at -15 rises for about 21 frames
						// and peaks roughly 153 pixels up, while X moves 3 pixels left each frame.
						moveY += 0.7f;
						Y += moveY;
						X -= 3;

						statusCounter.Update();
						image.Scale.Y = 1f + 0.5f * statusCounter.Ratio;
						imageDamage.Scale.Y = 1f + 0.5f * statusCounter.Ratio;

						if (environment.IsGrand && environment.GrandY < Y)
						{
							// Landing is detected only after the centre passes GrandY, 32 pixels
							// below the resting height, and the enemy is then snapped back up.
							// With no ground, it keeps falling until the off-screen check ends it.
							Y = environment.GrandY - 32;
							SetStatus(Status.Back);
						}
						break;
					case Status.Back:

						X += moveX;
						Y += moveY;
						if (moveX < 2) moveX += 0.1f;
						moveY *= 0.98f;
						break;
				}
			}

			X += ShockPowerX;
			Y += ShockPowerY;

			// 画面外で抹消
			if (status != Status.Accele && status != Status.Accele_RandomJump)
			{
				// 画面外
				if (X < -100 || X > gameContainer.WindowWidth + 100 || Y < -100 || Y > gameContainer.WindowHeight + 100)
				{
					// The two Accele states skip this check, so an enemy that starts beyond the
					// right edge is not removed while it runs in.
					IsFinish = true;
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
			energyGun.Unload();
		}

	}
}

/*
 * Drives a small flying enemy whose path depends on its starting Status and which fires an
 * EnergyGun while retreating. Update advances the base class, the gun and any death fall, then
 * runs the state machine. In and Forward glide left with the scroll, while Up, Down, ForwardUp and
 * ForwardDown head for a random turn height. Every path ends in Back, where the enemy drifts right
 * and charges the gun on random frames. The Hard level raises the speeds and the fire rate.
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
	/// 敵Ｅ０１型
	/// </summary>
	public class EnemyE01 : EnemyLittleFlyer
	{
		public override ScoreType ScoreType {
			get { return ScoreType.Score_10; }
		}


		public enum Status
		{
			In,
			Forward,
			Back,
			Up,
			Down,
			ForwardDown,
			ForwardUp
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
		private LimitCounter statusCounter;

		private float moveX;
		private float moveY;

		private EnergyGun energyGun;

		private float turnPointY;

		public EnemyE01(GameContainer container, float x, float y, IStageListener listener, Player.Player player)
			: this(container, x, y, listener, player, Status.In)
		{

		}

		public EnemyE01(GameContainer container, float x, float y, IStageListener listener, Player.Player player, Status startStatus)
			: base(container, listener, player)
		{

			image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittle);
			image.Frame.Width = 64;
			image.Frame.Height = 64;
			image.Hotspot.X = 32;
			image.Hotspot.Y = 32;

			imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittleDamage);
			imageDamage.Frame.Width = 64;
			imageDamage.Frame.Height = 64;
			imageDamage.Hotspot.X = 32;
			imageDamage.Hotspot.Y = 32;


			X = x;
			Y = y;

			heavyWaitForShock = 0.95f;
			hp = hpMax = 5f;

			status = startStatus;

			// A negative moveX means leftward motion, and Hard doubles it.
			if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard) moveX = -4.0f;
			else moveX = -2.0f;

			switch (status)
			{
				case Status.Down:
					turnPointY = gameContainer.Random.Get(240, 340);
					break;
				case Status.Up:
					turnPointY = gameContainer.Random.Get(40, 240);
					break;
				case Status.ForwardDown:
					turnPointY = gameContainer.Random.Get(140, 340);
					// A roll of 12 gives moveX -1.2, so the forward-diagonal states drift slowly
					// left while they climb or descend.
					moveX = gameContainer.Random.Get(5, 20) / -10.0f;
					break;
				case Status.ForwardUp:
					turnPointY = gameContainer.Random.Get(40, 240);
					moveX = gameContainer.Random.Get(5, 20) / -10.0f;
					break;
				default:
					turnPointY = 240;
					break;
			}


			statusCounter = new LimitCounter();
			statusCounter.Start();

			energyGun = new EnergyGun(gameContainer, this, -20.0f, 0.0f, listener, player);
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

		public override void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame, environment);

			// エネルギー銃更新
			energyGun.Update(frame);

			if (!destroyedCounter.IsFinish)
			{
				destroyedRotate += 0.003f;
				Y += (destroyedCounter.Max - destroyedCounter.Count) / 30f;
				image.Rotate += destroyedRotate;
			}

			switch (status)
			{
				case Status.In:
					// Each frame closes 10% of the gap to X = 700. From 800 the enemy moves to
					// 790, or to 786 on Hard where moveX is also added.
					if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard) X = (700 - X) * 0.1f + X + moveX;
					else X = (700 - X) * 0.1f + X;

					Y += environment.SpeedY;

					// While gliding in, leaving the vertical window range ends the enemy at once.
					if (Y < 0 || Y > gameContainer.WindowHeight) IsFinish = true;
					if (X < 705) status = Status.Forward;
					break;

				case Status.Forward:
					X += moveX;
					Y += environment.SpeedY;

					if (Y < 0 || Y > gameContainer.WindowHeight) IsFinish = true;
					// The threshold is re-rolled every frame, so the turn to Back happens
					// somewhere between about X 250 and X 350.
					if (X < 350 - gameContainer.Random.Get(0, 100))
					{
						status = Status.Back;
						// This gives a vertical speed of 0.5 to 2 pixels per frame in a random
						// direction, which Back then damps by 2% a frame.
						moveY = gameContainer.Random.Get(50, 200) / 100f;
						if (gameContainer.Random.Get(0, 2) == 0) moveY *= -1;
					}

					break;
				case Status.Back:
					X += moveX;
					Y += moveY;
					// moveX rises by 0.1 a frame until it is no longer below 2, turning leftward
					// motion into a rightward retreat. Starting from -2, this takes about 40
					// frames.
					if (moveX < 2) moveX += 0.1f;
					moveY *= 0.98f;
					break;
				case Status.Up:
					if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard) Y -= 4.0f;
					else Y -= 2.0f;
					// Up and Down never set moveY, so it stays at zero and the Back that follows
					// is purely horizontal.
					if (Y < turnPointY) status = Status.Back;
					break;
				case Status.Down:
					if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard) Y += 4.0f;
					else Y += 3.0f;
					if (Y > turnPointY) status = Status.Back;
					break;
				case Status.ForwardDown:
					Y += 3;
					X += moveX;
					// X is held at 300 or more, so the diagonal paths cannot pass left of that
					// line.
					if (X < 300) X = 300;
					if (Y > turnPointY) status = Status.Back;
					break;
				case Status.ForwardUp:
					Y -= 3;
					X += moveX;
					if (X < 300) X = 300;
					if (Y < turnPointY) status = Status.Back;
					break;
			}

			X += ShockPowerX;
			Y += ShockPowerY;


			int chargeValue = 0;
			if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard) chargeValue = gameContainer.Random.Get(20, 50);
			else chargeValue = gameContainer.Random.Get(50, 100);
			// A new random divisor is drawn every frame, so firing is irregular. A charge starts
			// only in Back, and Hard's smaller range of 20 to 50 makes it fire more often.
			if (frame % chargeValue == 0 && status == Status.Back)
			{
				energyGun.ChargeStart();
			}

			// 画面外で抹消
			if (status != Status.In && status != Status.Down && status != Status.Up)
			{
				// 画面外
				if (X < -100 || X > gameContainer.WindowWidth + 100 || Y < -100 || Y > gameContainer.WindowHeight + 100)
				{
					// In, Up and Down skip this check, so an enemy entering from beyond the margin
					// is not removed before it arrives.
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

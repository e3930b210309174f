/*
 * Drives a dark-ball projectile made of a flickering glow image drawn over a hole image. The X, Y
 * and Rotate setters write both images, so the two stay aligned. Update runs the fade-in counter
 * and moves the ball with a horizontal speed that starts rightward and builds up leftward. On
 * contact with the player, Update destroys the ball and deals its hp as damage. Any hit resets the
 * horizontal speed through Damage.
 */
using System;
using System.Linq;
using Irisium;
using IrisiumApp.Stage;
using IrisiumApp.Container;
using IrisiumApp.Player;

namespace IrisiumApp.Enemy
{
	/// <summary>
	/// ダークボール
	/// </summary>
	public class EnemyDarkBall : EnemyBomb
	{
		public override ScoreType ScoreType {
			get { return ScoreType.None; }
		}

		// 描画処理
		private Image image;
		private Image imageHole;
		private float destroyedRotate;

		public override float X
		{
			get { return image.DrawArea.X; }
			protected set
			{
				image.DrawArea.X = value;
				imageHole.DrawArea.X = value;
			}
		}

		public override float Y
		{
			get { return image.DrawArea.Y; }
			protected set
			{
				image.DrawArea.Y = value;
				imageHole.DrawArea.Y = value;
			}
		}

		public override float Rotate
		{
			get { return image.Rotate; }
			protected set
			{
				image.Rotate = value;
				imageHole.Rotate = value;
			}
		}

		enum Status
		{
			Equip,
			Throw,
			Drop
		}

		private Status status;
		private LimitCounter statusCounter;

		private float moveY;
		private float moveX;

		private float rotateSpeed;

		private LimitCounter fadeinCounter;

		public EnemyDarkBall(GameContainer container, float x, float y, IStageListener listener, Player.Player player)
			: base(container, listener, player)
		{

			image = new Image(gameContainer.Screen, gameContainer.Resouce.EnemyBulletEnergyLight, GetType().Name + "_image");
			image.Hotspot.Center();
			image.BlendMode = BlendMode.Add;


			imageHole = new Image(gameContainer.Screen, container.Resouce.EnemyDarkBall, GetType().Name + "_imageHole");
			imageHole.Hotspot.Center();

			heavyWaitForShock = 0.95f;


			X = x;
			Y = y;
			hp = hpMax = 5f;

			status = Status.Equip;
			statusCounter = new LimitCounter();
			statusCounter.Start();

			// moveX starts negative and Update subtracts it, so the ball first moves right. A roll
			// of -6 becomes leftward motion after 20 frames of +0.3.
			moveX = gameContainer.Random.Get(-10, -2);
			moveY = gameContainer.Random.Get(-10, 10);

			fadeinCounter = new LimitCounter(gameContainer.Random.Get(30, 50));
			fadeinCounter.Start();

			rotateSpeed = gameContainer.Random.Get(-100, 100) / 100f;

		}

		public override void Draw(int frame, StageEnvironment environment)
		{
			SetDefaultColor(image, environment);

			#region フェードイン処理
			if (!fadeinCounter.IsFinish)
			{
				// Alpha and scale both follow 1 - Ratio, and the hole gets half of each. A Ratio
				// of 0.25 gives the glow alpha 191 at scale 0.75 and the hole alpha 95 at scale
				// 0.375.
				float alpha = (1f - fadeinCounter.Ratio) * 255;
				image.Color.Alpha = (int)alpha;
				imageHole.Color.Alpha = (int)(alpha * 0.5f);

				float scale = (1f - fadeinCounter.Ratio) * 1.0f;
				image.Scale.X = scale;
				image.Scale.Y = scale;
				imageHole.Scale.X = scale * 0.5f;
				imageHole.Scale.Y = scale * 0.5f;
			}
			#endregion



			// The hole is drawn first so the glow lies over it.
			imageHole.Draw();
			image.Draw();

			foreach (Enemy e in childEnemys)
			{
				e.Draw(frame, environment);
			}

		}

		public override void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame, environment);

			#region フェードイン処理
			fadeinCounter.Update();
			#endregion


			if (!destroyedCounter.IsFinish)
			{
				destroyedRotate += 0.003f;
				// While the destroyed counter runs, the ball sinks by (Max - Count) / 30 per frame
				// (2 pixels when Max is 60 and Count is 0). The extra spin goes to the glow image
				// only.
				Y += (destroyedCounter.Max - destroyedCounter.Count) / 30f;
				image.Rotate += destroyedRotate;
			}

			Rotate += rotateSpeed;
			// A new random alpha every frame makes the glow flicker. The fade-in block in Draw
			// assigns alpha again before drawing while the fade runs.
			image.Color.Alpha = gameContainer.Random.Get(150, 200);
			X -= moveX;
			Y += moveY;

			// 加速させる
			moveX += 0.3f;
			// The vertical drift shrinks by 5% a frame, and leftward speed is capped at 15 pixels
			// per frame.
			moveY *= 0.95f;
			if (moveX > 15) moveX = 15;


			// プレイヤーの衝突
			if (player.IsAlive)
			{
				if (CollisionCheck.Renge(player.X, player.Y, X, Y, 100f))
				{
					Destroyed();
					// The damage is the hp read here, truncated to int, so a ball at full health
					// costs the player 5.
					player.Damage((int)hp);
				}
			}

			// 画面外
			if (X < -100 || X > gameContainer.WindowWidth + 100 || Y < -100 || Y > gameContainer.WindowHeight + 100)
			{
				// This check has no status guard, so a ball placed more than 100 pixels outside
				// the window is finished on its first Update.
				IsFinish = true;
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

		/// <summary>
		/// ダメージ処理
		/// </summary>
		/// <param name="damage"></param>
		public override void Damage(float damage)
		{
			// 敵にダメージ
			moveX = 5;
			// Setting moveX to 5 restarts the acceleration. A hit slows a fast ball, or turns one
			// still moving right to the left at once.
			base.Damage(damage);
		}

		public override void Unload()
		{
			image.Unload();
			imageHole.Unload();
		}

	}
}

/*
 * Runs a homing missile through a state machine in `status`, advanced once per frame by `Update`.
 * `FadeIn` (entered on construction or via `Equip`) and `Up` (entered via `Fire`) both end by
 * aiming a target point along the current heading at the player's distance and switching to
 * `Fire`. In `Fire`, `UpdateTargetPosition` pulls that target toward the player each frame and
 * `UpdatePosition` steers toward it with a weave, becoming `Lost` near the target. `Drop` makes
 * the missile bounce, `Explode` and `FadeOut` play the explosion image, and touching the player
 * destroys the missile and damages the player by its remaining hp.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Enemy.Weapon;
using IrisiumApp.Player;
using IrisiumApp.Player.Bullet;
using IrisiumApp.Stage;

namespace IrisiumApp.Enemy
{
	/// <summary>
	/// 槍ミサイル
	/// </summary>
	public class EnemySpearMissile : EnemyBomb
	{
		private Image image;
		private Image imageDamage;
		private Image exploreImage;
		private float destroyedRotate;
		
		private Status status;
		private LimitCounter statusCounter;

		private float gravityY;
		private float moveX;
		private float rotateSpeed;
		private float speed;

		/// <summary>
		/// This is the distance to the player when `Fire` began. It is used to scale the weave down
		/// as the target gets closer.
		/// </summary>
		private float startRenge;

		/// <summary>
		/// This is the point the missile actually steers toward. It starts ahead along the launch
		/// heading and moves toward the player by at most 15 per frame.
		/// </summary>
		private float targetX;
		private float targetY;

		/// <summary>
		/// Phase for the weave and for speed changes, randomised per missile so missiles launched
		/// together do not move in step.
		/// </summary>
		private int evasionCounter;

		private float dropMoveY;
		private float dropMoveX;
		private float dropRotate;
		private float dropBoundCount;

		private float groundY;

		public override ScoreType ScoreType
		{
			get
			{
				return ScoreType.Score_100;
			}
		}

		public override float X
		{
			get
			{
				return image.DrawArea.X;
			}
			protected set
			{
				image.DrawArea.X = value;
				imageDamage.DrawArea.X = value;
			}
		}


		public override float Y
		{
			get
			{
				return image.DrawArea.Y;
			}
			protected set
			{
				image.DrawArea.Y = value;
				imageDamage.DrawArea.Y = value;
			}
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
				imageDamage.Rotate = value;
			}
		}

		/// <summary>
		/// A missile can be locked at any time except while `FadeIn` is running.
		/// </summary>
		public override bool IsCanMissileLock
		{
			get
			{
				if (status == Status.FadeIn) return false;
				return true;
			}
		}

		public EnemySpearMissile(GameContainer container, float x, float y, float rotate, IStageListener listener, Player.Player player)
			: base(container, listener, player)
		{
			// 画像の初期化
			image = new Image(gameContainer.Screen, container.Resouce.ButtonChangeCircle, GetType().Name + "_image");
			image.Frame.Width = 64;
			image.Frame.Height = 16;
			// The pivot lies 20 px from the left edge of the 64 px frame, 12 px behind the centre.
			image.Hotspot.X = 64 / 2 - 12;
			image.Hotspot.Y = 16 / 2;

			imageDamage = new Image(gameContainer.Screen, container.Resouce.ButtonChangeCircle, GetType().Name + "_imageDamage");
			imageDamage.Frame.Width = 64;
			imageDamage.Frame.Height = 16;
			imageDamage.Hotspot.X = 64 / 2 - 12;
			imageDamage.Hotspot.Y = 16 / 2;
			imageDamage.Frame.Index = 1;

			exploreImage = new Image(gameContainer.Screen, gameContainer.Resouce.WeaponRocketExplorde, GetType().Name + "_imageExplore");
			exploreImage.Hotspot.X = 256 / 2;
			exploreImage.Hotspot.Y = 256 / 2;
			exploreImage.BlendMode = BlendMode.Add;


			heavyWaitForShock = 57 / 60f;
			// 初期化
			X = 0;
			Y = 0;
			Rotate = rotate;

			speed = 20;
			hp = hpMax = 2;
			evasionCounter = gameContainer.Random.Get(0, 300);

			status = Status.FadeIn;
			statusCounter = new LimitCounter();
			// The fade-in lasts 6 counter steps before the missile switches to `Fire`.
			statusCounter.Start(6);

			this.X = x;
			this.Y = y;
		}

		/// <summary>
		/// プレイヤーの座標から追尾位置を算出する。
		/// </summary>
		private void UpdateTargetPosition()
		{
			float x = targetX - player.X;
			float y = targetY - player.Y;

			// Adding PI reverses the angle so it points from the target toward the player. With
			// the target at (100,0) and the player at (0,0), the angle becomes PI and targetX
			// moves to 100-15=85.
			float rotate = (float)(Math.Atan2(y, x) + Math.PI);

			// 距離
			float range = (float)Math.Sqrt(x * x + y * y);
			
			// Caps the pull at 15 per frame, so a fast-moving player can outrun the target point.
			if (range > 15) range = 15;
			// 現在の戻り値を座標を算出する。
			targetX = (float)Math.Cos(rotate) * range + targetX;
			targetY = (float)Math.Sin(rotate) * range + targetY;
		}

		/// <summary>
		/// 座標更新
		/// </summary>
		public void UpdatePosition(int frame)
		{
			if (status == Status.Lost)
			{
				// While `Lost`, the heading wanders by up to ±0.2 rad each frame and the missile
				// moves at half speed in that direction.
				Rotate += gameContainer.Random.Get(-20, 20) / 100f;
				X = (float)Math.Cos(Rotate) * speed / 2 + X;
				Y = (float)Math.Sin(Rotate) * speed / 2 + Y;
			}
			else if(status == Status.Fire)
			{
				float baseX = targetX - X;
				float baseY = targetY - Y;
				float baseRotate = (float)(Math.Atan2(baseY, baseX));

				// 距離算出
				float range = (float)Math.Sqrt(baseX * baseX + baseY * baseY);

				// 蛇行計算
				float evasion = 0;
				// The weave offset, in radians, is zero until the missile is closer than
				// `startRenge` and grows smaller as the range shrinks, with its sign set by the
				// phase in `evasionCounter`.
				if (range < startRenge)
					evasion = (float)Math.Sin((float)range / startRenge) * (float)Math.Sin(evasionCounter / 20f) * 1.3f;
				else
					evasion = 0;

				// 蛇行分を追加
				
				float prevX = this.X;
				float prevY = this.Y;
				// 移動

				float speed = this.speed / 2;
				// Within two steps of the target, the last step lands exactly on it and the
				// missile becomes `Lost`, so it flies on past rather than circling.
				if (range < speed * 2)
				{
					speed = range;
					status = Status.Lost;
				}

				this.X = (float)Math.Cos(baseRotate + evasion) * speed + X;
				this.Y = (float)Math.Sin(baseRotate + evasion) * speed + Y;

				float moveDisX = targetX - prevX;
				float moveDisY = targetY - prevY;

				// 角度
				Rotate = (float)Math.Atan2(moveDisY, moveDisX);
			}

			// Past 100 px outside the window in any direction the missile is removed.
			// `UpdatePosition` applies this in every state it is called from.
			if (X < -100 || X > gameContainer.WindowWidth + 100 || Y < -100 || Y > gameContainer.WindowHeight + 100)
			{
				IsFinish = true;
			}
		}

		/// <summary>
		/// Returns the missile to `FadeIn` at the given mount point. The fade is not restarted
		/// here.
		/// </summary>
		public void Equip(float baseX, float baseY)
		{
			status = Status.FadeIn;
			X = baseX;
			Y = baseY;
		}

		public void Fire()
		{
			status = Status.Up;
			// Rises for 5–15 counter steps before homing starts.
			statusCounter.Start(gameContainer.Random.Get(5, 15));
		}

		public override void Draw(int frame, StageEnvironment environment)
		{
            SetDefaultColor(image, environment);
			// `Explode` draws a flickering explosion near 0.65 scale, and `FadeOut` shrinks it
			// with the counter ratio.
			if (status == Status.Explode)
			{
				float increace = gameContainer.Random.Get(0, 3) / 100f;
				exploreImage.Color.Alpha = gameContainer.Random.Get(200, 255);
				exploreImage.Scale.X = 0.65f + increace;
				exploreImage.Scale.Y = 0.65f + increace;
				exploreImage.Draw(X, Y);
			}
			else if (status == Status.FadeOut)
			{
				float increace = gameContainer.Random.Get(0, 5) / 100f;
				exploreImage.Color.Alpha = (int)(statusCounter.Ratio * 200) + gameContainer.Random.Get(0, 50);
				exploreImage.Scale.X = 0.65f * statusCounter.Ratio + increace;
				exploreImage.Scale.Y = 0.65f * statusCounter.Ratio + increace;
				exploreImage.Draw(X, Y);
			}

			// The missile body is drawn in the flying states and not in `Explode` or `FadeOut`.
			if (status == Status.Fire || status == Status.Lost || status == Status.FadeIn || status == Status.Drop || status == Status.Up)
			{
				if (status == Status.FadeIn)
				{
					// During `FadeIn` the body is stretched horizontally and made translucent
					// according to the counter ratio.
					image.Scale.X = 1 + statusCounter.Ratio * 2;
					image.Scale.Y = 1;
					image.Color.Alpha = (int)((1-statusCounter.Ratio) * 155);
				}
				else
				{
					image.Scale.X = 1;
					image.Scale.Y = 1;
					image.Color.Alpha = 255;
				}
				image.Draw(X, Y);
			}

			if ( !damageLimitCount.IsFinish)
			{
				imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255);

				imageDamage.Draw();
			}
		}

		public override void Update(int frame, StageEnvironment environment)
		{
            base.Update(frame, environment);

			if (status == Status.Fire)
			{
				evasionCounter += gameContainer.Random.Get(0, 5);
				if (speed < 25) speed += (float)Math.Cos(evasionCounter / 4f) * 1.1f + 1.1f;

				UpdateTargetPosition();
				UpdatePosition(frame);
			}
			else if (status == Status.FadeIn)
			{
				statusCounter.Update();

				if (statusCounter.IsFinish)
				{
					speed = 25;
					status = Status.Fire;

					float x = player.X - X;
					float y = player.Y - Y;

					// Taken once on the switch to `Fire`, this sets both how far ahead the first
					// target lies and the range inside which weaving starts.
					startRenge = Math.Sqrt(x * x + y * y);

					targetX = (float)Math.Cos(Rotate) * startRenge + X;
					targetY = (float)Math.Sin(Rotate) * startRenge + Y;
				}
			}
			else if (status == Status.Up)
			{
				statusCounter.Update();
				// Rises up to 5 per frame, scaled by `(1 - Ratio)`, and leaves a smoke puff every
				// frame.
				Y -= (1 - statusCounter.Ratio) * 5;
				stageListener.CreateSmokeAEffect(X, Y, Rotate, false);

				if (statusCounter.IsFinish)
				{
					speed = 25;
					status = Status.Fire;

					float x = player.X - X;
					float y = player.Y - Y;

					startRenge = Math.Sqrt(x * x + y * y);

					targetX = (float)Math.Cos(Rotate) * startRenge + X;
					targetY = (float)Math.Sin(Rotate) * startRenge + Y;
				}
			}
			else if (status == Status.Lost)
			{
				// Each increase lies between 0 and 2.6, so speed never decreases here and grows
				// until it is no longer below 35.
				if (speed < 35) speed += (float)Math.Cos(evasionCounter / 4f) * 1.3f + 1.3f;
				UpdatePosition(frame);
			}
			else if (status == Status.Explode)
			{
				statusCounter.Update();

				if (statusCounter.IsFinish)
				{
					status = Status.FadeOut;
					statusCounter.Start(8);
				}
			}
			else if (status == Status.FadeOut)
			{
				statusCounter.Update();

				if (statusCounter.IsFinish)
				{
					IsFinish = true;
				}
			}
			else if (status == Status.Drop)
			{
				statusCounter.Update();

				Y += dropMoveY;
				X += dropMoveX;

				// Horizontal speed decays by 2% each frame and gravity adds 1 to the fall speed.
				dropMoveX *= 0.98f;
				dropMoveY += 1;

				Rotate += dropRotate;

				// On reaching the ground, one bounce is used up. The last one destroys the missile
				// and the others throw it up again through `DropBound`.
				if(Y > groundY)
				{
					Y = groundY;
					dropBoundCount--;
					if (dropBoundCount == 0) Destroyed();
					else DropBound();
				}
			}

			// 破壊時のエフェクト
			if (!destroyedCounter.IsFinish)
			{
				destroyedRotate += 0.003f;
				Y += (destroyedCounter.Count - destroyedCounter.Count) / 30f;
				image.Rotate += destroyedRotate;
			}

			// 衝突判定
			if (player.IsAlive)
			{
				// On contact the missile is destroyed and the player takes damage equal to the
				// missile's remaining hp.
				if (CollisionCheck.Renge(player.X, player.Y, X, Y, 100))
				{
					Destroyed();
					player.Damage((int)hp);
				}
			}

			// The off-screen removal is skipped during `FadeIn`.
			if (status != Status.FadeIn)
			{
				if (X < -100 || X > gameContainer.WindowWidth + 100 || Y < -100 || Y > gameContainer.WindowHeight + 100)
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

		public override void Damage(float damage)
		{
			if (moveX > -2) moveX -= 3;
			gravityY -= 1.5f;
			base.Damage(damage);
		}

		public override void Unload()
		{
			image.Unload();
			imageDamage.Unload();
			exploreImage.Unload();
		}

		public void CastOff()
		{
			Fire();
		}

		public void DestroyForBaseBreaked()
		{
			status = Status.Drop;
			dropBoundCount = gameContainer.Random.Get(1, 3);
			groundY = Y + 25;
			DropBound();
			Fire(60);
		}

		private void DropBound()
		{
			// The upward kick grows with the bounces left. With 2 left and a draw of -6, dropMoveY
			// is -6*2-5=-17.
			dropMoveY = gameContainer.Random.Get(-8, -5) * dropBoundCount - 5; 
			dropRotate = gameContainer.Random.Get(-50, 50) / 100f;
			dropMoveX = gameContainer.Random.Get(-8, 8);
		}
		public override bool CollisionCheckMachingun(MachinegunBullet bullet)
		{
			// Bullets cannot hit the missile during `FadeIn`. The other collision checks below
			// follow the same rule.
			if (status == Status.FadeIn) return false;

			return base.CollisionCheckMachingun(bullet);
		}

		public override bool CollisionCheckShotgun(ShotgunBullet bullet)
		{
			if (status == Status.FadeIn) return false;

			return base.CollisionCheckShotgun(bullet);
		}

		public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
		{
			if (status == Status.FadeIn) return false;

			return base.CollisionCheckRifle(rifleBulletX, rifleBulletY);
		}

		public override bool CollisionCheckRocket(RocketBullet bullet)
		{
			if (status == Status.FadeIn) return false;

			return base.CollisionCheckRocket(bullet);
		}

		private enum Status
		{
			Lost,
			FadeIn,
			Fire,
			Explode,
			FadeOut,
			Up,
			Drop,
		}
	}

	
}

/*
 * Drives a small flying enemy through a state machine held in `status`, whose one `Update` call
 * per frame moves it, starts its energy gun and ages its afterimages. It enters from the right
 * (`In`) or from a vertical or forward approach, then roams between random targets (`Active`)
 * until `activeCounter` runs out, and then accelerates off to the right (`Back`). Bullet hits from
 * the machine gun, shotgun and rocket call `Blink`, which jumps the enemy a random distance and
 * leaves a trail of `EnemyP06_Blink` afterimages. `moveX` and `moveY` are shared by the movement
 * states and `Blink`, so a jump also sets the speed it keeps moving with.
 */
using System.Linq;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Enemy.Weapon;
using IrisiumApp.Player;
using IrisiumApp.Player.Bullet;
using IrisiumApp.Stage;

namespace IrisiumApp.Enemy
{
    public class EnemyP06 : EnemyLittleFlyer
    {
        /// <summary>
        /// Number of afterimages per jump; `Blink` also divides the jump distance by it to space
        /// them.
        /// </summary>
        private static readonly int BlinkCount = 5;

		private ImageChain image;
        private ImageChain imageDamage;
        private float destroyedRotate;

        private Status status;
        private LimitCounter statusCounter;

        private LimitCounter activeCounter;

        private EnergyGun energyGun;

        /// <summary>
        /// Y position at which `Up`, `Down`, `ForwardUp` and `ForwardDown` hand over to `Active`.
        /// It is drawn once in the constructor from a range that depends on the start state.
        /// </summary>
        private float turnPointY;
        private EnemyP06_Blink[] blinks;
        private LimitCounter blinkDelayCounter;
        /// <summary>
        /// Per-frame velocities. `Active` ramps them by 0.5 toward a limit of ±5, `Back` ramps
        /// `moveX` toward 10, and `Blink` replaces both with a length-5 vector in the jump's
        /// direction.
        /// </summary>
        private float moveX;
        private float moveXTarget;
        private float moveY;
        private float moveYTarget;
        /// <summary>
        /// When this finishes, `Active` picks a new target, so the target changes on a timer even
        /// if it is never reached.
        /// </summary>
        private LimitCounter moveCounter;

		public override ScoreType ScoreType
		{
			get
			{
				return ScoreType.Score_500;
			}
		}

		public override int ScoreCount
		{
			get
			{
				return 5;
			}
		}

		/// <summary>
		/// The setter writes both images so the damage overlay always sits exactly over the body.
		/// </summary>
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

		/// <summary>
		/// Only the main image takes the rotation; `imageDamage` keeps its own.
		/// </summary>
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

		public EnemyP06(GameContainer container, float x, float y, IStageListener listener, Player.Player player)
			: this( container,  x, y, listener, player, Status.In)
		{

		}

		/// <summary>
		/// The short constructor starts in `In`. Other start states choose the entry path and the
		/// `turnPointY` range below.
		/// </summary>
		public EnemyP06(GameContainer container, float x, float y, IStageListener listener, Player.Player player, Status startStatus)
			: base(container, listener, player)
		{
			// 画像の初期化
			image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittle);
			image.Frame.Width = 64;
			image.Frame.Height = 64;
			image.Frame.Index = 7;
			image.Hotspot.X = 64f / 2f;
			image.Hotspot.Y = 64f / 2f;

			imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittleDamage);
			imageDamage.Frame.Width = 64;
			imageDamage.Frame.Height = 64;
			imageDamage.Frame.Index = 7;
			imageDamage.Hotspot.X = 64f / 2f;
			imageDamage.Hotspot.Y = 64f / 2f;

			X = x;
			Y = y;

			// 残影
			blinks = new EnemyP06_Blink[BlinkCount];
			for (int i = 0; i < BlinkCount; i++)
			{
				blinks[i] = new EnemyP06_Blink(gameContainer);
			}

			heavyWaitForShock = 57 / 60f;

			// 初期化
			hp = hpMax = 120;
			status = startStatus;
			// For example, `Down` draws `turnPointY` from 240–340, so an enemy spawned above that
			// line falls at 3 per frame until it passes that Y. States without a case, such as
			// `In`, use 240.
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
					break;
				case Status.ForwardUp:
					turnPointY = gameContainer.Random.Get(40, 240);
					break;
				default:
					turnPointY = 240;
					break;
			}

			statusCounter = new LimitCounter();
			statusCounter.Start();
			moveCounter = new LimitCounter();
			// A leftward start speed, so the forward states drift left from their first frame
			// before their own ramp takes over.
			moveX = -2f;

			energyGun = new EnergyGun(gameContainer, this, -20, 0, listener, player);

			blinkDelayCounter = new LimitCounter();
			activeCounter = new LimitCounter();
			// Sets how long the enemy stays in `Active` before switching to `Back`.
			activeCounter.Start(gameContainer.Random.Get(500, 600));
		}

		// 描画
		public override void Draw(int frame, StageEnvironment environment)
		{
            // The body is drawn first, then the children, the damage flash and the gun, with the
            // afterimages last so they overlay everything.
            SetDefaultColor(image, environment);
            image.Draw();

			foreach (var enemy in childEnemys)
			{
				enemy.Draw(frame, environment);
			}

			if (!damageLimitCount.IsFinish)
			{
				// The flash fades as `damageLimitCount.Ratio` changes, reaching full alpha at a
				// ratio of 1.
				imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255);

				imageDamage.Draw();
			}

			energyGun.Draw(frame);

			// 残影
			for (int i = 0; i < BlinkCount; i++)
			{
				blinks[i].Draw(frame);
			}
		}

		// 更新
		public override void Update(int frame, StageEnvironment environment)
		{
			// The base update runs first, so `destroyedCounter`, `damageLimitCount` and the shock
			// values are current for the rest of this frame.
			base.Update(frame, environment);

			energyGun.Update(frame);

			moveCounter.Update();
			blinkDelayCounter.Update();
			activeCounter.Update();

			// 破壊時のエフェクト
			if (!destroyedCounter.IsFinish)
			{
				destroyedRotate += 0.003f;
				Y += (destroyedCounter.Count - destroyedCounter.Count) / 30f;
				image.Rotate += destroyedRotate;
			}
			else
			{

				switch (status)
				{
					case Status.In:
						// Eases X 10% of the way toward 700 each frame. From X=800 the gap shrinks
						// 100→90→81…, and it drops below 5 after about 29 frames, which switches
						// the enemy to `Active`.
						X = (700 - X) * 0.1f + X;
						if (X < 705) status = Status.Active;
						break;

					case Status.Active:
						// A new target is drawn here on the timer, and also below whenever a step
						// overshoots the current target.
						if (moveCounter.IsFinish) SetMoveTarget();
						if (activeCounter.IsFinish)
						{
							status = Status.Back;
						}

						if (X < moveXTarget)
						{
							// Speed ramps by 0.5 per frame, capped near ±5. A reversal therefore
							// decelerates gradually rather than snapping.
							if (moveX < 5) moveX += 0.5f;

							X += moveX;

							if (X > moveXTarget) SetMoveTarget();
						}
						else if (X > moveXTarget)
						{
							if (moveX > -5) moveX -= 0.5f;

							X += moveX;

							if (X < moveXTarget) SetMoveTarget();
						}

						if (Y < moveYTarget)
						{
							if (moveY < 5) moveY += 0.5f;

							Y += moveY;

							if (Y > moveYTarget) SetMoveTarget();
						}
						else if (Y > moveYTarget)
						{
							if (moveY > -5) moveY -= 0.5f;

							Y += moveY;

							if (Y < moveYTarget) SetMoveTarget();
						}

						// Keeps the enemy from sinking below the ground line when the stage has
						// ground.
						if (environment.IsGrand && environment.GrandY < Y)
							Y = environment.GrandY;
						break;

					case Status.Up:
						Y -= 2;
						if (Y < turnPointY) status = Status.Active;
						break;

					case Status.Down:
						Y += 3;
						if (Y > turnPointY) status = Status.Active;
						break;

					case Status.ForwardDown:
						Y += 3;
						// Moves forward with leftward acceleration of 0.1 per frame, up to about
						// -2, while X is clamped at 300 so the approach never goes past the left
						// part of the play area.
						X += moveX;
						if (moveX > -2) moveX -= 0.1f;
						if (X < 300) X = 300;
						if (Y > turnPointY) status = Status.Active;
						break;

					case Status.ForwardUp:
						Y -= 3;
						X += moveX;
						if (moveX > -2) moveX -= 0.1f;
						if (X < 300) X = 300;
						if (Y < turnPointY) status = Status.Active;
						break;

					case Status.Back:
						// Accelerates right by 0.1 per frame up to 10 and finishes once past
						// X=920.
						if (moveX < 10) moveX += 0.1f;
						X += moveX;
						if (X > 920) IsFinish = true;
						break;
				}
			}

			// The shock displacement is applied after the state movement, so it also pushes the
			// enemy while it is being destroyed.
			X += ShockPowerX;
			Y += ShockPowerY;

			// The divisor is redrawn every frame, so charging starts at irregular intervals and
			// only while `Active`.
			if (frame % gameContainer.Random.Get(50, 100) == 0 && status == Status.Active)
			{
				energyGun.ChargeStart();
			}

			for (int i = 0; i < BlinkCount; i++)
			{
				blinks[i].Update(frame);
			}

			// The off-screen removal is skipped in the entry states, because those can begin
			// outside the window.
			if ( !(status == Status.In || status == Status.ForwardUp || status == Status.ForwardDown))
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

		/// <summary>
		/// Returns false during the 30–60 frame cooldown or while retreating. Otherwise it jumps
		/// and returns true.
		/// </summary>
		private bool Blink()
		{
			if (!blinkDelayCounter.IsFinish) return false;
			if (status == Status.Back) return false;
			blinkDelayCounter.Start(gameContainer.Random.Get(30, 60));

			// Redraws distance and angle until the landing point lies inside the box X 300–800, Y
			// 0–380.
			while (true)
			{
				float distance = gameContainer.Random.Get(100, 200);
				float rotate = gameContainer.Random.Get(0, 628) / 100f;

				float dx = (float)Math.Cos(rotate) * distance;
				float dy = (float)Math.Sin(rotate) * distance;

				// エリア外判定
				if (X + dx > 300 && X + dx < 800 && Y + dy > 0 && Y + dy < 380)
				{
					// 残影起動
					float stepX = dx / BlinkCount;
					float stepY = dy / BlinkCount;
					
					for (int i = 0; i < BlinkCount; i++)
					{
						// Afterimage `i` is placed `i` steps along the jump and lives `2*(i+1)`
						// frames. With dx=150 they sit at X, X+30, …, X+120, and those nearer the
						// landing point fade last.
						blinks[i].Start(2 * (i + 1), X + stepX * i, Y + stepY * i);
					}

					X += dx;
					Y += dy;

					// Gives the enemy a speed of 5 along the jump direction, so it keeps moving
					// the way it jumped.
					moveX = (float)Math.Cos(rotate) * 5f;
					moveY = (float)Math.Sin(rotate) * 5f;
					break;
				}
			}

			return true;
		}

		public override bool CollisionCheckMachingun(MachinegunBullet bullet)
		{
			// A hit is reported only when the base detects it and `Blink` runs. During the blink
			// cooldown or in `Back`, the method returns false even if the base detected a hit.
			if (base.CollisionCheckMachingun(bullet))
			{
				if ( !Blink()) return false;

				return true;
			}
			else
				return false;
		}

		public override bool CollisionCheckShotgun(ShotgunBullet bullet)
		{
			if (base.CollisionCheckShotgun(bullet))
			{
				if (!Blink()) return false;

				return true;
			}
			else
				return false;
		}


		/// <summary>
		/// Rifle hits are passed through from the base check without triggering a blink.
		/// </summary>
		public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
		{
			if (base.CollisionCheckRifle(rifleBulletX, rifleBulletY))
			{
				return true;
			}
			else
				return false;
		}

		public override bool CollisionCheckRocket(RocketBullet bullet)
		{
			if (base.CollisionCheckRocket(bullet))
			{
				if (!Blink()) return false;

				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// The new target is drawn from X 400–700 and Y 50–430. When the extra draw returns 0, the
		/// next retarget waits 90–120 counter steps instead of 10–60.
		/// </summary>
		public void SetMoveTarget()
		{
			moveXTarget = gameContainer.Random.Get(400, 700);
			moveYTarget = gameContainer.Random.Get(50, 430);
			if (gameContainer.Random.Get(0, 4) == 0)
				moveCounter.Start(gameContainer.Random.Get(90, 120));
			else
				moveCounter.Start(gameContainer.Random.Get(10, 60));
		}

		/// <summary>
		/// Releases the gun and every afterimage.
		/// </summary>
		public override void Unload()
		{
			energyGun.Unload();
			for (int i = 0; i < BlinkCount; i++)
			{
				blinks[i].Unload();
			}
		}
        /// <summary>
        /// `In` eases onscreen and `Active` roams. `Up`, `Down`, `ForwardUp` and `ForwardDown` move
        /// until they reach `turnPointY`, and `Back` leaves to the right.
        /// </summary>
        public enum Status
        {
            In, 
			Active,
			Up,
			Down,
			ForwardDown,
			ForwardUp,
			Back,
        }
    }
}

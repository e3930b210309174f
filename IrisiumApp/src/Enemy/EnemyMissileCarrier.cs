/*
 * Models a missile that rides on a carrier, then climbs, homes on the player and flies on, all
 * driven by the private Status field. While in Equip it only follows the carrier through
 * UpdatePosition(x, y, rotate), cannot be hit or locked on, and is not culled off-screen. CastOff
 * or Fire starts the Up climb. Update ticks the counter and, when it ends, switches to Fire, where
 * UpdateTargetPosition drags a target point toward the player and UpdatePosition(frame) steers to
 * it. Reaching the target switches to Lost, while DestroyForBaseBreaked starts a bouncing Drop
 * instead. Draw chooses which images to show from the same state.
 */
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Player;
using IrisiumApp.Player.Bullet;
using IrisiumApp.Stage;

namespace IrisiumApp.Enemy
{
	public class EnemyMissileCarrier : EnemyBomb, ICarrierBasedEnemy
	{
		#region	メンバ変数

		//使用する画像情報。
		private ImageChain image;
		private ImageChain imageDamage;
		private ImageChain fireImage;
		private ImageChain exploreImage;
		/// <summary>
		/// Extra spin added to the sprite each update while destroyedCounter runs; grows by 0.003
		/// per update.
		/// </summary>
		private float destroyedRotate;
		private Status status;
		/// <summary>
		/// Timer for the timed states: the Up climb, Explode and the 8-count FadeOut; it is also
		/// ticked during Drop.
		/// </summary>
		private LimitCounter statusCounter;
		private float gravityY;
		private float moveX;
		private float rotateSpeed;
		private float speed;
		/// <summary>
		/// Distance to the player at the moment the climb ended; the evasion weave is applied only
		/// while the target is nearer than this.
		/// </summary>
		private float startRenge;
		/// <summary>
		/// Point the missile steers toward in Fire; seeded on the launch heading, then pulled
		/// toward the player by at most 15 per update.
		/// </summary>
		private float targetX;
		private float targetY;
		/// <summary>
		/// Phase of the sideways weave; starts at a random 0..300 so missiles launched together do
		/// not weave in step, and grows by a random 0..5 per update in Fire.
		/// </summary>
		private int evasionCounter;
		private float dropMoveY;
		private float dropMoveX;
		private float dropRotate;
		/// <summary>
		/// Bounces left in Drop; it starts as a whole number, so the == 0 test is reached.
		/// </summary>
		private float dropBoundCount;
		private float groundY;

		#endregion

		public override ScoreType ScoreType
		{
			get{ return ScoreType.None; }
		}

		public override float	X
		{
			// Position is stored in image's draw area; the setters copy it to imageDamage so the
			// hit flash is drawn at the same place.
			get{ return image.DrawArea.X; }
			protected set
			{
				image.DrawArea.X = value;
				imageDamage.DrawArea.X = value;
			}
		}
		public override float	Y
		{
			get{ return image.DrawArea.Y; }
			protected set
			{
				image.DrawArea.Y = value;
				imageDamage.DrawArea.Y = value;
			}
		}
		public override float	Rotate
		{
			get{ return image.Rotate; }
			protected set
			{
				image.Rotate = value;
				imageDamage.Rotate = value;
			}
		}

		/// <summary>
		/// An attached missile cannot be a lock-on target.
		/// </summary>
		public override bool	IsCanMissileLock
		{
			get
			{
				if(status == Status.Equip) return false;
				else                       return true;
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public EnemyMissileCarrier(GameContainer container, float rotate, IStageListener listener, Player.Player player)
			:base(container, listener, player)
		{
			// Sprite is a 64x16 cut at (192, 64) of the little enemy sheet; hotspot (0, 8) puts
			// the pivot at the middle of the left edge, so rotation swings the body about that
			// end.
			image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittle);
			image.SourceArea.Left   = 192;
			image.SourceArea.Top    = 64;
			image.SourceArea.Width  = 64;
			image.SourceArea.Height = 16;
			image.DrawArea.Width    = 64;
			image.DrawArea.Height   = 16;
			image.Hotspot.X         = 0;
			image.Hotspot.Y         = 8;

			// The damage sprite uses the same cut and pivot so it overlays image exactly.
			imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittleDamage);
			imageDamage.SourceArea.Left   = 192;
			imageDamage.SourceArea.Top    = 64;
			imageDamage.SourceArea.Width  = 64;
			imageDamage.SourceArea.Height = 16;
			imageDamage.DrawArea.Width    = 64;
			imageDamage.DrawArea.Height   = 16;
			imageDamage.Hotspot.X         = 0;
			imageDamage.Hotspot.Y         = 8;

			fireImage = new ImageChain(gameContainer.Screen, gameContainer.ChainRender.EffectBreakExplodeLight);
			fireImage.Hotspot.Center();

			exploreImage = new ImageChain(gameContainer.Screen, gameContainer.ChainRender.PlayerBulletRocketExplode);
			exploreImage.Hotspot.X = 128;
			exploreImage.Hotspot.Y = 128;

			heavyWaitForShock = 0.95f;

			// Starts at the origin until Equip or UpdatePosition places it.
			X        = 0;
			Y        = 0;
			Rotate   = rotate;
			speed    = 0;
			hp       = hpMax = 2;
			evasionCounter = gameContainer.Random.Get(0, 300);
			// Starts attached; the counter is started with no length here, and Fire and the
			// FadeOut switch give it real lengths later.
			status = Status.Equip;
			statusCounter = new LimitCounter();
			statusCounter.Start();
		}

		#region	使用メソッド

		/// <summary>
		/// Moves the target point straight toward the player by at most 15. atan2 of target minus
		/// player gives the bearing from the player to the target, and adding PI reverses it.
		/// Example: target (100, 0) and player (0, 0) give bearing 0, reversed to PI, so the target
		/// moves to (85, 0). If the player is nearer than 15, the target lands on the player.
		/// </summary>
		private void UpdateTargetPosition()
		{
			float x = targetX - player.X;
			float y = targetY - player.Y;
			float rotate = (float)Math.Atan2(y, x) + (float)Math.PI;
			float length = (float)Math.Sqrt(x * x + y * y);
			if(length > 15) length = 15;
			targetX = (float)Math.Cos(rotate) * length + targetX;
			targetY = (float)Math.Sin(rotate) * length + targetY;
		}

		/// <summary>
		/// Moves one step for the current state. In Lost the heading drifts randomly by up to 0.2
		/// rad per call and the step is speed / 2. In Fire the step is also speed / 2 toward the
		/// target, bent by plusEvasion. Once the target is nearer than speed, the step is cut to
		/// the remaining distance and the state becomes Lost. Whatever the state, the missile ends
		/// when it is 100 past any window edge.
		/// </summary>
		public void UpdatePosition(int frame)
		{
			if(status == Status.Lost)
			{
				Rotate += gameContainer.Random.Get(-20, 20) / 100.0f;
				X = (float)Math.Cos(Rotate) * speed / 2.0f + X;
				Y = (float)Math.Sin(Rotate) * speed / 2.0f + Y;
			}
			else if(status == Status.Fire)
			{
				float x = targetX - X;
				float y = targetY - Y;
				float rotate = (float)Math.Atan2(y, x);
				float length = (float)Math.Sqrt(x * x + y * y);
				float plusEvasion = 0;
				// The weave amplitude sin(length / startRenge) shrinks as the target nears: at
				// half the launch distance, sin(0.5) ≈ 0.48, times 1.3, gives up to about 0.62 rad
				// of offset.
				if(length < startRenge)
				{
					plusEvasion = (float)Math.Sin(length / startRenge) * (float)Math.Sin(evasionCounter / 20.0f) * 1.3f;
				}
				else
				{
					plusEvasion = 0;
				}
				float lx = X;
				float ly = Y;
				float speedRange = speed / 2.0f;
				// Example: speed 25 gives a step of 12.5; with the target 20 away, the step
				// becomes 20 and the state switches to Lost.
				if(length < speedRange * 2)
				{
					speedRange = length;
					status = Status.Lost;
				}
				X = (float)Math.Cos(rotate + plusEvasion) * speedRange + X;
				Y = (float)Math.Sin(rotate + plusEvasion) * speedRange + Y;
				// Facing is taken from the position before the move to the target, so the sprite
				// points at the target without the weave offset.
				x = targetX - lx;
				y = targetY - ly;
				Rotate = (float)Math.Atan2(y, x);
			}

			if(status == Status.Fire || status == Status.Lost)
			{
				stageListener.CreateSmokeAEffect(X, Y, Rotate, false);
			}
			if( X < -100	||	X > gameContainer.WindowWidth+100	||
				Y < -100	||	Y > gameContainer.WindowHeight+100	)
			{
				IsFinish = true;
			}
		}

		/// <summary>
		/// 投下されず、母艦に取り付けられた状態になるよう設定する。
		/// </summary>
		public void Equip(float baseX, float baseY)
		{
			status = Status.Equip;
			X      = baseX;
			Y      = baseY;
		}

		/// <summary>
		/// ミサイルを発射する。
		/// </summary>
		public void Fire()
		{
			// Up lasts a counter length of 5..15 from Random.Get; Update turns it into Fire when
			// the counter ends.
			status = Status.Up;
			statusCounter.Start(gameContainer.Random.Get(5, 15));
		}

		#endregion

		#region	インターフェースメソッド
		
		public override void Draw(int frame, StageEnvironment environment)
		{
			// In Explode, the sprite's red and green are forced to 0xff instead of using the
			// environment tint.
			if(status == Status.Explode)
			{
				image.Color.Red   = 0xff;
				image.Color.Green = 0xff;
			}
			else SetDefaultColor(image, environment);
			if(status == Status.Explode)
			{
				// The explosion flickers: each frame its scale is 0.65 plus 0..0.03 and its alpha
				// is 200..255.
				float ran = gameContainer.Random.Get(0, 3) / 100.0f;
				exploreImage.Color.Alpha = gameContainer.Random.Get(200, 255);
				exploreImage.Scale.X = 0.65f + ran;
				exploreImage.Scale.Y = 0.65f + ran;
				exploreImage.Draw(X, Y);
			}
			else if(status == Status.FadeOut)
			{
				float ran = gameContainer.Random.Get(0, 5) / 100.0f;
				// During FadeOut, alpha and scale follow statusCounter.Ratio, each with a small
				// random jitter.
				exploreImage.Color.Alpha = (int)(statusCounter.Ratio * 200.0f) + gameContainer.Random.Get(0, 50);
				exploreImage.Scale.X = 0.65f * statusCounter.Ratio + ran;
				exploreImage.Scale.Y = 0.65f * statusCounter.Ratio + ran;
				exploreImage.Draw(X, Y);
			}
			// The body is drawn only in the flying, climbing, dropping and attached states, not
			// during Explode or FadeOut.
			if( status == Status.Fire	||	status == Status.Lost	||
				status == Status.Equip	||	status == Status.Drop	||
				status == Status.Up)
			{
				image.Draw(X, Y);
			}

			// The engine flame is drawn only at the high graphics level; its scale and alpha are
			// rolled in Update.
			if(gameContainer.Option.Data.GraphicLevel >= OptionManager.GameGraphic_High)
			{
				if(status == Status.Fire || status == Status.Lost)
				{
					fireImage.Draw(X, Y);
				}
			}

			// Hit flash: imageDamage fades with damageLimitCount and is drawn at its own draw
			// area, which the X and Y setters keep in sync.
			if(!damageLimitCount.IsFinish)
			{
				imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255.0f);
				imageDamage.Draw();
			}
		}

		/// <summary>
		/// Runs base.Update first, then the step for the current state, then the shared checks:
		/// player contact, ground contact, vertical bounds, off-screen cull and the flame roll. The
		/// later checks see the position this update has just produced.
		/// </summary>
		public override void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame, environment);
			if(status == Status.Fire)
			{
				evasionCounter += gameContainer.Random.Get(0, 5);
				// The increment cos(...) * 1.1 + 1.1 lies between 0 and 2.2, so speed never drops
				// here and grows only while it is under 25.
				if(speed < 25) speed += (float)Math.Cos(evasionCounter / 4.0f) * 1.1f + 1.1f;
				// The target is moved before the step, so steering uses this update's player
				// position.
				UpdateTargetPosition();
				UpdatePosition(frame);
			}
			else if(status == Status.Up)
			{
				statusCounter.Update();
				// During the climb, Y rises by (1 - Ratio) * 5 each update while smoke is spawned.
				Y -= (1 - statusCounter.Ratio) * 5;
				stageListener.CreateSmokeAEffect(X, Y, Rotate, false);
				if(statusCounter.IsFinish)
				{
					speed = 25;
					status = Status.Fire;
					float x = player.X - X;
					float y = player.Y - Y;
					// Launch: speed is set to 25 and the target is placed on the current heading
					// at the player's distance, so the missile first flies straight, then bends as
					// UpdateTargetPosition pulls the target toward the player.
					startRenge = Math.Sqrt(x * x + y * y);
					targetX = (float)Math.Cos(Rotate) * startRenge + X;
					targetY = (float)Math.Sin(Rotate) * startRenge + Y;
				}
			}
			else if(status == Status.Lost)
			{
				// In Lost, speed keeps growing by 0 to 2.6 per update while it is under 35.
				if(speed < 35) speed += (float)Math.Cos(evasionCounter / 4.0f) * 1.3f + 1.3f;
				UpdatePosition(frame);
			}
			else if(status == Status.Explode)
			{
				statusCounter.Update();
				if(statusCounter.IsFinish)
				{
					// Explode hands off to an 8-count FadeOut, and the end of FadeOut removes the
					// enemy.
					status = Status.FadeOut;
					statusCounter.Start(8);
				}
			}
			else if(status == Status.FadeOut)
			{
				statusCounter.Update();
				if(statusCounter.IsFinish)
				{
					IsFinish = true;
				}
			}
			else if(status == Status.Drop)
			{
				// Bounce motion: dropMoveY gains 1 per update as gravity, and dropMoveX keeps 98%
				// each update; for example, dropMoveY -17 reaches its peak after 17 updates.
				statusCounter.Update();
				Y += dropMoveY;
				X += dropMoveX;
				dropMoveX *= 0.98f;
				dropMoveY += 1;
				Rotate += dropRotate;
				if(environment.IsGrand)
				{
					// Each ground hit snaps Y to the ground and uses up one bounce; the last one
					// destroys the missile, and the others relaunch it through DropBound with a
					// smaller kick.
					if(environment.GrandY < Y)
					{
						Y = environment.GrandY;
						--dropBoundCount;
						if(dropBoundCount == 0) Destroyed();
						else                    DropBound();
					}
				}
				else
				{
					// Without ground, the missile is destroyed once it falls below the window.
					if(gameContainer.WindowHeight < Y)
					{
						Destroyed();
					}
				}
			}
			if(!destroyedCounter.IsFinish)
			{
				destroyedRotate += 0.003f;
				Y += (destroyedCounter.Count - destroyedCounter.Count) / 30.0f;
				image.Rotate += destroyedRotate;
			}
			if(player.IsAlive && IsAlive)
			{
				// Contact test: if the missile point falls inside the 40x70 box that starts 20
				// left of and 30 above the player, the missile is destroyed and deals 20 damage.
				if(CollisionCheck.RectangleOnPoint(player.X - 20, player.Y - 30, 40, 70, X, Y))
				{
					Destroyed();
					player.Damage(20);
				}
			}
			// A flying missile is destroyed when it touches the ground.
			if(IsAlive && environment.IsGrand && environment.GrandY < Y && (status == Status.Fire || status == Status.Lost))
			{
				Destroyed();
			}
			// A flying missile that leaves -30..510 vertically is removed through IsFinish,
			// without going through Destroyed.
			if(IsAlive && (Y < -30 || Y > 510) && (status == Status.Fire || status == Status.Lost))
			{
				IsFinish = true;
			}
			//装着前は画面外であっても消滅させない
			if(status != Status.Equip)
			{
				if( X < -100	||	X > gameContainer.WindowWidth+100	||
					Y < -100	||	Y > gameContainer.WindowHeight+100	)
				{
					IsFinish = true;
				}
			}
			if(status == Status.Fire || status == Status.Lost)
			{
				// Flame size 1.0..2.0 and alpha 180..250 are rolled each update for flicker.
				float ran = gameContainer.Random.Get(100, 200) / 100.0f;
				fireImage.Scale.X = ran;
				fireImage.Scale.Y = ran;
				fireImage.Color.Alpha = gameContainer.Random.Get(180, 250);
			}
		}

		protected override float LifeDrawPointX
		{ get{ return X; } }
		protected override float LifeDrawPointY
		{ get{ return Y; } }

		/// <summary>
		/// ダメージを与える。
		/// </summary>
		public override void Damage(float damage)
		{
			// An attached missile takes no damage; otherwise the knock-back values change and
			// base.Damage applies the hit.
			if(status == Status.Equip) return;
			if(moveX > -2) moveX -= 3;
			gravityY -= 1.5f;
			base.Damage(damage);
		}
		public override void Unload()
		{
		}

		/// <summary>
		/// 母艦の座標に合わせて位置を変更する。
		/// </summary>
		public void UpdatePosition(float x, float y, float rotate)
		{
			X      = x;
			Y      = y;
			Rotate = rotate;
		}

		/// <summary>
		/// 母艦から切り離し、分離する。
		/// </summary>
		public void CastOff()
		{
			// Cast-off starts the same Up climb as Fire.
			Fire();
		}

		/// <summary>
		/// 母艦が破壊された時の破壊処理を行うように設定する。
		/// </summary>
		public void DestroyForBaseBreaked()
		{
			// Gets 1..3 bounces from Random.Get; the first kick is set at once by DropBound,
			// before Fire(60) is called.
			status = Status.Drop;
			dropBoundCount = gameContainer.Random.Get(1, 3);
			groundY = Y + 25;
			DropBound();
			Fire(60);
		}

		/// <summary>
		/// Sets a new kick for one bounce. The upward speed scales with the bounces left: with 2
		/// left and a roll of -6 it is -6 * 2 - 5 = -17. Spin is up to 0.5 rad per update either
		/// way, and sideways speed is -8..8.
		/// </summary>
		private void DropBound()
		{
			dropMoveY = gameContainer.Random.Get(-8, -5) * dropBoundCount - 5;
			dropRotate = gameContainer.Random.Get(-50, 50) / 100.0f;
			dropMoveX = gameContainer.Random.Get(-8, 8);
		}

		/// <summary>
		/// 当たり判定を取ります。
		/// </summary>
		public override bool CollisionCheckMachingun(MachinegunBullet bullet)
		{
			// All four collision checks report no hit while the missile is attached, so a
			// carrier-mounted missile cannot be shot.
			if(status == Status.Equip) return false;
			else return base.CollisionCheckMachingun(bullet);
		}

		/// <summary>
		/// 当たり判定を取ります。
		/// </summary>
		public override bool CollisionCheckShotgun(ShotgunBullet bullet)
		{
			if(status == Status.Equip) return false;
			else return base.CollisionCheckShotgun(bullet);
		}

		/// <summary>
		/// 当たり判定を取ります。
		/// </summary>
		public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
		{
			if(status == Status.Equip) return false;
			else return base.CollisionCheckRifle(rifleBulletX, rifleBulletY);
		}

		/// <summary>
		/// 当たり判定を取ります。
		/// </summary>
		public override bool CollisionCheckRocket(RocketBullet bullet)
		{
			if(status == Status.Equip) return false;
			else return base.CollisionCheckRocket(bullet);
		}

		#endregion

		/// <summary>
		/// Lost: flying on after reaching the target; Equip: attached; Up: climbing after release;
		/// Fire: homing; Drop: bouncing off a broken carrier; Explode and FadeOut: explosion
		/// playback.
		/// </summary>
		private enum Status
		{
			Lost,
			Equip,
			Fire,
			Explode,
			FadeOut,
			Up,
			Drop
		}
	}
}

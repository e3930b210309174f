/*
 * The second boss: a body guarded by two wing enemies and a green armor plate, driven by a state
 * machine that advances once per frame. It glides in from the right, then alternates between Move
 * and one of three attack states, drifting toward random targets throughout. It sets its rotation
 * to the angle from the player to itself. Initalize creates the wings; while the body lives, it
 * places them each frame and passes them the current status. While either wing lives, the body
 * ignores damage and cannot be missile-locked, and on destruction it drops both wings.
 */
using System.Collections.Generic;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Enemy.Weapon;
using IrisiumApp.Player;
using IrisiumApp.Stage;

namespace IrisiumApp.Enemy
{
	public class EnemyB02 : EnemyBigFlyer
	{
		public enum Status
		{
			In,
			Move,
			FireMissile,
			ThrowNapalm,
			FireGun,
			Out
		}

		private ImageChain image;

		private ImageChain imageDamage;

		private float destroyedRotate;

		private Status status;

		private LimitCounter statusCounter;

		private EnergyGun energyGun;

		private float moveTargetX;

		private float moveTargetY;

		private List<EnemyB01_Gun> gunParts;

		private IStageListener stage;

		/// <summary>
		/// Recomputed at the end of every Update. Damage and IsCanMissileLock read it, so they
		/// reflect the wings as of the last Update.
		/// </summary>
		private int aliveWingCount;

		private EnemyB02_Armor ammor;

		private EnemyB02_Wing wingTop;

		private EnemyB02_Wing wingBottom;

		private LimitCounter moveCounter;

		public override ScoreType ScoreType
		{
			get
			{
				return ScoreType.Score_1000;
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

		public override bool IsCanMissileLock
		{
			get
			{
				return aliveWingCount == 0;
			}
		}

		public EnemyB02(GameContainer container, float x, float y, IStageListener stage, Player.Player player)
			: base(container, stage, player)
		{
			this.stage = stage;
			image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss2);
			image.Frame.Width = 128;
			image.Frame.Height = 128;
			image.Frame.Index = 1;
			image.Hotspot.X = 62f;
			image.Hotspot.Y = 64f;
			image.Scale.X = 1.5f;
			image.Scale.Y = 1.5f;
			imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss2Damage);
			imageDamage.Frame.Width = 128;
			imageDamage.Frame.Height = 128;
			imageDamage.Frame.Index = 1;
			imageDamage.Hotspot.X = 64f;
			imageDamage.Hotspot.Y = 64f;
			imageDamage.Scale.X = 1.5f;
			imageDamage.Scale.Y = 1.5f;
			X = x;
			Y = y;
			ammor = new EnemyB02_Armor(container, x, y, stage, this, this.player);
			childEnemys.Add(ammor);
			moveCounter = new LimitCounter();
			aliveWingCount = 0;
			heavyWaitForShock = 0.95f;
			// Only 50 hp on every level, against 400 for its armor plate.
			hp = (hpMax = 50f);
			status = Status.In;
			statusCounter = new LimitCounter();
			statusCounter.Start();
			energyGun = new EnergyGun(gameContainer, this, -30f, 0f, stage, player);
		}

		/// <summary>
		/// Must be called once after construction and before the first Update, Destroyed or Unload,
		/// because all of them use both wings. Each wing is handed to the stage through
		/// CreateEnemy.
		/// </summary>
		public void Initalize()
		{
			wingTop = new EnemyB02_Wing(gameContainer, stage, player, EnemyB02_Wing.Type.Top);
			stage.CreateEnemy(wingTop);
			wingBottom = new EnemyB02_Wing(gameContainer, stage, player, EnemyB02_Wing.Type.Bottom);
			stage.CreateEnemy(wingBottom);
		}

		public override void Draw(int frame, StageEnvironment environment)
		{
			// After death, each color channel is set to 100 times an environment light value.
			if (!IsAlive)
			{
				image.Color.Red = (int)(100f * environment.BlueLight.Value);
				image.Color.Green = (int)(100f * environment.GreenLight.Value);
				image.Color.Blue = (int)(100f * environment.BlueLight.Value);
			}
			image.Draw();
			foreach (Enemy childEnemy in childEnemys)
			{
				childEnemy.Draw(frame, environment);
			}
			if (!damageLimitCount.IsFinish)
			{
				imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255f);
				imageDamage.Draw();
			}
			energyGun.Draw(frame);
		}

		private void MoveTargetRefresh()
		{
			// During FireGun the body closes in to x 450–550 and retargets every 10–60 frames.
			// Otherwise it holds back at x 700–750 and retargets every 30–90 frames.
			if (status == Status.FireGun)
			{
				moveTargetX = gameContainer.Random.Get(450, 550);
				moveTargetY = gameContainer.Random.Get(50, 450);
				moveCounter.Start(gameContainer.Random.Get(10, 60));
			}
			else
			{
				moveTargetX = gameContainer.Random.Get(700, 750);
				moveTargetY = gameContainer.Random.Get(80, 400);
				moveCounter.Start(gameContainer.Random.Get(30, 90));
			}
		}

		private void MoveUpdate()
		{
			moveCounter.Update();
			// Eases toward the target by a twentieth of the x gap and a tenth of the y gap each
			// frame, so y settles faster. For example, X 600 with target 500 moves to 595.
			X -= (X - moveTargetX) / 20f;
			Y -= (Y - moveTargetY) / 10f;
			if (moveCounter.IsFinish)
			{
				MoveTargetRefresh();
			}
		}

		public override void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame, environment);
			energyGun.Update(frame);
			// While the base class's destroyedCounter runs, the body spins at a speed that grows
			// by 0.003 each frame and sinks by (Max - Count) / 20.
			if (!destroyedCounter.IsFinish)
			{
				destroyedRotate += 0.003f;
				Y += (destroyedCounter.Max - destroyedCounter.Count) / 20f;
				image.Rotate += destroyedRotate;
			}
			else
			{
				switch (status)
				{
				case Status.In:
					// Moves 7% of the way to x 700 each frame, so 900 becomes 886. Once X is below
					// 705 it switches to Move with a first target and a wait of 20–50 frames.
					X = (700f - X) * 0.07f + X;
					if (!(X < 705f))
					{
						break;
					}
					status = Status.Move;
					moveTargetX = gameContainer.Random.Get(500, 700);
					moveTargetY = gameContainer.Random.Get(100, 300);
					statusCounter.Start(gameContainer.Random.Get(20, 50));
					break;
				case Status.FireMissile:
					statusCounter.Update();
					MoveUpdate();
					if (!statusCounter.IsFinish)
					{
						break;
					}
					status = Status.Move;
					statusCounter.Start(gameContainer.Random.Get(10, 60));
					break;
				case Status.ThrowNapalm:
					statusCounter.Update();
					MoveUpdate();
					if (!statusCounter.IsFinish)
					{
						break;
					}
					status = Status.Move;
					statusCounter.Start(gameContainer.Random.Get(10, 60));
					break;
				case Status.FireGun:
					statusCounter.Update();
					MoveUpdate();
					if (!statusCounter.IsFinish)
					{
						break;
					}
					status = Status.Move;
					statusCounter.Start(gameContainer.Random.Get(60, 90));
					break;
				case Status.Move:
					statusCounter.Update();
					MoveUpdate();
					if (!statusCounter.IsFinish)
					{
						break;
					}
					// Missile and napalm need at least one wing. With both wings gone, those draws
					// leave the status at Move without restarting statusCounter. Any draw other
					// than 0–2 gives a plain Move of 30–60 frames. The move target is refreshed
					// after the choice so that MoveTargetRefresh sees the new status.
					switch (gameContainer.Random.Get(0, 3))
					{
					case 0:
						if (!wingBottom.IsAlive && !wingTop.IsAlive)
						{
							break;
						}
						status = Status.FireMissile;
						statusCounter.Start(gameContainer.Random.Get(15, 60));
						break;
					case 1:
						if (!wingBottom.IsAlive && !wingTop.IsAlive)
						{
							break;
						}
						status = Status.ThrowNapalm;
						statusCounter.Start(gameContainer.Random.Get(15, 40));
						break;
					case 2:
						status = Status.FireGun;
						statusCounter.Start(gameContainer.Random.Get(20, 40));
						break;
					default:
						status = Status.Move;
						statusCounter.Start(gameContainer.Random.Get(30, 60));
						break;
					}
					MoveTargetRefresh();
					break;
				}
				// Shock knockback is added after the state's own movement. Rotation is then the
				// angle of the vector from the player to the body.
				X += ShockPowerX;
				Y += ShockPowerY;
				float dx = X - base.player.X;
				float dy = Y - base.player.Y;
				Rotate = (float)Math.Atan2(dy, dx);
			}
			// Wings are placed only while the body is alive.
			if (IsAlive)
			{
				wingTop.PositionUpdate(X, Y, Rotate, status);
				wingBottom.PositionUpdate(X, Y, Rotate, status);
			}
			aliveWingCount = 0;
			if (wingTop.IsAlive)
			{
				aliveWingCount++;
			}
			if (wingBottom.IsAlive)
			{
				aliveWingCount++;
			}
		}

		protected override float LifeDrawPointX
		{
			get
			{
				return X;
			}
		}

		protected override float LifeDrawPointY
		{
			get
			{
				return Y;
			}
		}

		public override void Unload()
		{
			energyGun.Unload();
			wingTop.Unload();
			wingBottom.Unload();
			ammor.Unload();
		}

		public override void Destroyed()
		{
			wingTop.Drop();
			wingBottom.Drop();
			base.Destroyed();
		}

		public override void Damage(float damage)
		{
			// Hits are ignored while any wing is alive.
			if (aliveWingCount <= 0)
			{
				base.Damage(damage);
			}
		}
	}
}

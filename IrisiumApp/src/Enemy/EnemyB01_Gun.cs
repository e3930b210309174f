/*
 * A turret mounted on an EnemyB01 body that stays at a fixed offset from the body, turns with it
 * and fires a VulcanGun when asked. The constructor stores the offset in polar form, builds a
 * child armor plate that tracks this turret, and registers the turret with the body through
 * AddGuns. Each Update either re-attaches the turret to the body or, after Drop, lets it fall on
 * its own velocity until its drop counter ends and it finishes itself. A hit that empties hp also
 * breaks the armor plate.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Effect;
using IrisiumApp.Enemy.Weapon;
using IrisiumApp.Player;
using IrisiumApp.Stage;

namespace IrisiumApp.Enemy
{
	public class EnemyB01_Gun : EnemyBigFlyer
	{
		private enum Status
		{
			In,
			Active,
			Out
		}

		private ImageChain image;

		private ImageChain imageDamage;

		private float destroyedRotate;

		private Status status;

		private LimitCounter statusCounter;

		private VulcanGun gun;

		private EnemyB01 baseEnemy;

		private float baseAngle;

		private float baseRenge;

		private EnemyB01_GunArmor ammor;

		private bool isDrop;

		private float dropMoveY;

		private float dropMoveX;

		private float dropMoveRotate;

		private LimitCounter dropCounter;

		private bool reverseX;

		public override ScoreType ScoreType
		{
			get
			{
				return ScoreType.Score_500;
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

		public bool IsReverseX
		{
			get
			{
				return reverseX;
			}
			private set
			{
				reverseX = value;
			}
		}

		/// <summary>
		/// isReverseX mirrors both sprites and moves the gun mount from x -50 to x +50. baseFromX
		/// and baseFromY are the turret's offset from the body's origin before the body's rotation
		/// is applied.
		/// </summary>
		public EnemyB01_Gun(GameContainer container, float x, float y, IStageListener listener, Player.Player player, EnemyB01 baseEnemy, float baseFromX, float baseFromY, bool isReverseX)
			: base(container, listener, player)
		{
			IsReverseX = isReverseX;
			image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss1);
			image.Frame.Width = 128;
			image.Frame.Height = 32;
			image.Frame.Index = 0;
			image.Hotspot.X = 64f;
			image.Hotspot.Y = 16f;
			image.IsReverseX = IsReverseX;
			imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss1Damage);
			imageDamage.Frame.Width = 128;
			imageDamage.Frame.Height = 32;
			imageDamage.Hotspot.X = 64f;
			imageDamage.Hotspot.Y = 16f;
			imageDamage.IsReverseX = IsReverseX;
			imageDamage.Frame.Index = 0;
			X = x;
			Y = y;
			this.baseEnemy = baseEnemy;
			heavyWaitForShock = 0.95f;
			// Hard level gives 130 hp; every other level gives 100.
			if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
			{
				hp = (hpMax = 130f);
			}
			else
			{
				hp = (hpMax = 100f);
			}
			status = Status.In;
			statusCounter = new LimitCounter();
			statusCounter.Start();
			// The armor is added as a child enemy, so this turret's Draw loop draws it over the
			// turret sprite.
			ammor = new EnemyB01_GunArmor(container, x, y, listener, this, this.player);
			childEnemys.Add(ammor);
			gun = ((!IsReverseX) ? new VulcanGun(gameContainer, this, -50f, 0f, listener, player) : new VulcanGun(gameContainer, this, 50f, 0f, listener, player));
			// The offset is kept as a range and an angle so Update can add the body's current
			// rotation to the angle.
			baseRenge = Math.Sqrt(baseFromX * baseFromX + baseFromY * baseFromY);
			baseAngle = Math.Atan2(baseFromY, baseFromX);
			this.baseEnemy.AddGuns(this);
			isDrop = false;
			dropCounter = new LimitCounter();
		}

		public override void Draw(int frame, StageEnvironment environment)
		{
			SetDefaultColor(image, environment);
			image.Draw();
			foreach (Enemy childEnemy in childEnemys)
			{
				childEnemy.Draw(frame, environment);
			}
			// The damage overlay is drawn over the body and armor with alpha taken from
			// damageLimitCount.Ratio, so it shows only while that counter runs.
			if (!damageLimitCount.IsFinish)
			{
				imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255f);
				imageDamage.Draw();
			}
			gun.Draw(frame);
		}

		public void Fire()
		{
			// A call fires only while the turret is alive and only when the random draw is 0, so
			// not every call fires.
			if (IsAlive && gameContainer.Random.Get(0, 2) == 0)
			{
				gun.Fire();
			}
		}

		public override void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame, environment);
			// Once dropped, the turret no longer follows the body or updates its gun. It moves by
			// its own velocity, and 0.1 is added to the downward speed each frame.
			if (isDrop)
			{
				X += dropMoveX;
				Y += dropMoveY;
				dropMoveY += 0.1f;
				// Spin per frame is dropMoveRotate scaled by (1 - dropCounter.Ratio).
				Rotate += dropMoveRotate * (1f - dropCounter.Ratio);
				if (!dropCounter.IsFinish)
				{
					dropCounter.Update();
					// While the counter runs, a random draw of 0 sets the turret burning for 30
					// frames with an explosion and a sound. When the counter ends, one last
					// explosion plays and the turret finishes.
					if (gameContainer.Random.Get(0, 30) == 0)
					{
						burnCounter.Start(30);
						stageListener.CreateEffect(new BreakExplodeEffect(gameContainer, X, Y, 10, gameContainer.Random.Get(300, 1000) / 100f));
						gameContainer.Resouce.SoundExplosion.Play();
					}
					if (dropCounter.IsFinish)
					{
						stageListener.CreateEffect(new BreakExplodeEffect(gameContainer, X, Y, 10, gameContainer.Random.Get(300, 1000) / 100f));
						gameContainer.Resouce.SoundExplosion.Play();
						IsFinish = true;
					}
				}
				return;
			}
			// Example: an offset of (0, 100) gives range 100 and angle π/2. With the body
			// unrotated, the turret sits 100 below the body's origin and Rotate is π.
			X = baseEnemy.X + (float)Math.Cos(baseAngle + baseEnemy.Rotate) * baseRenge;
			Y = baseEnemy.Y + (float)Math.Sin(baseAngle + baseEnemy.Rotate) * baseRenge;
			Rotate = baseEnemy.Rotate + baseAngle + (float)Math.PI / 2f;
			gun.Update(frame);
			// A destroyed turret that is still attached keeps flickering: whenever its burn has
			// ended, a random draw of 0 restarts it for a draw of 5 to 10 frames.
			if (!IsAlive && burnCounter.IsFinish && gameContainer.Random.Get(0, 30) == 0)
			{
				burnCounter.Start(gameContainer.Random.Get(5, 10));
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
			// Releases the gun and the armor plate that this turret created.
			gun.Unload();
			ammor.Unload();
		}

		public override void Destroyed()
		{
		}

		public override void Damage(float damage)
		{
			// The hp > 0 guard means only the hit that takes hp to zero or below breaks the armor.
			// That hit also throws three explosions scattered within 50 horizontally and 20
			// vertically.
			if (hp > 0f)
			{
				base.Damage(damage);
				if (hp <= 0f)
				{
					ammor.BreakForBodyBroken();
					for (int i = 0; i < 3; i++)
					{
						stageListener.CreateEffect(new BreakExplodeEffect(gameContainer, X + gameContainer.Random.Get(-50, 50), Y + gameContainer.Random.Get(-20, 20), 10, gameContainer.Random.Get(300, 1000) / 100f, gameContainer.Random.Get(0, 7)));
						gameContainer.Resouce.SoundExplosion.Play();
					}
				}
			}
		}

		public void Drop()
		{
			// Starts a 90-frame fall. Horizontal speed is a draw between -30 and 30 divided by 10,
			// so at most 3 either way. Vertical speed starts from a draw between -2 and 0, so it
			// is never downward at first. Spin is a draw between -10 and 10 divided by 100.
			dropCounter.Start(90);
			dropMoveX = gameContainer.Random.Get(-30, 30) / 10f;
			dropMoveY = gameContainer.Random.Get(-2, 0);
			dropMoveRotate = gameContainer.Random.Get(-10, 10) / 100f;
			isDrop = true;
		}
	}
}

/*
 * Models one of four armour pieces of the sixth boss, which move with the boss body and take hits
 * for it. Update reads the body's status each frame and, per phase, either spreads out or pulls in
 * around the body, orbits it at a fixed radius, or flies to random points and fires a vulcan.
 * SetStatus must be called with the same phase the body enters, because only it turns the part on
 * or off and resets the spread distance that Open and Close then change. Hits on an active part
 * are passed to the body.
 */
using System;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Effect;
using IrisiumApp.Player;
using IrisiumApp.Stage;
using IrisiumApp.Enemy.Weapon;
using IrisiumApp.Player.Bullet;
namespace IrisiumApp.Enemy
{
	// ボスの隔壁
	public class EnemyB06_Part : Enemy
	{
		/// <summary>
		/// Normal sprite; imageDamage below uses frame 2 of the same sheet as a hit flash drawn on
		/// top of it.
		/// </summary>
		private ImageChain image;
		private ImageChain imageDamage;
		private float destroyedRotate;
		private LimitCounter statusCounter;
		private float differenceLevelY;
		private float rotatePower;
		private int rotateCounter;
		private float moveTargetX;
		private float moveTargetY;
		private LimitCounter moveCounter;
		/// <summary>
		/// The boss body whose position, rotation, status and status counter drive this part's
		/// movement, and which takes the damage this part receives.
		/// </summary>
		private EnemyB06 enemyBody;
		/// <summary>
		/// The part's angle around the body, set once from its index.
		/// </summary>
		private float baseRotate;
		/// <summary>
		/// Extra distance from the body, grown during Open and shrunk during Close.
		/// </summary>
		private float joinRenge;
		private VulcanGun valcan;
		private bool isActive;

		public override IrisiumApp.Container.ScoreType ScoreType
		{
			get
			{
				return ScoreType.Score_1000;
			}
		}
		public override float X { get; protected set; }
		public override float Y { get; protected set; }
		public override float Rotate
		{
			get { return image.Rotate; }
			protected set
			{
				image.Rotate = value;
				imageDamage.Rotate = value;
			}
		}
		public override bool IsCanMissileLock
		{
			get { return isActive; }
		}

		public EnemyB06_Part(IrisiumApp.Container.GameContainer container, IStageListener listener, Player.Player player, EnemyB06 enemyBody,int index)
			:base(container,listener,player)
		{
			this.X = 0;
			this.Y = 0;
			this.enemyBody = enemyBody;

			// Spaces the four parts a quarter turn apart: index 0 gives -PI, 1 gives -PI/2, 2
			// gives 0, 3 gives PI/2.
			baseRotate = (float)Irisium.Math.PI * 2.0f / 4.0f * index - (float)Irisium.Math.PI;

			image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss6Body);
			image.Frame.Width = 64;
			image.Frame.Height = 64;
			image.Hotspot.X = 32.0f;
			image.Hotspot.Y = 32.0f;
			image.Scale.X = 1.0f;
			image.Scale.Y = 1.0f;

			imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss6Body);
			imageDamage.Frame.Width = 64;
			imageDamage.Frame.Height = 64;
			imageDamage.Hotspot.X = 32.0f;
			imageDamage.Hotspot.Y = 32.0f;
			imageDamage.Scale.X = 1.0f;
			imageDamage.Scale.Y = 1.0f;
			imageDamage.Frame.Index = 2;

			heavyWaitForShock = 0.95f;

			this.hp = hpMax = 1000.0f;
			statusCounter = new LimitCounter();
			statusCounter.Start(90);
			differenceLevelY = 0.0f;
			rotateCounter = 0;
			rotatePower = 0.0f;
			moveCounter = new LimitCounter();
			moveTargetX = 500.0f;
			moveTargetY = 250.0f;

			valcan = new VulcanGun(gameContainer,this,0.0f,0.0f,stageListener,this.player);
			isActive = false;
		}

		public void Initalize()
		{
						
		}
		public override void Draw(int frame, StageEnvironment environment)
		{
			if (!isActive) return;
			// A destroyed part is tinted by the stage lighting values, scaled to at most 100,
			// before drawing.
			if (!IsAlive)
			{
				image.Color.Red = (int)(100.0f * environment.BlueLight.Value);
				image.Color.Green = (int)(100.0f * environment.GreenLight.Value);
				image.Color.Blue = (int)(100.0f * environment.BlueLight.Value);
				
			}
			image.Draw(X, Y + differenceLevelY);

			// The damage flash is drawn over the sprite while damageLimitCount runs, with alpha
			// 255 times its Ratio.
			if (!damageLimitCount.IsFinish)
			{
				imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255.0f);
				imageDamage.Draw(X, Y + differenceLevelY);
			}

			foreach (Enemy i in childEnemys)
			{
				i.Draw(frame,environment);
			}
		}
		/// <summary>
		/// Sets only activity and spread distance: Open starts the spread at 0, Close starts it at
		/// 250, and the phases that turn the part off also hide its sprite.
		/// </summary>
		public void SetStatus(EnemyB06.Status status)
		{
			switch (status)
			{
				case EnemyB06.Status.Wait:
					isActive = false;
					break;
				case EnemyB06.Status.Open:
					isActive = true;
					joinRenge = 0;
					break;
				case EnemyB06.Status.Close:
					isActive = true;
					joinRenge = 250.0f;
					break;
				case EnemyB06.Status.CircleCharge:
					isActive = true;
					break;
				case EnemyB06.Status.Cutter:
					isActive = false;
					break;
				case EnemyB06.Status.BlinkOut:
					isActive = false;
					break;
				case EnemyB06.Status.BlinkIn:
					isActive = false;
					break;
				case EnemyB06.Status.BlinkInForFlare:
					isActive = false;
					break;
				case EnemyB06.Status.Flare:
					isActive = false;
					break;
			}


			if (!isActive) image.Color.Alpha = 0;

		}
		public override void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame,environment);
			// Alpha is restored every frame while active, undoing the zero set by SetStatus.
			if (isActive) image.Color.Alpha = 255;

			valcan.Update(frame);

			statusCounter.Update();
			switch (enemyBody.status)
			{
				case EnemyB06.Status.Open:
					// Each Open frame adds 1 plus three times the body's counter Ratio, so the
					// part slides further out as the phase goes on.
					joinRenge += enemyBody.statusCounter.Ratio*3+1.0f;
					
					float v = 25.0f + joinRenge;
					// Polar placement around the body; the extra -3PI/4 is added to every phase's
					// angle so the orbit positions match.
					X = enemyBody.X + (float)Irisium.Math.Cos((enemyBody.Rotate + baseRotate) - (float)Irisium.Math.PI / 4.0f * 3.0f) * v;
					Y = enemyBody.Y + (float)Irisium.Math.Sin((enemyBody.Rotate + baseRotate) - (float)Irisium.Math.PI / 4.0f * 3.0f) * v;
					Rotate = enemyBody.Rotate+baseRotate;
					break;
				case EnemyB06.Status.SplushAttack:
					moveCounter.Update();
					// When the move counter ends, a new random target is picked, the wait until
					// the next pick is set from Get(5, 30) and the vulcan fires once.
					if (moveCounter.IsFinish)
					{
						moveTargetX = gameContainer.Random.Get(400, 800);
						moveTargetY = gameContainer.Random.Get(0, 480);
						moveCounter.Start(gameContainer.Random.Get(5, 30));
						valcan.Fire();
					}
					// Moves a tenth of the remaining distance each frame, so the part slows as it
					// nears the target.
					X = X - (X -moveTargetX)/10.0f;
					Y = Y - (Y -moveTargetY)/10.0f;
					float difX = player.X - X;
					float difY = player.Y - Y;
					// Faces the player, with a -PI/4 offset.
					Rotate = (float)Irisium.Math.Atan2(difY, difX) - (float)Irisium.Math.PI / 4.0f * 1.0f;

					break;
				case EnemyB06.Status.Close:
					// On Hard the spread shrinks by 0.6 each frame instead of 0.8, so the part
					// closes in faster; from 250 it is about 19 after five frames rather than
					// about 82.
					if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
					{
						joinRenge *= 0.6f;
					}
					else
					{
						joinRenge *= 0.8f;
					}
					float v2 = 50.0f + joinRenge;
					moveTargetX = enemyBody.X + (float)Irisium.Math.Cos((enemyBody.Rotate + baseRotate) - (float)Irisium.Math.PI / 4.0f * 3.0f) * v2;
					moveTargetY = enemyBody.Y + (float)Irisium.Math.Sin((enemyBody.Rotate + baseRotate) - (float)Irisium.Math.PI / 4.0f * 3.0f) * v2;
					X = X - (X - moveTargetX) / 10.0f;
					Y = Y - (Y - moveTargetY) / 10.0f;
					Rotate = enemyBody.Rotate + baseRotate;
					break;
				case EnemyB06.Status.CircleCharge:
					moveTargetX = enemyBody.X + (float)Irisium.Math.Cos((enemyBody.Rotate + baseRotate) - (float)Irisium.Math.PI / 4.0f * 3.0f) * 200.0f;
					moveTargetY = enemyBody.Y + (float)Irisium.Math.Sin((enemyBody.Rotate + baseRotate) - (float)Irisium.Math.PI / 4.0f * 3.0f) * 200.0f;
					// CircleCharge keeps a 200-pixel radius and closes a third of the gap each
					// frame, following the body more tightly than Close.
					X = X - (X - moveTargetX) / 3.0f;
					Y = Y - (Y - moveTargetY) / 3.0f;
					Rotate = enemyBody.Rotate + baseRotate;
					break;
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
			valcan.Unload();
		}
		public override void Destroyed()
		{

			base.Destroyed();
		}
		/// <summary>
		/// Inactive parts ignore damage. The part's own hp is not reduced here; the damage goes to
		/// the body, and the flash counter restarts.
		/// </summary>
		public override void Damage(float damage)
		{
			if (!isActive) return;
			rotatePower += damage / 100.0f;
			if(rotatePower>0.1f) rotatePower = 0.1f;

			enemyBody.Damage(damage);
			damageLimitCount.Start();
			
		}

		/// <summary>
		/// Each weapon uses a 30-pixel hit radius, and inactive parts report no hit.
		/// </summary>
		public override bool CollisionCheckMachingun(MachinegunBullet bullet)
		{
			if (!isActive) return false;
			return CollisionCheck.Renge(X, Y, bullet.X, bullet.Y, 30.0f);
		}
		public override bool CollisionCheckShotgun(ShotgunBullet bullet)
		{
			if (!isActive) return false;
			return CollisionCheck.Renge(X, Y, bullet.X, bullet.Y, 30.0f);
		}
		public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
		{
			if (!isActive) return false;
			return CollisionCheck.Renge(X, Y, rifleBulletX, rifleBulletY, 30.0f);
		}
		public override bool CollisionCheckRocket(RocketBullet bullet)
		{
			if (!isActive) return false;
			return CollisionCheck.Renge(X, Y, bullet.X, bullet.Y, 30.0f);
		}

		
	}
}

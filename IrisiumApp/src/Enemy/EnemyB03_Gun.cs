/*
 * A destructible gun carried at the end of the boss arm, which its owner positions every frame.
 * Fire starts a short burst of random length, and on each Update during the burst the gun calls
 * the vulcan's Fire. While alive, the gun turns toward the player with a slow wobble. Destroyed
 * starts a spell of small explosions, and Drop sends the gun falling until dropCounter ends, when
 * it explodes and sets IsFinish.
 */
using IrisiumApp.Player;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using IrisiumApp.Container;
using IrisiumApp.Stage;
using IrisiumApp.Player.Bullet;
using Irisium;
using IrisiumApp.Enemy.Bullet;
using IrisiumApp.Effect;
using IrisiumApp.Enemy.Weapon;

namespace IrisiumApp.Enemy
{
	
	public class EnemyB03_Gun : EnemyLittleFlyer
	{
		override public ScoreType ScoreType
		{
			get { return ScoreType.Score_500; }
		}
		
		override public float X
		{
			get;
			protected set;
		}
		
		override public float Y
		{
			get;
			protected set;
		}
		
		/// <summary>
		/// Both images are rotated together so the damage flash stays aligned.
		/// </summary>
		override public float Rotate
		{
			get { return image.Rotate; }
			protected set
			{
				image.Rotate = value;
				imageDamage.Rotate = value;
			}
		}
		
		private ImageChain image;
		private ImageChain imageDamage;
		private float destroyedRotate;
		
		private LimitCounter statusCounter;
		
		private LimitCounter dropCounter;
		private float dropMoveY;
		private float dropMoveX;
		private float dropMoveRotate;
		private bool isDrop;
		
		private float shockX;
		
		private LimitCounter explodeCounter;
		
		private VulcanGun vulcan;
		
		private LimitCounter fireingCounter;
		
		/// <summary>
		/// Phase of the aim wobble, started at a random value so the two guns differ, then advanced
		/// by small random steps.
		/// </summary>
		private float randomAngleSeed;
		
		public EnemyB03_Gun(GameContainer container,  IStageListener listener, Player.Player player) : base(container, listener, player)
		{
			image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss34);
			image.Frame.Width = 128;
			image.Frame.Height = 32;
			image.Frame.Index = 4;
			image.Hotspot.X = 100f;
			image.Hotspot.Y = 20f;
			imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss34Damage);
			imageDamage.Frame.Width = 128;
			imageDamage.Frame.Height = 32;
			imageDamage.Frame.Index = 4;
			imageDamage.Hotspot.X = 100f;
			imageDamage.Hotspot.Y = 20f;
			
			heavyWaitForShock = 0.95f;
			// Hard difficulty gives 300 hp; any other level gives 180.
			if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
			{
				hp = hpMax = 300f;
			}
			else
			{
				hp = hpMax = 180f;
			}
			
			statusCounter = new LimitCounter();
			statusCounter.Start();

			isDrop = false;
			dropCounter = new LimitCounter();
			
			explodeCounter = new LimitCounter();
			
			shockX = 0f;
			
			vulcan = new VulcanGun(gameContainer, this, -100f, -10, listener, player);
			
			fireingCounter = new LimitCounter();
			
			randomAngleSeed = gameContainer.Random.Get(0, 100);
		}
		
		override public void Draw(int frame, StageEnvironment environment)
		{
			if (!IsAlive)
			{
				image.Color.Red = (int)(100f * environment.BlueLight.Value);
				image.Color.Green = (int)(100f * environment.GreenLight.Value);
				image.Color.Blue = (int)(100f * environment.BlueLight.Value);
			}
			float bufRotate = image.Rotate;
			image.Draw(X + shockX, Y);
			if (!damageLimitCount.IsFinish)
			{
				imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255f);
				imageDamage.Draw(X + shockX, Y);
			}
			
			foreach (Enemy e in childEnemys)
			{
				e.Draw(frame, environment);
			}
			
			vulcan.Draw(frame);
		}
		
		public void PositionUpdate(float x, float y)
		{
			X = x;
			Y = y;
		}
		
		/// <summary>
		/// Ignored while dead or while burnCounter runs. A new call restarts the burst timer, so
		/// bursts do not stack.
		/// </summary>
		public void Fire()
		{
			if (IsAlive && burnCounter.IsFinish)
			{
				fireingCounter.Start(gameContainer.Random.Get(5, 40));
			}
		}
		
		private void FireCannon(float revX, float revY, float rotate)
		{
			float ang = (float)Irisium.Math.Atan2(revY, revX);
			float len = (float)Irisium.Math.Sqrt(revX * revX + revY * revY);
			
			float canonPointX = X + (float)Irisium.Math.Cos(ang + Rotate) * len;
			float canonPointY = Y + (float)Irisium.Math.Sin(ang + Rotate) * len;
			
			stageListener.CreateEnemyBullet(new EnemyBulletCanon(gameContainer, stageListener, canonPointX, canonPointY, rotate));
		}
		
		override public void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame, environment);
			
			vulcan.Update(frame);
			
			fireingCounter.Update();
			if (!fireingCounter.IsFinish)
			{
				vulcan.Fire();
			}
			
			// shockX decays by 20% each frame.
			shockX *= 0.8f;
			if (isDrop)
			{
				X += dropMoveX;
				Y += dropMoveY;
				dropMoveY += 0.8f;
				// Spin is scaled by 1 - dropCounter.Ratio.
				Rotate += dropMoveRotate * (1f - dropCounter.Ratio);
				
				if (!dropCounter.IsFinish)
				{
					dropCounter.Update();
					// During the fall, random bursts start a burn, an explosion effect and a
					// sound.
					if (gameContainer.Random.Get(0, 30) == 0)
					{
						burnCounter.Start(30);
						stageListener.CreateEffect(new BreakExplodeEffect(gameContainer, X, Y, 10, gameContainer.Random.Get(300, 1000) / 100f));
						gameContainer.Resouce.SoundExplosion.Play();
					}
					
					// The timer's end gives a final explosion and sets IsFinish.
					if (dropCounter.IsFinish)
					{
						stageListener.CreateEffect(new BreakExplodeEffect(gameContainer, X, Y, 10, gameContainer.Random.Get(300, 1000) / 100f));
						gameContainer.Resouce.SoundExplosion.Play();
						IsFinish = true;
					}
				}
			}
			else
			{
				if (!destroyedCounter.IsFinish)
				{
					destroyedRotate += 0.003f;
					Y += (destroyedCounter.Count - destroyedCounter.Count) / 20f;
					image.Rotate += destroyedRotate;
				}
			}
			
			// A dead gun keeps starting short burns at random.
			if (!IsAlive)
			{
				if (burnCounter.IsFinish)
				{
					if (gameContainer.Random.Get(0, 30) == 0)
					{
						burnCounter.Start(gameContainer.Random.Get(5, 10));
					}
				}
			}
			
			X += ShockPowerX;
			Y += ShockPowerY;
			
			if (IsAlive)
			{
				// Aim follows Atan2(Y - player.Y, X - player.X) plus a cosine wobble of at most
				// 0.3.
				randomAngleSeed += gameContainer.Random.Get(0, 100) / 2000f;
				float dx = X - player.X;
				float dy = Y - player.Y;
				Rotate = (float)Irisium.Math.Atan2(dy, dx) + (float)Irisium.Math.Cos(randomAngleSeed) * 0.3f;
			}
			
			explodeCounter.Update();
			// While explodeCounter runs, a random roll can add a cluster of mini explosions up to
			// 100 left of the gun and 30 above or below it.
			if (!explodeCounter.IsFinish && gameContainer.Random.Get(0, 10) == 0)
			{
				gameContainer.Resouce.SoundExplosion.Play();
				float effectX = gameContainer.Random.Get(-100, 0) + X;
				float effectY = gameContainer.Random.Get(-30, 30) + Y;
				// The loop bound calls Random.Get on every test, so the number of effects is
				// settled as the loop runs.
				for (int i = 0; i < gameContainer.Random.Get(3, 6); i++)
				{
					stageListener.CreateEffect(new BreakMiniExplodeEffect(gameContainer, effectX, effectY, gameContainer.Random.Get(300, 1000) / 100f));
				}
			}
			
			
		}
		
		override protected float LifeDrawPointX
		{
			get { return X; }
		}
		
		override protected float LifeDrawPointY
		{
			get { return Y; }
		}
		
		override public void Unload()
		{
			vulcan.Unload();
		}

		/// <summary>
		/// This only starts the explosion spell that Update plays while explodeCounter runs.
		/// </summary>
		override public void Destroyed()
		{
			explodeCounter.Start(100);
		}

		public void Drop()
		{
			dropCounter.Start(90);
			// Same launch ranges as the bars: about -8 to 5 across, -10 to -5 vertically, and spin
			// of up to about 0.1.
			dropMoveX = gameContainer.Random.Get(-80, 50) / 10f;
			dropMoveY = gameContainer.Random.Get(-100, -50) / 10f;
			dropMoveRotate = gameContainer.Random.Get(-10, 10) / 100f;
			isDrop = true;
		}
		
	}
}

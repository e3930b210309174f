/*
 * A boss enemy built from separately created parts: three tires, three missile launchers, two guns
 * on jointed arms of bars, a laser and a triple cannon. Initalize creates the parts and registers
 * all but the bars with the stage listener, so it must run after construction and before Update,
 * Unload or Destroyed, which index the part lists by fixed counts. Each Update runs a status
 * machine that alternates a Wait period with one attack phase. It then moves every part relative
 * to the body's X, Y and a per-frame vertical jitter. Losing tires shakes the body and pulls its
 * right-hand limit left, and Destroyed makes every part drop.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using IrisiumApp.Container;
using IrisiumApp.Stage;
using IrisiumApp.Player;
using IrisiumApp.Player.Bullet;
using Irisium;
using IrisiumApp.Enemy.Weapon;

namespace IrisiumApp.Enemy
{
	
	public class EnemyB03 : EnemyLittleFlyer
	{
		override public ScoreType ScoreType
		{
			get { return ScoreType.Score_1000; }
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
		/// Writes go to both images so the damage overlay keeps the body's angle; reads come from
		/// image.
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
		/// <summary>
		/// Spin speed added to image.Rotate each frame while destroyedCounter runs; it grows by
		/// 0.003 per frame, so the spin speeds up.
		/// </summary>
		private float destroyedRotate;
		
		private Status status;
		/// <summary>
		/// Times the Wait period and the gun and missile phases; laser and cannon phases end on the
		/// part's own state instead.
		/// </summary>
		private LimitCounter statusCounter;
		
		private EnergyGun energyGun;
		
		private float moveTargetX;
		private float moveTargetY;
		
		private List<EnemyB03_Tire> tires;
		private List<EnemyB03_MissileLuncher> missileLuncher;
		private EnemyB03_TripleCanon tripleCanon;
		private EnemyB03_Lazer lazer;
		
		private List<EnemyB03_Bar> bars;
		private List<EnemyB03_Gun> guns;
		
		
		/// <summary>
		/// Vertical jitter, recomputed on each live frame and added to the body and to the upper
		/// parts so they shake together; tires ignore it.
		/// </summary>
		private float differenceLevelY;
		
		private float shockX;
		
		/// <summary>
		/// Live tires counted on the last live Update; it starts at 3 so the body counts as intact
		/// before the first count.
		/// </summary>
		private int lastTireCount;
		
		/// <summary>
		/// While any player rocket is active, each gun gets an extra chance to fire every frame.
		/// </summary>
		private RocketBulletManager playerRockets;
		
		public EnemyB03(GameContainer container, float x, float y, IStageListener listener, Player.Player player, RocketBulletManager playerRockets) : base(container, listener, player)
		{
			X = x;
			Y = y;
			
			this.playerRockets = playerRockets;
			
			// Both images use the same 128x64 frame, centre hotspot and 1.2 scale, so the damage
			// flash lies exactly over the body.
			image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss34);
			image.Frame.Width = 128;
			image.Frame.Height = 64;
			image.Hotspot.X = 64f;
			image.Hotspot.Y = 32f;
			image.Scale.X = 1.2f;
			image.Scale.Y = 1.2f;
			imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss34Damage);
			imageDamage.Frame.Width = 128;
			imageDamage.Frame.Height = 64;
			imageDamage.Hotspot.X = 64f;
			imageDamage.Hotspot.Y = 32f;
			imageDamage.Scale.X = 1.2f;
			imageDamage.Scale.Y = 1.2f;
			imageDamage.Frame.Index = 0;
			
			heavyWaitForShock = 0.95f;
			hp = hpMax = 500;
			
			status = Status.Wait;
			statusCounter = new LimitCounter();
			// The opening Wait lasts until this 90-count timer finishes.
			statusCounter.Start(90);
			
			tires = new List<EnemyB03_Tire>();
			missileLuncher = new List<EnemyB03_MissileLuncher>();
			
			energyGun = new EnergyGun(gameContainer, this, -10, 0, listener, player);
			
			guns = new List<EnemyB03_Gun>();
			
			bars = new List<EnemyB03_Bar>();
			
			differenceLevelY = 0f;
			lastTireCount = 3;
		}
		
		/// <summary>
		/// Must be called once: guns, bars and missileLuncher are later indexed as 2, 4 and 3
		/// items, and lazer and tripleCanon are used without null checks.
		/// </summary>
		public void Initalize()
		{
			for (int i = 0; i < 3; i++)
			{
				EnemyB03_Tire tire = new EnemyB03_Tire(gameContainer, stageListener, player);
				tires.Add(tire);
				stageListener.CreateEnemy(tire);
			}
			for (int i = 0; i < 3; i++)
			{
				// Each launcher gets its own angle argument: -1.3, -1.0 and -0.7 for i = 0, 1, 2.
				EnemyB03_MissileLuncher luncher = new EnemyB03_MissileLuncher(gameContainer, stageListener, player, -1.3f + 0.3f * i);
				missileLuncher.Add(luncher);
				stageListener.CreateEnemy(luncher);
			}
			for (int i = 0; i < 2; i++)
			{
				EnemyB03_Gun gun = new EnemyB03_Gun(gameContainer, stageListener, player);
				guns.Add(gun);
				stageListener.CreateEnemy(gun);
			}
			
			// Bars are not enemies; this class updates and draws them itself. Bars 0 and 1 form
			// the arm for guns[0], and bars 2 and 3 form the arm for guns[1]. Each base angle is
			// the top of that bar's swing range.
			bars.Add(new EnemyB03_Bar(gameContainer, -1));
			bars.Add(new EnemyB03_Bar(gameContainer, -2.5f));
			bars.Add(new EnemyB03_Bar(gameContainer, -1));
			bars.Add(new EnemyB03_Bar(gameContainer, -2.5f));
			
			lazer = new EnemyB03_Lazer(gameContainer, stageListener, player);
			stageListener.CreateEnemy(lazer);
			
			tripleCanon = new EnemyB03_TripleCanon(gameContainer, stageListener, player);
			stageListener.CreateEnemy(tripleCanon);
		}
		
		override public void Draw(int frame, StageEnvironment environment)
		{
			if (!IsAlive)
			{
				image.Color.Red = (int)(100f * environment.BlueLight.Value);
				image.Color.Green = (int)(100f * environment.GreenLight.Value);
				image.Color.Blue = (int)(100f * environment.BlueLight.Value);
			}
			image.Draw(X, Y + differenceLevelY);
			// The flash fades with damageLimitCount.Ratio; a ratio of 0.5 gives alpha 127.
			if (!damageLimitCount.IsFinish)
			{
				imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255f);
				imageDamage.Draw(X, Y + differenceLevelY);
			}
			
			foreach (EnemyB03_Bar bar in bars)
			{
				if (bar != null) bar.Draw(frame, environment, IsAlive);
			}
			
			// Tires, launchers, guns, laser and cannon go through stageListener.CreateEnemy, so they are
			// drawn only if they appear in childEnemys.
			foreach (Enemy e in childEnemys)
			{
				e.Draw(frame, environment);
			}
			
			
			energyGun.Draw(frame);
			
		}
		
		override public void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame, environment);
			
			energyGun.Update(frame);
			
			if (IsAlive)
			{
				
				differenceLevelY = 0f;
				// A lost tire makes the body tilt and shake harder every frame, and it forces the
				// player's high vernier back to normal.
				if (lastTireCount < 3)
				{
					// A tilt of about -0.5 to -0.7, drawn again each frame.
					Rotate = (float)(gameContainer.Random.Get(5, 7) / -10f);
					differenceLevelY = gameContainer.Random.Get(-6, 6);
					if (player.VernierStatus == Vernier.Status.HighVernier) player.ChangeVernierStatus(Vernier.Status.Normal);
				}
				else
				{
					// With all tires, a smaller jitter appears only on frames where the random
					// roll is 0.
					if (gameContainer.Random.Get(0, 3) == 0) differenceLevelY = gameContainer.Random.Get(-3, 3);
				}
				
			}
			
			if (!destroyedCounter.IsFinish)
			{
				destroyedRotate += 0.003f;
				Y += (destroyedCounter.Count - destroyedCounter.Count) / 20f;
				image.Rotate += destroyedRotate;
			}
			
			statusCounter.Update();
			switch (status)
			{
			case Status.Wait:
				if (statusCounter.IsFinish)
				{
					// A random value selects one of four phases. Laser and cannon start firing at
					// once, and gun and missile phases get a random duration on statusCounter.
					switch (gameContainer.Random.Get(0, 4))
					{
					case 0:
						status = Status.FireLazer;
						lazer.Fire();
						break;
					case 1:
						status = Status.FireCanon;
						tripleCanon.Fire();
						break;
					case 2:
						status = Status.FireGun;
						statusCounter.Start(gameContainer.Random.Get(90, 120));
						break;
					case 3:
						status = Status.FireMissile;
						statusCounter.Start(gameContainer.Random.Get(20, 70));
						break;
					}
				}
				break;
			case Status.FireLazer:
				// The phase also ends if the laser is destroyed, so a dead part cannot keep the
				// machine in this phase.
				if (!lazer.IsAlive || !lazer.IsFireing)
				{
					status = Status.Wait;
					statusCounter.Start(gameContainer.Random.Get(10, 30));
				}
				for (int i = 0; i < 2; i++)
				{
					EnemyB03_Gun gun = guns[i];
					if (gun.IsAlive && gameContainer.Random.Get(0, 100) == 0)
					{
						gun.Fire();
					}
				}
				break;
			case Status.FireCanon:
				if (!tripleCanon.IsAlive || !tripleCanon.IsFireing)
				{
					status = Status.Wait;
					statusCounter.Start(gameContainer.Random.Get(10, 30));
				}
				for (int i = 0; i < 2; i++)
				{
					EnemyB03_Gun gun = guns[i];
					if (gun.IsAlive && gameContainer.Random.Get(0, 150) == 0)
					{
						gun.Fire();
					}
				}
				break;
			case Status.FireGun:
				// The phase ends on any frame where neither gun fires. Each gun fires only on a 0
				// from Random.Get(0, 40), so most frames have no shot and the phase usually ends
				// long before statusCounter does.
				bool anyGunFired = false;
				for (int i = 0; i < 2; i++)
				{
					EnemyB03_Gun gun = guns[i];
					if (gun.IsAlive && gameContainer.Random.Get(0, 40) == 0)
					{
						gun.Fire();
						anyGunFired = true;
					}
				}
				if (statusCounter.IsFinish || !anyGunFired)
				{
					status = Status.Wait;
					statusCounter.Start(gameContainer.Random.Get(10, 30));
				}
				break;
			case Status.FireMissile:
				bool keepMissilePhase = false;
				// A launcher is tried only every 10th frame, and the first one whose Fire returns
				// true wins. On other frames keepMissilePhase is forced true so that the idle
				// frames do not end the phase.
				if (frame % 10 == 0)
				{
					for (int i = 0; i < 3; i++)
					{
						EnemyB03_MissileLuncher luncher = missileLuncher[i];
						if (luncher.Fire())
						{
							keepMissilePhase = true;
							break;
						}
					}
				}else keepMissilePhase = true;
				// On a 10th frame where every launcher's Fire returns false, for example when none
				// can fire, the phase ends early.
				if (statusCounter.IsFinish || !keepMissilePhase)
				{
					status = Status.Wait;
					statusCounter.Start(gameContainer.Random.Get(10, 30));
				}
				break;
			}
			
			if (playerRockets.ActiveCount > 0)
			{
				for (int i = 0; i < 2; i++)
				{
					EnemyB03_Gun gun = guns[i];
					if (gun.IsAlive && gameContainer.Random.Get(0, 20) == 0)
					{
						gun.Fire();
					}
				}
			}
			
			// Right-hand limit: 700 with three tires, 570 with two, 440 with one and 310 with
			// none. Past it, X closes 3% of the gap per frame; for example, X = 600 with two tires
			// becomes 600 + (570 - 600) * 0.03 = 599.1.
			if (X > 700 - (3 - lastTireCount) * 130)
			{
				X = (700 - (3 - lastTireCount) * 130 - X) * 0.03f + X;
			}
			// Shock push is added after the limit, so a hit can briefly push X past it.
			X += ShockPowerX;
			
			// Bars update before they are repositioned below, so each EndX and EndY still comes
			// from last frame's anchor, and the arm chain lags by one frame.
			for (int i = 0; i < 4; i++)
			{
				EnemyB03_Bar bar = bars[i];
				bar.Update(frame, environment);
			}
			
			if (IsAlive)
			{
				int aliveCount = 0;
				// aliveCount counts only weapon parts (launchers, guns, laser, cannon); tires feed
				// lastTireCount instead.
				lastTireCount = 0;
				for (int i = 0; i < 3; i++)
				{
					EnemyB03_Tire tire = tires[i];
					// Tires sit 45 below the body and 70 apart: i = 0, 1, 2 give X + 70, X and X -
					// 70.
					tire.PositionUpdate(X - (i - 1) * 70, Y + 45);
					if (tire.IsAlive) lastTireCount++;
				}
				for (int i = 0; i < 3; i++)
				{
					EnemyB03_MissileLuncher luncher = missileLuncher[i];
					if (luncher.IsAlive) aliveCount++;
					// For i = 0, 1, 2 this gives (X + 35, Y - 50), (X + 45, Y - 20) and (X + 55, Y
					// + 10), plus jitter.
					luncher.PositionUpdate(X + 35f + 10 * i, Y + (i * 30) - 50 + differenceLevelY);
				}
				// The inner bar is anchored on the body and the outer bar on the inner bar's end;
				// a dead gun freezes both bars of its arm.
				for (int i = 0; i < 4; i++)
				{
					EnemyB03_Bar bar = bars[i];
					switch (i)
					{
					case 0:
						if (!guns[0].IsAlive) bar.ArmRotateStop();
						bar.PositionUpdate(X + 30f, Y - 50 + differenceLevelY);
						break;
					case 1:
						if (!guns[0].IsAlive) bar.ArmRotateStop();
						bar.PositionUpdate(bars[0].EndX, bars[0].EndY);
						break;
					case 2:
						if (!guns[1].IsAlive) bar.ArmRotateStop();
						bar.PositionUpdate(X + 50f, Y - 30 + differenceLevelY);
						break;
					case 3:
						if (!guns[1].IsAlive) bar.ArmRotateStop();
						bar.PositionUpdate(bars[2].EndX, bars[2].EndY);
						break;
					}
				}
				for (int i = 0; i < 2; i++)
				{
					EnemyB03_Gun gun = guns[i];
					if (gun.IsAlive) ++aliveCount;
					gun.Update(frame, environment);
					switch (i)
					{
					case 0:
						// The gun sits at the tip of its arm's outer bar.
						gun.PositionUpdate(bars[1].EndX, bars[1].EndY);
						break;
					case 1:
						gun.PositionUpdate(bars[3].EndX, bars[3].EndY);
						break;
					}
				}
				
				lazer.PositionUpdate(X - 55, Y - 40f + differenceLevelY);
				if (lazer.IsAlive) ++aliveCount;
				tripleCanon.PositionUpdate(X - 20, Y + 10 + differenceLevelY);
				if (tripleCanon.IsAlive) ++aliveCount;
				
				// Once every weapon part is dead, hp is cut to 1. The hp > 1 check keeps this from
				// ever raising hp.
				if (aliveCount == 0 && hp > 1f) hp = 1f;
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
		
		/// <summary>
		/// Uses fixed counts, so it relies on Initalize having filled the lists.
		/// </summary>
		override public void Unload()
		{
			energyGun.Unload();
			for (int i = 0; i < 2; i++)
			{
				guns[i].Unload();
			}
			for (int i = 0; i < 3; i++)
			{
				missileLuncher[i].Unload();
			}
			for (int i = 0; i < 4; i++)
			{
				bars[i].Unload();
			}
		}
		
		/// <summary>
		/// After the base handling, every part, including the bars, is sent into its falling Drop
		/// motion.
		/// </summary>
		override public void Destroyed()
		{
			base.Destroyed();
			foreach (EnemyB03_Tire t in tires)
			{
				if (t != null) t.Drop();
			}
			foreach (EnemyB03_MissileLuncher l in missileLuncher)
			{
				if (l != null) l.Drop();
			}
			foreach (EnemyB03_Gun g in guns)
			{
				if (g != null) g.Drop();
			}
			foreach (EnemyB03_Bar b in bars)
			{
				if (b != null) b.Drop();
			}
			
			tripleCanon.Drop();
			lazer.Drop();
		}
		
		private enum Status
		{
			Wait,
			FireCanon,
			FireLazer,
			FireMissile,
			FireGun
		}
	}
}

/*
 * Puts a shield around another enemy that stops player bullets within 80 pixels and flashes with
 * lightning for each blocked hit. Its position always follows the equipped enemy, and it finishes
 * when that enemy finishes. Each blocked bullet calls Open, which restarts a 15-frame flash
 * counter, turns the shield toward the bullet and plays a sound. The shield and its child enemies
 * are drawn only while that counter runs, and lost hp is regained only after it ends.
 */
using System;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Effect;
using IrisiumApp.Player;
using IrisiumApp.Player.Bullet;
using IrisiumApp.Stage;
namespace IrisiumApp.Enemy
{
	//　バリア
	public class EnemyBarrier : Enemy
	{
		private Image image;
		private Image imageThunder1;
		private Image imageThunder2;
		private LimitCounter thunderCounter;
		private Enemy equipmentEnemy;
		
		public override IrisiumApp.Container.ScoreType ScoreType
		{
			get { return ScoreType.None; }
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
			}
		}
		/// <summary>
		/// X and Y read the equipped enemy's position, and the setters do nothing, so the barrier
		/// cannot be moved on its own.
		/// </summary>
		public override float X
		{
			get
			{
				return equipmentEnemy.X;
			}
			protected set
			{
			}
		}
		public override float Y
		{
			get
			{
				return equipmentEnemy.Y;
			}
			protected set
			{
			}
		}
		public override bool IsCanMissileLock
		{
			get { return false; }
		}
		
		public EnemyBarrier(GameContainer container, IStageListener listener, Player.Player player, Enemy equipmentEnemy)
			:base(container,listener,player)
		{
			image = new Image(gameContainer.Screen, container.Resouce.EnemyBarrier, this.GetType().Name + "_image");
			image.Hotspot.Center();
			image.BlendMode = BlendMode.Color;

			imageThunder1 = new Image(gameContainer.Screen, container.Resouce.EnemyBarrierThunder1, this.GetType().Name + "_imageThunder1");
			imageThunder1.Hotspot.Center();
			imageThunder1.BlendMode = BlendMode.Color;

			imageThunder2 = new Image(gameContainer.Screen, container.Resouce.EnemyBarrierThunder2, this.GetType().Name + "_imageThunder2");
			imageThunder2.Hotspot.Center();
			imageThunder2.BlendMode = BlendMode.Color;

			this.equipmentEnemy = equipmentEnemy;
			this.heavyWaitForShock = 0.95f;

			this.hp = hpMax = 100.0f;

			thunderCounter = new LimitCounter();
			thunderCounter.Start();

			

		}
		public override void Draw(int frame, StageEnvironment environment)
		{
			SetDefaultColor(image, environment);
			
			// 電撃エフェクト
			if (!thunderCounter.IsFinish)
			{
				// Each frame the shield is redrawn at a random scale from 1.2 upward and an alpha
				// of 220 times Ratio plus up to 30 extra, giving a flicker.
				float v = 1.2f + gameContainer.Random.Get(0, 10)/100.0f;
				image.Rotate = Rotate;
				image.Scale.X = v;
				image.Scale.Y = v;
				image.Color.Alpha = (int)(220.0f * thunderCounter.Ratio) + gameContainer.Random.Get(0, 30);
				image.Draw(equipmentEnemy.X, equipmentEnemy.Y);

				v = 1.0f + gameContainer.Random.Get(0, 10) / 100.0f;
				// Each lightning layer gets a random angle between 0 and 6.28 each frame.
				imageThunder1.Rotate = gameContainer.Random.Get(0, 628) / 100.0f;
				imageThunder1.Scale.X = v;
				imageThunder1.Scale.Y = v;
				imageThunder1.Color.Alpha = (int)(200.0f * thunderCounter.Ratio) + gameContainer.Random.Get(0, 50);
				imageThunder1.Draw(equipmentEnemy.X, equipmentEnemy.Y);

				v = 1.0f + gameContainer.Random.Get(0, 10) / 100.0f;
				imageThunder2.Rotate = gameContainer.Random.Get(0, 628) / 100.0f;
				imageThunder2.Scale.X = v;
				imageThunder2.Scale.Y = v;
				imageThunder2.Color.Alpha = (int)(200.0f * thunderCounter.Ratio) + gameContainer.Random.Get(0, 50);
				imageThunder2.Draw(equipmentEnemy.X, equipmentEnemy.Y);

				// Child enemies are drawn only during the flash, so they are hidden along with the
				// shield.
				foreach (Enemy i in childEnemys)
				{
					i.Draw(frame, environment);
				}

			}
		}
		public override void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame,environment);

			thunderCounter.Update();
			
			// Finishes with the equipped enemy, so the shield is removed when its owner is.
			if (equipmentEnemy.IsFinish) IsFinish = true;
			// 電撃終了後HP回復
			if (thunderCounter.IsFinish && hp < hpMax)
			{
				// Regains 3 hp per frame and can go slightly over hpMax; from 99 it reaches 102.
				hp += 3.0f;
			}

		}
		public override void Destroyed()
		{
			for (int i = 0; i < 10; i++)
			{
				// Ten break effects are spawned at the shield's centre.
				stageListener.CreateEffect(new BreakPartsBarrierEffect(gameContainer, X, Y));
			}
			gameContainer.Resouce.SoundEnegyLazerBreak.Play();

			
			base.Destroyed();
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
			image.Unload();
			imageThunder1.Unload();
			imageThunder2.Unload();
		}
		private void Open(float bulletX,float bulletY)
		{
			thunderCounter.Start(15);
			// 弾の反射の絵書き
			float dx = X - bulletX;
			float dy = Y - bulletY;
			// The angle points from the bullet toward the barrier, and the flash sprite is drawn
			// rotated by it.
			Rotate = (float)Irisium.Math.Atan2(dy, dx);

			gameContainer.Resouce.SoundShild.Play();

		}

		public override bool CollisionCheckMachingun(MachinegunBullet bullet)
		{
			// Returns true on a block so the caller counts the bullet as hitting the shield.
			bool isReturn = CollisionCheck.Renge(X, Y, bullet.X, bullet.Y, 80.0f);
			if (isReturn) Open(bullet.X,bullet.Y);
			return isReturn;
		}
		public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
		{
			bool isReturn = CollisionCheck.Renge(X, Y, rifleBulletX, rifleBulletY, 80.0f);
			if (isReturn) Open(rifleBulletX, rifleBulletY);
			return isReturn;
		}
		public override bool CollisionCheckRocket(RocketBullet bullet)
		{
			// Rockets are blocked only once they are exploding or lost, and pass through the
			// shield while in other modes.
			if ( (bullet.Mode != RocketBullet.RocketBulletMode.Explode)
			  && (bullet.Mode != RocketBullet.RocketBulletMode.Lost) )return false;
			bool isReturn = CollisionCheck.Renge(X, Y, bullet.X, bullet.Y, 80.0f);
			if (isReturn) Open(bullet.X, bullet.Y);
			return isReturn;
		}
		public override bool CollisionCheckShotgun(ShotgunBullet bullet)
		{
			bool isReturn = CollisionCheck.Renge(X, Y, bullet.X, bullet.Y, 80.0f);
			if (isReturn) Open(bullet.X, bullet.Y);
			return isReturn;
		}



	}
}

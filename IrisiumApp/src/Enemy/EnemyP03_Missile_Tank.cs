/*
 * A missile tank that drives left along the ground carrying six EnemyMissileCarrier enemies, which
 * it keeps in a row on its hull each Update. Once X falls below castPointX, picked at random
 * between 650 and 800, it casts them off one at a time, waiting 8 ticks between releases on Hard
 * or a random 15 to 30 otherwise. When all carriers are gone, or X drops below 350, it switches to
 * Out, brakes and drives off to the right. If it is destroyed first, each carrier still attached
 * is destroyed with it through DestroyForBaseBreaked.
 */
using Irisium;
using IrisiumApp.Player;
using IrisiumApp.Stage;
using IrisiumApp.Container;
using IrisiumApp.Player.Bullet;

namespace IrisiumApp.Enemy
{
	/// <summary>
	/// ミサイル戦車
	/// 
	/// 雑魚2
	/// </summary>
	public class EnemyP03_Missile_Tank : EnemyTank
	{
		/// <summary>
		/// 搭乗する数
		/// </summary>
		private static int CarrierEnemyCount = 6;


		// 画像
		private ImageChain image;
        private ImageChain imageDamage;
		private float destroyedRotate;


	
		public override ScoreType ScoreType
		{
			get { return ScoreType.Score_100; }
		}




		/// <summary>
		/// The array has CarrierEnemyCount slots, and a null slot means that carrier has been cast
		/// off or destroyed; the carriers live in the stage through CreateEnemy, not in
		/// childEnemys, so this array is the tank's only hold on them.
		/// </summary>
		private ICarrierBasedEnemy[] carrierEnemys;

		#region 状態

		/// <summary>
		/// 状態
		/// </summary>
		private enum Status
		{
			Active,
			Out
		}
		private Status status;
		private LimitCounter statusCounter;

		#endregion

		#region ENEMY - 共通

		public override float X { get; protected set; }

		public override float Y { get; protected set; }

		public override float Rotate
		{
			get { return image.Rotate; }
			protected set { image.Rotate = value; }
		}
		#endregion

		private float differenceLevelY;

		private float moveX;

		private float napalmEquipX
		{
			get { return X - 10; }
		}

		private float napalmEquipY
		{
			get { return Y + 5; }
		}

		private float castPointX;

		private LimitCounter castCounter;

		public EnemyP03_Missile_Tank(GameContainer container, float x, float y, IStageListener listener, Player.Player player)
			: base(container, listener, player)
		{
			image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittle);
			image.Frame.Width = 128;
			image.Frame.Height = 64;
			image.Frame.Index = 14;
			image.Hotspot.X = 64;
			image.Hotspot.Y = 32;

			imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittleDamage);
			imageDamage.Frame.Width = 128;
			imageDamage.Frame.Height = 64;
			imageDamage.Frame.Index = 14;
			imageDamage.Hotspot.X = 64;
			imageDamage.Hotspot.Y = 32;
			imageDamage.Frame.Index = 14;

			X = x;
			Y = y;

			heavyWaitForShock = 0.95f;
			hp = hpMax = 60;

			// In Out, a start of -4 takes about 167 steps of +0.03 to reach +1, and a start of
			// -1.5 takes about 84.
			if(gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
				moveX = -4;
			else
				moveX = -1.5f;

			status = Status.Active;
			statusCounter = new LimitCounter();
			statusCounter.Start();

			// Six carriers are made and registered with stageListener straight away. They stay attached until
			// each one is cast off.
			carrierEnemys = new ICarrierBasedEnemy[CarrierEnemyCount];
			for (int index = 0; index < CarrierEnemyCount; index++)
			{
				// Each carrier starts at angle π / -2, the same angle that UpdatePosition passes
				// while it stays attached.
				EnemyMissileCarrier item = new EnemyMissileCarrier(gameContainer, (float)Math.PI / -2, stageListener, this.player);
				stageListener.CreateEnemy(item);
				carrierEnemys[index] = item;
			}

			castCounter = new LimitCounter();
			// Releases begin only after the tank has driven left of this random X, which lies
			// between 650 and 800.
			castPointX = gameContainer.Random.Get(650, 800);
		}


		#region Enemy:Draw

		public override void Draw(int frame, StageEnvironment environment)
		{
			SetDefaultColor(image, environment);
			image.Draw(X, Y + differenceLevelY);

			foreach (Enemy item in childEnemys)
			{
				item.Draw(frame, environment);
			}


			// The damage overlay is drawn after the children, so it is painted over them as well.
			if (!damageLimitCount.IsFinish)
			{
				imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255);
				imageDamage.Draw(X, Y + differenceLevelY);
			}
		}
		#endregion

		#region Chara:Update

		public override void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame, environment);


			int count;
			int index;


			// 破壊カウント中、微妙に震える
			if (!destroyedCounter.IsFinish)
			{
				X -= 2 * (1 - destroyedCounter.Ratio);
			}



			switch (status)
			{
				#region Active
				case Status.Active:
					X += moveX;

					if (gameContainer.Random.Get(0, 5) == 0)
						differenceLevelY = gameContainer.Random.Get(-3, 3);
					else
						differenceLevelY = 0;

					// 出て来る範囲
					if (X < 350)
						status = Status.Out;

					// Counting the non-null slots lets the tank leave through Out as soon as every
					// carrier is gone, even before it reaches X 350.
					count = 0;
					for (index = 0; index < CarrierEnemyCount; index++)
					{
						if (carrierEnemys[index] != null)
							count++;
					}
					if (count == 0)
						status = Status.Out;
					
					// Y is pinned to GrandY - 28 each frame, so the bottom of the 64 px frame,
					// hotspotted at 32, sits 4 px below GrandY.
					Y = environment.GrandY - 28;
					
					break;
				#endregion

				#region Out
				case Status.Out:
					moveX += 0.03f;
					if (moveX > 1)
						moveX = 1f;
					X += moveX;
					Y = environment.GrandY - 28;
					break;
				#endregion
			}

			if(status == Status.Out)
			{
				if (Y < -50 || Y > gameContainer.WindowHeight + 50 || X < -10 || X > gameContainer.WindowWidth)
				{
					IsFinish = true;
				}
			}




			// ★ここから発射してくる処理。

			// カウンタを更新
			castCounter.Update();

			// 搭乗させる戦車を設置
			for (index = 0; index < CarrierEnemyCount; index++)
			{
				// Attached carriers are placed 10 px apart starting at X - 33, so index 0 is at X
				// - 33 and index 5 at X + 17, all at Y + 10.
				ICarrierBasedEnemy carriedEnemy = carrierEnemys[index];

				// The release test is made per slot, and after one release restarts castCounter,
				// later slots in the same pass wait, so carriers leave one per interval, lowest
				// index first. The loop does not check status, so releases continue in Out while X
				// is still below castPointX.
				if (carriedEnemy != null)
				{
					// ある程度、到着したらり搭乗させる
					if (X < castPointX && castCounter.IsFinish)
					{
						// 切り離して、そして
						carriedEnemy.CastOff();

						// 空に
						carrierEnemys[index] = null;

						// On Hard the six carriers leave within 40 ticks of the first release;
						// otherwise each gap is a random 15 to 30 ticks.
						if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
							castCounter.Start(8);
						else
							castCounter.Start(gameContainer.Random.Get(15, 30));
					}
					else
					{
						// まだまだ。
						carriedEnemy.UpdatePosition(X - 33 + (index * 10), Y + 10, (float)Math.PI / -2);
					}
				}
			}
		}
		#endregion


		protected override float LifeDrawPointX
		{
			get { return X; }
		}

		protected override float LifeDrawPointY
		{
			get { return Y; }
		}


		#region Chara:Destroyed

		public override void Destroyed()
		{
			// After base.Destroyed, carriers still attached are broken along with the tank and
			// their slots cleared, so later loops skip them.
			base.Destroyed();

			// 搭乗している戦車を解体する
			for (int index = 0; index < CarrierEnemyCount; index++)
			{
				ICarrierBasedEnemy carriedEnemy = carrierEnemys[index];

				if (carriedEnemy != null)
				{
					carriedEnemy.DestroyForBaseBreaked();
					carrierEnemys[index] = null;
				}
			}
		}
		#endregion


		/// <summary>
		/// オーバーライドはしているが、とくに何もしない。
		/// </summary>
		public override void Unload()
		{
		}

		#region EnemyTank:Collion

		/// <summary>
		/// All three bullet checks use the 128 by 32 box from (X - 64, Y), the lower half of the
		/// hull frame.
		/// </summary>
		public override bool CollisionCheckMachingun(MachinegunBullet bullet)
		{
			return
				CollisionCheck.RectangleOnPoint(X - 64, Y, 128, 32, bullet.X, bullet.Y);
		}

		public override bool CollisionCheckShotgun(ShotgunBullet bullet)
		{
			return
				CollisionCheck.RectangleOnPoint(X - 64, Y, 128, 32, bullet.X, bullet.Y);
		}

		public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
		{
			return
				CollisionCheck.RectangleOnPoint(X - 64, Y, 128, 32, rifleBulletX, rifleBulletY);
		}
		#endregion
	}
}

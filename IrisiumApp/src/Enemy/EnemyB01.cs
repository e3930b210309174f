/*
 * A large flying enemy enters from the right and eases toward about x 700, then alternates between
 * drifting to random targets and firing phases. In firing phases it randomly triggers the guns
 * registered through AddGuns. It cannot take damage and cannot be missile-locked while any
 * registered gun is alive, and it always faces the player. Initalize must be called after
 * construction: it creates four gun parts and hands them to the stage. Destroyed iterates over
 * those parts, so it would fail before that.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Enemy.Weapon;
using IrisiumApp.Player;
using IrisiumApp.Stage;
using Sce.PlayStation.Core;
using System.Collections.Generic;

namespace IrisiumApp.Enemy
{
	/// <summary>
	/// 
	/// 大型飛行タイプの敵
	/// 
	/// </summary>
	public class EnemyB01 : EnemyBigFlyer
	{
		#region フィールド
		/// <summary>
		/// Body, damage overlay and wing images; the X, Y and Rotate setters write all three so
		/// they stay aligned.
		/// </summary>
		private ImageChain image;
		private ImageChain imageDamage;
		private ImageChain imageWing;

		/// <summary>
		/// Grows by 0.003 each frame while the destruction countdown runs.
		/// </summary>
		private float destroyedRotate;

		/// <summary>
		/// ステータス
		/// </summary>
		private Status status;

		/// <summary>
		/// ステータスカウンター
		/// </summary>
		private LimitCounter statusCounter;

		private EnergyGun energyGun;

		private float moveTargetX;
		private float moveTargetY;

		/// <summary>
		/// Created in Initalize and passed to the stage; Destroyed drops each of them.
		/// </summary>
		private List<EnemyB01_Gun> gunParts;

		/// <summary>
		/// Filled only through AddGuns; it drives firing and aliveGunsCount.
		/// </summary>
		private List<EnemyB01_Gun> guns;

		IStageListener stage;

		/// <summary>
		/// Recounted at the end of each Update; it gates Damage and IsCanMissileLock.
		/// </summary>
		int aliveGunsCount;
		#endregion

		#region Property
		public override ScoreType ScoreType
		{
			get { return ScoreType.Score_1000; }
		}

		public override float X
		{
			get { return image.DrawArea.X; }
			protected set
			{
				image.DrawArea.X = value;
				imageDamage.DrawArea.X = value;
				imageWing.DrawArea.X = value;
			}
		}

		public override float Y
		{
			get { return image.DrawArea.Y; }
			protected set
			{
				image.DrawArea.Y = value;
				imageDamage.DrawArea.Y = value;
				imageWing.DrawArea.Y = value;
			}
		}

		public override float Rotate
		{
			get { return image.Rotate; }
			protected set
			{
				image.Rotate = value;
				imageDamage.Rotate = value;
				imageWing.Rotate = value;
			}
		}

		public override bool IsCanMissileLock
		{
			// Lock-on is allowed only after every registered gun is dead.
			get { return aliveGunsCount == 0; }
		}
		#endregion

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="container"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		public EnemyB01(GameContainer container, float x, float y, IStageListener stage, Player.Player player)
			: base(container, stage, player)
		{
			this.stage = stage;

			IsBackDrawer = true;

			// 64×64 frame at index 2, rotating around its center.
			image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss1);
			image.Frame.Width = 64;
			image.Frame.Height = 64;
			image.Frame.Index = 2;
			image.Hotspot.X = 32;
			image.Hotspot.Y = 32;

			imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss1Damage);
			imageDamage.Frame.Width = 64;
			imageDamage.Frame.Height = 64;
			imageDamage.Frame.Index = 2;
			imageDamage.Hotspot.X = 32;
			imageDamage.Hotspot.Y = 32;

			imageWing = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss1);
			// The wing is the 128×256 region at (128, 64), drawn at the same size around its
			// center.
			imageWing.SourceArea.Left = 128;
			imageWing.SourceArea.Top = 64;
			imageWing.SourceArea.Width = 128;
			imageWing.SourceArea.Height = 256;
			imageWing.DrawArea.Width = 128;
			imageWing.DrawArea.Height = 256;
			imageWing.Hotspot.Center();


			X = x;
			Y = y;

			aliveGunsCount = 0;
			guns = new List<EnemyB01_Gun>();

			// Slower decay than the base 0.8: a push of 2 is still about 1.2 after ten frames,
			// against 0.21.
			heavyWaitForShock = 0.95f;
			// Fewer hit points than the base default of 100.
			hp = hpMax = 80;
			status = Status.In;
			statusCounter = new LimitCounter();
			statusCounter.Start();

			// Energy gun mounted 30 units left of the center.
			energyGun = new EnergyGun(gameContainer, this, -30, 0, stage, player);
		}

		public void Initalize()
		{
			//子機
			gunParts = new List<EnemyB01_Gun>();
			// Guns sit at y offsets -40, -80, 40 and 80; the last flag is true only for the
			// positive offsets.
			gunParts.Add(new EnemyB01_Gun(gameContainer, 0, 0, stage, player, this, 0, -40, false));
			gunParts.Add(new EnemyB01_Gun(gameContainer, 0, 0, stage, player, this, 0, -80, false));
			gunParts.Add(new EnemyB01_Gun(gameContainer, 0, 0, stage, player, this, 0, 40, true));
			gunParts.Add(new EnemyB01_Gun(gameContainer, 0, 0, stage, player, this, 0, 80, true));

			//ガンの追加
			foreach (var gun in gunParts)
			{
				stage.CreateEnemy(gun);
			}
		}
		#endregion

		public void AddGuns(EnemyB01_Gun gunEnemy)
		{
			guns.Add(gunEnemy);
		}

		#region 各イベント処理
		/// <summary>
		/// 描画処理
		/// </summary>
		/// <param name="frame"></param>
		/// <param name="environment"></param>
		/// <returns></returns>
		public override void Draw(int frame, StageEnvironment environment)
		{
			// Only the body is dimmed when dead; the wing keeps its colors.
			if (IsAlive == false)
			{
				image.Color.Red = (int)(100 * environment.RedLight.Value);
				image.Color.Green = (int)(100 * environment.GreenLight.Value);
				image.Color.Blue = (int)(100 * environment.BlueLight.Value);
			}

			imageWing.Draw();
			image.Draw();
			foreach (var child in childEnemys)
			{
				child.Draw(frame, environment);
			}

			if (damageLimitCount.IsFinish == false)
			{
				// The overlay fades with the hit counter's Ratio.
				imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255f);
				imageDamage.Draw();
			}

			energyGun.Draw(frame);
		}

		/// <summary>
		/// 更新処理
		/// </summary>
		/// <param name="frame"></param>
		/// <param name="environment"></param>
		/// <returns></returns>
		public override void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame, environment);
			energyGun.Update(frame);


			#region 破壊された判定
			if (destroyedCounter.IsFinish == false)
			{
				destroyedRotate += 0.003f;
				// Falls by (Max − Count)/20 per frame, e.g. Max 100 and Count 40 give 3.
				Y += (destroyedCounter.Max - destroyedCounter.Count) / 20f;

				image.Rotate += destroyedRotate;
			}
			#endregion

			switch (status)
			{
				//出る処理
				case Status.In:
					{
						// Closes 10% of the gap to 700 each frame, e.g. 900 becomes 880; a start
						// below 705 switches to Move on the first frame.
						X = (700 - X) * 0.1f + X;
						if (X < 705)
						{
							status = Status.Move;
							moveTargetX = gameContainer.Random.Get(500, 700);
							moveTargetY = gameContainer.Random.Get(100, 300);

							statusCounter.Start(gameContainer.Random.Get(20, 50));
						}
					}
					break;
				//移動処理
				case Status.Move:
					{
						statusCounter.Update();

						// Covers 1/30 of the remaining distance to the target each frame.
						X -= (X - moveTargetX) / 30f;
						Y -= (Y - moveTargetY) / 30f;

						if (statusCounter.IsFinish == true)
						{
							status = Status.Fire;
							// Fires for 60–90 frames before moving again.
							statusCounter.Start(gameContainer.Random.Get(60, 90));
						}
					}
					break;
				//水平撃ち処理
				case Status.Fire:
					{
						statusCounter.Update();

						if (statusCounter.IsFinish == true)
						{
							status = Status.Move;
							moveTargetX = gameContainer.Random.Get(550, 700);
							moveTargetY = gameContainer.Random.Get(100, 300);

							// On Hard the next move phase is shorter (80–120 frames, against
							// 120–150).
							if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
							{
								statusCounter.Start(gameContainer.Random.Get(80, 120));
							}
							else
							{
								statusCounter.Start(gameContainer.Random.Get(120, 150));
							}
						}

						// Every frame of the phase, each gun fires when Get(0, 5) returns 0.
						foreach (var gun in guns)
						{
							//確率
							if (gameContainer.Random.Get(0, 5) == 0)
							{
								gun.Fire();
							}
						}
					}
					break;
			}

			// Knock-back is applied after the state movement.
			X += ShockPowerX;
			Y += ShockPowerY;

			//角度
			float playerDistanceX = X - player.X;
			float playerDistanceY = Y - player.Y;
			// Angle of the vector from the player to this enemy; a player straight to the left
			// gives 0.
			Rotate = (float)Math.Atan2(playerDistanceY, playerDistanceX);

			#region ガンが生きているかの判断
			aliveGunsCount = 0;
			foreach (var gun in guns)
			{
				if (gun.IsAlive == true)
				{
					aliveGunsCount++;
				}
			}
			#endregion
		}
		#endregion

		#region プロパティ

		protected override float LifeDrawPointX
		{
			get { return X; }
		}

		protected override float LifeDrawPointY
		{
			get { return Y; }
		}
		#endregion

		#region 破棄
		/// <summary>
		/// 破棄処理
		/// </summary>
		public override void Unload()
		{
			energyGun.Unload();
		}

		public override void Destroyed()
		{
			base.Destroyed();

			//最後に行うことにしないと、コレクション変更されたとエラーになる
			foreach (var gun in gunParts)
			{
				gun.Drop();
			}
		}
		#endregion

		#region 判定
		/// <summary>
		/// ダメージ処理
		/// </summary>
		/// <param name="damage"></param>
		public override void Damage(float damage)
		{
			// Bullets still hit and play effects through the base hit checks; only the hp loss is
			// skipped while guns live.
			if (aliveGunsCount > 0)
			{
				//まだ生存している子機がいる場合
				return;
			}

			base.Damage(damage);
		}
		#endregion

		#region 　ステータス
		/// <summary>
		/// 敵の状態
		/// </summary>
		private enum Status
		{
			/// <summary>
			/// 出る処理
			/// </summary>
			In,
			/// <summary>
			/// 移動
			/// </summary>
			Move,
			/// <summary>
			/// 水平撃ち
			/// </summary>
			Fire,
			/// <summary>
			/// 出て行く処理
			/// </summary>
			Out,
		}
		#endregion

	}
}

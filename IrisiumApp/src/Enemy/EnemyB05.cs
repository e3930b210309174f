/*
 * Drives a boss body that drifts toward random points, wobbles its rotation and carries ten child
 * pods (EnemyB05_Lazer) in a ring around itself. Initalize must be called after the constructor to
 * create and register the pods. Until then the lazers array holds nulls, so Update or ScoreCount
 * would fail. Each Update moves and rotates the body and runs a state machine that waits or asks
 * random living pods to fire missiles or lasers. It then calls PositionUpdate on every pod so the
 * pods follow the body's final pose for that frame. When the body is destroyed, every pod is
 * dropped.
 */
using System;
using System.Runtime.InteropServices;
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Environment;

using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;

namespace IrisiumApp.Enemy
{
	public class EnemyB05	: EnemyLittleFlyer
	{
		#region ■データ
		/// <summary>
		/// Number of pods; it also divides the full circle, so pod i gets base angle 2π/10·i, which
		/// places the pods 36° apart.
		/// </summary>
		private static readonly int LazerCount = 10;

		private ImageChain image;
		private ImageChain imageDamage;

		private float destroyedRotate;

		#region 状態
		Status					status;
		enum Status
		{
			/// <summary>登場</summary>
			In,
			/// <summary>待機</summary>
			Wait,
			/// <summary>ミサイル攻撃</summary>
			AttakMissile,
			/// <summary>レーザー攻撃</summary>
			AttakLazer
		}
		LimitCounter statusCounter;
		#endregion

		EnemyB05_Lazer[]	lazers;
		float				differenceLevelY;
		float				rotatePower;
		int					rotateCounter;

		float				moveTargetX;
		float				moveTargetY;
		LimitCounter		moveCounter;
		#endregion

		#region ■プロパティ
		public override ScoreType ScoreType { get { return ScoreType.Score_1000; } }
		/// <summary>
		/// Counts the pods still alive, but never returns less than 1: with 7 of the 10 pods
		/// destroyed the result is 3, and with all 10 destroyed it is 1.
		/// </summary>
		public override int ScoreCount
		{
			get
			{
				var result = LazerCount;
				for (var i = 0; i < LazerCount; i++)
					if (!lazers[i].IsAlive)
						result--;

				if (result < 1)
					result = 1;

				return result;
			}
		}

		public override float X
		{
			get { return positionX; }
			protected set { positionX = value; }
		}
		float positionX;
		public override float Y
		{
			get { return positionY; }
			protected set { positionY = value; }
		}
		float positionY;
		/// <summary>
		/// Writes to both the normal and damage images so the damage overlay stays aligned with the
		/// body.
		/// </summary>
		public override float Rotate
		{
			get { return image.Rotate; }
			protected set
			{
				image.Rotate = value;
				imageDamage.Rotate = value;
			}
		}
		#endregion

		#region ■メソッド
		#region ・コンストラクタ
		public EnemyB05(GameContainer container, float x, float y, IStageListener listener, IrisiumApp.Player.Player player)
			: base(container, listener, player)
		{
			X = x;
			Y = y;

			//画像作成
			image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss5Body);
			// A 64x64 frame with the hotspot at its centre (32,32), drawn at 3x scale, so the body
			// turns about its middle.
			image.Frame.Width = 64;
			image.Frame.Height = 64;
			image.Hotspot.X = 32.0f;
			image.Hotspot.Y = 32.0f;
			image.Scale.X = 3.0f;
			image.Scale.Y = 3.0f;

			imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss5Body);
			imageDamage.Frame.Width = 64;
			imageDamage.Frame.Height = 64;
			imageDamage.Hotspot.X = 32.0f;
			imageDamage.Hotspot.Y = 32.0f;
			imageDamage.Scale.X = 3.0f;
			imageDamage.Scale.Y = 3.0f;
			imageDamage.Frame.Index = 1;

			heavyWaitForShock = 0.95f;
			
			//体力
			hp = hpMax = 250.0f * 2;

			//ステータスの初期化
			status = Status.In;
			statusCounter = new LimitCounter();
			// This counter is also updated during In, so part or all of its 90 frames may have run
			// down by the time Wait first checks it.
			statusCounter.Start(90);

			//レーザー
			lazers = new EnemyB05_Lazer[LazerCount];
			differenceLevelY = 0;

			rotateCounter = 0;
			rotatePower = 0;

			moveCounter = new LimitCounter();
			moveTargetX = 500;
			moveTargetY = 250;
		}
		/// <summary>
		/// Builds the ten pods at evenly spaced base angles and registers each one with the stage
		/// listener; call it once, after construction and before the first Update.
		/// </summary>
		public void Initalize()
		{
			for (var i = 0; i < LazerCount; i++)
			{
				lazers[i] = new EnemyB05_Lazer(gameContainer, stageListener, player, (float)(Irisium.Math.PI * 2) / LazerCount * i);
				stageListener.CreateEnemy(lazers[i]);
			}
		}
		#endregion

		#region ・描画
		public override void Draw(int frame, StageEnvironment environment)
		{
			//通常画像
			if (!IsAlive)
			{
				image.Color.Red = (int)(100 * environment.BlueLight.Value);
				image.Color.Green = (int)(100 * environment.GreenLight.Value);
				image.Color.Blue = (int)(100 * environment.BlueLight.Value);
			}
			// differenceLevelY adds the hit-shake offset only to where the body is drawn; X and Y
			// themselves do not change.
			image.Draw(X, Y + differenceLevelY);

			//ダメージ画像
			if (!damageLimitCount.IsFinish)
			{
				// The overlay fades with the damage counter's Ratio, mapped to an alpha of 0–255.
				imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255);
				imageDamage.Draw(X, Y + differenceLevelY);
			}

			//子要素
			foreach (var e in childEnemys)
				e.Draw(frame, environment);
		}
		#endregion

		#region ・更新
		public override void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame, environment);

			//移動情報を更新
			moveCounter.Update();
			// When the move timer runs out, a new target is picked in X 400–700 and Y 100–400 and
			// kept for 60–150 frames.
			if (moveCounter.IsFinish)
			{
				moveTargetX = gameContainer.Random.Get(400, 700);
				moveTargetY = gameContainer.Random.Get(100, 400);
				moveCounter.Start(gameContainer.Random.Get(60, 150));
			}

			//座標を更新
			X -= (X - moveTargetX) / 100;
			Y -= (Y - moveTargetY) / 100;

			//ローテーションを動的に変更
			rotateCounter += gameContainer.Random.Get(0, 30);
			// rotateCounter grows by a random 0–30 each frame, so the sine swings slowly.
			// rotatePower scales the swing, decays 2% per frame and has a floor of 0.01 on Hard or
			// 0.03 otherwise, so the body never stops wobbling.
			Rotate += (float)Irisium.Math.Sin(rotateCounter / 1000f) * rotatePower;
			rotatePower *= 0.98f;
			if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
			{
				if (rotatePower < 0.01f)
					rotatePower = 0.01f;
			}
			else
			{
				if (rotatePower < 0.03f)
					rotatePower = 0.03f;
			}

			//ダメージによる高さ変動
			if (IsAlive)
			{
				// The shake is reset every frame and only set when Random.Get(0, 5) returns 0,
				// which gives occasional jolts of up to 3 units.
				differenceLevelY = 0;
				if (gameContainer.Random.Get(0, 5) == 0)
					differenceLevelY = gameContainer.Random.Get(-3, 3);
			}

			//死んだときにぐるぐるする動作
			if (!destroyedCounter.IsFinish)
			{
				// While the destroy counter runs, the spin speed grows by 0.003 per frame and is
				// added straight to the body image.
				destroyedRotate += 0.003f;
				Y += (destroyedCounter.Count - destroyedCounter.Count) / 20f;
				image.Rotate += destroyedRotate;
			}

			//ステートの更新
			statusCounter.Update();
			switch (status)
			{
				case Status.In:
					// Moves Y by -3 per frame until Y is below 240, then switches to Wait.
					Y -= 3.0f;
					if (Y < 240)
						status = Status.Wait;
					break;

				case Status.Wait:
					// While X is greater than 350, X is pulled 3% of the way toward 700 each
					// frame: at 600 it becomes 603.
					if (X > 700 - X)
					{
						X = (700 - X) * 0.03f + X;
					}

					if (statusCounter.IsFinish)
					{
						// Case 0 waits again (20 frames on Hard, 60 otherwise), case 1 starts a
						// missile phase of 60–90 frames, and case 2 starts a laser phase.
						switch (gameContainer.Random.Get(0, 3))
						{
							case 0:
								if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
									statusCounter.Start(20);
								else
									statusCounter.Start(60);
								break;
							case 1:
								status = Status.AttakMissile;
								statusCounter.Start(gameContainer.Random.Get(60, 90));
								break;
							case 2:
								status = Status.AttakLazer;
								statusCounter.Start(180);
								break;
						}
					}
					break;

				case Status.AttakMissile:
				{
					//ギミックを起動する頻度
					var second = 15;
					if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
						second = 7;
					else
						second = 15;
					
					// Every 7 frames on Hard, or every 15 otherwise, up to ten random pods are
					// tried. The first living pod more than 50 units left of the body that still
					// has a missile fires it, and the search ends.
					if (frame % second == 0)
					{
						for (var i = 0; i < 10; i++)
						{
							var lazer = lazers[gameContainer.Random.Get(0, LazerCount)];
							if (!lazer.IsAlive)
								continue;

							if (X - 50 > lazer.X)
							{
								if (lazer.FireMissile())
									break;
							}
						}
					}

					if (statusCounter.IsFinish)
					{
						status = Status.Wait;
						statusCounter.Start(gameContainer.Random.Get(10, 30));
					}
					break;
				}
				case Status.AttakLazer:
				{
					//総数
					var count = 3;

					//レーザー攻撃
					for (var i = 0; i < 10 && count > 0; i++)
					{
						// Up to ten random picks fire at most three lasers from living pods left
						// of the body. A pick only counts toward the three when FireLazer returns
						// true.
						var lazer = lazers[gameContainer.Random.Get(0, LazerCount)];
						if (!lazer.IsAlive)
							continue;

						if (X > lazer.X)
						{
							if (lazer.FireLazer())
							{
								count--;
								continue;
							}
						}
					}
					// The laser phase lasts a single frame: the state returns to Wait at once, and
					// the 180 set on entry is replaced by a wait of 10–30 frames on Hard or
					// 100–180 otherwise.
					status = Status.Wait;
					if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
						statusCounter.Start(gameContainer.Random.Get(10, 30));
					else
						statusCounter.Start(gameContainer.Random.Get(100, 180));
					break;
				}
			}

			//衝撃波の処理
			X += ShockPowerX;

			//子要素の座標を計算
			if (IsAlive)
			{
				// Runs after all movement, shock push and rotation so the pods follow this frame's
				// final body pose. The shake offset is not passed, so the pods do not jolt with
				// the body.
				for (var i = 0; i < LazerCount; i++)
				{
					lazers[i].PositionUpdate(X, Y, Rotate);
				}
			}
		}
		#endregion

		#region ・終処理
		public override void Unload()
		{
		}
		#endregion

		#region ・イベント
		protected override float LifeDrawPointX { get { return X; } }
		protected override float LifeDrawPointY { get { return Y; } }

		#region ・撃破された
		/// <summary>
		/// After the base destroy, every pod is sent into its falling Drop motion.
		/// </summary>
		public override void Destroyed()
		{
			base.Destroyed();

			//子要素をいっしょに破壊する
			foreach (var lazer in lazers)
				lazer.Drop();
		}
		#endregion
		public override void Damage(float damage)
		{
			// Hits strengthen the wobble: a 5-point hit adds 0.05 to rotatePower, and rotatePower
			// is capped at 0.1.
			rotatePower += damage / 100.0f;

			if (rotatePower > 0.1f)
				rotatePower = 0.1f;

			base.Damage(damage);
		}
		#region ・当たり判定
		public override bool CollisionCheckMachingun(IrisiumApp.Player.Bullet.MachinegunBullet bullet)
		{
			// All four bullet checks use the same 80-unit range around the body position.
			return CollisionCheck.Renge(X, Y, bullet.X, bullet.Y, 80);
		}
		public override bool CollisionCheckShotgun(IrisiumApp.Player.Bullet.ShotgunBullet bullet)
		{
			return CollisionCheck.Renge(X, Y, bullet.X, bullet.Y, 80);
		}
		public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
		{
			return CollisionCheck.Renge(X, Y, rifleBulletX, rifleBulletY, 80);
		}
		public override bool CollisionCheckRocket(IrisiumApp.Player.Bullet.RocketBullet bullet)
		{
			return CollisionCheck.Renge(X, Y, bullet.X, bullet.Y, 80);
		}
		#endregion
		#endregion
		#endregion
	}
}

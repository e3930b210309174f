/*
 * Implements one pod of the boss. While attached it has no movement of its own: the body places it
 * each frame through PositionUpdate and triggers its eight missile carriers and its energy rifle
 * through FireMissile and FireLazer. Update runs the rifle, keeps the carriers placed along the
 * pod's sides and plays burn and explosion effects. Destroyed starts a short explosion burst and
 * calls DestroyForBaseBreaked on the remaining carriers. Drop, called when the body dies, makes
 * the pod fall for 90 frames; the pod then sets IsFinish and destroys any carriers left.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Environment;

using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Effect;
using IrisiumApp.Stage;

namespace IrisiumApp.Enemy
{
	public class EnemyB05_Lazer	: EnemyLittleFlyer
	{
		#region ■データ
		/// <summary>
		/// Number of carrier slots per pod; a slot becomes null once its carrier is fired or
		/// removed in Destroyed.
		/// </summary>
		private static int MissileMax = 8;

		private ImageChain image;
		private ImageChain imageDamage;

		private float destroyedRotate;

		#region 状態
		Status					status;
		enum Status
		{
			/// <summary>登場</summary>
			In,
			/// <summary>移動</summary>
			Move,
			/// <summary>攻撃</summary>
			Fire,
			/// <summary>消失</summary>
			Out,
		}
		LimitCounter statusCounter;
		#endregion

		LimitCounter dropCounter;
		float dropMoveY;
		float dropMoveX;
		float dropMoveRotate;

		bool isDrop;

		List<EnemyMissileCarrier> missiles;

		LimitCounter explodeCounter;

		float baseAngle;

		IrisiumApp.Enemy.Weapon.EnergyRifle energyRifle;
		#endregion

		#region ■プロパティ
		public override ScoreType ScoreType { get { return ScoreType.Score_1000; } }

		/// <summary>
		/// The position is stored in the image's DrawArea and copied to the damage image, so Draw
		/// needs no coordinates.
		/// </summary>
		public override float X
		{
			get { return image.DrawArea.X; }
			protected set
			{
				image.DrawArea.X = value;
				imageDamage.DrawArea.X = value;
			}
		}
		public override float Y
		{
			get { return image.DrawArea.Y; }
			protected set
			{
				image.DrawArea.Y = value;
				imageDamage.DrawArea.Y = value;
			}
		}
		public override float Rotate
		{
			get { return image.Rotate; }
			protected set
			{
				image.Rotate = value;
				imageDamage.Rotate = value;
			}
		}

		public override bool IsCanMissileLock { get { return true; } }
		#endregion

		#region ■メソッド
		#region ・コンストラクタ
		public EnemyB05_Lazer(GameContainer container, IStageListener listener, IrisiumApp.Player.Player player, float baseAngle)
			: base(container, listener, player)
		{
			//画像作成
			image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss5Lazer);
			image.Frame.Width = 128;
			image.Frame.Height = 64;
			// The hotspot is at (90,32) in the 128x64 frame, so the pod turns about a point 90 px
			// from its left edge rather than about its centre.
			image.Hotspot.X = 90.0f;
			image.Hotspot.Y = 32.0f;
			
			imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss5Lazer);
			imageDamage.Frame.Width = 128;
			imageDamage.Frame.Height = 64;
			imageDamage.Frame.Index = 1;
			imageDamage.Hotspot.X = 90.0f;
			imageDamage.Hotspot.Y = 32.0f;

			heavyWaitForShock = 0.95f;

			//体力
			hp = hpMax = 600;

			//ステータスの初期化
			status = Status.In;
			statusCounter = new LimitCounter();
			statusCounter.Start();

			isDrop = false;
			dropCounter = new LimitCounter();

			explodeCounter = new LimitCounter();

			this.baseAngle = baseAngle;
			missiles = new List<EnemyMissileCarrier>();

			// Each carrier is created here and registered with the stage listener, so all eight
			// exist as separate enemies from the start.
			for (var i = 0; i < MissileMax; i++)
			{
				var missile = new EnemyMissileCarrier(gameContainer, Rotate, stageListener, this.player);
				stageListener.CreateEnemy(missile);
				missiles.Add(missile);
			}

			// The rifle is mounted at offset (-20, 0) from this pod.
			energyRifle = new IrisiumApp.Enemy.Weapon.EnergyRifle(gameContainer, this, -20.0f, 0.0f, listener, player);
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
			image.Draw();

			//ダメージ画像
			if (!damageLimitCount.IsFinish)
			{
				imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255);
				imageDamage.Draw();
			}

			//子要素
			foreach (var e in childEnemys)
				e.Draw(frame, environment);

			//子要素描画
			energyRifle.Draw(frame);
		}
		#endregion

		#region ・座標の更新
		public void PositionUpdate(float x, float y, float bodyAngle)
		{
			// Puts the pod 100 units from the body centre at angle bodyAngle+baseAngle and turns
			// it a further half circle: with both angles 0 and the body at (500,250), the pod sits
			// at (600,250) with Rotate π.
			X = x + (float)Irisium.Math.Cos(bodyAngle + baseAngle) * 100;
			Y = y + (float)Irisium.Math.Sin(bodyAngle + baseAngle) * 100;
			Rotate = bodyAngle + baseAngle + (float)(Irisium.Math.PI);
		}
		#endregion

		#region ・更新
		public override void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame, environment);

			//子要素更新
			energyRifle.Update(frame);

			//切断されたときの動作
			if (isDrop)
			{
				// Falling: the velocity set by Drop gains 0.3 in Y each frame, and the spin is
				// scaled by (1 - dropCounter.Ratio).
				X += dropMoveX;
				Y += dropMoveY;
				dropMoveY += 0.3f;
				Rotate += dropMoveRotate * (1.0f - dropCounter.Ratio);

				if (!dropCounter.IsFinish)
				{
					// The counter only advances while unfinished, so the block below runs once, on
					// the frame the counter finishes.
					dropCounter.Update();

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

						// Marks the pod finished and destroys the carriers still held in their
						// slots.
						IsFinish = true;

						//子要素の削除
						for (var i = 0; i < MissileMax; i++)
						{
							var e = missiles[i];
							if (e == null)
								continue;

							e.Destroyed();
						}
					}
				}
			}
			//通常動作
			else
			{
				//死んだときにぐるぐるする動作
				if (!destroyedCounter.IsFinish)
				{
					destroyedRotate += 0.003f;
					Y += (destroyedCounter.Count - destroyedCounter.Count) / 20f;
					image.Rotate += destroyedRotate;
				}
			}

			//子要素の座標を計算
			for (var i = 0; i < MissileMax; i++)
			{
				var e = missiles[i];
				if (e == null)
					continue;

				// The slots form two rows of four: i/2 picks the column (x -72, -57, -42, -27) and
				// the parity picks the side (y -20 for even i, 20 for odd i). Slot 0 is at
				// (-72,-20), about 74.7 units from the pod position.
				var sx = -72 + 15 * (i / 2);
				var sy = 20f;
				if (i % 2 == 0)
					sy = -20f;
				else
					sy = 20f;

				var dist = (float)Irisium.Math.Sqrt(sx * sx + sy * sy);
				// The offset is turned into a distance and an angle, rotated by the pod's Rotate
				// and added to the pod's position, so the carriers follow the pod as it turns.
				var angle = (float)Irisium.Math.Atan2(sy, sx) + Rotate;

				var u = (float)Irisium.Math.Cos(angle) * dist + X;
				var v = (float)Irisium.Math.Sin(angle) * dist + Y;
				// Both sides get the pod angle minus π, so every carrier faces the opposite way to
				// the pod.
				if (i % 2 == 0)
					e.UpdatePosition(u, v, Rotate - 1.0f * (float)Irisium.Math.PI);
				else
					e.UpdatePosition(u, v, Rotate - 1.0f * (float)Irisium.Math.PI);
			}

			if (IsAlive == false)
			{
				// After death, whenever no burn is running, a new burn of 5–10 frames starts when
				// Random.Get(0, 30) returns 0, which gives intermittent burning.
				if (burnCounter.IsFinish)
				{
					if (gameContainer.Random.Get(0, 30) == 0)
						burnCounter.Start(gameContainer.Random.Get(5, 10));
				}
			}

			explodeCounter.Update();
			// For the 100 frames after Destroyed, random frames play an explosion and spawn mini
			// explosions within 0–20 in X and -100–0 in Y of the pod. The loop bound is drawn
			// again on each pass, so the number of explosions varies.
			if (!explodeCounter.IsFinish && gameContainer.Random.Get(0, 10) == 0)
			{
				gameContainer.Resouce.SoundExplosion.Play();

				var x = gameContainer.Random.Get(0, 20) + X;
				var y = gameContainer.Random.Get(-100, 0) + Y;

				for (var i = 0; i < gameContainer.Random.Get(3, 6); i++)
				{
					stageListener.CreateEffect(new BreakMiniExplodeEffect(gameContainer, x, y, gameContainer.Random.Get(300, 1000) / 100f));
				}
			}
		}
		#endregion

		#region ・ミサイル発射
		/// <summary>
		/// Fires the first carrier still in its slot and clears that slot. It returns false if the
		/// pod is dead or all eight carriers are gone, which lets the body try another pod.
		/// </summary>
		public bool FireMissile()
		{
			if (!IsAlive)
				return false;

			//子要素
			for (var i = 0; i < MissileMax; i++)
			{
				var e = missiles[i];
				if (e == null)
					continue;

				e.Fire();
				missiles[i] = null;
				return true;
			}
			return false;
		}
		#endregion

		#region ・レーザー発射
		/// <summary>
		/// Starts a rifle charge. It returns false when the pod is dead or the rifle is still
		/// firing, so such a pick does not count toward the body's three lasers.
		/// </summary>
		public bool FireLazer()
		{
			if (!IsAlive)
				return false;
			if (energyRifle.IsFireing)
				return false;

			energyRifle.ChargeStart();

			return true;
		}
		#endregion

		#region ・終処理
		/// <summary>
		/// Unloads the rifle and any carriers still held; fired carriers are no longer referenced
		/// here.
		/// </summary>
		public override void Unload()
		{
			energyRifle.Unload();

			for (var i = 0; i < MissileMax; i++)
			{
				if (missiles[i] != null)
					missiles[i].Unload();
			}
		}
		#endregion

		#region ・イベント
		protected override float LifeDrawPointX { get { return X; } }
		protected override float LifeDrawPointY { get { return Y; } }
		#region ・撃破された
		public override void Destroyed()
		{
			// Starts the 100-frame explosion burst and calls DestroyForBaseBreaked on every
			// remaining carrier, nulling its slot so FireMissile and the position loop skip it.
			explodeCounter.Start(100);

			//子要素の削除
			for (var i = 0; i < MissileMax; i++)
			{
				var e = missiles[i];
				if (e == null)
					continue;

				e.DestroyForBaseBreaked();
				missiles[i] = null;
			}
		}
		#endregion
		#region ・切断された
		public void Drop()
		{
			dropCounter.Start(90);
			// Random launch: X speed from Random.Get(-80, 50)/10 (about -8 to 5), Y speed from
			// Random.Get(-100, -50)/10 (about -10 to -5), and spin from Random.Get(-10, 10)/100.
			dropMoveX = gameContainer.Random.Get(-80, 50) / 10.0f;
			dropMoveY = gameContainer.Random.Get(-100, -50) / 10.0f;
			dropMoveRotate = gameContainer.Random.Get(-10, 10) / 100.0f;
			isDrop = true;
		}
		#endregion
		#region ・当たり判定
		public override bool CollisionCheckMachingun(IrisiumApp.Player.Bullet.MachinegunBullet bullet)
		{
			// Hits are tested against the pod image; a hit also makes the rifle show its
			// charge-break effect at the bullet's point.
			var result = CollisionCheck.ObjectOnPoint(image, bullet.X, bullet.Y);
			if (result)
			{
				energyRifle.CreateChargeBreakEffect(bullet.X, bullet.Y);
			}
			return result;
		}
		public override bool CollisionCheckShotgun(IrisiumApp.Player.Bullet.ShotgunBullet bullet)
		{
			var result = CollisionCheck.ObjectOnPoint(image, bullet.X, bullet.Y);
			if (result)
			{
				energyRifle.CreateChargeBreakEffect(bullet.X, bullet.Y);
			}
			return result;
		}
		public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
		{
			var result = CollisionCheck.ObjectOnPoint(image, rifleBulletX, rifleBulletY);
			if (result)
			{
				energyRifle.CreateChargeBreakEffect(rifleBulletX, rifleBulletY);
			}
			return result;
		}
		#endregion
		#region ・打たれた時
		public override void Damage(float damage)
		{
			// The rifle is told about every hit before the base class applies the damage.
			energyRifle.Damage();
			base.Damage(damage);
		}
		#endregion
		#endregion
		#endregion
	}
}

/*
 * Models a napalm bomb mounted on a carrier. In Equip it follows the carrier through
 * UpdatePosition; CastOff or Throw lobs it leftward on a gravity arc, and DestroyForBaseBreaked
 * makes it bounce to destruction when the carrier breaks. The Status field picks the motion in
 * Update, which then checks player contact, ground contact and off-screen culling, in that order.
 * While attached, it cannot be hit by any weapon or locked on.
 */
using System;
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Player;
using IrisiumApp.Player.Bullet;
using IrisiumApp.Stage;

namespace IrisiumApp.Enemy
{
	public class EnemyNapalmCarrier : EnemyBomb, ICarrierBasedEnemy
	{
		#region	メンバ変数

		//使用する画像情報。
		private ImageChain image;
		private ImageChain imageDamage;
		private float destroyedRotate;
		private Status status;
		private LimitCounter statusCounter;
		private float gravityY;
		private float moveX;
		private float rotateSpeed;
		/// <summary>
		/// Per-bounce velocity and spin for the Drop branch of Update, set by DropBound.
		/// </summary>
		private float dropMoveY;
		private float dropMoveX;
		private float dropRotate;
		/// <summary>
		/// Bounces left; it starts as a whole number, so the == 0 test is reached.
		/// </summary>
		private float dropBoundCount;
		/// <summary>
		/// Bounce floor for Drop, 25 below the point where the carrier broke.
		/// </summary>
		private float groundY;

		#endregion

		public override ScoreType ScoreType
		{
			get{ return ScoreType.None; }
		}

		public override float	X
		{
			get{ return image.DrawArea.X; }
			protected set
			{
				image.DrawArea.X = value;
				imageDamage.DrawArea.X = value;
			}
		}
		public override float	Y
		{
			get{ return image.DrawArea.Y; }
			protected set
			{
				image.DrawArea.Y = value;
				imageDamage.DrawArea.Y = value;
			}
		}
		public override float	Rotate
		{
			get{ return image.Rotate; }
			protected set
			{
				image.Rotate = value;
				imageDamage.Rotate = value;
			}
		}

		public override bool	IsCanMissileLock
		{
			get
			{
				return status != Status.Equip;
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public EnemyNapalmCarrier(GameContainer container, IStageListener listener, Player.Player player)
			:base(container, listener, player)
		{
			image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittle);
			image.Frame.Width  = 64;
			image.Frame.Height = 64;
			image.Frame.Index  = 10;
			image.Hotspot.X    = 32;
			image.Hotspot.Y    = 32;
			imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittleDamage);
			imageDamage.Frame.Width  = 64;
			imageDamage.Frame.Height = 64;
			imageDamage.Frame.Index  = 10;
			imageDamage.Hotspot.X    = 32;
			imageDamage.Hotspot.Y    = 32;

			heavyWaitForShock = 0.95f;

			// No position is set here; Equip or UpdatePosition places the bomb.
			hp       = hpMax = 30;
			status = Status.Equip;
			statusCounter = new LimitCounter();
			statusCounter.Start();
		}

		#region	使用メソッド

		/// <summary>
		/// 投下されず、母艦に取り付けられた状態になるよう設定する。
		/// </summary>
		public void Equip(float baseX, float baseY)
		{
			status = Status.Equip;
			X      = baseX;
			Y      = baseY;
		}

		/// <summary>
		/// ナパームを投げる。
		/// </summary>
		public void Throw(float baseX, float baseY)
		{
			status = Status.Throw;
			X      = baseX;
			Y      = baseY;
			// A throw starts upward at 9..11.5 per update and drifts left by 5..8; a start of -10
			// with gravity 0.3 peaks after about 33 updates.
			gravityY = gameContainer.Random.Get(90, 115) / -10.0f;
			rotateSpeed = gameContainer.Random.Get(20, 70) / 100.0f;
			moveX = gameContainer.Random.Get(50, 80) / 10.0f;
		}

		/// <summary>
		/// 母艦から切り離す
		/// </summary>
		public void Drop(float baseX, float baseY)
		{
			status = Status.Drop;
			X      = baseX;
			Y      = baseY;
			gravityY = 0;
			rotateSpeed = gameContainer.Random.Get(20, 70) / 100.0f;
			moveX = gameContainer.Random.Get(90, 150) / 10.0f;
		}

		#endregion

		#region	インターフェースメソッド
		
		public override void Draw(int frame, StageEnvironment environment)
		{
			SetDefaultColor(image, environment);
			image.Draw();
			// Child enemies held by the base class are drawn over the bomb.
			foreach(Enemy enemy in childEnemys)
			{
				enemy.Draw(frame, environment);
			}
			if(!damageLimitCount.IsFinish)
			{
				imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255.0f);
				imageDamage.Draw();
			}
		}

		public override void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame, environment);
			if(!destroyedCounter.IsFinish)
			{
				destroyedRotate += 0.003f;
				Y += (destroyedCounter.Count - destroyedCounter.Count) / 30.0f;
				image.Rotate += destroyedRotate;
			};
			switch(status)
			{
			case Status.Equip:
				break;
			case Status.Throw:
				// Throw: the bomb drifts left while gravity adds 0.3 per update.
				X -= moveX;
				Y += gravityY;
				gravityY += 0.3f;
				Rotate += rotateSpeed;
				break;
			case Status.Drop:
				// Drop bounces on groundY rather than on the stage ground: dropMoveY gains 1 per
				// update, and dropMoveX keeps 98% each update.
				statusCounter.Update();
				Y += dropMoveY;
				X += dropMoveX;
				dropMoveX *= 0.98f;
				dropMoveY += 1;
				Rotate += dropRotate;
				// Each landing snaps Y to groundY and uses up one bounce; the last one destroys
				// the bomb, and the others relaunch it with a smaller kick through DropBound.
				if(Y > groundY)
				{
					Y = groundY;
					--dropBoundCount;
					if(dropBoundCount == 0) Destroyed();
					else                    DropBound();
				}
				break;
			}
			if(player.IsAlive && IsAlive)
			{
				// Contact with the 40x70 box around the player destroys the bomb and deals 50
				// damage.
				if(CollisionCheck.RectangleOnPoint(player.X - 20, player.Y - 30, 40, 70, X, Y))
				{
					Destroyed();
					player.Damage(50);
				}
			}
			// The stage ground can also end a Throw or Drop if it lies above groundY.
			if(IsAlive && environment.IsGrand && environment.GrandY < Y && (status == Status.Drop || status == Status.Throw))
			{
				Destroyed();
			}
			// An attached bomb is not culled for being off-screen; otherwise, going 100 past any
			// window edge ends it.
			if(status != Status.Equip)
			{
				if( X < -100	||	X > gameContainer.WindowWidth+100	||
					Y < -100	||	Y > gameContainer.WindowHeight+100	)
				{
					IsFinish = true;
				}
			}
		}

		protected override float LifeDrawPointX
		{ get{ return X; } }
		protected override float LifeDrawPointY
		{ get{ return Y; } }

		/// <summary>
		/// ダメージを与える。
		/// </summary>
		public override void Damage(float damage)
		{
			// A hit pushes the bomb back: moveX drops by 3 while it is above -2, so X -= moveX
			// slows or reverses the leftward drift, and gravityY loses 1.5 for an upward kick.
			if(moveX > -2) moveX -= 3;
			gravityY -= 1.5f;
			base.Damage(damage);
		}
		public override void Unload()
		{
		}

		/// <summary>
		/// 母艦の座標に合わせて位置を変更する。
		/// </summary>
		public void UpdatePosition(float x, float y, float rotate)
		{
			// Only the position follows the carrier; the rotate argument is not applied.
			X      = x;
			Y      = y;
		}

		/// <summary>
		/// 母艦から切り離し、分離する。
		/// </summary>
		public void CastOff()
		{
			// Cast-off throws the bomb from its current position.
			Throw(X, Y);
		}

		/// <summary>
		/// 母艦が破壊された時の破壊処理を行うように設定する。
		/// </summary>
		public void DestroyForBaseBreaked()
		{
			status = Status.Drop;
			// Gets 1..3 bounces from Random.Get; the first kick is set at once by DropBound.
			dropBoundCount = gameContainer.Random.Get(1, 3);
			groundY = Y + 25;
			DropBound();
			Fire(60);
		}

		private void DropBound()
		{
			// The upward kick scales with the bounces left: a roll of -7 with 3 left gives -7 * 3
			// - 5 = -26.
			dropMoveY = gameContainer.Random.Get(-8, -5) * dropBoundCount - 5;
			dropRotate = gameContainer.Random.Get(-50, 50) / 100.0f;
			dropMoveX = gameContainer.Random.Get(-8, 8);
		}

		/// <summary>
		/// 当たり判定を取ります。
		/// </summary>
		public override bool CollisionCheckMachingun(MachinegunBullet bullet)
		{
			// All four collision checks report no hit while the bomb is attached.
			if(status == Status.Equip) return false;
			else return base.CollisionCheckMachingun(bullet);
		}

		/// <summary>
		/// 当たり判定を取ります。
		/// </summary>
		public override bool CollisionCheckShotgun(ShotgunBullet bullet)
		{
			if(status == Status.Equip) return false;
			else return base.CollisionCheckShotgun(bullet);
		}

		/// <summary>
		/// 当たり判定を取ります。
		/// </summary>
		public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
		{
			if(status == Status.Equip) return false;
			else return base.CollisionCheckRifle(rifleBulletX, rifleBulletY);
		}

		/// <summary>
		/// 当たり判定を取ります。
		/// </summary>
		public override bool CollisionCheckRocket(RocketBullet bullet)
		{
			if(status == Status.Equip) return false;
			else return base.CollisionCheckRocket(bullet);
		}

		#endregion

		private enum Status
		{
			Equip,
			Throw,
			Drop
		}
	}
}

/*
 * Models a napalm bomb that sits on a carrier, then is thrown or dropped and follows a ballistic
 * arc leftward until it hits the player, reaches the ground or leaves the screen. The Status field
 * picks the motion: Equip keeps it still at the point given to Equip, while Throw and Drop share
 * one gravity step and differ only in the starting velocity set by ThrowForP02 or Drop. Update
 * applies base.Update, then the motion, then the contact and bounds checks.
 */
using System;
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Player.Bullet;
using IrisiumApp.Player;
using IrisiumApp.Stage;

namespace IrisiumApp.Enemy
{
	public class EnemyNapalm : EnemyBomb
	{
		#region	メンバ変数

		//使用する画像情報。
		private ImageChain image;
		private ImageChain imageDamage;
		private float destroyedRotate;
		private Status status;
		private LimitCounter statusCounter;
		/// <summary>
		/// Vertical speed, where negative is upward; it gains 0.3 per update in flight.
		/// </summary>
		private float gravityY;
		/// <summary>
		/// Leftward speed: Update subtracts it from X, so a negative value moves the bomb right.
		/// </summary>
		private float moveX;
		private float rotateSpeed;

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
		public EnemyNapalm(GameContainer container, float x, float y, IStageListener listener, Player.Player player)
			:base(container, listener, player)
		{
			// Frame 10 of the 64x64 cells on the little enemy sheet, pivoted at its center.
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

			X        = x;
			Y        = y;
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
		public void ThrowForP02(float baseX, float baseY)
		{
			status = Status.Throw;
			X      = baseX;
			Y      = baseY;
			// A throw starts upward at 7..10 per update while X drifts left by 6..9 per update;
			// with gravity 0.3, a start of -8.5 peaks after about 28 updates.
			gravityY = gameContainer.Random.Get(70, 100) / -10.0f;
			rotateSpeed = gameContainer.Random.Get(20, 70) / 100.0f;
			moveX = gameContainer.Random.Get(60, 90) / 10.0f;
		}

		public void Drop(float baseX, float baseY)
		{
			status = Status.Drop;
			X      = baseX;
			Y      = baseY;
			gravityY = 0;
			rotateSpeed = gameContainer.Random.Get(20, 70) / 100.0f;
			// A drop starts with no vertical speed and a faster leftward drift of 9..13.
			moveX = gameContainer.Random.Get(90, 130) / 10.0f;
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
			case Status.Drop:
				// Throw and Drop share this one ballistic step.
				X -= moveX;
				Y += gravityY;
				gravityY += 0.3f;
				Rotate += rotateSpeed;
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
			// A bomb in flight is destroyed when it reaches the ground.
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
			// A hit replaces the velocity: moveX becomes 0..-3, pushing the bomb right, and
			// gravityY becomes 0..-3, a small upward kick. In Equip the new values have no effect,
			// because Update does not move the bomb.
			moveX = gameContainer.Random.Get(0, 30) / -10.0f;
			gravityY = gameContainer.Random.Get(0, 30) / -10.0f;
			base.Damage(damage);
		}
		public override void Unload()
		{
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

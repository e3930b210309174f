/*
 * An armor plate that rides on a tank body, copying the body's X, Y and Rotate on every Update. It
 * has its own hp of 50, or 100 on Hard, and marks itself finished once it is no longer alive. Draw
 * chooses a more damaged frame as hp drops and tints it through SetDefaultColor with the body, and
 * its hit box is the same 128 by 32 area the tanks use.
 */
using System;
using Irisium;
using IrisiumApp.Player;
using IrisiumApp.Stage;
using IrisiumApp.Container;
using IrisiumApp.Player.Bullet;

namespace IrisiumApp.Enemy
{
	/// <summary>
	/// 機銃装甲
	/// </summary>
	public class EnemyP03_Gun_Tank_Armor : Enemy
	{
		// 画像
		private ImageChain image;

		private Enemy body;
		
		public override ScoreType ScoreType
		{
			get { return ScoreType.None; }
		}

		/// <summary>
		/// The position is stored in image.DrawArea, which is why Draw can call image.Draw() with
		/// no coordinates.
		/// </summary>
		public override float X
		{
			get
			{
				return image.DrawArea.X;
			}
			protected set
			{
				image.DrawArea.X = value;
			}
		}

		public override float Y
		{
			get
			{
				return image.DrawArea.Y;
			}
			protected set
			{
				image.DrawArea.Y = value;
			}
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

		protected override float LifeDrawPointX
		{
			get { return X; }
		}

		protected override float LifeDrawPointY
		{
			get { return Y; }
		}


		/// <summary>
		/// x and y only seed the position until the first Update copies the body's values.
		/// </summary>
		public EnemyP03_Gun_Tank_Armor(GameContainer container, float x, float y, IStageListener listener, Enemy body, Player.Player player)
			: base(container, listener, player)
		{
			image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittle);
			image.Frame.Width = 128;
			image.Frame.Height = 64;
			image.Frame.Index = 16;
			image.Hotspot.X = 64;
			image.Hotspot.Y = 32;

			X = x;
			Y = y;
			if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
				hpMax = hp = 100;
			else
				hpMax = hp = 50;

			this.body = body;
			bodyColorType = BodyColorType.Green;


			IsAmmor = true;
		}


		#region Enemy:Draw

		public override void Draw(int frame, StageEnvironment environment)
		{
			// The frame steps by 4 across damage bands: hpRatio 1 gives 16, 0.6 gives 16 + 1 * 4 =
			// 20, 0.3 gives 24, 0.1 gives 28, and 0 gives 32.
			image.Frame.Index = 16 + (int)((1-hpRatio) * 4) * 4;

			// マップの色を適用
			SetDefaultColor(body, image, environment);

			image.Draw();
		}
		#endregion

		#region Chara:Update

		public override void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame, environment);

			// Once the plate is no longer alive it marks itself finished, but it still copies the
			// body's position for this frame.
			if (!IsAlive)
			{
				IsFinish = true;
			}

			// Copying after base.Update keeps the plate exactly on the body when Draw and the
			// collision checks read X, Y and Rotate.
			Rotate = body.Rotate;
			X = body.X;
			Y = body.Y;
		}
		#endregion

		#region Chara:Destroyed

		public override void Destroyed()
		{
			base.Destroyed();
		}
		#endregion

		/// <summary>
		/// Nothing needs releasing here; each tank that owns a plate calls this from its own
		/// Unload.
		/// </summary>
		public override void Unload()
		{
		}

		#region EnemyTank:Collion

		/// <summary>
		/// The box is 128 by 32 from (X - 64, Y), the same as the body's, so both cover the same
		/// area while the plate exists.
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

/*
 * Controls a missile that sits mounted on a parent enemy until fired, then homes on a target point
 * that creeps toward the player, weaving as it nears. Once it reaches that point it tumbles
 * forward and is lost. While mounted (Equip), it ignores damage, cannot be locked or hit, and
 * skips its off-screen and player-contact checks; the parent drives it through Equip, SetPosition
 * and Fire. After launch, each Update changes speed, moves the target and then the missile, and
 * leaves smoke. Touching the player destroys it and deals 20 damage, and ground contact or leaving
 * the screen also ends it. Explode and FadeOut only run the explosion image on a counter until the
 * missile finishes.
 */
using System;

using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Effect;
using IrisiumApp.Player;
using IrisiumApp.Player.Bullet;
using IrisiumApp.Stage;
using Math = Irisium.Math;

namespace IrisiumApp.Enemy
{
	/// <summary>
	/// ミサイル。
	/// </summary>
	public class EnemyMissile : EnemyBomb
	{
		/// <summary>
		/// Lost is free flight after reaching the target, Equip is mounted, Fire is homing, and
		/// Explode and FadeOut are the explosion display phases.
		/// </summary>
		private enum Status
		{
			Lost,
			Equip,
			Fire,
			Explode,
			FadeOut
		}



		private ImageChain image;
		private ImageChain fireImage;
		private ImageChain imageDamage;
		private ImageChain exploreImage;

		private float destroyedRotate;

		private Status status;

		private LimitCounter statusCounter;
		private float gravityY;
		private float moveX;
		private float rotateSpeed;
		private float speed;
		private float startRenge;
		private float targetX;
		private float targetY;
		/// <summary>
		/// This is a random phase (0..300) that drives both the weave angle and the speed changes,
		/// so missiles fired together do not move in step.
		/// </summary>
		private int evasionCounter;



		#region Enemy member

		public override ScoreType ScoreType { get { return ScoreType.None; } }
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

		/// <summary>
		/// Missile lock is refused only while the missile is mounted.
		/// </summary>
		public override bool IsCanMissileLock
		{
			get
			{
				if (status == Status.Equip) return false;
				return true;
			}
		}

		/// <param name="x">カメラ座標に対するX。校正はしない。</param>
		/// <param name="y">カメラ座標に対するY。校正はしない。</param>
		/// <param name="rotate">回転。</param>
		/// <param name="player">ターゲットプレイヤー。</param>
		public EnemyMissile(GameContainer container, float x, float y, float rotate, IStageListener listener, Player.Player player, bool isBootFire)
			: base(container, listener, player)
		{
			this.image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittle);
			this.image.SourceArea.Left = 192;
			this.image.SourceArea.Top = 64;
			this.image.SourceArea.Width = 64;
			this.image.SourceArea.Height = 16;
			this.image.DrawArea.Width = 64;
			this.image.DrawArea.Height = 16;
			// The pivot is at the left end and vertical middle of the 64x16 sprite, so X and Y
			// mark the rear and the body points along Rotate.
			this.image.Hotspot.X = 0;
			this.image.Hotspot.Y = 8;

			this.imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittleDamage);
			this.imageDamage.SourceArea.Left = 192;
			this.imageDamage.SourceArea.Top = 64;
			this.imageDamage.SourceArea.Width = 64;
			this.imageDamage.SourceArea.Height = 16;
			this.imageDamage.DrawArea.Width = 64;
			this.imageDamage.DrawArea.Height = 16;
			this.imageDamage.Hotspot.X = 0;
			this.imageDamage.Hotspot.Y = 8;

			this.fireImage = new ImageChain(gameContainer.Screen, gameContainer.ChainRender.EffectBreakExplodeLight);
			this.fireImage.Hotspot.Center();

			this.exploreImage = new ImageChain(gameContainer.Screen, gameContainer.ChainRender.PlayerBulletRocketExplode);
			this.exploreImage.Hotspot.X = 128;
			this.exploreImage.Hotspot.Y = 128;

			this.heavyWaitForShock = 0.95f;

			this.X = x;
			this.Y = y;
			this.Rotate = rotate;
			this.speed = 0; //最初は静止。
			this.hp = hpMax = 2.0f;
			evasionCounter = gameContainer.Random.Get(0, 300);
			// With isBootFire the missile launches at once. Otherwise it starts mounted and waits
			// for Fire.
			if (isBootFire)
				this.Fire();
			else
				this.status = Status.Equip;
			
			this.statusCounter = new LimitCounter();
			this.statusCounter.Start();
		}

		/// <summary>
		/// 敵の場合プレイヤーをターゲットする。
		/// </summary>
		private void UpdateTargetPosition()
		{
			// This moves the target point toward the player by at most 15 per call. For example,
			// with the target 40 right of the player, the angle is Atan2(0, 40) + PI, which points
			// left, and the target moves 15 left to sit 25 from the player. Within 15, the target
			// lands exactly on the player.
			const float MaxDemandStability = 15;

			float x = this.targetX - player.X;
			float y = this.targetY - player.Y;

			float add_rotate = (float)Math.Atan2(y, x) + (float)Math.PI;
			float renge = (float)Math.Sqrt(x * x + y * y);
			if (renge > MaxDemandStability) renge = MaxDemandStability;
			this.targetX = (float)Math.Cos(add_rotate) * renge + this.targetX;
			this.targetY = (float)Math.Sin(add_rotate) * renge + this.targetY;
		}

		public void UpdatePosition(int frame)
		{
			// In Lost, heading wobbles randomly by up to ±0.2 radians per frame, and the missile
			// moves half its speed along it.
			if (status == Status.Lost)
			{
				Rotate += gameContainer.Random.Get(-20, 20) / 100.0f;
				X = (float)Math.Cos(Rotate) * this.speed / 2 + X;
				Y = (float)Math.Sin(Rotate) * this.speed / 2 + Y;
			}
			else if (status == Status.Fire)
			{

				float x = targetX - X;
				float y = targetY - Y;
				float add_rotate = (float)Math.Atan2(y, x);
				float renge = (float)Math.Sqrt(x * x + y * y);

				//ターゲットに近づくに連れ、動きをゆっくりにする。
				float evasionAngle = 0; //ターゲットとの距離に応じた減速。
				if (renge < startRenge)
				{
					// Inside the launch distance, the heading is offset by
					// sin(distance/startRenge) × sin(evasionCounter/20) × 1.3 radians. This weave
					// shrinks toward zero as the missile reaches the target.
					evasionAngle = (float)Math.Sin((float)(renge) / startRenge) * (float)Math.Sin(evasionCounter / 20.0f) * 1.30f;
				}
				else
				{
					evasionAngle = 0;
				}

				float x1 = X;
				float y1 = Y;
				float calc_speed = this.speed / 2;
				// When the target is closer than one full speed, the step is cut to exactly the
				// remaining distance, so the missile lands on the target and switches to Lost.
				if (renge < calc_speed * 2) // ターゲットに近づいている時。
				{
					calc_speed = renge;

					status = Status.Lost;
				}

				X = (float)Math.Cos(add_rotate + evasionAngle) * calc_speed + X;
				Y = (float)Math.Sin(add_rotate + evasionAngle) * calc_speed + Y;

				float x2 = targetX - x1;
				float y2 = targetY - y1;
				// The nose is aimed from the position before this step toward the target, so the
				// weave offset does not show in the sprite's angle.
				Rotate = (float)Math.Atan2(y2, x2);
			}

			if (status == Status.Fire || status == Status.Lost)
			{
				stageListener.CreateSmokeAEffect(X, Y, Rotate, false);
			}
			
			if (X < -100 || X > gameContainer.WindowWidth + 100 || Y < -100 || Y > gameContainer.WindowHeight + 100)
			{
				IsFinish = true;
			}
		}

		/// <summary>
		/// 敵本体に装備された状態にする。
		/// </summary>
		public void Equip(float baseX, float baseY)
		{
			this.status = Status.Equip;
			X = baseX;
			Y = baseY;
		}

		/// <summary>
		/// This may run inside the constructor. The target starts on the current heading at the
		/// current distance to the player, so the missile first flies straight and then bends as
		/// the target creeps.
		/// </summary>
		public void Fire()
		{
			speed = 3.0f;
			this.status = Status.Fire;

			//Startで呼ばれることも考え、Startでは呼び出さない。
			float x = player.X - X;
			float y = player.Y - Y;
			startRenge = Math.Sqrt(x * x + y * y);

			targetX = (float)Math.Cos(Rotate) * startRenge + X;
			targetY = (float)Math.Sin(Rotate) * startRenge + Y;
		}

		public override void Draw(int frame, StageEnvironment environment)
		{
			if (status == Status.Explode)
			{
				// During Explode only red and green are forced to 255. Other states use the
				// stage's default tint.
				image.Color.Red = 255;
				image.Color.Green = 255;
			}
			else
				SetDefaultColor(this.image, environment);
			float exploreScale;
			if (status == Status.Explode)
			{
				// The explosion flickers at scale 0.65 plus a random 0..0.03 and alpha 200..255.
				// In FadeOut, scale and alpha follow statusCounter.Ratio over its 8 frames.
				exploreScale = gameContainer.Random.Get(0, 3) / 100.0f;
				exploreImage.Color.Alpha = gameContainer.Random.Get(200, 255);
				exploreImage.Scale.X = 0.65f + exploreScale;
				exploreImage.Scale.Y = 0.65f + exploreScale;
				exploreImage.Draw(X, Y);
			}
			else if (status == Status.FadeOut)
			{
				exploreScale = gameContainer.Random.Get(0, 5) / 100.0f;
				exploreImage.Color.Alpha = (int)(statusCounter.Ratio * 200) + gameContainer.Random.Get(0, 50);
				exploreImage.Scale.X = 0.65f * statusCounter.Ratio + exploreScale;
				exploreImage.Scale.Y = 0.65f * statusCounter.Ratio + exploreScale;
				exploreImage.Draw(X, Y);
			}
			if (status == Status.Fire || status == Status.Lost || status == Status.Equip)
			{
				image.Draw(X, Y);
			}
			// The engine flame image is drawn only at the high graphics level and above.
			if (gameContainer.Option.Data.GraphicLevel >= OptionManager.GameGraphic_High)
			{
				if (status == Status.Fire || status == Status.Lost)
				{
					fireImage.Draw(X,Y);
				}
			}
			if (false == damageLimitCount.IsFinish)
			{
				this.imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255);
				// The overlay draws at its own DrawArea, which the X and Y setters keep in line
				// with the body.
				this.imageDamage.Draw();
			}
		}

		public override void Update(int frame, StageEnvironment environment)
		{
			base.Update(frame,environment);

			if (status == Status.Fire)
			{
				evasionCounter += gameContainer.Random.Get(0, 5);
				// Each frame adds between 0 and 2.2 to speed (0 and 2.6 when Lost) while speed is
				// below 25, so the last step can take it past 25.
				if (speed < 25) speed += (float)Math.Cos(evasionCounter / 4.0f) * 1.10f + 1.10f;
				UpdateTargetPosition();
				UpdatePosition(frame);
			}
			else if (status == Status.Lost)
			{
				if (speed < 25)	speed += (float)Math.Cos(evasionCounter / 4.0f)  * 1.3f + 1.3f;
				UpdatePosition(frame);
			}
			else if(status == Status.Explode)
			{
				statusCounter.Update();
				if(statusCounter.IsFinish)
				{
					status = Status.FadeOut;
					// Explode hands over to an 8-frame FadeOut, and the missile finishes when that
					// ends.
					statusCounter.Start(8);
				}
			}
			else if (status == Status.FadeOut)
			{
				statusCounter.Update();
				if (statusCounter.IsFinish)
				{
					IsFinish = true;
				}
			}
			if (false == destroyedCounter.IsFinish)
			{
				//回転させながら下へ。
				destroyedRotate += 0.003f;
				Y += (destroyedCounter.Max - destroyedCounter.Count) / 30.0f;
				// The destroyed spin turns only the body image; the damage overlay keeps its
				// angle.
				image.Rotate += destroyedRotate;
			}

			if (player.IsAlive && IsAlive && status != Status.Equip)
			{
				//当たり判定。
				if (CollisionCheck.RectangleOnPoint(player.X - 20, player.Y - 30, 40, 70, X, Y))
				{
					//爆発する。
					Destroyed();
					//当たった数値を送る
					player.Damage(20);
				}
			}

			// These fixed bounds, 30 above the top and down to 510, apply only in flight.
			if (IsAlive && (Y < -30 || Y > 510) && (status == Status.Fire || status == Status.Lost))
			{
				//発射して落ちてった奴が消える条件。
				IsFinish = true;
			}
			// Ground contact counts only in flight, so a mounted missile carried below GrandY is
			// not destroyed.
			if (IsAlive && environment.IsGrand && environment.GrandY < Y && (status==Status.Fire || status==Status.Lost))
			{
				//地面に接触した。
				Destroyed();
			}


			if (status != Status.Equip)
			{
				//外にいる間に全滅したら消す。
				if (X < -100 || X > gameContainer.WindowWidth + 100 || Y < -100 || Y > gameContainer.WindowHeight + 100)
				{
					IsFinish = true;
				}
			}

			if (status == Status.Fire || status == Status.Lost)
			{
				float toneScale = gameContainer.Random.Get(100, 200) / 100.0f;
				fireImage.Scale.X = toneScale;
				fireImage.Scale.Y = toneScale;
				fireImage.Color.Alpha = gameContainer.Random.Get(180, 250);
			}
		}



		protected override float LifeDrawPointX { get { return this.X; } }
		protected override float LifeDrawPointY { get { return this.Y; } }



		public override void Damage(float damage)
		{
			// Mounted missiles ignore damage. Otherwise each hit lowers moveX by 3 until it is at
			// or below -2, and lowers gravityY by 1.5 every time.
			if (status == Status.Equip) return;
			if (moveX > -2.0f) //下に行くほど左に行きにくくなる。
			{
				moveX -= 3.0f;
			}
			gravityY -= 1.5f;

			base.Damage(damage);
		}

		public override void Unload()
		{
		}

		/// <summary>
		/// 親(本体武器)に引きずられて動くよう家の値を設定。
		/// </summary>
		public void SetPosition(float x, float y, float rotate)
		{
			// The parent calls this each frame to carry the mounted missile along with its own
			// position and angle.
			this.X = x;
			this.Y = y;
			this.Rotate = rotate;
		}

		public override bool CollisionCheckMachingun(MachinegunBullet bullet)
		{
			// Each bullet check returns false while mounted, so equipped missiles cannot be shot
			// off the parent.
			if (status == Status.Equip) return false;
			return base.CollisionCheckMachingun(bullet);
		}

		public override bool CollisionCheckShotgun(ShotgunBullet bullet)
		{
			if (status == Status.Equip) return false;
			return base.CollisionCheckShotgun(bullet);
		}

		public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
		{
			if (status == Status.Equip) return false;
			return base.CollisionCheckRifle(rifleBulletX, rifleBulletY);
		}

		public override bool CollisionCheckRocket(RocketBullet bullet)
		{
			if (status == Status.Equip) return false;
			return base.CollisionCheckRocket(bullet);
		}

		#endregion
	}
}

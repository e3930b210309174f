/*
 * A ground tank that rolls left along the scrolling ground carrying one carrier-based enemy
 * supplied by the caller, and releases it at a randomly chosen X. Each Update runs the shared
 * enemy update, drifts the wreck left while the destroyed counter runs, and in Active moves left 2
 * px (4 px on Hard) while pinning Y to the ground. It then either casts off the carrier or carries
 * it along on the hull. Destroyed makes a carrier still aboard blow up with the tank, and the
 * three collision checks share one 128×32 rectangle.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace IrisiumApp.Enemy
{
	/// <summary>
	/// S03_02マップ(P03)固定配置タンクのクラス（救出機付き）
	/// </summary>
	public class EnemyP03_Tank : EnemyTank
	{
		#region フィールド・プロパティ

		/// <summary>
		/// 画像データ
		/// </summary>
		private Irisium.ImageChain image;

		/// <summary>
		/// 変形後の画像データ
		/// </summary>
		private Irisium.ImageChain imageDamage;

		/// <summary>
		/// 破壊時の機体の回転値
		/// </summary>
		private float destroyedRotate;

		/// <summary>
		/// 子としての敵
		/// </summary>
		private ICarrierBasedEnemy carrierEnemy;

		/// <summary>
		/// S03_02のステータス
		/// </summary>
		private Status status;
		private enum Status
		{
			/// <summary>アクティブ</summary>
			Active,
			/// <summary>画面外へ</summary>
			Out
		}

		/// <summary>
		/// ステータスを保持するカウンタ
		/// </summary>
		private Irisium.LimitCounter statusCounter;

		/// <summary>
		/// タンクごとの微妙な高さの誤差
		/// </summary>
		private float differenceLevelY;

		/// <summary>
		/// 搭載敵を射出するX座標
		/// </summary>
		private float castPointX;

		/// <summary>
		/// 所持スコアの種類
		/// </summary>
		public override Container.ScoreType ScoreType
		{
			get
			{
				return Container.ScoreType.Score_100;
			}
		}

		/// <summary>
		/// X座標
		/// </summary>
		public override float X { get; protected set; }

		/// <summary>
		/// Y座標
		/// </summary>
		public override float Y { get; protected set; }

		/// <summary>
		/// 戦車ナパーム管のX座標
		/// </summary>
		private float napalmEquipX
		{
			get
			{
				return this.X - 10.0f;
			}
		}

		/// <summary>
		/// 戦車ナパーム管のY座標
		/// </summary>
		private float napalmEquipY
		{
			get
			{
				return this.Y + 5.0f;
			}
		}

		/// <summary>
		/// 回転
		/// </summary>
		public override float Rotate
		{
			get
			{
				return this.image.Rotate;
			}
			protected set
			{
				this.image.Rotate = value;
			}
		}

		#endregion

		#region メソッド

		/// <summary>
		/// コンストラクタ
		/// 
		/// フィールド初期化、画像読み込みに使用します。
		/// </summary>
		/// <param name="container">ゲームコンテナ</param>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		/// <param name="listener">ステージリスナー</param>
		/// <param name="player">プレイヤー情報</param>
		public EnemyP03_Tank(
			Container.GameContainer container,
			float x,
			float y,
			Stage.IStageListener listener,
			Player.Player player,
			ICarrierBasedEnemy carrierEnemy) : base(container, listener, player)
		{
			// 画像を読み込み
			this.image = new Irisium.ImageChain(
				this.gameContainer.Screen,
				container.ChainRender.EnemySetLittle);

			// 画像設定
			this.image.Frame.Width = 128;
			this.image.Frame.Height = 64;
			// Cell 15 of the shared 128×64 sheet; the hotspot at (64, 32) makes X and Y the centre
			// of the sprite.
			this.image.Frame.Index = 15;
			this.image.Hotspot.X = 128.0f / 2.0f;
			this.image.Hotspot.Y = 64.0f / 2.0f;

			// ダメージ時画像を読み込み
			this.imageDamage = new Irisium.ImageChain(
				this.gameContainer.Screen,
				container.ChainRender.EnemySetLittleDamage);
			this.imageDamage.Frame.Width = 128;
			this.imageDamage.Frame.Height = 64;
			// The damage overlay uses the same cell and hotspot, so it lines up exactly over the
			// body image.
			this.imageDamage.Frame.Index = 15;
			this.imageDamage.Hotspot.X = 128.0f / 2.0f;
			this.imageDamage.Hotspot.Y = 64.0f / 2.0f;

			// 座標初期化
			this.X = x;
			this.Y = y;

			// パラメータ初期化
			this.heavyWaitForShock = 0.95f;
			// Hit points and the maximum are both set to 50, so the tank starts at full health.
			this.hp = this.hpMax = 50;

			// ステータス初期化（アクティブから）
			this.status = Status.Active;
			this.statusCounter = new Irisium.LimitCounter();
			this.statusCounter.Start();

			// キャリアーを設定
			this.carrierEnemy = carrierEnemy;

			// 搭載敵を射出するX座標をランダム決定
			this.castPointX = this.gameContainer.Random.Get(250, 400);
		}

		/// <summary>
		/// 描画処理
		/// </summary>
		/// <param name="environment">ステージ環境情報</param>
		public override void Draw(int frame, Stage.StageEnvironment environment)
		{
			// 基本描画
			this.SetDefaultColor(image, environment);
			// The jitter in differenceLevelY shifts only the drawn image; the Y used by collisions
			// and the HP bar is unchanged.
			this.image.Draw(this.X, this.Y + this.differenceLevelY);

			// 子敵描画
			foreach (Enemy ene in this.childEnemys)
			{
				// Child enemies are drawn after the body, so they appear on top of it.
				ene.Draw(frame, environment);
			}

			// ダメージ中の輝き描画
			if (!this.damageLimitCount.IsFinish)
			{
				// Overlay alpha follows damageLimitCount.Ratio and is truncated, so a ratio of 0.5
				// gives alpha 127.
				this.imageDamage.Color.Alpha = (int)(this.damageLimitCount.Ratio * 255);
				this.imageDamage.Draw(this.X, this.Y + this.differenceLevelY);
			}
		}

		/// <summary>
		/// 更新処理
		/// </summary>
		public override void Update(int frame, Stage.StageEnvironment environment)
		{
			// 敵共通の更新
			base.Update(frame, environment);

			// 破壊動作中なら左へスクロール
			if (!this.destroyedCounter.IsFinish)
			{
				// While destroyedCounter runs, X drops by 2 × (1 − Ratio); a ratio of 0.25 moves
				// the wreck 1.5 px left in that update.
				this.X -= 2.0f * (1.0f - this.destroyedCounter.Ratio);
			}

			switch (this.status)
			{
				// Speed is read from the game level on every update. differenceLevelY is set to
				// Random.Get(-3, 3) only when Random.Get(0, 5) returns 0 and is 0 otherwise, so
				// the shake shows only on occasional frames.
				case Status.Active:
					// 移動
					if (gameContainer.Option.Data.GameLevel == Container.OptionManager.GameLevel_Hard)
						this.X -= 4.0f;
					else
						this.X -= 2.0f;

					// 微妙に上下
					if ((this.gameContainer.Random.Get(0, 5)) == 0)
						this.differenceLevelY = this.gameContainer.Random.Get(-3, 3);
					else
						this.differenceLevelY = 0.0f;

					// スクロールに合わせて高さ調整
					this.Y = environment.GrandY - 28.0f;
					// Y follows environment.GrandY on every Active update, so the y passed to the
					// constructor holds only until the first update.
					break;
			}
			
			// 画面外に出たら消滅
			if (this.Y < -50.0f || this.Y > this.gameContainer.WindowHeight + 50.0f || this.X < -10.0f)
			{
				// The tank is removed past 50 px above or below the screen or at X below -10.
				// There is no right-edge test, so a tank placed beyond the right edge is kept
				// while it drives in.
				this.IsFinish = true;
			}

			// 搭載敵を更新
			if (this.carrierEnemy != null)
			{
				// 切り離しステータスなら切り離し処理
				if (this.X < this.castPointX)
				{
					// After CastOff the reference is cleared, so the carrier is released only once
					// and a later Destroyed no longer blows it up.
					this.carrierEnemy.CastOff();
					this.carrierEnemy = null;
				}
				// 通常時、戦車に追従
				else
				{
					// The carrier rides 15 px left of and 10 px above the tank centre, with the
					// same jitter and rotation as the body.
					this.carrierEnemy.UpdatePosition(
						this.X - 15,
						this.Y - 10 + this.differenceLevelY,
						this.Rotate);
				}
			}
		}

		/// <summary>
		/// HPバー描画ポイントX
		/// </summary>
		protected override float LifeDrawPointX
		{
			get
			{
				return this.X;
			}
		}

		/// <summary>
		/// HPバー描画ポイントY
		/// </summary>
		protected override float LifeDrawPointY
		{
			get
			{
				return this.Y;
			}
		}

		/// <summary>
		/// 破壊されたときのイベント
		/// </summary>
		public override void Destroyed()
		{
			// The shared destruction runs first; the carrier is handled after it.
			base.Destroyed();
			
			// 搭載敵も一緒に爆発させる
			if (this.carrierEnemy != null)
			{
				// Only a carrier still aboard explodes with the tank; one already cast off is null
				// here and is left alone.
				this.carrierEnemy.DestroyForBaseBreaked();
				this.carrierEnemy = null;
			}
		}

		/// <summary>
		/// コンテンツの解放
		/// </summary>
		public override void Unload()
		{
			// 個別のデータがないので、特にすることなし
		}

		/// <summary>
		/// マシンガンの弾が接触しているかどうか調べる
		/// </summary>
		/// <param name="bullet">マシンガンの弾</param>
		/// <returns>接触しているかどうか</returns>
		public override bool CollisionCheckMachingun(Player.Bullet.MachinegunBullet bullet)
		{
			// The box spans X − 64 to X + 64 and Y to Y + 32, which is the lower half of the
			// sprite. With X 400 and Y 300 it covers x 336–464 and y 300–332.
			return Irisium.CollisionCheck.RectangleOnPoint(this.X - 128.0f / 2.0f, this.Y, 128.0f, 32.0f, bullet.X, bullet.Y);
		}
		
		/// <summary>
		/// ショットガンの弾が接触しているかどうか調べる
		/// PlayerShotgunStockクラス内から利用されます。
		/// </summary>
		/// <param name="bullet">ショットガンの弾</param>
		/// <returns>接触しているかどうか</returns>
		public override bool CollisionCheckShotgun(Player.Bullet.ShotgunBullet bullet)
		{
			// Uses the same hit rectangle as the machine-gun check.
			return Irisium.CollisionCheck.RectangleOnPoint(this.X - 128.0f / 2.0f, this.Y, 128.0f, 32.0f, bullet.X, bullet.Y);
		}

		/// <summary>
		/// ライフルの弾が接触しているかどうか調べる
		/// PlayerRifleクラス内から利用されます。
		/// </summary>
		/// <param name="rifleBulletX">ライフルの弾のX座標</param>
		/// <param name="rifleBulletY">ライフルの弾のY座標</param>
		/// <returns>接触しているかどうか</returns>
		public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
		{
			// Uses the same hit rectangle, tested against the rifle bullet's point.
			return Irisium.CollisionCheck.RectangleOnPoint(this.X - 128.0f / 2.0f, this.Y, 128.0f, 32.0f, rifleBulletX, rifleBulletY);
		}

		#endregion
	}
}

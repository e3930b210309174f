using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace IrisiumApp.Enemy
{
	/// <summary>
	/// S03_02マップ(P03)固定配置タンク&ナパーム戦車のクラス。
	/// </summary>
	public class EnemyP03_Napalm_Tank : EnemyTank
	{
		#region フィールド・プロパティ

		/// <summary>
		/// 敵キャリアーの数
		/// </summary>
		private static int CarrierEnemyCount = 6;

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
		/// 子としての搭載敵
		/// </summary>
		private ICarrierBasedEnemy[] carrierEnemys;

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
		/// 敵の横方向移動速度
		/// </summary>
		private float moveX;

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
		public EnemyP03_Napalm_Tank(
			Container.GameContainer container,
			float x,
			float y,
			Stage.IStageListener listener,
			Player.Player player) : base(container, listener, player)
		{
			// 画像を読み込み
			this.image = new Irisium.ImageChain(
				this.gameContainer.Screen,
				container.ChainRender.EnemySetLittle);

			// 画像設定
			this.image.Frame.Width = 128;
			this.image.Frame.Height = 64;
			this.image.Frame.Index = 14;
			this.image.Hotspot.X = 128.0f / 2.0f;
			this.image.Hotspot.Y = 64.0f / 2.0f;

			// ダメージ時画像を読み込み
			this.imageDamage = new Irisium.ImageChain(
				this.gameContainer.Screen,
				container.ChainRender.EnemySetLittleDamage);
			this.imageDamage.Frame.Width = 128;
			this.imageDamage.Frame.Height = 64;
			this.imageDamage.Frame.Index = 14;
			this.imageDamage.Hotspot.X = 128.0f / 2.0f;
			this.imageDamage.Hotspot.Y = 64.0f / 2.0f;

			// 座標初期化
			this.X = x;
			// The drawn sprite has its hotspot at its centre, so X is the tank's centre and the
			// hit box below starts 64 left of it.
			this.Y = y;

			// パラメータ初期化
			this.heavyWaitForShock = 0.95f;
			// Both hp and hpMax start at 60; hpMax is kept so the shared HP bar can draw the
			// ratio.
			this.hp = this.hpMax = 60;

			// Hardだったら歩く速度が速い
			if (this.gameContainer.Option.Data.GameLevel == Container.OptionManager.GameLevel_Hard)
				this.moveX = -4.0f;
			else
			    this.moveX = -2.0f;
			
			// ステータス初期化（アクティブから）
			this.status = Status.Active;
			this.statusCounter = new Irisium.LimitCounter();
			this.statusCounter.Start();

			// 搭載敵初期化
			this.carrierEnemys = new ICarrierBasedEnemy[EnemyP03_Napalm_Tank.CarrierEnemyCount];
			// Each carrier is registered with the stage through stageListener before it is stored, so it is
			// updated and drawn by the stage while the tank only steers its position.
			for (int i = 0; i < EnemyP03_Napalm_Tank.CarrierEnemyCount; i++)
			{
				EnemyNapalmCarrier ene = new EnemyNapalmCarrier(this.gameContainer, this.stageListener, this.player);
				this.stageListener.CreateEnemy(ene);
				this.carrierEnemys[i] = ene;
			}

			// 搭載敵を射出するX座標をランダム決定
			this.castPointX = this.gameContainer.Random.Get(400, 500);
		}

		/// <summary>
		/// 描画処理
		/// </summary>
		/// <param name="environment">ステージ環境情報</param>
		public override void Draw(int frame, Stage.StageEnvironment environment)
		{
			// 基本描画
			this.SetDefaultColor(image, environment);
			// The jitter is added only when drawing, so hit boxes and the HP bar stay on the
			// unjittered Y.
			this.image.Draw(this.X, this.Y + this.differenceLevelY);

			// 子敵描画
			foreach (Enemy ene in this.childEnemys)
			{
				ene.Draw(frame, environment);
			}

			// ダメージ中の輝き描画
			if (!this.damageLimitCount.IsFinish)
			{
				// Ratio runs with the damage counter, so the flash fades as the counter advances;
				// 255 is fully opaque.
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
				// While the wreck plays, the push left shrinks with the counter's ratio, from 2 px
				// at the start to 0 at the end.
				this.X -= 2.0f * (1.0f - this.destroyedCounter.Ratio);
			}

			switch (this.status)
			{
				case Status.Active:
					// 移動
					this.X += this.moveX;

					// 微妙に上下
					if ((this.gameContainer.Random.Get(0, 5)) == 0)
						this.differenceLevelY = this.gameContainer.Random.Get(-3, 3);
					else
						this.differenceLevelY = 0.0f;

					// 搭載範囲を確認
					int carrierNotNullCount = 0;
					// A slot is nulled once its carrier is released or destroyed, so a count of
					// zero means the tank has nothing left to carry.
					for (int i = 0; i < EnemyP03_Napalm_Tank.CarrierEnemyCount; i++)
					{
						if (this.carrierEnemys[i] != null)
							carrierNotNullCount++;
					}
					// 搭載敵がいなくなったら画面外へ
					if (carrierNotNullCount == 0)
					{
						this.status = Status.Out;
					}

					// スクロールに合わせて高さ調整
					this.Y = environment.GrandY - 28.0f;
					break;

				case Status.Out:
					// 少しずつ速く移動
					this.moveX += 0.03f;
					// Starting from -2 or -4 and adding 0.03 a frame, moveX reaches the +1 cap
					// after about 100 or 167 frames.
					if (this.moveX > 1.0f)
						this.moveX = 1.0f;
					this.X += this.moveX;

					// スクロールに合わせて高さ調整
					this.Y = environment.GrandY - 28.0f;
					break;
			}

			// 画面外に出たら消滅
			if (this.status == Status.Out)
			{
				// The removal check runs only in Out; an Active tank that leaves the screen is not
				// removed here.
				if (this.Y < -50.0f || this.Y > this.gameContainer.WindowHeight + 50.0f || this.X < -10.0f || this.X > this.gameContainer.WindowWidth)
				{
					this.IsFinish = true;
				}
			}

			// 搭載敵を更新
			for (int i = 0; i < EnemyP03_Napalm_Tank.CarrierEnemyCount; i++)
			{
				ICarrierBasedEnemy ene = this.carrierEnemys[i];

				// null以外のものを更新
				if (ene != null)
				{
					// 切り離しステータスなら切り離し処理
					if (this.X < this.castPointX)
					{
						ene.CastOff();
						this.carrierEnemys[i] = null;
					}
					// 通常時、戦車に追従
					else
					{
						// The six carriers sit in a 2-column, 3-row grid: columns 33 apart from
						// X-33, rows 10 apart from Y-30; slot 5 sits at (X, Y-10).
						ene.UpdatePosition(
							this.X - 33 + i % 2 * 33,
							this.Y - 30 + this.differenceLevelY + i / 2 * 10,
							this.Rotate);
					}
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
			// Carriers still held when the tank dies are destroyed with it and their slots
			// cleared, so they are not released later.
			base.Destroyed();

			// 搭載敵にも一緒に爆発してもらう
			for (int i = 0; i < EnemyP03_Napalm_Tank.CarrierEnemyCount; i++)
			{
				// 搭載中
				if (this.carrierEnemys[i] != null)
				{
					this.carrierEnemys[i].DestroyForBaseBreaked();
					this.carrierEnemys[i] = null;
				}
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
			// The hit box is 128 wide and 32 tall, from the centre line down, so shots on the
			// upper half of the sprite miss.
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
			return Irisium.CollisionCheck.RectangleOnPoint(this.X - 128.0f / 2.0f, this.Y, 128.0f, 32.0f, rifleBulletX, rifleBulletY);
		}

		#endregion
	}
}

/*
 * A small flyer that carries four missile carriers. It registers them with the stage when built,
 * steers them beside its hull, and releases them one by one. The start status picks the entry:
 * UpIn and DownIn slide vertically for turnFrame updates before switching to Active, and Active
 * flies left while its vertical push fades. Active switches to Out once X drops below 350 or every
 * carrier is gone, and Out drifts right with growing speed until the craft leaves the screen. When
 * destroyed the craft spins, falls and drifts, and any carrier still aboard blows up with it.
 */
using System;
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace IrisiumApp.Enemy
{
	/// <summary>
	/// 敵飛行機 最後のオマケ・S03_03用、救出機ミサイル搭載。
	/// フライヤーに参照元を変更。変わらんので「改」ナシ
	/// </summary>
	public class EnemyP04 : EnemyLittleFlyer
	{
		/// <summary>
		/// 敵キャリアーの数
		/// </summary>
		private static int CarrierEnemyCount = 4;

		/// <summary>
		/// 画像データ
		/// </summary>
		private Irisium.ImageChain image;

		/// <summary>
		/// 変形後の画像データ
		/// </summary>
		private Irisium.ImageChain imageDamage;

		/// <summary>
		/// 子としての搭載敵
		/// </summary>
		private ICarrierBasedEnemy[] carrierEnemys;

		/// <summary>
		/// この敵のステータス
		/// </summary>
		private Status status;
		// 分かりやすいように外部のほうが読みやすいのでパブリック
		public enum Status
		{
			/// <summary>アクティブ</summary>
			Active,
			/// <summary>画面外へ</summary>
			Out,
			/// <summary>上から登場</summary>
			UpIn,
			/// <summary>下から登場</summary>
			DownIn
		}

		/// <summary>
		/// ステータスを保持するカウンタ
		/// </summary>
		private Irisium.LimitCounter statusCounter;

		/// <summary>
		/// 機体ごとの微妙な高さの誤差
		/// </summary>
		private float differenceLevelY;

		/// <summary>
		/// 移動用X値
		/// </summary>
		private float moveX;
		
		/// <summary>
		/// 移動用Y値
		/// </summary>
		private float moveY;

		/// <summary>
		/// 搭載敵を射出するX座標
		/// </summary>
		private float castPointX;
		
		/// <summary>
		/// 搭載敵の射出タイミングカウンタ
		/// </summary>
		private Irisium.LimitCounter castCounter;

		/// <summary>
		/// ステータスDownIn, UpInのときのY値変最大値
		/// </summary>
		private float turnFrame;
		
		/// <summary>
		/// 破壊時の機体の回転値
		/// </summary>
		private float destroyedRotate;


		/// <summary>
		/// 所持スコアの種類
		/// </summary>
		public override Container.ScoreType ScoreType
		{
			get
			{
				return Container.ScoreType.Score_250;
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


		/// <summary>
		/// コンストラクタ
		/// フィールド初期化、画像読み込みに使用します。
		/// </summary>
		/// <param name="container">ゲームコンテナ</param>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		/// <param name="listener">ステージリスナー</param>
		/// <param name="player">プレイヤー情報</param>
		public EnemyP04(
			Container.GameContainer container,
			float x,
			float y,
			Stage.IStageListener listener,
			Player.Player player) : this(container, x, y, listener, player, Status.Active)
		{
		}

		/// <summary>
		/// コンストラクタ
		/// フィールド初期化、画像読み込みに使用します。
		/// </summary>
		/// <param name="container">ゲームコンテナ</param>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		/// <param name="listener">ステージリスナー</param>
		/// <param name="player">プレイヤー情報</param>
		/// <param name="startStatus">登場時のステータス</param>
		public EnemyP04(
			Container.GameContainer container,
			float x,
			float y,
			Stage.IStageListener listener,
			Player.Player player,
			Status startStatus) : base(container, listener, player)
		{
			// 画像を読み込み
			this.image = new Irisium.ImageChain(
				this.gameContainer.Screen,
				container.ChainRender.EnemySetLittle);

			// 画像設定
			this.image.Frame.Width = 64;
			this.image.Frame.Height = 64;
			// Cell 3 of the 64×64 sheet; the centred hotspot makes X and Y the middle of the
			// craft.
			this.image.Frame.Index = 3;
			this.image.Hotspot.X = 64.0f / 2.0f;
			this.image.Hotspot.Y = 64.0f / 2.0f;
			
			// ダメージ時画像を読み込み
			this.imageDamage = new Irisium.ImageChain(
				this.gameContainer.Screen,
				container.ChainRender.EnemySetLittleDamage);
			this.imageDamage.Frame.Width = 64;
			this.imageDamage.Frame.Height = 64;
			// Same cell and hotspot as the body image, so the damage flash overlays it exactly.
			this.imageDamage.Frame.Index = 3;
			this.imageDamage.Hotspot.X = 64.0f / 2.0f;
			this.imageDamage.Hotspot.Y = 64.0f / 2.0f;

			// 座標初期化
			this.X = x;
			this.Y = y;

			// パラメータ初期化
			this.heavyWaitForShock = 0.95f;
			// Hit points and the maximum both start at 50.
			this.hp = this.hpMax = 50;

			// Hardだったら歩く速度が速い
			if (this.gameContainer.Option.Data.GameLevel == Container.OptionManager.GameLevel_Hard)
				this.moveX = -3.0f;
			else
				this.moveX = -2.0f;

			// ステータス初期化
			this.status = startStatus;
			// turnFrame is 50 on Hard and 65 otherwise in every branch; only moveY differs (+5 for
			// DownIn, −5 for UpIn, 0 otherwise). On normal difficulty DownIn moves 65 × 5 = 325 px
			// down before becoming Active.
			switch (this.status)
			{
				case Status.DownIn:
					// Hardだったらスピードが遅い
					if (this.gameContainer.Option.Data.GameLevel == Container.OptionManager.GameLevel_Hard)
						this.turnFrame = 50.0f;
					else
						this.turnFrame = 65.0f;
					this.moveY = 5.0f;
					break;
				case Status.UpIn:
					// Hardだったらスピードが遅い
					if (this.gameContainer.Option.Data.GameLevel == Container.OptionManager.GameLevel_Hard)
						this.turnFrame = 50.0f;
					else
						this.turnFrame = 65.0f;
					this.moveY = -5.0f;
					break;
				default:
					// Hardだったらスピードが遅い
					if (this.gameContainer.Option.Data.GameLevel == Container.OptionManager.GameLevel_Hard)
						this.turnFrame = 50.0f;
					else
						this.turnFrame = 65.0f;
					this.moveY = 0.0f;
					break;
			}
			this.statusCounter = new Irisium.LimitCounter();
			this.statusCounter.Start();

			// 変形パラメータを初期化
			this.destroyedRotate = 0.0f;

			// 搭載敵初期化
			this.carrierEnemys = new ICarrierBasedEnemy[EnemyP04.CarrierEnemyCount];
			for (int i = 0; i < EnemyP04.CarrierEnemyCount; i++)
			{
				// Even slots 0 and 2 get angle −3π/4 and odd slots 1 and 3 get +3π/4, the same
				// angles Update passes to UpdatePosition for those slots.
				EnemyMissileCarrier ene = null;

				// 奇数番目
				if ((i % 2) == 0)
					ene = new EnemyMissileCarrier(this.gameContainer, -Irisium.Math.PI / 4.0f * 3.0f, this.stageListener, this.player);
				// 偶数番目
				else
					ene = new EnemyMissileCarrier(this.gameContainer, Irisium.Math.PI / 4.0f * 3.0f, this.stageListener, this.player);

				// The carrier goes to stageListener.CreateEnemy and is also kept in the array.
				// This class uses the array only to steer, release, destroy or unload the carrier.
				this.stageListener.CreateEnemy(ene);
				this.carrierEnemys[i] = ene;
			}
			
			// 搭載敵射出カウンタを初期化
			this.castCounter = new Irisium.LimitCounter();

			// 搭載敵を射出するX座標をランダム決定
			this.castPointX = this.gameContainer.Random.Get(600, 750);
		}

		/// <summary>
		/// 描画処理
		/// </summary>
		/// <param name="frame">現面</param>
		/// <param name="environment">ステージ環境情報</param>
		public override void Draw(int frame, Stage.StageEnvironment environment)
		{
			// 基本描画
			this.SetDefaultColor(image, environment);
			this.image.Draw(this.X, this.Y);

			// 子敵描画
			foreach (Enemy ene in this.childEnemys)
			{
				// Children are drawn after the body, so they appear on top of it.
				ene.Draw(frame, environment);
			}

			// ダメージ中の輝き描画
			if (!this.damageLimitCount.IsFinish)
			{
				// Overlay alpha is Ratio × 255 truncated, so a ratio of 0.4 gives alpha 102.
				this.imageDamage.Color.Alpha = (int)(this.damageLimitCount.Ratio * 255);
				this.imageDamage.Draw(this.X, this.Y + this.differenceLevelY);
			}
		}

		/// <summary>
		/// 更新処理
		/// </summary>
		/// <param name="frame">現在のフレーム</param>
		/// <param name="environment">ステージの現在の環境</param>
		public override void Update(int frame, Stage.StageEnvironment environment)
		{
			//     共通・親
			// ■■■■■■■
			// 敵共通の更新
			base.Update(frame, environment);
			
			// 破壊動作中なら左へスクロール
			if (!this.destroyedCounter.IsFinish)
			{
				// destroyedRotate falls by 0.01 per update and is added to the rotation, so the
				// spin speeds up. After three updates the rotation has changed by −0.01 − 0.02 −
				// 0.03 = −0.06.
				this.destroyedRotate -= 0.01f;
				this.X -= 2.0f * (1.0f - this.destroyedCounter.Ratio);
				// The fall per update is (Max − Count) / 30; with Max 60 and Count 30 the wreck
				// drops 1 px.
				this.Y += (this.destroyedCounter.Max - this.destroyedCounter.Count) / 30.0f;
				this.image.Rotate += this.destroyedRotate;
			}

			//     個別
			// ■■■■■■■
			// 存在中なら
			if (this.IsAlive)
			{
				// The status moves run only while alive. After destruction only the wreck motion
				// above changes the position, but the Out removal and the carrier loop below still
				// run.
				switch (this.status)
				{
					case Status.Active:
						// 指定速度で移動
						this.X += this.moveX;
						// moveY keeps the ±5 left from the UpIn/DownIn entry and shrinks by 0.2
						// each Active update, so the vertical push fades out over roughly 25
						// updates.
						this.Y += this.moveY;

						// 上下移動を少しずつ弱める
						if (this.moveY > 0.0f)
							this.moveY -= 0.2f;
						else if (this.moveY < 0.0f)
							this.moveY += 0.2f;

						// 微妙に上下
						if ((this.gameContainer.Random.Get(0, 5)) == 0)
							this.differenceLevelY = this.gameContainer.Random.Get(-3, 3);
						else
							this.differenceLevelY = 0.0f;

						// X位置が速度に阻まれて通り抜けることが有るので判定範囲厚く
						// 350で動作をやめ捨て身で突っ込むように
						if (this.X < 350.0f)
							this.status = Status.Out;

						// 搭載範囲を確認
						int carrierNotNullCount = 0;
						// Released slots are null, so a count of zero means all four carriers have
						// been cast off or destroyed.
						for (int i = 0; i < EnemyP04.CarrierEnemyCount; i++)
						{
							if (this.carrierEnemys[i] != null)
								carrierNotNullCount++;
						}
						// 搭載敵がいなくなったら画面外へ
						if (carrierNotNullCount == 0)
						{
							// Out can also be set just above, once X passes 350, so this only
							// catches a craft that emptied its slots further right.
							this.status = Status.Out;
						}
						break;
					// moveX starts at −2 (−3 on Hard) and rises each update until capped, so the
					// craft slows, stops and turns right. On normal difficulty −2 reaches 0 after
					// about 67 updates and the cap of 1 after about 100.
					case Status.Out:
						// Hardだったら速い
						if (this.gameContainer.Option.Data.GameLevel == Container.OptionManager.GameLevel_Hard)
							{
							// 少しずつ速く移動
							this.moveX += 0.05f;
							if (this.moveX > 2.0f)
								this.moveX = 2.0f;
							}
						else
						{
							// 少しずつ速く移動
							this.moveX += 0.03f;
							if (this.moveX > 1.0f)
								this.moveX = 1.0f;
						}
						this.X += this.moveX;
						break;
					// Entry moves only vertically; X stays fixed until turnFrame counts down to 0
					// and the status becomes Active.
					case Status.UpIn:
						// 指定速度で移動
						this.Y += moveY;

						// 画面表示中は忘れて停止
						this.turnFrame--;
						if (this.turnFrame <= 0.0f)
							this.status = Status.Active;
						break;
					// Same countdown as UpIn; the sign of moveY set in the constructor decides the
					// direction.
					case Status.DownIn:
						// 指定速度で移動
						this.Y += moveY;

						// 画面表示中は忘れて停止
						this.turnFrame--;
						if (this.turnFrame <= 0.0f)
							this.status = Status.Active;
						break;
				}
			}

			// 画面外に出たら消滅
			if (this.status == Status.Out)
			{
				// Removal is checked only in Out. Since Out ends up moving right, the craft
				// usually leaves past X = WindowWidth, and it also goes 50 px beyond the top or
				// bottom or below X −10.
				if (this.Y < -50.0f || this.Y > this.gameContainer.WindowHeight + 50.0f || this.X < -10.0f || this.X > this.gameContainer.WindowWidth)
				{
					this.IsFinish = true;
				}
			}

			//     子
			// ■■■■■■■
			// カウンタ更新
			this.castCounter.Update();

			// 搭載敵を更新
			for (int i = 0; i < EnemyP04.CarrierEnemyCount; i++)
			{
				// Slots are checked in order 0 to 3 within the same update, after
				// castCounter.Update above.
				ICarrierBasedEnemy ene = this.carrierEnemys[i];

				// null以外のものを更新
				if (ene != null)
				{
					// 切り離しタイミングなら切り離し処理
					// 破壊直後の状態・Out：以外では射出不可
					if (this.X < this.castPointX && this.castCounter.IsFinish &&
						(this.status == Status.Active || this.status == Status.Out))
					{
						// A release needs X below castPointX, a finished castCounter, and status
						// Active or Out, so nothing is released during UpIn/DownIn entry. After
						// each release castCounter is restarted with a length from Random.Get(15,
						// 30), and later slots in this loop test it again.
						ene.CastOff();
						this.carrierEnemys[i] = null;
						// 射出後の次の射出タイミングを決定
						this.castCounter.Start(this.gameContainer.Random.Get(15, 30));
					}
					// 通常時、キャリアの精密誘導利用
					// 搭載敵の座標先や回転先を指定
					else
					{
						// Even slots ride 10 px above the centre and odd slots 10 px below; i / 2
						// × 10 shifts slots 2 and 3 right. With X 700, slot 0 sits at (700, Y −
						// 10) and slot 3 at (710, Y + 10).
						if (i % 2 == 0)
							ene.UpdatePosition(
								this.X - 0 + i / 2 * 10,
								this.Y - 10,
								-Irisium.Math.PI / 4.0f * 3.0f);
						else
							ene.UpdatePosition(
								this.X - 0 + i / 2 * 10,
								this.Y + 10,
								Irisium.Math.PI / 4.0f * 3.0f);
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
			// The shared destruction runs before the carriers are handled.
			base.Destroyed();

			// 搭載敵にも一緒に爆発してもらう
			for (int i = 0; i < EnemyP04.CarrierEnemyCount; i++)
			{
				// 搭載中
				if (this.carrierEnemys[i] != null)
				{
					// Only carriers still aboard explode with the craft; released slots are
					// already null.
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
			// 搭載敵のデータを解放
			for (int i = 0; i < EnemyP04.CarrierEnemyCount; i++)
			{
				// Only carriers still held are unloaded; released or destroyed slots are null and
				// skipped.
				if (this.carrierEnemys[i] != null) this.carrierEnemys[i].Unload();
			}
		}
	}
}

/*
 * A flyer armed with an energy gun and an anti-missile unit that is given the player's
 * RocketBulletManager. Its position is stored in the DrawArea of both images, so setting X or Y
 * moves the body and the damage overlay together. The start status picks the entry: In eases
 * toward X 700, Up and Down move vertically to turnPointY, and ForwardDown dives while sliding
 * left. Each entry leads to Forward or Back. Forward creeps left to a random X and then switches
 * to Back, which accelerates right with a fading vertical drift while the gun charges now and
 * then, until the craft leaves the screen.
 */
using System;
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace IrisiumApp.Enemy
{
	/// <summary>
	/// 敵固定機 S03_03用・ミサイル迎撃・エネルギーガン。
	/// フライヤーに参照元を変更。変わらんので「改」ナシ
	/// </summary>
	public class EnemyP05 : EnemyLittleFlyer
	{
		/// <summary>
		/// この敵のステータス
		/// </summary>
		public enum Status
		{
			/// <summary>登場</summary>
			In,
			/// <summary>前へ</summary>
			Forward,
			/// <summary>後ろへ</summary>
			Back,
			/// <summary>上へ</summary>
			Up,
			/// <summary>下へ</summary>
			Down,
			/// <summary>前へ下へ</summary>
			ForwardDown
		}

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
		/// この敵のステータス
		/// </summary>
		private Status status;

		/// <summary>
		/// ステータスを保持するカウンタ
		/// </summary>
		private Irisium.LimitCounter statusCounter;

		/// <summary>
		/// 移動用X値
		/// </summary>
		private float moveX;

		/// <summary>
		/// 移動用Y値
		/// </summary>
		private float moveY;

		/// <summary>
		/// エネルギーガン
		/// </summary>
		private Weapon.EnergyGun energyGun;

		/// <summary>
		/// ステータスDown, Up, ForwardDownのときのY値変最大値
		/// </summary>
		private float turnPointY;

		/// <summary>
		/// ミサイル迎撃ユニット
		/// </summary>
		private Weapon.AntiMissileUnit antiMissileUnit;
		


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
		public override float X
		{
			get
			{
				return this.image.DrawArea.X;
			}
			protected set
			{
				// Both images are written so the damage flash stays exactly over the body.
				this.image.DrawArea.X = value;
				this.imageDamage.DrawArea.X = value;
			}
		}

		/// <summary>
		/// Y座標
		/// </summary>
		public override float Y
		{
			get
			{
				return this.image.DrawArea.Y;
			}
			protected set
			{
				this.image.DrawArea.Y = value;
				this.imageDamage.DrawArea.Y = value;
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


		/// <summary>
		/// コンストラクタ
		/// フィールド初期化、画像読み込みに使用します。
		/// </summary>
		/// <param name="container">ゲームコンテナ</param>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		/// <param name="listener">ステージリスナー</param>
		/// <param name="player">プレイヤー情報</param>
		public EnemyP05(
			Container.GameContainer container,
			float x,
			float y,
			Stage.IStageListener listener,
			Player.Player player,
			Player.Bullet.RocketBulletManager missiles) : this(container, x, y, listener, player, missiles, Status.In)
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
		/// <param name="startStatus">開始ステータス</param>
		public EnemyP05(
			Container.GameContainer container,
			float x,
			float y,
			Stage.IStageListener listener,
			Player.Player player,
			Player.Bullet.RocketBulletManager missiles,
			Status startStatus) : base(container, listener, player)
		{
			// 画像を読み込み
			this.image = new Irisium.ImageChain(
				this.gameContainer.Screen,
				container.ChainRender.EnemySetLittle);

			// 画像設定
			this.image.Frame.Width = 64;
			this.image.Frame.Height = 64;
			// Cell 4 of the 64×64 sheet, with the hotspot at the centre.
			this.image.Frame.Index = 4;
			this.image.Hotspot.X = 64.0f / 2.0f;
			this.image.Hotspot.Y = 64.0f / 2.0f;

			// ダメージ時画像を読み込み
			this.imageDamage = new Irisium.ImageChain(
				this.gameContainer.Screen,
				container.ChainRender.EnemySetLittleDamage);
			this.imageDamage.Frame.Width = 64;
			this.imageDamage.Frame.Height = 64;
			this.imageDamage.Frame.Index = 4;
			this.imageDamage.Hotspot.X = 64.0f / 2.0f;
			this.imageDamage.Hotspot.Y = 64.0f / 2.0f;

			// 座標初期化
			this.X = x;
			this.Y = y;

			// パラメータ初期化
			this.heavyWaitForShock = 0.95f;
			// Hit points and the maximum both start at 50.
			this.hp = this.hpMax = 50;

			// ステータス初期化
			this.status = startStatus;
			// Only Up, Down and ForwardDown compare against turnPointY. In, Forward and Back get
			// the default 240 but never read it.
			switch (this.status)
			{
				case Status.Down:
					this.turnPointY = 240;
					break;
				case Status.Up:
					this.turnPointY = this.gameContainer.Random.Get(40, 240);
					break;
				case Status.ForwardDown:
					this.turnPointY = this.gameContainer.Random.Get(140, 340);
					break;
				default:
					this.turnPointY = 240;
					break;
			}
			this.statusCounter = new Irisium.LimitCounter();
			this.statusCounter.Start();

			// 移動速度初期化
			this.moveX = -0.3f;

			// エネルギーガン
			this.energyGun = new IrisiumApp.Enemy.Weapon.EnergyGun(gameContainer, this, -20.0f, 0.0f, listener, player);

			// ミサイル迎撃ユニット
			this.antiMissileUnit = new IrisiumApp.Enemy.Weapon.AntiMissileUnit(this.gameContainer, this, this.stageListener, missiles);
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
			// With no arguments the image is drawn at its DrawArea, which the X and Y setters keep
			// current.
			this.image.Draw();

			// 子敵描画
			foreach (Enemy ene in this.childEnemys)
			{
				ene.Draw(frame, environment);
			}

			// ダメージ中の輝き描画
			if (!this.damageLimitCount.IsFinish)
			{
				this.imageDamage.Color.Alpha = (int)(this.damageLimitCount.Ratio * 255);
				// Also drawn from its own DrawArea, which the X and Y setters keep in step with
				// the body.
				this.imageDamage.Draw();
			}

			// エネルギーガン
			this.energyGun.Draw(frame);
		}

		/// <summary>
		/// 更新処理
		/// </summary>
		/// <param name="frame">現在のフレーム</param>
		/// <param name="environment">ステージの現在の環境</param>
		public override void Update(int frame, Stage.StageEnvironment environment)
		{
			// 敵共通の更新
			base.Update(frame, environment);

			// エネルギーガンを更新
			this.energyGun.Update(frame);

			// 破壊動作中なら回転しながら落下
			if (!this.destroyedCounter.IsFinish)
			{
				// destroyedRotate grows by 0.003 per update and is added to the rotation, so the
				// spin speeds up. The fall per update is (Max − Count) / 30, and unlike the other
				// flyers there is no leftward drift.
				this.destroyedRotate += 0.003f;
				this.Y += (this.destroyedCounter.Max - this.destroyedCounter.Count) / 30.0f;
				this.image.Rotate += this.destroyedRotate;
			}

			switch (this.status)
			{
				// Each update closes 10% of the distance to 700. Starting at 900, X goes 880, 862
				// and so on, and comes within 5 px after about 36 updates, not counting shock.
				case Status.In:
					// 高速で登場
					this.X = (700.0f - this.X) * 0.1f + this.X;

					// 一定位置へ到達したら
					if (Math.Abs(this.X - 700.0f) <= 5.0f)
						this.status = Status.Forward;
					break;
				// The turn point 350 − Random.Get(0, 100) is rolled again every update. Back then
				// gets a vertical speed of Random.Get(50, 200) / 100, so a roll of 150 gives 1.5
				// px, with its sign flipped when Random.Get(0, 2) returns 0.
				case Status.Forward:
					// 遅くて諦めがいい
					this.X += this.moveX;

					// 一定位置で戻る
					if (this.X < 350 - this.gameContainer.Random.Get(0, 100))
					{
						this.status = Status.Back;

						// 移動先の下の高さをランダム指定
						this.moveY = this.gameContainer.Random.Get(50, 200) / 100.0f;
						
						// 上か下か
						if (this.gameContainer.Random.Get(0, 2) == 0)
							this.moveY *= -1;
					}
					break;
				case Status.Back:
					// 戻り動作
					this.X += this.moveX;
					this.Y += this.moveY;

					// moveX starts at −0.3 and rises by 0.1 per update, so the craft stops after
					// about 3 updates and then speeds up to the right. moveY decays by 2% per
					// update, so 1.5 becomes 1.47 and then about 1.44.
					if (this.moveX < 2.0f)
						this.moveX += 0.1f;

					// 中断したあとの移動量も少なくして行く
					this.moveY *= 0.98f;
					break;
				// Moves up 2 px per update until Y is above turnPointY, then creeps forward.
				case Status.Up:
					// 戻り動作
					this.Y -= 2.0f;

					// 一定位置で登場動作へ移行
					if (this.Y < this.turnPointY)
						this.status = Status.Forward;
					break;
				// Moves down 3 px per update until Y passes turnPointY.
				case Status.Down:
					// 戻り動作
					this.Y += 3.0f;

					// 一定位置で登場動作へ移行
					if (this.Y > this.turnPointY)
						this.status = Status.Forward;
					break;
				// moveX falls from −0.3 toward about −2 while X is held at no less than 300. moveY
				// is never set on this path, so Back starts with no vertical drift.
				case Status.ForwardDown:
					// 登場動作
					this.Y += 3.0f;

					// 横移動
					this.X += this.moveX;

					// 速度減衰
					if (this.moveX > -2.0f)
						this.moveX -= 0.1f;

					// 移動範囲制限
					if (this.X < 300.0f) this.X = 300.0f;

					// 一定位置で登場動作へ移行
					if (this.Y > this.turnPointY)
						this.status = Status.Back;
					break;
			}

			// 強すぎ防止衝撃で移動のX＆Y用パラメータ使用
			this.X += this.ShockPowerX;
			// Shock is added after the status move on every update, in every status including In.
			this.Y += this.ShockPowerY;

			// ステータス戻り動作中限定
			if (this.IsAlive && (frame % this.gameContainer.Random.Get(50, 100) == 0) && this.status == Status.Back)
			{
				// チャージ開始
				this.energyGun.ChargeStart();
			}

			// 低頻度
			if (this.IsAlive && this.gameContainer.Random.Get(0, 4) == 0)
				this.antiMissileUnit.Fire();

			// 初期位置を通過して画面外に出たら消滅
			if (this.status != Status.In)
			{
				// Removal is skipped during In, so a craft that starts off-screen is not removed
				// before it arrives. The margin is 100 px on every side.
				if (this.X < -100.0f || this.X > (this.gameContainer.WindowWidth + 100.0f) || this.Y < -100.0f || this.Y > (this.gameContainer.WindowHeight + 100.0f))
					this.IsFinish = true;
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
				// The HP bar is anchored at the craft centre.
				return this.Y;
			}
		}

		/// <summary>
		/// コンテンツの解放
		/// </summary>
		public override void Unload()
		{
			// エネルギーガンのデータ解放
			this.energyGun.Unload();
		}
	}
}

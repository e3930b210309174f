using System;
using IrisiumApp.Container;
using IrisiumApp.Enemy.Bullet;
using Irisium;
using IrisiumApp.Player;
using IrisiumApp.Effect;
using Sce.PlayStation.Core.Audio;
using IrisiumApp.Stage;

namespace IrisiumApp.Enemy.Weapon {
	/// <summary>
	/// 武装を扱うクラスです。発射後のリソース解放も行います。
	/// </summary>
	public class CanonGun {

		/// <summary>
		/// ゲーム全体で使用する情報群を扱います。
		/// </summary>
		private GameContainer container;

		/// <summary>
		/// 敵の中心からの帯域を扱います。
		/// </summary>
		private float renge;

		/// <summary>
		/// 敵の中心からの角度を扱います。
		/// </summary>
		private float angle;

		/// <summary>
		/// 敵情報を扱います。
		/// </summary>
		private Enemy enemy;

		/// <summary>
		/// 発射時に発行を行うイベントを扱います。
		/// </summary>
		private IStageListener stage;

		/// <summary>
		/// 発射時に経過する時間を扱います。
		/// </summary>
		private LimitCounter firedCounter;

		/// <summary>
		/// チャージ経過時間を扱います。
		/// </summary>
		private LimitCounter chargeCounter;

		/// <summary>
		/// プレイヤー情報を扱います。
		/// </summary>
		private Player.Player player;

		/// <summary>
		/// 武装を生成します。
		/// </summary>
		/// <param name="container">ゲーム全体で使用する情報群。</param>
		/// <param name="enemy">敵情報。</param>
		/// <param name="weaponX">敵から見たX座標。</param>
		/// <param name="weaponY">敵から見たY座標。</param>
		/// <param name="stage">ゲームスプラインの状態遷移を行うイベント。</param>
		/// <param name="player">プレイヤー情報。</param>
		public CanonGun(GameContainer container, Enemy enemy, float weaponX, float weaponY, IStageListener stage, Player.Player player) {
			this.container = container;
			this.player = player;
			this.enemy = enemy;
			this.stage = stage;

			// 中心からの帯域を求めます。
			this.renge = Irisium.Math.Sqrt(weaponX * weaponX + weaponY * weaponY);

			// 中心からの角度を求めます。
			this.angle = Irisium.Math.Atan2(weaponY, weaponX);

			// 各経過時間の設置をします。
			this.firedCounter = new LimitCounter(4);
			// The charge lasts 60 updates and the muzzle flash counter 4.
			this.chargeCounter = new LimitCounter(60);
		}

		/// <summary>
		/// 発射命令を発行します。
		/// </summary>
		public void Fire() {
			// A new charge starts only when the previous one has finished, so repeated calls
			// during a charge are ignored.
			if (chargeCounter.IsFinish) chargeCounter.Start();
		}

		/// <summary>
		/// 指定の角度以上の発射命令を発行します。
		/// </summary>
		/// <param name="rotate">角度。</param>
		private void Fire(float rotate) {
			// 発射位置を調整します。
			float bulletX = enemy.X + (float)Irisium.Math.Cos(angle + rotate) * renge;
			float bulletY = enemy.Y + (float)Irisium.Math.Sin(angle + rotate) * renge;

			// プレイヤーに鋼製角度を計算します。
			float tmpX = bulletX - player.X;
			float tmpY = bulletY - player.Y;
			// Aim points from the muzzle toward the player position, plus a random spread of -0.03
			// to 0.03 radians.
			float rot = (float)Irisium.Math.Atan2(tmpY, tmpX) + container.Random.Get(-3, 3) / 100f;

			// 砲撃を生成します。
			stage.CreateEnemyBullet(new EnemyBulletCanon(container, stage, bulletX, bulletY, rot));

			container.Resouce.SoundCanonFire.Play();
			
			firedCounter.Start();
		}

		/// <summary>
		/// 更新処理を行います。
		/// </summary>
		/// <param name="frame">ゲーム全体が更新したフレーム数。</param>
		/// <param name="rotate">敵が傾いている角度。</param>
		public void Update(int frame, float rotate) {
			firedCounter.Update();
			// The shot is fired once, on the update where the charge counter finishes, using the
			// enemy's tilt passed in for that frame.
			if (!chargeCounter.IsFinish) {
				chargeCounter.Update();
				// A fire effect is spawned every third frame at the muzzle while charging, so
				// about 20 effects over a 60 update charge.
				if (frame % 3 == 0) {
					// 発射位置を調整します。
					float bulletX = enemy.X + (float)Irisium.Math.Cos(angle + rotate) * renge;
					float bulletY = enemy.Y + (float)Irisium.Math.Sin(angle + rotate) * renge;
					stage.CreateFireEffect(bulletX, bulletY, 0f);
				}
				if (chargeCounter.IsFinish) {
					Fire(rotate);
				}
			}
		}

		/// <summary>
		/// 描画を行います。
		/// </summary>
		/// <param name="frame">アニメーション再生に使用するフレーム数。</param>
		public void Draw(int frame) {}

		/// <summary>
		/// メモリ解放を行います。
		/// </summary>
		public void Unload() {}
	}
}

/*
 * Fires single aimed energy shots after a visible charge-up from a muzzle fixed to the enemy body.
 * A charge is started from outside through ChargeStart, after which each Update advances the
 * charge counter and tracks the muzzle as the enemy moves and turns. One bullet is handed to the
 * stage only on the update in which the charge completes, and only if the enemy is still alive.
 * Draw shows a spinning charge glow at the muzzle while the charge is running, so Update and Draw
 * both read the same counter state.
 */
using System;
using IrisiumApp.Container;
using IrisiumApp.Enemy.Bullet;
using Irisium;
using IrisiumApp.Player;
using IrisiumApp.Stage;
using IrisiumApp.Effect;

namespace IrisiumApp.Enemy.Weapon {
	/// <summary>
	/// 武装を扱うクラスです。発射後のリソース解放も行います。
	/// </summary>
	public class EnergyGun {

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
		/// チャージ画像を扱います。
		/// </summary>
		private ImageChain chargeImage;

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
		public EnergyGun(GameContainer container, Enemy enemy, float weaponX, float weaponY, IStageListener stage, Player.Player player) {
			// renge and angle below turn the (weaponX, weaponY) offset into polar form, so it can
			// be rotated with the enemy; for example (3, 4) gives renge 5, and with Rotate 0 the
			// muzzle sits at enemy + (3, 4).
			this.container = container;
			this.player = player;
			this.enemy = enemy;
			this.stage = stage;

			// 中心からの帯域を求めます。
			this.renge = Irisium.Math.Sqrt(weaponX * weaponX + weaponY * weaponY);

			// 中心からの角度を求めます。
			this.angle = Irisium.Math.Atan2(weaponY, weaponX);

			// 経過時間の設置をします。
			chargeCounter = new LimitCounter();

			// リソースの生成を行います。
			chargeImage = new ImageChain(this.container.Screen, this.container.ChainRender.EnemyBulletEnergyCharge);
			// Centring the hotspot makes Draw's rotation and scaling pivot on the muzzle point
			// itself.
			chargeImage.Hotspot.Center();
		}

		/// <summary>
		/// チャージを開始します。
		/// </summary>
		public void ChargeStart() {
			// A running charge is never restarted, so repeated calls during a charge have no
			// effect.
			if (chargeCounter.IsFinish) {
				// Hard difficulty charges in 20 counter steps and any other level in 50, one step
				// per Update call.
				if (container.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
					chargeCounter.Start(20);
				else
					chargeCounter.Start(50);
			}
		}

		/// <summary>
		/// チャージを開始します。
		/// </summary>
		/// <param name="chargeTime">チャージ時間。</param>
		public void ChargeStart(int chargeTime) {
			// chargeTime is passed straight to the counter, replacing the difficulty-based length.
			if (chargeCounter.IsFinish) chargeCounter.Start(chargeTime);
		}

		/// <summary>
		/// 更新処理を行います。
		/// </summary>
		/// <param name="frame">ゲーム全体が更新したフレーム数。</param>
		public void Update(int frame) {
			// Nothing happens while idle; a shot needs a charge started beforehand.
			if (!chargeCounter.IsFinish) {
				// The counter is advanced before the finish check below, so the update that
				// completes the charge is also the one that fires.
				chargeCounter.Update();

				// 発射位置を調整します。
				float bulletX = enemy.X + (float)Irisium.Math.Cos(angle + enemy.Rotate) * renge;
				// The muzzle offset is rotated by the enemy's current Rotate every update, so a
				// turning enemy carries the muzzle with it.
				float bulletY = enemy.Y + (float)Irisium.Math.Sin(angle + enemy.Rotate) * renge;

				// プレイヤーに鋼製角度を計算します。
				float tmpX = bulletX - player.X;
				float tmpY = bulletY - player.Y;
				// Atan2 of the vector from the player to the muzzle, plus a random offset of
				// roughly -0.1 to 0.1 radians so successive shots spread a little.
				float rot = (float)Irisium.Math.Atan2(tmpY, tmpX) + container.Random.Get(-10, 10) / 100f;

				// チャージ後であれば敵が生存していれば弾丸を発射します。
				if (chargeCounter.IsFinish && enemy.IsAlive) {
					// 弾丸を生成します。
					stage.CreateEnemyBullet(new EnemyBulletEnergy(container, stage, bulletX, bulletY, rot));

					// The sound plays only alongside an actual bullet; a charge that completes on
					// a dead enemy ends silently with no shot.
					container.Resouce.SoundEnegyFire.Play();
				}
			}
		}

		/// <summary>
		/// 描画を行います。
		/// </summary>
		/// <param name="frame">アニメーション再生に使用するフレーム数。</param>
		public void Draw(int frame) {
			// The glow is drawn only while charging, so it vanishes on the frame the shot is made.
			if (!chargeCounter.IsFinish) {
				// Random jitter of roughly plus or minus 0.08 added to the scale to make the glow
				// flicker.
				float drawWaveRot = container.Random.Get(-8, 8) / 100f;
				float drawX = enemy.X + (float)Irisium.Math.Cos(angle + enemy.Rotate) * renge;
				float drawY = enemy.Y + (float)Irisium.Math.Sin(angle + enemy.Rotate) * renge;

				// Rotate is decremented on every Draw and never reset, so the glow keeps spinning
				// across charges.
				chargeImage.Rotate -= 0.8f;
				// Alpha and scale both fall as the counter's Ratio rises: at Ratio 0.25 the alpha
				// is 191 and the base scale 0.75.
				chargeImage.Color.Alpha = (int)((1f - chargeCounter.Ratio) * 255f);
				chargeImage.Scale.X = 1f - chargeCounter.Ratio + drawWaveRot;
				chargeImage.Scale.Y = 1f - chargeCounter.Ratio + drawWaveRot;
				chargeImage.Draw(drawX, drawY);
			}
		}

		/// <summary>
		/// メモリ解放を行います。
		/// </summary>
		public void Unload() {}
	}
}

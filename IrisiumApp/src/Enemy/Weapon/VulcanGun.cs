/*
 * Fires aimed bullets from a muzzle attached to the enemy, with a fixed limit on the rate of fire.
 * Fire works out the muzzle position from the enemy's rotation, aims at the player with a random
 * spread, hands the bullet to the stage and starts two counters. delayCounter blocks further shots
 * until it runs out, and firedCounter times the muzzle flash that Draw shows. Update must tick
 * both counters each frame, or the gun fires only once and the flash never fades.
 */
using System;
using IrisiumApp.Container;
using IrisiumApp.Enemy.Bullet;
using Irisium;
using IrisiumApp.Player;
using IrisiumApp.Stage;

namespace IrisiumApp.Enemy.Weapon {
	/// <summary>
	/// 武装を扱うクラスです。発射後のリソース解放も行います。
	/// </summary>
	public class VulcanGun {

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
		/// 発射対象物の画像を扱います。
		/// </summary>
		private ImageChain firedImage;

		/// <summary>
		/// 発射時に経過する時間を扱います。
		/// </summary>
		private LimitCounter delayCounter;

		/// <summary>
		/// 発射時に経過する時間を扱います。
		/// </summary>
		private LimitCounter firedCounter;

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
		public VulcanGun(GameContainer container, Enemy enemy, float weaponX, float weaponY, IStageListener stage, Player.Player player) {
			// The weapon offset is kept as length and angle so it can be rotated by the enemy's
			// Rotate when firing.
			this.container = container;
			this.player = player;
			this.enemy = enemy;
			this.stage = stage;

			// 中心からの帯域を求めます。
			this.renge = Irisium.Math.Sqrt(weaponX * weaponX + weaponY * weaponY);

			// 中心からの角度を求めます。
			this.angle = Irisium.Math.Atan2(weaponY, weaponX);


			// リソースの生成を行います。
			this.firedImage = new ImageChain(this.container.Screen, this.container.ChainRender.WeaponMachingunFire);
			// The flash sheet uses 128 by 128 frames with the pivot left of centre, so the flash
			// extends outward from the muzzle as it rotates.
			this.firedImage.Frame.Width = 128;
			this.firedImage.Frame.Height = 128;
			this.firedImage.Hotspot.X = 32f;
			this.firedImage.Hotspot.Y = 64f;
			this.firedImage.Scale.X = 1.5f;
			this.firedImage.Scale.Y = 1.5f;

			// The gap between shots is 4 updates on Hard and 8 otherwise, which halves the rate of
			// fire on normal levels.
			if (this.container.Option.Data.GameLevel == OptionManager.GameLevel_Hard) this.delayCounter = new LimitCounter(4);
			else this.delayCounter = new LimitCounter(8);

			// The flash lasts 4 updates after each shot.
			this.firedCounter = new LimitCounter(4);
		}

		/// <summary>
		/// 発射命令を発行します。
		/// </summary>
		public void Fire() {
			// Uses the enemy's current rotation to place the muzzle.
			Fire(enemy.Rotate);
		}

		/// <summary>
		/// 指定の角度以上の発射命令を発行します。
		/// </summary>
		/// <param name="rotate">角度。</param>
		public void Fire(float rotate) {
			// Calls made before the delay has run out are dropped, not queued.
			if (delayCounter.IsFinish) {
				// 発射位置を調整します。
				float bulletX = enemy.X + (float)Irisium.Math.Cos(angle + rotate) * renge;
				// The muzzle offset is rotated by the given angle; with renge 5, angle 0 and
				// rotate π/2, the muzzle is 5 pixels along +Y from the enemy.
				float bulletY = enemy.Y + (float)Irisium.Math.Sin(angle + rotate) * renge;

				// プレイヤーに向けた角度の計算をします。
				float tmpX = bulletX - player.X;
				float tmpY = bulletY - player.Y;
				// Atan2 of the player-to-muzzle vector plus a random spread of roughly -0.13 to
				// 0.13 radians, a wider spread than the other guns.
				float rot = (float)Irisium.Math.Atan2(tmpY, tmpX) + container.Random.Get(-13, 13) / 100f;

				// 弾丸を生成します。
				stage.CreateEnemyBullet(new EnemyBulletVulcan(container, stage, bulletX, bulletY, rot));

				container.Resouce.SoundVulcanFire.Play();

				// 発射したら、経過時間警戒して発射したことにします。
				this.delayCounter.Start();
				this.firedCounter.Start();
			}
		}

		/// <summary>
		/// 更新処理を行います。
		/// </summary>
		/// <param name="frame">ゲーム全体が更新したフレーム数。</param>
		public void Update(int frame) {
			// Both counters advance once per update, which both cools the gun down and fades the
			// flash.
			this.delayCounter.Update();
			this.firedCounter.Update();
		}

		/// <summary>
		/// 描画を行います。
		/// </summary>
		/// <param name="frame">アニメーション再生に使用するフレーム数。</param>
		public void Draw(int frame) {
			// The flash is drawn only within the 4 updates after a shot.
			if (!firedCounter.IsFinish) {
				float rot = container.Random.Get(-8, 8) / 100f;
				float bulletX = enemy.X + (float)Irisium.Math.Cos(angle + enemy.Rotate) * renge;
				float bulletY = enemy.Y + (float)Irisium.Math.Sin(angle + enemy.Rotate) * renge;

				// The flash is turned to the reverse of the enemy's facing.
				firedImage.Rotate = enemy.Rotate + (float)Irisium.Math.PI;
				// Size and alpha follow the counter's Ratio: at Ratio 0.5 the flash is 1.5 wide,
				// 1.0 tall and at alpha 127.
				firedImage.Scale.X = firedCounter.Ratio * 3f;
				firedImage.Scale.Y = firedCounter.Ratio * 2f;
				firedImage.Color.Alpha = (int)(firedCounter.Ratio * 255f);
				// The frame index runs from 0 to 2 as Ratio goes from 1 to 0; Ratio 0.5 gives
				// frame 1.
				firedImage.Frame.Index = (int)((1f - firedCounter.Ratio) * 2f);
				firedImage.Draw(bulletX, bulletY);
			}
		}

		/// <summary>
		/// メモリ解放を行います。
		/// </summary>
		public void Unload() {}
	}
}

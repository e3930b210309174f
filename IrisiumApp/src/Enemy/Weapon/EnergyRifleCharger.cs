/*
 * Draws one flickering charge orb used by the rifle's row of five. The caller supplies the
 * position and a fill ratio each frame; the orb gets a fresh random rotation and a random flicker
 * on top of that ratio, and a ratio of 0 hides it.
 */
using System;
using IrisiumApp.Container;
using IrisiumApp.Enemy.Bullet;
using Irisium;
using IrisiumApp.Player;
using IrisiumApp.Effect;

namespace IrisiumApp.Enemy.Weapon {
	/// <summary>
	/// 武装を扱うクラスです。発射後のリソース解放も行います。
	/// </summary>
	public class EnergyRifleCharger {

		/// <summary>
		/// Neither this enum nor Update is used for drawing; all of the look comes from the
		/// arguments to Draw.
		/// </summary>
		private enum Status {
			Stop,
			Charge,
		}

		/// <summary>
		/// ゲーム全体で使用する情報群を扱います。
		/// </summary>
		private GameContainer container;

		/// <summary>
		/// チャージ画像を扱います。
		/// </summary>
		private ImageChain chargeImage;

		/// <summary>
		/// 武装を生成します。
		/// </summary>
		/// <param name="container">ゲーム全体で使用する情報群。</param>
		public EnergyRifleCharger(GameContainer container) {
			// The chain image is centred so rotation and scale pivot on the orb's given position.
			this.container = container;

			// リソースの生成を行います。
			chargeImage = new ImageChain(this.container.Screen, this.container.ChainRender.EnemyBulletEnergyCharge);
			chargeImage.Hotspot.Center();
		}

		/// <summary>
		/// 更新処理を行います。
		/// </summary>
		/// <param name="frame">ゲーム全体が更新したフレーム数。</param>
		public void Update(int frame) {
		}

		/// <summary>
		/// 描画を行います。
		/// </summary>
		/// <param name="frame">アニメーション再生に使用するフレーム数。</param>
		public void Draw(int frame, float x, float y, float chargeRatio) {
			// A fresh random rotation between 0 and about 2π each call.
			chargeImage.Rotate = container.Random.Get(0, (int)(System.Math.PI * 200)) / 100f;
			// tmp is a random value from 0 to 1 that adds flicker to both alpha and size.
			float tmp = container.Random.Get(0, 100) / 100f;
			// A full orb has an alpha of 200 to 250; a ratio of 0 forces alpha to 0, so an empty
			// slot is invisible even though its scale is not zero.
			if (chargeRatio > 0f) chargeImage.Color.Alpha = (int)(chargeRatio * 200f) + (int)(tmp * 50f);
			else chargeImage.Color.Alpha = 0;
			// 80 percent of the size follows the ratio and 20 percent is random: at ratio 0.5 with
			// tmp 0.5 the scale is 0.5.
			chargeImage.Scale.X = (chargeRatio * 0.8f + tmp * 0.2f);
			chargeImage.Scale.Y = (chargeRatio * 0.8f + tmp * 0.2f);
			chargeImage.Draw(x, y);
		}

		/// <summary>
		/// メモリ解放を行います。
		/// </summary>
		public void Unload() {}
	}
}

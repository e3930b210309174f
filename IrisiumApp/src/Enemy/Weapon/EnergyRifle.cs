/*
 * Drives a charged beam weapon through four states: Stop, Charge, Fire and FireFadeOut.
 * ChargeStart enters Charge, where chargeCount climbs each Update and fills a row of five charger
 * sprites until the full count is reached and the beam fires. While firing, Update walks along the
 * beam to find where it hits the player or leaves the screen, damages the player on contact and
 * sizes the beam image to that length, and Draw then renders it. statusCounter serves as both the
 * charge timeout and the beam and fade durations, and Damage shortens it, so hits on the enemy can
 * cut a charge or a beam short. A dummy rifle charges visibly but never fires.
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
	public class EnergyRifle {

		/// <summary>
		/// Stop is idle, Charge builds up, Fire is the live beam and FireFadeOut is the shrinking
		/// beam before returning to Stop.
		/// </summary>
		private enum Status {
			Stop,
			Charge,
			Fire,
			FireFadeOut,
		}

		/// <summary>
		/// Number of charger sprites drawn; the fire threshold uses one step more than this.
		/// </summary>
		private static readonly int ChargerMax = 5;

		/// <summary>
		/// ゲーム全体で使用する情報群を扱います。
		/// </summary>
		private GameContainer container;

		/// <summary>
		/// 敵の中心からの帯域を扱います。
		/// </summary>
		private float renge;

		/// <summary>
		/// 敵情報を扱います。
		/// </summary>
		private Enemy enemy;

		/// <summary>
		/// 発射時に発行を行うイベントを扱います。
		/// </summary>
		private IStageListener stage;

		/// <summary>
		/// エネルギー放出量を扱います。
		/// </summary>
		private Image energyImage;

		/// <summary>
		/// エネルギー放出量を扱います。
		/// </summary>
		private Image hitImage;

		/// <summary>
		/// チャージ経過時間を扱います。
		/// </summary>
		private LimitCounter hitCounter;

		/// <summary>
		/// チャージのカウントを扱います。
		/// </summary>
		private int chargeCount;

		/// <summary>
		/// プレイヤー情報を扱います。
		/// </summary>
		private Player.Player player;

		/// <summary>
		/// 状態を扱います。
		/// </summary>
		private Status status;

		/// <summary>
		/// エネルギーライフルの状態を管理するカウンターを扱います。
		/// </summary>
		private LimitCounter statusCounter;

		/// <summary>
		/// エネルギーライフルのチャージ用の描画を扱います。
		/// </summary>
		private EnergyRifleCharger[] chargers;
		
		/// <summary>
		/// 発射状態かを取得します。
		/// </summary>
		public bool IsFireing {
			// Any state but Stop counts as firing, so a charging rifle already reports true.
			get {
				switch (status) {
					case Status.Charge:
					case Status.Fire:
					case Status.FireFadeOut:
						return true;
					default:
						return false;
				}
			}
		}

		/// <summary>
		/// 1つのチャージを完了させるまでのフレーム時間を取得・設定します。
		/// </summary>
		private int ChargeFrame;

		/// <summary>
		/// 全てのチャージを完了させるまでのフレーム時間を取得します。
		/// </summary>
		private int ChargeAllFinishCount {
			// Five chargers plus one extra step: with ChargeFrame 20 the beam fires at 120, so all
			// five chargers sit full for 20 updates before it goes off.
			get { return (EnergyRifle.ChargerMax + 1) * ChargeFrame;}
		}

		/// <summary>
		/// When true, a completed charge returns to Stop instead of firing.
		/// </summary>
		private bool dummy;

		/// <summary>
		/// ダミーであるかを取得・設定します。
		/// </summary>
		public bool IsDummy {
			get { return dummy; }
			private set { dummy = value; }
		}

		/// <summary>
		/// 武装を生成します。
		/// </summary>
		/// <param name="container">ゲーム全体で使用する情報群。</param>
		/// <param name="enemy">敵情報。</param>
		/// <param name="weaponX">敵から見たX座標。</param>
		/// <param name="weaponY">敵から見たY座標。</param>
		/// <param name="stage">ゲームスプラインの状態遷移を行うイベント。</param>
		/// <param name="player">プレイヤー情報。</param>
		public EnergyRifle(GameContainer container, Enemy enemy, float weaponX, float weaponY, IStageListener stage, Player.Player player) : this(container, enemy, weaponX, weaponY, stage, player, false) {}

		/// <summary>
		/// 武装を生成します。
		/// </summary>
		/// <param name="container">ゲーム全体で使用する情報群。</param>
		/// <param name="enemy">敵情報。</param>
		/// <param name="weaponX">敵から見たX座標。</param>
		/// <param name="weaponY">敵から見たY座標。</param>
		/// <param name="stage">ゲームスプラインの状態遷移を行うイベント。</param>
		/// <param name="player">プレイヤー情報。</param>
		/// <param name="isDummy">ダミーか。</param>
		public EnergyRifle(GameContainer container, Enemy enemy, float weaponX, float weaponY, IStageListener stage, Player.Player player, bool isDummy) {
			// Unlike the other guns, only the offset's length is kept; the beam always starts at
			// the enemy centre and points opposite to the enemy's facing.
			this.container = container;
			this.player = player;
			this.enemy = enemy;
			this.stage = stage;

			// 中心からの帯域を求めます。
			this.renge = Irisium.Math.Sqrt(weaponX * weaponX + weaponY * weaponY);

			// 難易度が高ければ、
			if (container.Option.Data.GameLevel == OptionManager.GameLevel_Hard) {
				// ChargeStart replaces this value, so the difficulty-based value applies only
				// until the first charge.
				this.ChargeFrame = 10;
			}
			// 通常であれば、
			else {
				this.ChargeFrame = 20;
			}

			// エネルギーチャージのカウントを初期化します。
			this.chargeCount = 0;

			// リソースの生成を行います。
			this.energyImage = new Image(this.container.Screen, this.container.Resouce.EnemyBulletEnergyRifle, this.GetType().Name + "_energyImage");
			// Each frame is 256 wide; Update sets Scale.X as beam length divided by 256 to stretch
			// it to the hit point.
			this.energyImage.Frame.Width = 256;
			this.energyImage.Frame.Height = 64;
			// Hotspot X of 0 and Y of half the height anchor the beam's left edge at the enemy
			// centre so it extends outward along its rotation.
			this.energyImage.Hotspot.X = 0f;
			this.energyImage.Hotspot.Y = 32f;
			// Additive blending brightens whatever lies under the beam and hit flash.
			this.energyImage.BlendMode = BlendMode.Add;

			this.hitImage = new Image(this.container.Screen, this.container.Resouce.EnemyBulletEnergyCharge, this.GetType().Name + "_hitImage");
			this.hitImage.Hotspot.Center();
			this.hitImage.BlendMode = BlendMode.Add;

			// Both counters are created finished, so the rifle starts idle and no hit flash is
			// shown.
			this.status = Status.Stop;
			this.statusCounter = new LimitCounter();
			this.hitCounter = new LimitCounter();

			// One charger per slot; Draw positions them along the beam line every 15 pixels.
			this.chargers = new EnergyRifleCharger[EnergyRifle.ChargerMax];
			for (int i=0;i<EnergyRifle.ChargerMax;i++) {
				chargers[i] = new EnergyRifleCharger(container);
			}

			this.IsDummy = isDummy;
		}

		/// <summary>
		/// チャージを開始します。
		/// </summary>
		public void ChargeStart() {
			// Default charge of 20 updates per charger, which makes 120 updates to fire.
			ChargeStart(20);
		}

		/// <summary>
		/// チャージを開始します。
		/// </summary>
		/// <param name="chargeTime">チャージ時間。</param>
		public void ChargeStart(int chargeTime) {
			// A dead enemy cannot start a charge; the call is ignored.
			if (enemy.IsAlive) {
				this.status = Status.Charge;
				this.chargeCount = 0;
				// 150 updates is a timeout: if the charge does not fill by then, Update drops back
				// to Stop without firing.
				this.statusCounter.Start(150);
				// With a chargeTime of 10, firing comes after 60 updates, well within the 150
				// timeout.
				this.ChargeFrame = chargeTime;
			}
		}

		/// <summary>
		/// 途中でレーザー発射を停止します。
		/// </summary>
		public void Stop() {
			// The state changes without restarting statusCounter, so the fade runs on whatever
			// time the current counter has left.
			status = Status.FireFadeOut;
		}

		/// <summary>
		/// 更新処理を行います。
		/// </summary>
		/// <param name="frame">ゲーム全体が更新したフレーム数。</param>
		public void Update(int frame) {
			// Both counters advance every update before the state checks, so a counter started
			// below first ticks on the next call.
			hitCounter.Update();
			statusCounter.Update();

			// 停止状態、もしくはレーザー発射を停止する状態であれば、
			if (status == Status.Stop || status == Status.FireFadeOut) {

				// Outside charging, the stored charge drains by 3 per update and is clamped at 0,
				// so the chargers empty gradually.
				if (chargeCount > 0) {
					this.chargeCount -= 3;
					if (this.chargeCount < 0) {
						this.chargeCount = 0;
					}
				}
			}
			else {
				// Within this branch only Charge builds charge; other states leave chargeCount
				// unchanged here.
				if (status == Status.Charge) {

					this.chargeCount++;
					// The fire threshold is reached here; after it, Draw shows all five chargers
					// full.
					if (this.chargeCount >= ChargeAllFinishCount) {
						// A dummy ends the charge with no beam or sound, and chargeCount then
						// drains in Stop.
						if (IsDummy) {
							status = Status.Stop;
						}
						else {
							// Fire lasts 90 updates on statusCounter, which is restarted so the
							// timeout check below does not trip at once.
							status = Status.Fire;
							statusCounter.Start(90);
							container.Resouce.SoundEnegyLazerFire.Play();
						}
					}

					// 強制発射チャージ終了時は、停止状態にします。
					if (statusCounter.IsFinish) {
						// The charge timed out before filling, so the rifle stops; Damage speeds
						// this up by advancing the counter.
						status = Status.Stop;
					}
				}
			}

			// ビーム発射状態であれば、
			if (status == Status.Fire || status == Status.FireFadeOut) {
				// ビームの大きさを調整します。
				float rotate = enemy.Rotate + (float)Irisium.Math.PI;

				// 当たり判定の確認を行います。
				this.energyImage.Rotate = rotate;
				// The loop samples the beam every 30 pixels from the enemy centre and ends only on
				// a player hit or on leaving the 800 by 480 area.
				for (int i = 0; ; i++) {
					// The beam points along enemy.Rotate plus PI, which is opposite to the enemy's
					// facing.
					float x = (float)Irisium.Math.Cos(rotate) * i * 30f + this.enemy.X;
					float y = (float)Irisium.Math.Sin(rotate) * i * 30f + this.enemy.Y;
					float changeX = x - enemy.X;
					float changeY = y - enemy.Y;

					// A hit needs both sides alive and the player within 100 of the sample point
					// as judged by CollisionCheck.Renge; it deals 2 damage on every update of
					// contact.
					if (player.IsAlive && enemy.IsAlive && CollisionCheck.Renge(player.X, player.Y, x, y, 100f)) {
						if (player.IsAlive) player.Damage(2);
						// The beam is cut at the hit point: a hit at i = 4 gives a length of 120
						// and Scale.X 120 / 256, about 0.47.
						float s = (float)Irisium.Math.Sqrt(changeX * changeX + changeY * changeY);
						// The hit position is stored in DrawArea, which Draw then uses for the
						// flash, and hitCounter shows it for 15 updates.
						energyImage.Scale.X = s / 256f;
						hitImage.DrawArea.X = x;
						hitImage.DrawArea.Y = y;
						hitCounter.Start(15);
						break;
					}
					else if (x < 0f || x > 800f || y < 0f || y > 480f) {
						// With no hit, the beam length runs to the first sample outside the screen
						// bounds.
						float s = (float)Irisium.Math.Sqrt(changeX*changeX + changeY*changeY);
						energyImage.Scale.X = s / 256f;
						break;
					}
					else
						continue;
				}

				// Fire then FireFadeOut for 30 updates, then Stop; both checks run in the same
				// call, so a fade set here is not ended before its timer ticks.
				if (statusCounter.IsFinish && status == Status.Fire) {
					status = Status.FireFadeOut;
					statusCounter.Start(30);
				}
				// In a FireFadeOut entered through Stop or enemy death, this check uses the
				// counter's remaining time.
				if (statusCounter.IsFinish && status == Status.FireFadeOut) {
					status = Status.Stop;
				}
			}

			// The enemy's death cuts a live beam to the fade; the hit check above also ignores the
			// player while the enemy is dead.
			if (!enemy.IsAlive) {
				if (status == Status.Fire) status = Status.FireFadeOut;
			}
		}

		/// <summary>
		/// 描画を行います。
		/// </summary>
		/// <param name="frame">アニメーション再生に使用するフレーム数。</param>
		public void Draw(int frame) {
			// Chargers are laid out along the same reversed-facing line as the beam.
			float rotate = enemy.Rotate + (float)Irisium.Math.PI;

			// チャージを描画します。
			for (int i = 0; i < ChargerMax; i++) {
				// chargeCount / ChargeFrame is the number of full chargers: with chargeCount 45
				// and ChargeFrame 20, chargers 0 and 1 are full, charger 2 gets 5 / 10 = 0.5 and
				// the rest stay at 0.
				float chargeRatio = 0f;
				if (i < (chargeCount / ChargeFrame)) {
					chargeRatio = 1f;
				}
				else if (i == (chargeCount / ChargeFrame)) {
					// The partial value divides by a fixed 10, not by ChargeFrame.
					chargeRatio = ((chargeCount % ChargeFrame) / 10f);
				}
				else if (i > (chargeCount / ChargeFrame)) {
					chargeRatio = 0f;
				}
				// Charger 0 sits on the enemy centre and each next one is 15 pixels further along
				// the line.
				float x = (float)Irisium.Math.Cos(rotate) * i * 15f + this.enemy.X;
				float y = (float)Irisium.Math.Sin(rotate) * i * 15f + this.enemy.Y;

				chargers[i].Draw(frame, x, y, chargeRatio);
			}

			// The live beam flickers: random alpha 150 to 255, a frame cycling 0, 1, 2 every 3
			// frames and a random thickness of about 0.5 to 1.5.
			if (status == Status.Fire) {
				energyImage.Color.Alpha = container.Random.Get(150, 255);
				energyImage.Frame.Index = frame / 3 % 3;
				energyImage.Scale.Y = container.Random.Get(5, 15) / 10f;
				energyImage.Draw(enemy.X, enemy.Y);
			}
			if (status == Status.FireFadeOut) {
				// During the fade, the alpha and thickness ceilings fall as the counter's Ratio
				// falls, so the beam thins and dims; at Ratio 0.5 the alpha is at most 127 and the
				// thickness at most 1.5.
				energyImage.Color.Alpha = container.Random.Get(0, (int)(statusCounter.Ratio * 255f));
				energyImage.Frame.Index = frame / 3 % 3;
				energyImage.Scale.Y = container.Random.Get(5, (int)(statusCounter.Ratio * 20f) + 5) / 10f;
				energyImage.Draw(enemy.X, enemy.Y);
			}

			// The hit flash draws at the DrawArea set in Update, with alpha following hitCounter's
			// Ratio and a random scale of 3 to 4.5.
			if (!hitCounter.IsFinish) {
				hitImage.Color.Alpha = (int)(hitCounter.Ratio * 255f);
				float scale = container.Random.Get(0, 15) / 10f;
				hitImage.Scale.X = (3f + scale);
				hitImage.Scale.Y = (3f + scale);
				// A random rotation between 0 and about 2π each frame makes the flash spin
				// irregularly.
				hitImage.Rotate = container.Random.Get(0, (int)(System.Math.PI * 200))/100f;
				hitImage.Draw();
			}
		}

		/// <summary>
		/// メモリ解放を行います。
		/// </summary>
		public void Unload() {
			// Releases both images and every charger; the rifle should not be drawn after this.
			hitImage.Unload();
			energyImage.Unload();

			for (int i = 0; i < ChargerMax; i++) {
				chargers[i].Unload();
			}
		}

		/// <summary>
		/// The effect and sound appear only when some charge is held, so breaking an empty rifle is
		/// silent.
		/// </summary>
		public void CreateChargeBreakEffect(float x, float y) {
			if (chargeCount > 0) {
				stage.CreateEffect(new EnergyChargeBreakEffect(container, x, y));
				container.Resouce.SoundEnegyLazerBreak.Play();
			}
		}

		/// <summary>
		/// Called when the enemy is hit; its effect depends on the current state.
		/// </summary>
		public void Damage() {
			// During Charge, each hit takes 3 extra updates off the 150 timeout and removes 10
			// charge, clamped at 0, so sustained hits can cancel the beam.
			if (status == Status.Charge) {
				for (int i = 0; i < 3; i++) {
					statusCounter.Update();
				}
				if (chargeCount > 0 && status == Status.Charge) {
					this.chargeCount -= 10;
					if (this.chargeCount < 0) {
						this.chargeCount = 0;
					}
				}
			}
			// During Fire, each hit takes 15 updates off the 90-update beam, so six hits end it at
			// once.
			if (status == Status.Fire) {
				for (int i = 0; i < 15; i++) {
					statusCounter.Update();
				}
			}
		}
	}
}

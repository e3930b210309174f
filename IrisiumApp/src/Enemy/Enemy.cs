/*
 * Holds the state and hit handling that every enemy shares: hit points, a decaying knock-back,
 * nested child enemies, and counters for the hit flash and the burning look. Each weapon has its
 * own pair of methods. One does a circular range test, and the other checks child enemies first,
 * then this enemy, and on a hit calls the virtual Damage, spawns effects and plays a sound. Damage
 * clamps hp at zero and calls Destroyed and AddScore once. Update ticks the counters, decays the
 * shock, updates and prunes children, and emits fire while burning. EnemyBigFlyer delays IsFinish
 * through a random explosion sequence.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Effect;
using IrisiumApp.Player;
using IrisiumApp.Player.Bullet;
using IrisiumApp.Stage;
using Sce.PlayStation.Core;
using System.Collections.Generic;

namespace IrisiumApp.Enemy
{
	/// <summary>
	/// 敵
	/// </summary>
	public abstract class Enemy
	{
		#region フィールド
		/// <summary>
		/// ゲームコンテナ
		/// </summary>
		protected GameContainer gameContainer;
		/// <summary>
		/// HP
		/// </summary>
		protected float hp;
		/// <summary>
		/// Divisor for hpRatio; the constructor sets it to 100 together with hp, and EnemyB01 later
		/// sets both to 80.
		/// </summary>
		protected float hpMax;

		/// <summary>
		/// Per-frame multiplier on ShockPowerX/Y in Update; at 0.8 a push of 2 falls to about 1.02
		/// after three frames.
		/// </summary>
		protected float heavyWaitForShock;
		/// <summary>
		/// Knock-back velocity set by bullet hits; this class only decays it, and a subclass must
		/// add it to its position itself, as EnemyB01 does in Update.
		/// </summary>
		protected float ShockPowerX;
		protected float ShockPowerY;

		/// <summary>
		/// 子要素敵
		/// </summary>
		protected EnemyCollection childEnemys;

		/// <summary>
		/// 喰らい判定中カウンタ
		/// </summary>
		protected LimitCounter damageLimitCount;

		/// <summary>
		/// Selects the debris effect that CreatePartsBreakEffect spawns; None, the constructor
		/// default, spawns nothing.
		/// </summary>
		protected BodyColorType bodyColorType;
		#endregion

		#region Public Property
		/// <summary>
		/// X座標
		/// </summary>
		public abstract float X { get; protected set; }

		/// <summary>
		/// Y座標
		/// </summary>
		public abstract float Y { get; protected set; }

		/// <summary>
		/// 角度
		/// </summary>
		public abstract float Rotate { get; protected set; }

		/// <summary>
		/// スコアタイプ
		/// </summary>
		public abstract ScoreType ScoreType { get; }

		/// <summary>
		/// 得点の可否
		/// </summary>
		public virtual int ScoreCount
		{
			get { return 1; }
		}

		/// <summary>
		/// ミサイルのロックオン判定
		/// </summary>
		public virtual bool IsCanMissileLock
		{
			// Default allows lock-on for any enemy; EnemyB01 overrides this while its guns live.
			get { return true; }
		}
		#endregion

		#region フィールド
		private bool isAmmor;

		private bool isBackDrawer;
		#endregion

		#region プロパティ
		protected abstract float LifeDrawPointX
		{
			get;
		}

		protected abstract float LifeDrawPointY
		{
			get;
		}

		/// <summary>
		/// Fraction of hpMax left, e.g. 40 of 80 gives 0.5; a zero hpMax yields infinity or NaN,
		/// not an exception.
		/// </summary>
		protected float hpRatio
		{
			get { return hp / hpMax; }
		}

		protected IStageListener stageListener;

		/// <summary>
		/// 生存しているか
		/// </summary>
		public bool IsAlive
		{
			// Depends only on hp, so after a lethal hit this is false even while IsFinish is still
			// false during a delayed destruction.
			get { return hp > 0; }
		}

		/// <summary>
		/// While running, Update spawns fire and SetDefaultColor tints red; it is started by rocket
		/// blasts, Fire and EnemyBigFlyer.Destroyed.
		/// </summary>
		protected LimitCounter burnCounter;

		protected Player.Player player;

		/// <summary>
		/// 装甲か
		/// </summary>
		public bool IsAmmor
		{
			get { return isAmmor; }
			protected set { isAmmor = value; }
		}

		/// <summary>
		/// 背景より先に描画するか
		/// </summary>
		public bool IsBackDrawer
		{
			get { return isBackDrawer; }
			protected set { isBackDrawer = value; }
		}

		/// <summary>
		/// A parent's Update removes children whose IsFinish is true.
		/// </summary>
		private bool isFinish;

		/// <summary>
		/// 消滅したか
		/// </summary>
		public bool IsFinish
		{
			get { return isFinish; }
			protected set { isFinish = value; }
		}
		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="container"></param>
		/// <param name="playScene"></param>
		/// <param name="player"></param>
		public Enemy(GameContainer container, IStageListener playScene, Player.Player player)
		{
			//フィールド値の初期化
			this.gameContainer = container;
			// Defaults for every enemy; subclass constructors run after this and may overwrite
			// them.
			this.hp = this.hpMax = 100;
			this.stageListener = playScene;
			this.player = player;

			// Restarted by each non-lethal Damage and ticked in Update; EnemyB01 fades its damage
			// overlay by its Ratio.
			this.damageLimitCount = new LimitCounter(7);

			this.childEnemys = new EnemyCollection();

			heavyWaitForShock = 0.8f;
			ShockPowerX = 0;
			ShockPowerY = 0;


			burnCounter = new LimitCounter();
			bodyColorType = BodyColorType.None;

			IsAmmor = false;
			IsBackDrawer = false;
		}

		/// <summary>
		/// 破壊された
		/// </summary>
		public virtual void Destroyed()
		{
			// The base destruction finishes at once; EnemyBigFlyer overrides this to delay it.
			IsFinish = true;
		}

		/// <summary>
		/// 更新処理
		/// </summary>
		/// <param name="frame"></param>
		/// <param name="environment"></param>
		/// <returns></returns>
		public virtual void Update(int frame, StageEnvironment environment)
		{
			//喰らい判定
			if (damageLimitCount.IsFinish == false)
			{
				// Runs even after IsFinish, unlike the rest of Update.
				damageLimitCount.Update();
			}

			if (IsFinish == false)
			{
				ShockPowerX *= heavyWaitForShock;
				ShockPowerY *= heavyWaitForShock;

				// Walks backwards so that Remove does not shift the next child past the loop.
				for (int i = childEnemys.Count - 1; i >= 0; i--)
				{
					var enemy = childEnemys[i];
					enemy.Update(frame, environment);
					if (enemy.IsFinish)
					{
						childEnemys.Remove(enemy);
					}
				}

				//撃たれた表現
				if (burnCounter.IsFinish == false)
				{
					burnCounter.Update();

					// Frames between flames: 8 on high graphics, else 15; at frame 24 a flame
					// appears with interval 8 but not with 15.
					int fireFrame = 15;
					if (gameContainer.Option.Data.GraphicLevel >= OptionManager.GameGraphic_High)
					{
						fireFrame = 8;
					}
					else
					{
						fireFrame = 15;
					}

					//炎を上げる
					if (frame % fireFrame == 0)
					{
						// Flame spawns about 20 units around the center, pointing at -π/2 with up
						// to ±0.3 rad of random spread.
						stageListener.CreateFireEffect(X + gameContainer.Random.Get(0, 40) - 20, Y + gameContainer.Random.Get(0, 40) - 20, (float)Math.PI / -2f + (gameContainer.Random.Get(0, 60) - 30) / 100f);
					}
				}
			}
		}

		/// <summary>
		/// ダメージ処理
		/// </summary>
		/// <param name="damage"></param>
		public virtual void Damage(float damage)
		{
			// Once hp is 0, further damage is ignored, so Destroyed and AddScore run only once per
			// enemy.
			if (hp > 0)
			{
				hp -= damage;
				// E.g. hp 100 takes 30 and drops to 70, which restarts the hit counter; a later 80
				// takes it to -10, which is clamped to 0 and destroys it.
				if (hp <= 0)
				{
					hp = 0;
					Destroyed();
					stageListener.AddScore(ScoreType, this);
				}
				else
				{
					damageLimitCount.Start();
				}
			}
		}

		/// <summary>
		/// パーツが壊れていく演出とか
		/// </summary>
		/// <param name="count"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		protected void CreatePartsBreakEffect(int count, float x, float y)
		{
			// Spawns count debris effects at the given point in the body color.
			for (int i = 0; i < count; i++)
			{
				switch (bodyColorType)
				{
					case BodyColorType.None:
						break;
					case BodyColorType.Green:
						stageListener.CreateEffect(new BreakPartsGreenEffect(gameContainer, x, y));
						break;
					case BodyColorType.Purple:
						stageListener.CreateEffect(new BreakPartsPurpleEffect(gameContainer, x, y));
						break;
				}
			}
		}

		#region マシンガン判定

		/// <summary>
		/// マシンガンの弾と敵の当たり判定はあくまで丸で判断する
		/// </summary>
		/// <param name="bullet"></param>
		/// <returns></returns>
		public virtual bool CollisionCheckMachingun(MachinegunBullet bullet)
		{
			// Circular test with radius 30 around the enemy center.
			return CollisionCheck.Renge(
					X, Y,
					bullet.X, bullet.Y,
					30);
		}

		/// <summary>
		/// マシンガン接触判断
		/// </summary>
		/// <param name="frame"></param>
		/// <param name="bullet"></param>
		/// <returns></returns>
		public virtual bool HitMachinegunBulletCheck(int frame, MachinegunBullet bullet)
		{
			if (bullet.IsActive == false)
			{
				return false;
			}

			if (hp <= 0)
			{
				return false;
			}

			// Children are tested first; a hit on a child ends the check, so the parent is not
			// damaged by the same bullet.
			foreach (var chiledEnemy in childEnemys)
			{
				if (chiledEnemy.HitMachinegunBulletCheck(frame, bullet))
				{
					return true;
				}
			}

			if (CollisionCheckMachingun(bullet))
			{
				//弾を消去
				bullet.Finish();

				//爆発
				Damage(bullet.Damage());

				// Replaces any current shock rather than adding to it (the shotgun adds), scaled
				// by the bullet's AliveCounter.Ratio and a random factor from Get(1, 3).
				ShockPowerX = (float)Math.Cos(bullet.Rotate) * bullet.AliveCounter.Ratio * gameContainer.Random.Get(1, 3);
				ShockPowerY = (float)Math.Sin(bullet.Rotate) * bullet.AliveCounter.Ratio * gameContainer.Random.Get(1, 3);

				CreatePartsBreakEffect(1, bullet.X, bullet.Y);

				// Armored enemies use their own hit sound instead of the normal one.
				if (IsAmmor == false)
				{
					SoundPlayBulletHit();
				}
				else
				{
					gameContainer.Resouce.SoundHitbulletAmmor.Play();
				}

				return true;
			}

			return false;
		}

		//バレットヒットの音を鳴らす
		protected void SoundPlayBulletHit()
		{
			gameContainer.Resouce.SoundHitbullet01.Play();
		}
		#endregion

		#region ロケット判定

		/// <summary>
		/// ロケットの弾と敵の当たり判定はあくまで丸で判断する
		/// </summary>
		/// <param name="bullet"></param>
		/// <returns></returns>
		public virtual bool CollisionCheckRocket(RocketBullet bullet)
		{
			return CollisionCheck.Renge(
					X, Y,
					bullet.X, bullet.Y,
					30);
		}

		/// <summary>
		/// ロケット接触判断
		/// </summary>
		/// <param name="frame"></param>
		/// <param name="bullet"></param>
		/// <returns></returns>
		public virtual bool HitRocketBulletCheck(int frame, RocketBullet bullet)
		{
			if (bullet.IsActive == false)
			{
				return false;
			}

			if (hp <= 0)
			{
				return false;
			}



			foreach (var chiledEnemy in childEnemys)
			{
				if (chiledEnemy.HitRocketBulletCheck(frame, bullet))
				{
					return true;
				}
			}

			// A flying or lost rocket needs contact within 30 and is then exploded; an exploding
			// rocket hurts everything within 100.
			if (bullet.Mode == RocketBullet.RocketBulletMode.Fire
					|| bullet.Mode == RocketBullet.RocketBulletMode.Lost)
			{
				if (CollisionCheckRocket(bullet))
				{
					//爆発
					Damage(bullet.Damage());

					//弾丸の消去
					bullet.Explode();

					if (IsAmmor == false)
					{
						gameContainer.Resouce.SoundHitRocket.Play();
					}
					else
					{
						gameContainer.Resouce.SoundHitbulletAmmor.Play();
					}

					return true;
				}
			}
			else if (bullet.Mode == RocketBullet.RocketBulletMode.Explode)
			{
				// Blast hits take damage and burn for 30 frames; the bullet itself is left
				// unchanged here.
				if (CollisionCheck.Renge(
						X, Y,
						bullet.X, bullet.Y,
						100))
				{
					//爆発
					Damage(bullet.Damage());

					burnCounter.Start(30);

					return true;
				}
			}


			return false;
		}
		#endregion

		#region ライフル判定
		/// <summary>
		/// ライフルの弾で敵との当たり判定はあくまで丸で判断する
		/// </summary>
		/// <param name="rifleBulletX"></param>
		/// <param name="rifleBulletY"></param>
		/// <returns></returns>
		public virtual bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
		{
			return CollisionCheck.Renge(
					X, Y,
					rifleBulletX, rifleBulletY,
					30);
		}

		/// <summary>
		/// ライフル接触判断
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="rotate"></param>
		/// <param name="bulletHp"></param>
		/// <returns></returns>
		public virtual int HitRifleBulletCheck(float x, float y, float rotate, int bulletHp)
		{
			// A dead enemy passes the shot on at full strength.
			if (hp <= 0)
			{
				//生きていないなら判定しない
				return bulletHp;
			}

			foreach (var chiledEnemy in childEnemys)
			{
				// Children get 20% of the shot power, e.g. 100 gives 20; their return values are
				// discarded, so they do not weaken the shot for this enemy.
				chiledEnemy.HitRifleBulletCheck(x, y, rotate, (int)(bulletHp * 0.2f));
			}

			// Leftover power is bulletHp minus hp before the damage: 100 against hp 60 leaves 40
			// and destroys it, and 50 against hp 80 returns -30 and leaves hp 30.
			if (CollisionCheckRifle(x, y))
			{
				//そのまま貫通するかと思ったら威力が残っていれば貫通する
				int remainingBulletHp = (int)(bulletHp - hp);

				//爆発
				Damage(bulletHp);

				// A rifle hit spawns ten debris pieces, against one for bullets.
				CreatePartsBreakEffect(10, x, y);

				//　ヒットしたときのエフェクトの作成
				stageListener.CreateEffect(new RifleHitEffect(gameContainer, x, y, rotate, stageListener));
				for (int i = 0; i < 7; i++)
				{
					//飛び散る感じのエフェクトの作成
					float splushRotate = 0f;
					float splushSpeed = 0f;
					// IsAlive is read after Damage. A survivor splashes back toward the shooter
					// (rotate+π ±1.8 rad) at 10–35, and a destroyed one splashes forward (±0.5
					// rad) at 5–55.
					if (IsAlive == true)
					{
						//生きているなら
						splushRotate = rotate + gameContainer.Random.Get(-180, 180) / 100f + (float)Math.PI;
						splushSpeed = gameContainer.Random.Get(100, 350) / 10f;
					}
					else
					{
						//死んでいるなら
						splushRotate = rotate + gameContainer.Random.Get(-50, 50) / 100f;
						splushSpeed = gameContainer.Random.Get(50, 550) / 10f;
					}

					stageListener.CreateEffect(new RifleHitSplush(gameContainer, x, y, splushRotate, splushSpeed, stageListener));
				}

				if (IsAmmor == false)
				{
					SoundPlayBulletHit();
				}
				else
				{
					gameContainer.Resouce.SoundHitbulletAmmor.Play();
				}

				return remainingBulletHp;
			}
			else
			{
				return bulletHp;
			}
		}
		#endregion

		#region ショットガン判定

		/// <summary>
		/// ショットガンの弾と敵の当たり判定はあくまで丸で判断する
		/// </summary>
		/// <param name="bullet"></param>
		/// <returns></returns>
		public virtual bool CollisionCheckShotgun(ShotgunBullet bullet)
		{
			return CollisionCheck.Renge(
					X, Y,
					bullet.X, bullet.Y,
					30);
		}

		/// <summary>
		/// ショットガン接触判断
		/// </summary>
		/// <param name="frame"></param>
		/// <param name="bullet"></param>
		/// <returns></returns>
		public virtual bool HitShotgunBulletCheck(int frame, ShotgunBullet bullet)
		{
			if (bullet.IsActive == false)
			{
				return false;
			}

			// IsAlive is the same test as the hp <= 0 check in the other hit methods.
			if (IsAlive == false)
			{
				return false;
			}

			foreach (var chiledEnemy in childEnemys)
			{
				if (chiledEnemy.HitShotgunBulletCheck(frame, bullet))
				{
					return true;
				}
			}

			if (CollisionCheckShotgun(bullet))
			{
				//弾を消去
				bullet.Finish();

				//爆発
				Damage(bullet.Damage());

				// Adds to the shock, so several pellets hitting in one frame stack their push.
				ShockPowerX += (float)Math.Cos(bullet.Rotate) * bullet.Ratio * gameContainer.Random.Get(1, 3);
				ShockPowerY += (float)Math.Sin(bullet.Rotate) * bullet.Ratio * gameContainer.Random.Get(1, 3);

				CreatePartsBreakEffect(1, bullet.X, bullet.Y);

				if (IsAmmor == false)
				{
					SoundPlayBulletHit();
				}
				else
				{
					gameContainer.Resouce.SoundHitbulletAmmor.Play();
				}

				return true;
			}

			return false;
		}
		#endregion

		#region カラー設定
		/// <summary>
		/// A dead enemy is drawn at 100/255 of the stage light and a burning one at full red with
		/// green and blue fading; otherwise it is drawn at full brightness times the stage light.
		/// </summary>
		protected void SetDefaultColor(Image image, StageEnvironment environment)
		{
			if (IsAlive == false)
			{
				image.Color.Red = (int)(100 * environment.RedLight.Value);
				image.Color.Green = (int)(100 * environment.GreenLight.Value);
				image.Color.Blue = (int)(100 * environment.BlueLight.Value);
			}
			else
			{
				if (burnCounter.IsFinish == false)
				{
					//撃たれた表現
					image.Color.Red = 255;
					// E.g. burn Ratio 0.25 and GreenLight 1 give green 191.
					image.Color.Green = (int)(255 * (1f - burnCounter.Ratio) * environment.GreenLight.Value);
					image.Color.Blue = (int)(255 * (1f - burnCounter.Ratio) * environment.BlueLight.Value);

				}
				else
				{
					image.Color.Red = (int)(255 * environment.RedLight.Value);
					image.Color.Green = (int)(255 * environment.GreenLight.Value);
					image.Color.Blue = (int)(255 * environment.BlueLight.Value);
				}
			}
		}

		/// <summary>
		/// Same rules as the Image overload, for an ImageChain.
		/// </summary>
		protected void SetDefaultColor(ImageChain image, StageEnvironment environment)
		{
			if (IsAlive == false)
			{
				image.Color.Red = (int)(100 * environment.RedLight.Value);
				image.Color.Green = (int)(100 * environment.GreenLight.Value);
				image.Color.Blue = (int)(100 * environment.BlueLight.Value);
			}
			else
			{
				if (burnCounter.IsFinish == false)
				{
					//撃たれた表現
					image.Color.Red = 255;
					image.Color.Green = (int)(255 * (1f - burnCounter.Ratio) * environment.GreenLight.Value);
					image.Color.Blue = (int)(255 * (1f - burnCounter.Ratio) * environment.BlueLight.Value);

				}
				else
				{
					image.Color.Red = (int)(255 * environment.RedLight.Value);
					image.Color.Green = (int)(255 * environment.GreenLight.Value);
					image.Color.Blue = (int)(255 * environment.BlueLight.Value);
				}
			}
		}

		/// <summary>
		/// For parts of a parent: dimmed if either part or parent is dead, and tinted if either is
		/// burning, but the fade always uses this part's own burnCounter.Ratio.
		/// </summary>
		protected void SetDefaultColor(Enemy parent, Image image, StageEnvironment environment)
		{
			if ((IsAlive == false)
				|| (parent.IsAlive == false))
			{
				image.Color.Red = (int)(100 * environment.RedLight.Value);
				image.Color.Green = (int)(100 * environment.GreenLight.Value);
				image.Color.Blue = (int)(100 * environment.BlueLight.Value);
			}
			else
			{
				if ((burnCounter.IsFinish == false) || (parent.burnCounter.IsFinish == false))
				{
					//撃たれた表現
					image.Color.Red = 255;
					image.Color.Green = (int)(255 * (1f - burnCounter.Ratio) * environment.GreenLight.Value);
					image.Color.Blue = (int)(255 * (1f - burnCounter.Ratio) * environment.BlueLight.Value);

				}
				else
				{
					image.Color.Red = (int)(255 * environment.RedLight.Value);
					image.Color.Green = (int)(255 * environment.GreenLight.Value);
					image.Color.Blue = (int)(255 * environment.BlueLight.Value);
				}
			}
		}

		protected void SetDefaultColor(Enemy parent, ImageChain image, StageEnvironment environment)
		{
			if ((IsAlive == false)
				|| (parent.IsAlive == false))
			{
				image.Color.Red = (int)(100 * environment.RedLight.Value);
				image.Color.Green = (int)(100 * environment.GreenLight.Value);
				image.Color.Blue = (int)(100 * environment.BlueLight.Value);
			}
			else
			{
				if ((burnCounter.IsFinish == false) || (parent.burnCounter.IsFinish == false))
				{
					//撃たれた表現
					image.Color.Red = 255;
					image.Color.Green = (int)(255 * (1f - burnCounter.Ratio) * environment.GreenLight.Value);
					image.Color.Blue = (int)(255 * (1f - burnCounter.Ratio) * environment.BlueLight.Value);

				}
				else
				{
					image.Color.Red = (int)(255 * environment.RedLight.Value);
					image.Color.Green = (int)(255 * environment.GreenLight.Value);
					image.Color.Blue = (int)(255 * environment.BlueLight.Value);
				}
			}
		}
		#endregion

		//射撃の作成
		public void Fire(int fireFrame)
		{
			// Recurses, so every descendant starts burning for the same number of frames.
			burnCounter.Start(fireFrame);

			foreach (var enemy in childEnemys)
			{
				enemy.Fire(fireFrame);
			}
		}


		/// <summary>
		/// 描画処理
		/// </summary>
		/// <param name="frame"></param>
		/// <param name="environment">環境設定</param>
		/// <returns></returns>
		public abstract void Draw(int frame, StageEnvironment environment);

		/// <summary>
		/// アンロード処理
		/// </summary>
		public abstract void Unload();
	}

	/// <summary>
	/// 大型の飛行機体
	/// </summary>
	public abstract class EnemyBigFlyer : Enemy
	{
		//破壊されたカウンタ
		protected LimitCounter destroyedCounter;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="container"></param>
		/// <param name="playScene"></param>
		/// <param name="player"></param>
		public EnemyBigFlyer(GameContainer container, IStageListener playScene, Player.Player player)
			: base(container, playScene, player)
		{
			// Runs the post-destruction explosion sequence; IsFinish is set when it ends.
			this.destroyedCounter = new LimitCounter();
		}

		/// <summary>
		/// Leaves IsFinish false, so the wreck keeps updating and drawing with hp 0; the countdown
		/// and the burning share one random length of 30–150 frames.
		/// </summary>
		public override void Destroyed()
		{
			int time = gameContainer.Random.Get(30, 150);
			destroyedCounter.Start(time);

			burnCounter.Start(time);
		}

		/// <summary>
		/// 更新処理
		/// </summary>
		/// <param name="frame"></param>
		/// <param name="environment"></param>
		/// <returns></returns>
		public override void Update(int frame, StageEnvironment environment)
		{
			// The base update runs first, so children, the shock decay and the flames continue
			// during the sequence.
			base.Update(frame, environment);

			if (destroyedCounter.IsFinish == false)
			{
				destroyedCounter.Update();

				// A small explosion fires when Get returns 0; a larger Count × Ratio widens the
				// range and makes that rarer. The final frame always explodes.
				if ((destroyedCounter.IsFinish == true)
						|| (gameContainer.Random.Get(0, 2 + (int)(destroyedCounter.Count * destroyedCounter.Ratio * 0.3f)) == 0))
				{
					//それっぽい爆発のエフェクトを作成
					stageListener.CreateEffect(
							new BreakMiniExplodeEffect(gameContainer,
							                             X + gameContainer.Random.Get(-50, 50),
							                             Y + gameContainer.Random.Get(-50, 50),
							                             gameContainer.Random.Get(300, 1000) / 100f));
					gameContainer.Resouce.SoundExplosion.Play();
				}
				// The sequence ends when the countdown finishes or, on stages with ground, once Y
				// passes GrandY.
				if ((destroyedCounter.IsFinish == true)
						|| ((environment.IsGrand == true)
						&& (environment.GrandY < Y)))
				{
					// Setting this lets the owner drop the enemy; three large blasts and a flash
					// follow.
					IsFinish = true;

					//花火のエフェクトを生成
					for (int i = 0; i < 3; i++)
					{
						stageListener.CreateEffect(
								new BreakExplodeEffect(gameContainer,
								                         X + gameContainer.Random.Get(-65, 65),
								                         Y + gameContainer.Random.Get(-65, 65),
								                         10,
								                         gameContainer.Random.Get(300, 1000) / 100f,
								                         gameContainer.Random.Get(0, 5)));
					}

					stageListener.CreateEffect(new FlushExplodeEffect(gameContainer, X, Y));
					gameContainer.Resouce.SoundExplosion.Play();
				}
			}
		}
	}
}

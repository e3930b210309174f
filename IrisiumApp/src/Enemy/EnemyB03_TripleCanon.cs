/*
 * Models a small cannon turret that is placed from outside through PositionUpdate, turns its
 * sprite toward the player on every update, and carries three CanonGun mounts that fire together
 * at the end of an attack. Fire moves the turret from Normal to Charge for a random 60–90 ticks.
 * Update then moves it to Delay for 15 ticks, and when that ends it fires all three guns and
 * returns to Normal. Draw picks the frame from the state and adds random shake and a flickering
 * light while charging, and shockX is a recoil offset that Update shrinks every tick. Destroyed
 * starts a 100-tick explosion burst, and Drop switches Update to a falling path that ends by
 * setting IsFinish.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Effect;
using IrisiumApp.Enemy.Bullet;
using IrisiumApp.Enemy.Weapon;
using IrisiumApp.Player;
using IrisiumApp.Stage;

namespace IrisiumApp.Enemy
{
    /// <summary>
    /// B03 大砲付き小型砲台
    /// </summary>
    public class EnemyB03_TripleCanon : EnemyLittleFlyer
    {
        /// <summary>
        /// 砲台の状態
        /// </summary>
        private enum Status
        {
            /// <summary>
            /// The state only moves in the cycle Normal → Charge → Delay → Normal. Fire starts
            /// Charge, and Update performs the other two steps.
            /// </summary>
            Normal = 0, // 通常
            Charge, // 攻撃を溜めている
            Delay, // その後の一瞬の硬直
        }

        /// <summary>
        /// 機銃の数
        /// </summary>
        private const int GunsCount = 3;

        // 使用する画像素材
        private ImageChain image;
        /// <summary>
        /// Uses the same sheet as the body but frame 5. It is drawn over the body only during
        /// Charge, with a random alpha.
        /// </summary>
        private ImageChain imageChargeLight;
        private ImageChain imageDamage;

        /// <summary>
        /// Grows by 0.003 on each tick while destroyedCounter runs, so the spin speeds up instead
        /// of staying constant.
        /// </summary>
        private float destroyedRotate; // 破壊演出時の回転の速度

        private Status status; // 砲台の状態
        /// <summary>
        /// Times Charge and Delay. Update does not advance it in Normal, so it only runs between
        /// Fire and the gun release.
        /// </summary>
        private LimitCounter statusCounter; // 砲台の状態管理カウンター

        /// <summary>
        /// Runs for 90 ticks after Drop. When it finishes, the turret is marked finished.
        /// </summary>
        private LimitCounter dropCounter; // 落ちる状態カウンター
        /// <summary>
        /// Starts between -10 and -5, which launches the turret upward. Update adds 0.8 each tick
        /// as gravity, so after about 7 to 13 ticks it is falling.
        /// </summary>
        private float dropMoveY; // 落ちる状態のY方向減算値
        private float dropMoveX; // 落ちる状態のX方向減算値
        private float dropMoveRotate; // 落ちる状態の回転値
        /// <summary>
        /// Selects the falling branch of Update. When set, the guns and the state machine are no
        /// longer updated.
        /// </summary>
        private bool isDrop;

        /// <summary>
        /// A horizontal recoil offset that only affects drawing. It is set to 20 by Fire and by the
        /// gun release, and Update multiplies it by 0.8 each tick: 20 → 16 → 12.8 → 10.24.
        /// </summary>
        private float shockX;

        /// <summary>
        /// Started at 100 by Destroyed. While it runs, Update has a chance each tick to spawn a
        /// cluster of small explosions.
        /// </summary>
        private LimitCounter explodeCounter; // 爆発カウンター

        /// <summary>
        /// Three mounts at offsets (-100, -15), (-100, 0) and (-100, 15), all on the side facing
        /// the player once Update sets Rotate.
        /// </summary>
        private CanonGun[] guns; // 搭載されている機銃

        // Enemyの派生値
        private float x;
        private float y;
        private bool isFireing;

        /// <summary>
        /// 倒した時に得られるスコア
        /// </summary>
        public override ScoreType ScoreType
        {
            get { return ScoreType.Score_500; }
        }

        /// <summary>
        /// X位置
        /// </summary>
        public override float X
        {
            get { return x; }
            protected set { x = value; }
        }

        /// <summary>
        /// Y位置
        /// </summary>
        public override float Y
        {
            get { return y; }
            protected set { y = value; }
        }

        /// <summary>
        /// 絵の回転
        /// </summary>
        public override float Rotate
        {
            get { return image.Rotate; }
            // The rotation is written to all three images so that the charge light and damage
            // overlay stay aligned with the body. The getter reads only from the body image.
            protected set
            {
                image.Rotate = value;
                imageChargeLight.Rotate = value;
                imageDamage.Rotate = value;
            }
        }

        /// <summary>
        /// 攻撃中か？
        /// </summary>
        public bool IsFireing
        {
            // True from Fire until the guns are released in Delay or until Destroyed. A caller can
            // use it to see that a volley is still pending.
            get { return isFireing; }
            private set { isFireing = value; }
        }

        public EnemyB03_TripleCanon(GameContainer container, IStageListener listener, Player.Player player)
            : base(container, listener, player)
        {
            // 画像の初期化処理
            image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss34);
            // The frames are 128×64. The hotspot (95, 32) sits toward the right end, so the sprite
            // rotates about that point rather than its center.
            image.Frame.Width = 128;
            image.Frame.Height = 64;
            image.Frame.Index = 1;
            image.Hotspot.X = 95;
            image.Hotspot.Y = 32;

            // The damage overlay uses the same frame geometry and hotspot, so it exactly covers
            // the body.
            imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss34Damage);
            imageDamage.Frame.Width = 128;
            imageDamage.Frame.Height = 64;
            imageDamage.Frame.Index = 1;
            imageDamage.Hotspot.X = 95;
            imageDamage.Hotspot.Y = 32;

            imageChargeLight = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss34);
            imageChargeLight.Frame.Width = 128;
            imageChargeLight.Frame.Height = 64;
            imageChargeLight.Hotspot.X = 95;
            imageChargeLight.Hotspot.Y = 32;
            imageChargeLight.Frame.Index = 5;

            heavyWaitForShock = 0.95f;

            // HPの初期化処理
            hp = hpMax = 300;

            // モードの初期化処理
            status = Status.Normal;

            // カウンターの初期化処理
            statusCounter = new LimitCounter();
            statusCounter.Start();

            isDrop = false;
            // Created idle. It only starts counting when Drop is called.
            dropCounter = new LimitCounter();

            explodeCounter = new LimitCounter();

            shockX = 0;

            guns = new CanonGun[GunsCount];
            {
                // Each gun gets this turret as its owner, plus its offset, the stage listener and
                // the player.
                guns[0] = new CanonGun(gameContainer, this, -100, -15, stageListener, this.player);
                guns[1] = new CanonGun(gameContainer, this, -100, 0, stageListener, this.player);
                guns[2] = new CanonGun(gameContainer, this, -100, 15, stageListener, this.player);
            }

            // フラグ管理変数の初期化処理
            IsFireing = false;
        }

        /// <summary>
        /// 描画処理
        /// </summary>
        /// <param name="frame">経過時間</param>
        /// <param name="environment">環境値</param>
        public override void Draw(int frame, StageEnvironment environment)
        {
            // 生きていない場合の画像反映処理
            if (!IsAlive)
            {
                // After death the body is tinted darker from the environment light values scaled
                // by 100. The tint is reapplied on every frame.
                image.Color.Red = (int)(100 * environment.BlueLight.Value);
                image.Color.Green = (int)(100 * environment.GreenLight.Value);
                image.Color.Blue = (int)(100 * environment.BlueLight.Value);
            }

            // Normal and Delay both show frame 1. Only Charge changes the look, using frame 3 with
            // the light overlay.
            switch (status)
            {
                case Status.Normal:
                    image.Frame.Index = 1;
                    image.Draw(X + shockX, Y);
                    break;

                case Status.Charge:
                    float vibrationX = 0, vibrationY = 0;
                    // Shake is applied unless the roll returns 0. Each axis is offset by a value
                    // between -3 and 3 in steps of 0.1, and the same offset is used for the body
                    // and the light.
                    if (gameContainer.Random.Get(0, 3) != 0)
                    {
                        vibrationX = gameContainer.Random.Get(-30, 30) / 10.0f;
                        vibrationY = gameContainer.Random.Get(-30, 30) / 10.0f;
                    }

                    image.Frame.Index = 3;
                    image.Draw(X + shockX + vibrationX, Y + vibrationY);

                    // A new alpha of 100–255 is picked on every frame, which makes the charge
                    // light flicker.
                    imageChargeLight.Color.Alpha = gameContainer.Random.Get(100, 255);
                    imageChargeLight.Draw(X + shockX + vibrationX, Y + vibrationY);
                    break;

                case Status.Delay:
                    image.Frame.Index = 1;
                    image.Draw(X + shockX, Y);
                    break;
            }

            // ダメージ演出のフレームが進行中？
            if (!damageLimitCount.IsFinish)
            {
                // ダメージ演出のフレーム数の割合に応じて演出をする
                imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255);
                // The overlay fades with the damage counter. For example, a Ratio of 0.5 gives an
                // alpha of 127.
                imageDamage.Draw(X + shockX, Y);
            }

            // 子機の描画処理
            foreach (Enemy child in childEnemys)
            {
                // Child enemies are drawn after the body, so they appear on top of it.
                child.Draw(frame, environment);
            }
        }

        /// <summary>
        /// Positionの更新
        /// </summary>
        /// <param name="x">X位置</param>
        /// <param name="y">Y位置</param>
        public void PositionUpdate(float x, float y)
        {
            // Overwrites the position, normally once per tick from the owner. Moves that Update
            // applies itself, such as ShockPowerX or falling, last only until the next call.
            X = x;
            Y = y;
        }

        /// <summary>
        /// 攻撃開始
        /// </summary>
        public void Fire()
        {
            // A dead turret ignores Fire, so it can never enter Charge after Destroyed.
            if (!IsAlive)
                return;

            status = Status.Charge;
            // The charge time is random within 60–90 ticks, so the volleys of several turrets
            // drift out of step.
            statusCounter.Start(gameContainer.Random.Get(60, 90));

            shockX = 20;

            IsFireing = true;
        }

        /// <summary>
        /// 大砲の弾を発射
        /// </summary>
        /// <param name="revX">発射位置Ｘ補正値</param>
        /// <param name="revY">発射位置Ｙ補正値</param>
        /// <param name="rotate">発射角度</param>
        private void FireCannon(float revX, float revY, float rotate)
        {
            // Turns the offset into an angle and a radius, then rotates it by the body's Rotate.
            // For example, revX = -100 and revY = 0 give an angle of π and r = 100, so with Rotate
            // at 0 the shot starts at (X - 100, Y).
            float x = (float)Math.Atan2(revY, revX);
            float r = (float)Math.Sqrt(revX * revX + revY * revY);

            float fireX = X + (float)Math.Cos(x + Rotate) * r;
            float fireY = Y + (float)Math.Sin(x + Rotate) * r;

            // The new bullet is handed to the stage listener, which then owns it.
            stageListener.CreateEnemyBullet(new EnemyBulletCanon(gameContainer, stageListener, fireX, fireY, rotate));
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        /// <param name="frame">経過時間</param>
        public override void Update(int frame, StageEnvironment environment)
        {
            // The base update runs first, so counters such as destroyedCounter and burnCounter are
            // current for the checks below.
            base.Update(frame, environment);

            // 揺れを消していく
            shockX *= 0.8f;

            // 墜落中？
            if (isDrop)
            {
                // In the falling branch, the velocity is applied before gravity is added, so the
                // first tick moves by the full upward launch value.
                X += dropMoveX;
                Y += dropMoveY;

                dropMoveY += 0.8f;

                // The spin added each tick is scaled by (1 - Ratio), so it is zero whenever the
                // drop counter's Ratio is 1.
                Rotate += dropMoveRotate * (1 - dropCounter.Ratio);

                if (!dropCounter.IsFinish)
                {
                    dropCounter.Update();

                    // A roll of 0 restarts the burn counter for 30 ticks and spawns an explosion
                    // with a sound at the turret's position.
                    if (gameContainer.Random.Get(0, 30) == 0)
                    {
                        burnCounter.Start(30);
                        stageListener.CreateEffect(new BreakExplodeEffect(gameContainer, X, Y, 10, gameContainer.Random.Get(300, 1000) / 100.0f));
                        gameContainer.Resouce.SoundExplosion.Play();
                    }

                    // Checked right after the counter update, so the final explosion and IsFinish
                    // happen on exactly the tick the 90-tick drop ends.
                    if (dropCounter.IsFinish)
                    {
                        stageListener.CreateEffect(new BreakExplodeEffect(gameContainer, X, Y, 10, gameContainer.Random.Get(300, 1000) / 100.0f));
                        gameContainer.Resouce.SoundExplosion.Play();

                        IsFinish = true;
                    }
                }
            }
            // 稼動中？
            else 
            {
                if (!destroyedCounter.IsFinish)
                {
                    destroyedRotate += 0.003f;

                    Y += (destroyedCounter.Count - destroyedCounter.Count) / 20.0f;
                    image.Rotate += destroyedRotate;
                }

                // Each gun receives the body's current Rotate so that its mount follows the
                // turret's aim.
                for (int i = 0; i < GunsCount; i++ )
                {
                    guns[i].Update(frame, Rotate);
                }

                switch (status)
                {
                    case Status.Normal:
                        break;

                    case Status.Charge:
                        statusCounter.Update();
                        // When Charge ends, the turret holds still for 15 ticks in Delay before
                        // the guns actually fire.
                        if (statusCounter.IsFinish)
                        {
                            status = Status.Delay;
                            statusCounter.Start(15);
                        }
                        break;

                    case Status.Delay:
                        statusCounter.Update();
                        if (statusCounter.IsFinish)
                        {
                            // All three guns fire on the same tick. The turret then recoils and
                            // clears IsFireing, so it is ready for another Fire.
                            guns[0].Fire();
                            guns[1].Fire();
                            guns[2].Fire();

                            status = Status.Normal;

                            shockX = 20;

                            IsFireing = false;
                        }
                        break;
                }
            }

            // ついでに手に持っている武装が爆発する演出！
            if (!IsAlive && burnCounter.IsFinish)
            {
                // After death, when no burn is running, a roll of 0 starts a new burn of 5–10
                // ticks, giving an intermittent burning effect.
                if (gameContainer.Random.Get(0, 30) == 0)
                    burnCounter.Start(gameContainer.Random.Get(5, 10));
            }

            // Knock-back is added after the state logic. The aim that follows is taken from the
            // player toward the turret: with the player straight to the left, SX is positive and
            // SY is 0, so Rotate is 0 and the gun offsets at X - 100 point at the player.
            X += ShockPowerX;
            Y += ShockPowerY;

            // プレイヤーから横方向の距離を求める
            float SX = X - player.X;

            // プレイヤーから縦方向の距離を求める
            float SY = Y - player.Y;

            // ベクトルの角度を求める
            Rotate = (float)Math.Atan2(SY, SX);

            // 爆発！
            explodeCounter.Update();
            // While the explosion counter runs, a roll of 0 plays a sound and spawns several small
            // explosions at one random point. That point is up to 100 left of the turret and up to
            // 30 above or below it.
            if (!explodeCounter.IsFinish && gameContainer.Random.Get(0, 10) == 0)
            {
                gameContainer.Resouce.SoundExplosion.Play();
                float fromX = gameContainer.Random.Get(-100, 0) + X;
                float fromY = gameContainer.Random.Get(-30, 30) + Y;
                for (int i = 0; i < gameContainer.Random.Get(3, 6); i++)
                    stageListener.CreateEffect(new BreakMiniExplodeEffect(gameContainer, fromX, fromY, gameContainer.Random.Get(300, 1000) / 100.0f));
            }
        }

        /// <summary>
        /// HpGage描画位置のX座標
        /// </summary>
        protected override float LifeDrawPointX
        {
            // The HP gauge is anchored at the turret's position.
            get { return X; }
        }

        /// <summary>
        /// HpGage描画位置のY座標
        /// </summary>
        protected override float LifeDrawPointY
        {
            get { return Y; }
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        public override void Unload()
        {
            // Only the guns are unloaded here. The images are not touched.
            for (int i = 0; i < GunsCount; i++)
            {
                guns[i].Unload();
            }
        }

        /// <summary>
        /// 破壊された時の演出の開始処理
        /// </summary>
        public override void Destroyed()
        {
            // 攻撃中だったら強制的に攻撃をやめさせる！
            IsFireing = false;

            // Destroyed clears IsFireing and returns status to Normal.
            status = Status.Normal;
            // Starts the 100-tick window in which Update spawns the random small explosions.
            explodeCounter.Start(100);
        }

        /// <summary>
        /// 撃破時に上から落ちる
        /// </summary>
        public void Drop()
        {
            // The drop launches the turret with a random horizontal speed of -8 to 5, an upward
            // speed of 5 to 10, and a spin of up to ±0.1 per tick.
            dropCounter.Start(90);
            dropMoveX = gameContainer.Random.Get(-80, 50) / 10.0f;
            dropMoveY = gameContainer.Random.Get(-100, -50) / 10.0f;
            dropMoveRotate = gameContainer.Random.Get(-10, 10) / 100.0f;
            isDrop = true;
        }
    }
}

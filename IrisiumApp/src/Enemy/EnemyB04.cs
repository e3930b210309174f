/*
 * Models a large floating platform boss that drifts with the stage and alternates between a
 * waiting phase and a ground-bomb phase. It owns four EnemyB04_Bar arms, one EnemyB04_Hummer per
 * bar, and an anti-missile ball. The constructor builds only the bars. Initalize must be called
 * afterwards to create the hammers and the ball and register them with the stage listener, because
 * Update and Destroyed use them. Each Update steps the state machine, updates the bars and
 * hammers, caps HP at 100 once every hammer is dead, and while alive moves the attached parts to
 * the body.
 */
using System.Collections.Generic;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Effect;
using IrisiumApp.Player;
using IrisiumApp.Player.Bullet;
using IrisiumApp.Stage;

namespace IrisiumApp.Enemy
{
    /// <summary>
    /// B04 雨量８０ｍｍ／ｈの砲弾射撃台
    /// </summary>
    public class EnemyB04 : EnemyBigFlyer
    {
        /// <summary>
        /// 浮遊台の状態
        /// </summary>
        private enum Status
        {
            /// <summary>
            /// Wait re-rolls each time the status counter finishes. GrandBombFire raises every
            /// hammer and then returns to Wait after a random 60–90 ticks.
            /// </summary>
            Wait = 0, // 通常
            GrandBombFire
        }

        /// <summary>
        /// Both images take a 256×128 region at (0, 384) with the hotspot at (128, 128), the bottom
        /// center, so Y marks the platform's base.
        /// </summary>
        private ImageChain image;
        private ImageChain imageDamage;

        private float destroyedRotate; // 破壊演出時の回転の速度

        private Status status; // 状態
        private LimitCounter statusCounter; // 状態管理カウンター

        /// <summary>
        /// Bar i is paired with hummers[i] and receives its own value of 200, 270, 340 or 410.
        /// </summary>
        private List<EnemyB04_Bar> bars;
        /// <summary>
        /// Filled by Initalize in the same order as the bars. Update reads exactly four entries, so
        /// it relies on Initalize having run once.
        /// </summary>
        private List<EnemyB04_Hummer> hummers;
        /// <summary>
        /// Created in Initalize with the shared missile manager. It is moved to the body's position
        /// while the boss is alive.
        /// </summary>
        private EnemyB04_AntiMissileBall antiMissileBall;

        /// <summary>
        /// Added to Y only when drawing. Update resets it to 0 on every tick while the boss is
        /// alive.
        /// </summary>
        private float differenceLevelY; // Ｙ座標補正値
        
        /// <summary>
        /// Kept only to pass on to the anti-missile ball in Initalize.
        /// </summary>
        private RocketBulletManager missiles;
        

        // Enemyの派生値
        private float x;
        private float y;

        /// <summary>
        /// 倒した時に得られるスコア
        /// </summary>
        public override ScoreType ScoreType
        {
            get { return ScoreType.Score_1000; }
        }

        /// <summary>
        /// 倒した時に得られるボーナスの回数
        /// </summary>
        public override int ScoreCount
        {
            get { return 5; }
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
            protected set
            {
                image.Rotate = value;
                imageDamage.Rotate = value;
            }
        }

        public EnemyB04(GameContainer container, float x, float y, IStageListener listener, Player.Player player, RocketBulletManager missiles)
            : base(container, listener, player)
        {
            IsBackDrawer = true;
            X = x;
            Y = y;

            image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss34);
            image.SourceArea.Left = 0;
            image.SourceArea.Top = 384;
            image.SourceArea.Width = 256;
            image.SourceArea.Height = 128;
            image.DrawArea.Width = 256;
            image.DrawArea.Height = 128;
            image.Hotspot.X = 128;
            image.Hotspot.Y = 128;
            image.Scale.X = 1.0f;
            image.Scale.Y = 1.0f;

            imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss34Damage);
            imageDamage.SourceArea.Left = 0;
            imageDamage.SourceArea.Top = 384;
            imageDamage.SourceArea.Width = 256;
            imageDamage.SourceArea.Height = 128;
            imageDamage.DrawArea.Width = 256;
            imageDamage.DrawArea.Height = 128;
            imageDamage.Hotspot.X = 128;
            imageDamage.Hotspot.Y = 128;
            imageDamage.Scale.X = 1.0f;
            imageDamage.Scale.Y = 1.0f;

            heavyWaitForShock = 0.95f;

            // HPの初期化処理
            hp = hpMax = 800;

            // ミサイルの初期化処理
            this.missiles = missiles;

            // 状態の初期化処理
            status = Status.Wait;
            
            // カウンターの初期化処理
            statusCounter = new LimitCounter();
            // The first attack decision happens after 90 ticks.
            statusCounter.Start(90);

            bars = new List<EnemyB04_Bar>();
            bars.Add(new EnemyB04_Bar(gameContainer, stageListener, this.player, 200));
            bars.Add(new EnemyB04_Bar(gameContainer, stageListener, this.player, 270));
            bars.Add(new EnemyB04_Bar(gameContainer, stageListener, this.player, 340));
            bars.Add(new EnemyB04_Bar(gameContainer, stageListener, this.player, 410));
            
            hummers = new List<EnemyB04_Hummer>();

            differenceLevelY = 0;
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        public void Initalize()
        {
            // Each hammer is linked to the bar with the same index and registered through
            // CreateEnemy, so the stage also tracks it. Call this once: a second call appends four
            // more hammers, but Update only reads the first four.
            for (int i = 0; i < 4; i++)
            {
                EnemyB04_Hummer temp = new EnemyB04_Hummer(gameContainer, stageListener, player, bars[i]);
                hummers.Add(temp);
                stageListener.CreateEnemy(temp);
            }

            antiMissileBall = new EnemyB04_AntiMissileBall(gameContainer, stageListener, player, missiles);
            stageListener.CreateEnemy(antiMissileBall);
        }

        /// <summary>
        /// 描画処理
        /// </summary>
        /// <param name="frame">経過時間</param>
        /// <param name="environment">環境値</param>
        public override void Draw(int frame, StageEnvironment environment)
        {
            // The bars are drawn before the body, so the body covers them. Each bar is told
            // whether the boss is still alive.
            foreach (EnemyB04_Bar temp in bars)
            {
                if (temp != null)
                    temp.Draw(frame, environment, IsAlive);
            }

            // 破壊演出中は暗く薄くしていく
            if (!destroyedCounter.IsFinish)
            {
                // During the destroyed effect the body darkens and fades with the counter's Ratio.
                // For example, a Ratio of 0.5 gives red, green and blue of 50 and an alpha of 127.
                image.Color.Red = (int)(100 * destroyedCounter.Ratio);
                image.Color.Green = (int)(100 * destroyedCounter.Ratio);
                image.Color.Blue = (int)(100 * destroyedCounter.Ratio);
                image.Color.Alpha = (int)(255 * destroyedCounter.Ratio);
            }

            image.Draw(X, Y + differenceLevelY);

            // ダメージ演出のフレームが進行中？
            if (!damageLimitCount.IsFinish)
            {
                // ダメージ演出のフレーム数の割合に応じて演出をする
                imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255);
                imageDamage.Draw(X, Y + differenceLevelY);
            }

            // 子機の描画処理
            foreach (Enemy child in childEnemys)
            {
                child.Draw(frame, environment);
            }
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        /// <param name="frame">経過時間</param>
        public override void Update(int frame, StageEnvironment environment)
        {
            // The base update runs first, so destroyedCounter and damageLimitCount are current
            // below.
            base.Update(frame, environment);

            if (IsAlive)
                differenceLevelY = 0;

            // While the destroyed counter runs, the body sinks 0.1 per tick. A roll of 0 spawns an
            // explosion up to 200 to either side and up to 200 above the body.
            if (!destroyedCounter.IsFinish)
            {
                Y += 0.1f;

                if (gameContainer.Random.Get(0, 8) == 0)
                {
                    stageListener.CreateEffect(new BreakExplodeEffect(gameContainer, X + gameContainer.Random.Get(-200, 200), Y + gameContainer.Random.Get(-200, 0), 10, gameContainer.Random.Get(300, 1000) / 100.0f));
                    
                    gameContainer.Resouce.SoundExplosion.Play();
                }
            }

            // カウンター更新
            statusCounter.Update();
            
            // ステージの移動に合わせて 1/5 で横に移動
            X -= environment.SpeedX / 5.0f;

            // The status counter is advanced once, before this switch, so both states read the
            // same counter.
            switch (status)
            {
                case Status.Wait:
                    if (statusCounter.IsFinish)
                    {
                        // A roll of 0 or 1 waits another 60 ticks. A roll of 2 starts a
                        // GrandBombFire of 60–90 ticks and raises every bar's hammer.
                        switch (gameContainer.Random.Get(0, 3))
                        {
                            case 0:
                            case 1:
                                statusCounter.Start(60);
                                break;

                            case 2:
                                status = Status.GrandBombFire;
                                statusCounter.Start(gameContainer.Random.Get(60, 90));

                                foreach (EnemyB04_Bar temp in bars)
                                    temp.HummmerUp();
                                break;
                        }
                    }
                    break;

                case Status.GrandBombFire:
                    // When the bomb phase ends, the boss goes back to Wait with a new random 60–90
                    // tick delay.
                    if (statusCounter.IsFinish)
                    {
                        status = Status.Wait;
                        statusCounter.Start(gameContainer.Random.Get(60, 90));
                    }
                    break;
            }

            // The bars are updated before the hammers, so each hammer sees its bar's state from
            // this tick.
            for (int i = 0; i < 4; i++)
                bars[i].Update(frame, environment);

            int aliveHammers = 0;
            for (int i = 0; i < 4; i++)
            {
                EnemyB04_Hummer temp = hummers[i];
                // A dead hammer stops its bar's arm rotation. This is repeated on every tick.
                if (!temp.IsAlive)
                    bars[i].ArmRotateStop();

                temp.Update(frame, environment);

                if (temp.IsAlive)
                 aliveHammers++;
            }

            // Once all four hammers are dead, HP is lowered to 100 if it is higher. For example,
            // 450 becomes 100. It is checked every tick, so healing above 100 is cut back again.
            if (aliveHammers == 0 && hp > 100)
                hp = 100;

            // The parts follow the body only while it is alive. After death they keep the motion
            // that Drop gave them.
            if(IsAlive)
            {
                // The bars are anchored 20 above the body's Y, and the hammers then update their
                // position from their bars.
                for(int i=0; i<4;i++)
                    bars[i].PositionUpdate(X, Y - 20);

                for (int i = 0; i < 4; i++)
                    hummers[i].PositionUpdate();

                antiMissileBall.PositionUpdate(X, Y);
            }
        }

        /// <summary>
        /// HpGage描画位置のX座標
        /// </summary>
        protected override float LifeDrawPointX
        {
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
            // Only the bars are unloaded here. The hammers and the ball were handed to the stage
            // through CreateEnemy.
            for (int i = 0; i < 4; i++)
                bars[i].Unload();
        }

        /// <summary>
        /// やられ時演出待機
        /// </summary>
        public override void Destroyed()
        {
            base.Destroyed();

            // After the base handling, the ball, every bar and every hammer are set falling. Null
            // entries in the lists are skipped.
            antiMissileBall.Drop();

            foreach (EnemyB04_Bar temp in bars)
                if (temp != null)
                    temp.Drop();

            foreach (EnemyB04_Hummer temp in hummers)
                if (temp != null)
                    temp.Drop();
        }

        /// <summary>
        /// 機銃が当たった時の当たり判定
        /// </summary>
        /// <param name="bullet">機銃の弾</param>
        /// <returns>当たったというフラグ</returns>
        public override bool CollisionCheckMachingun(MachinegunBullet bullet)
        {
            // Every weapon type uses the same check against the body's center with 100 as the
            // range value, so the hit area does not depend on the weapon.
            return CollisionCheck.Renge(X, Y, bullet.X, bullet.Y, 100);
        }
        /// <summary>
        /// ショットガンが当たった時の当たり判定
        /// </summary>
        public override bool CollisionCheckShotgun(ShotgunBullet bullet)
        {
            return CollisionCheck.Renge(X, Y, bullet.X, bullet.Y, 100);
        }

        /// <summary>
        /// ライフルが当たった時の当たり判定
        /// </summary>
        /// <param name="rifleBulletX">ライフルの弾のX位置</param>
        /// <param name="rifleBulletY">ライフルの弾のY位置</param>
        /// <returns>当たったというフラグ</returns>
        public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
        {
            return CollisionCheck.Renge(X, Y, rifleBulletX, rifleBulletY, 100);
        }

        /// <summary>
        /// ロケットが当たった時の当たり判定
        /// </summary>
        /// <param name="bullet">ロケットの弾</param>
        /// <returns>当たったというフラグ</returns>
        public override bool CollisionCheckRocket(RocketBullet bullet)
        {
            return CollisionCheck.Renge(X, Y, bullet.X, bullet.Y, 100);
        }

    }
}

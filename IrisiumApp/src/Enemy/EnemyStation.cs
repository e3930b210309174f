/*
 * Runs a staged fortress fight. The station body takes no hits and cannot be missile-locked. Each
 * frame it glides toward a target point set for the current mode and watches a list of turret
 * guards that it spawns and attaches to itself. Initalize enters Mode_A. Update moves the station
 * and counts the living guards, and when a wave is all dead it calls SetStatus for the next mode,
 * which sets a new target and spawns the next wave. Mode_E creates the EnemyB06 boss and waits on
 * a timer. Mode_F hands the boss to the area listener and, after a second timer, marks the station
 * finished.
 */
using Irisium;
using System.Collections.Generic;
using IrisiumApp.Container;
using IrisiumApp.Player;
using IrisiumApp.Stage;
using IrisiumApp.Stage.Area;

namespace IrisiumApp.Enemy
{
    /// <summary>
    /// 要塞
    /// </summary>
    public class EnemyStation : Enemy
    {
        /// <summary>
        /// 要塞画像
        /// </summary>
        private Irisium.Image image = null;
        /// <summary>
        /// 動作ステータス
        /// </summary>
        private Status status;
        /// <summary>
        /// ステータスカウンター
        /// </summary>
        private Irisium.LimitCounter statusCounter;
        /// <summary>
        /// 目標位置X
        /// </summary>
        private float targetX;
        /// <summary>
        /// 目標位置Y
        /// </summary>
        private float targetY;
        /// <summary>
        /// 要塞を防衛する敵リスト
        /// </summary>
        private List<Enemy> guardEnemys;
        /// <summary>
        /// B-06ボス
        /// </summary>
        private EnemyB06 bossEnemy;
        /// <summary>
        /// エリア6
        /// </summary>
        private IArea6Listener area6;

        /// <summary>
        /// スコアタイプを取得する
        /// </summary>
        public override ScoreType ScoreType
        {
            // Returns None, so the body itself gives no score; each turret it spawns declares its
            // own score type.
            get { return ScoreType.None; }
        }

        /// <summary>
        /// X
        /// </summary>
        public override float X
        {
            // Starts at 1500 in the constructor and then changes only through Update's easing
            // toward targetX. Each turret adds its own offset to this value to place itself.
            get;
            protected set;
        }

        /// <summary>
        /// Y
        /// </summary>
        public override float Y
        {
            get;
            protected set;
        }

        /// <summary>
        /// 角度
        /// </summary>
        public override float Rotate
        {
            get;
            protected set;
        }

        /// <summary>
        /// 残量ゲージ表示位置X
        /// </summary>
        protected override float LifeDrawPointX
        {
            // Both gauge offsets are 0; the body never loses hit points here, since Damage has an
            // empty body.
            get { return 0; }
        }

        /// <summary>
        /// 残量ゲージ表示位置Y
        /// </summary>
        protected override float LifeDrawPointY
        {
            get { return 0; }
        }

        /// <summary>
        /// ロック対象になるか
        /// </summary>
        public override bool IsCanMissileLock
        {
            // False keeps player missiles from locking onto the fortress body.
            get { return false; }
        }

        /// <summary>
        /// ステータス
        /// </summary>
        public enum Status
        {
            /// <summary>
            /// Mode_A to Mode_D are turret waves, each ended by destroying every guard. Mode_E is
            /// the timed boss reveal, and Mode_F is the timed exit after the boss is released.
            /// Update only ever moves forward through them in this order.
            /// </summary>
            Mode_A,
            Mode_B,
            Mode_C,
            Mode_D,
            Mode_E,
            Mode_F
        }

        /// <summary>
        /// 要塞
        /// </summary>
        /// <param name="container">コンテナ</param>
        /// <param name="stage">ステージリスナー</param>
        /// <param name="player">プレイヤー</param>
        /// <param name="area6">エリア6</param>
        public EnemyStation(GameContainer container, IStageListener stage, IrisiumApp.Player.Player player, IArea6Listener area6)
            : base(container, stage, player)
        {
            // Centering the hotspot makes X and Y the middle of the station image, which is the
            // point the turret offsets are measured from.
            this.image = new Irisium.Image(this.gameContainer.Screen, this.gameContainer.Resouce.EnemyStation, GetType().Name + "_image");
            this.image.Hotspot.Center();
            this.area6 = area6;
            // The station starts at (1500, -500). Mode_A's target of (900, -50) then pulls it left
            // and toward larger Y.
            this.X = 1500.0f;
            this.Y = -500.0f;
            this.bossEnemy = null;
            // No guard exists until Initalize runs; the constructor only prepares the empty list
            // and the counter.
            this.guardEnemys = new List<Enemy>();
            this.statusCounter = new Irisium.LimitCounter();
            this.IsBackDrawer = true;
        }

        /// <summary>
        /// 初期化する
        /// </summary>
        public void Initalize()
        {
            // Must be called before the first Update. The status field defaults to Mode_A and the
            // guard list is empty, so an earlier Update would count zero living guards and jump
            // straight to Mode_B, skipping the first wave.
            SetStatus(Status.Mode_A);
        }

        /// <summary>
        /// ステータスをセットする
        /// </summary>
        /// <param name="status">ステータス</param>
        private void SetStatus(Status status)
        {
            // Each case first sets the point the station drifts toward, then sets up what that
            // mode needs. The wave modes add guards, and the two timed modes start statusCounter.
            this.status = status;
            switch (this.status)
            {
                case Status.Mode_A:
                    this.targetX = 900;
                    this.targetY = -50;
                    SetEnemyModeA();
                    break;
                case Status.Mode_B:
                    this.targetX = 700;
                    this.targetY = 0;
                    SetEnemyModeB();
                    break;
                case Status.Mode_C:
                    this.targetX = 550;
                    this.targetY = 70;
                    SetEnemyModeC();
                    break;
                case Status.Mode_D:
                    this.targetX = 700;
                    this.targetY = 400;
                    SetEnemyModeD();
                    break;
                case Status.Mode_E:
                    this.targetX = 200;
                    this.targetY = 530;
                    SetEnemyModeE();
                    // Mode_E ends on time, not on kills: Update moves to Mode_F once this 390
                    // count finishes. The area listener is told the boss is ready at the same
                    // moment the boss is spawned.
                    this.statusCounter.Start(390);
                    this.area6.BossReady();
                    break;
                case Status.Mode_F:
                    this.targetX = -400;
                    this.targetY = 1200;
                    // Depends on bossEnemy having been created in Mode_E, and Update only reaches
                    // Mode_F from Mode_E. The boss is released, handed to the area listener and
                    // dropped from guardEnemys. From here on, the station's Unload no longer
                    // reaches it.
                    this.bossEnemy.CastFromStation();
                    this.area6.CastBoss(this.bossEnemy);
                    this.guardEnemys.Remove(this.bossEnemy);
                    // With the target at (-400, 1200), the station drifts away during this 300
                    // count, after which Update sets IsFinish.
                    this.statusCounter.Start(300);
                    break;
            }
        }

        /// <summary>
        /// 敵を追加する
        /// </summary>
        /// <param name="enemy">敵</param>
        private void AddEnemy(Enemy enemy)
        {
            // Each guard is registered with the stage and also kept here, so the station can count
            // the living ones and unload them later.
            this.stageListener.CreateEnemy(enemy);
            this.guardEnemys.Add(enemy);
        }

        /// <summary>
        /// モードAの敵をセットする
        /// </summary>
        private void SetEnemyModeA()
        {
            // Offsets are relative to the station's center. For example, (-450, 160) places this
            // turret at (1500 - 450, -500 + 160) = (1050, -340) while the station is still at its
            // starting point.
            AddEnemy(new EnemyStationEnergy(this.gameContainer, this.stageListener, this.player, this, -450.0f, 160.0f));
            AddEnemy(new EnemyStationEnergy(this.gameContainer, this.stageListener, this.player, this, -380.0f, 180.0f));
            AddEnemy(new EnemyStationGun(this.gameContainer, this.stageListener, this.player, this, -360.0f, 130.0f));
            AddEnemy(new EnemyStationMissile(this.gameContainer, this.stageListener, this.player, this, -180.0f, 155.0f));
        }

        /// <summary>
        /// モードBの敵をセットする
        /// </summary>
        private void SetEnemyModeB()
        {
            // The Mode_A guards stay in the list but are all dead by now, so only these four
            // decide when Mode_B ends.
            AddEnemy(new EnemyStationEnergy(this.gameContainer, this.stageListener, this.player, this, -80.0f, 176.0f));
            AddEnemy(new EnemyStationEnergy(this.gameContainer, this.stageListener, this.player, this, 0.0f, 177.0f));
            AddEnemy(new EnemyStationGun(this.gameContainer, this.stageListener, this.player, this, -80.0f, 70.0f));
            AddEnemy(new EnemyStationMissile(this.gameContainer, this.stageListener, this.player, this, 0.0f, 60.0f));
        }

        /// <summary>
        /// モードCの敵をセットする
        /// </summary>
        private void SetEnemyModeC()
        {
            // Mode_C has five guards, including the only laser turret; Mode_D begins once all five
            // are destroyed.
            AddEnemy(new EnemyStationEnergy(this.gameContainer, this.stageListener, this.player, this, -120.0f, -10.0f));
            AddEnemy(new EnemyStationMissile(this.gameContainer, this.stageListener, this.player, this, -40.0f, -30.0f));
            AddEnemy(new EnemyStationCanon(this.gameContainer, this.stageListener, this.player, this, 40.0f, -10.0f));
            AddEnemy(new EnemyStationGun(this.gameContainer, this.stageListener, this.player, this, -300.0f, -15.0f));
            AddEnemy(new EnemyStationLazer(this.gameContainer, this.stageListener, this.player, this, 200.0f, 80.0f));
        }

        /// <summary>
        /// モードDの敵をセットする
        /// </summary>
        private void SetEnemyModeD()
        {
            // Mode_D is the largest wave with six guards, and clearing it starts the boss mode.
            AddEnemy(new EnemyStationEnergy(this.gameContainer, this.stageListener, this.player, this, -100.0f, -100.0f));
            AddEnemy(new EnemyStationEnergy(this.gameContainer, this.stageListener, this.player, this, -40.0f, -100.0f));
            AddEnemy(new EnemyStationEnergy(this.gameContainer, this.stageListener, this.player, this, -100.0f, -150.0f));
            AddEnemy(new EnemyStationMissile(this.gameContainer, this.stageListener, this.player, this, 20.0f, -140.0f));
            AddEnemy(new EnemyStationMissile(this.gameContainer, this.stageListener, this.player, this, 20.0f, -210.0f));
            AddEnemy(new EnemyStationCanon(this.gameContainer, this.stageListener, this.player, this, -180.0f, -175.0f));
        }

        /// <summary>
        /// モードEの敵をセットする
        /// </summary>
        private void SetEnemyModeE()
        {
            // The boss gets this station, an offset of (410, -160) and the area listener. It is
            // registered and listed as a guard before its own Initalize runs.
            this.bossEnemy = new EnemyB06(this.gameContainer, this, 410.0f, -160.0f, this.stageListener, this.player, this.area6);
            AddEnemy(this.bossEnemy);
            this.bossEnemy.Initalize();
        }

        /// <summary>
        /// 更新する
        /// </summary>
        /// <param name="frame">フレーム</param>
        /// <param name="environment">ステージ環境</param>
        public override void Update(int frame, StageEnvironment environment)
        {
            //移動
            this.X += (this.targetX - this.X) / 100.0f;
            // Each axis closes 1/100 of its remaining gap every frame, so the station slows as it
            // nears the target and never quite reaches it. From X 1500 toward 900, the first step
            // is (900 - 1500) / 100 = -6, giving 1494, and the next is -5.94.
            this.Y += (this.targetY - this.Y) / 100.0f;

            //生存している敵の数を調べる
            int aliveCount = 0;
            // Counts every entry in guardEnemys, earlier waves included. Dead guards add nothing,
            // so only the current wave can keep the count above zero.
            foreach (Enemy enemy in this.guardEnemys)
            {
                if (enemy.IsAlive)
                {
                    aliveCount++;
                }
            }

            //ステータスごとの処理
            switch (this.status)
            {
                // In Mode_A to Mode_D, a wave ends only when no guard is alive. SetStatus then
                // spawns the next wave in the same frame.
                case Status.Mode_A:
                    if (aliveCount == 0)
                    {
                        SetStatus(Status.Mode_B);
                    }
                    break;
                case Status.Mode_B:
                    if (aliveCount == 0)
                    {
                        SetStatus(Status.Mode_C);
                    }
                    break;
                case Status.Mode_C:
                    if (aliveCount == 0)
                    {
                        SetStatus(Status.Mode_D);
                    }
                    break;
                case Status.Mode_D:
                    if (aliveCount == 0)
                    {
                        SetStatus(Status.Mode_E);
                    }
                    break;
                // In Mode_E the living count is ignored and the timer alone decides, even though
                // the boss is still in the list.
                case Status.Mode_E:
                    this.statusCounter.Update();
                    if (this.statusCounter.IsFinish)
                    {
                        SetStatus(Status.Mode_F);
                    }
                    break;
                case Status.Mode_F:
                    this.statusCounter.Update();
                    if (this.statusCounter.IsFinish)
                    {
                        // Each turret copies the station's IsFinish into its own on its next
                        // Update, so this also ends every turret still around.
                        this.IsFinish = true;
                    }
                    break;
            }

            // The base update runs after the station has moved and possibly changed mode.
            base.Update(frame, environment);
        }

        /// <summary>
        /// 描画する
        /// </summary>
        /// <param name="frame">フレーム</param>
        /// <param name="environment">ステージ環境</param>
        public override void Draw(int frame, StageEnvironment environment)
        {
            // Only the body image is drawn here; this method does not draw the guards.
            this.image.Draw(this.X, this.Y);
        }

        /// <summary>
        /// アンロードする
        /// </summary>
        public override void Unload()
        {
            // Unloads the body image and every guard still in the list, dead ones included. The
            // boss is included only until Mode_F removes it.
            this.image.Unload();
            foreach (Enemy enemy in this.guardEnemys)
            {
                enemy.Unload();
            }
        }

        /// <summary>
        /// マシンガンの当たり判定を行う
        /// </summary>
        /// <param name="bullet">マシンガンが持っている弾クラス</param>
        /// <returns>判定結果</returns>
        public override bool CollisionCheckMachingun(IrisiumApp.Player.Bullet.MachinegunBullet bullet)
        {
            // Each of the four collision checks returns false, so no player weapon ever hits the
            // fortress body; only its turrets have hit points and a destroyed state.
            return false;
        }

        /// <summary>
        /// ショットガンの当たり判定を行う
        /// </summary>
        /// <param name="bullet">ショットガンが持っている弾クラス</param>
        /// <returns>判定結果</returns>
        public override bool CollisionCheckShotgun(IrisiumApp.Player.Bullet.ShotgunBullet bullet)
        {
            return false;
        }

        /// <summary>
        /// ライフルの当たり判定を行う
        /// </summary>
        /// <param name="rifleBulletX">ライフルのX座標</param>
        /// <param name="rifleBulletY">ライフルのY座標</param>
        /// <returns>判定結果</returns>
        public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
        {
            return false;
        }

        /// <summary>
        /// ロケットの当たり判定を行う
        /// </summary>
        /// <param name="bullet">ロケットランチャーが持っている弾クラス</param>
        /// <returns>判定結果</returns>
        public override bool CollisionCheckRocket(IrisiumApp.Player.Bullet.RocketBullet bullet)
        {
            return false;
        }

        /// <summary>
        /// ダメージを受ける
        /// </summary>
        /// <param name="damage">ダメージ量</param>
        public override void Damage(float damage)
        {
        }
    }
}

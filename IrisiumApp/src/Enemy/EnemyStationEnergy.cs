/*
 * Runs an energy turret fixed to the fortress at an offset from the station's center. Each Update
 * places it at the station's position plus that offset. While alive, it turns away from the player
 * by half a turn and, whenever a random delay runs out, starts a charge on its EnergyGun rather
 * than firing at once. When destroyed, it swaps to a wreck frame and throws off small explosions
 * for a short random time. It is finished as soon as the station is.
 */
using System;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Player;
using IrisiumApp.Stage;
using IrisiumApp.Effect;
using IrisiumApp.Enemy.Weapon;

namespace IrisiumApp.Enemy
{
    /// <summary>
    /// 要塞のエネルギー砲台
    /// </summary>
    public class EnemyStationEnergy : Enemy
    {
        /// <summary>
        /// 画像
        /// </summary>
        private Irisium.ImageChain image = null;
        /// <summary>
        /// ダメージ中の画像
        /// </summary>
        private Irisium.ImageChain imageDamage = null;
        /// <summary>
        /// 弾発射までのディレイカウンター
        /// </summary>
        private LimitCounter bulletDelayCounter;
        /// <summary>
        /// 爆発カウンター
        /// </summary>
        private LimitCounter explodeCounter;
        /// <summary>
        /// 相対位置X
        /// </summary>
        private float positionX;
        /// <summary>
        /// 相対位置Y
        /// </summary>
        private float positionY;
        /// <summary>
        /// 要塞
        /// </summary>
        private EnemyStation station;
        /// <summary>
        /// エネルギー砲台
        /// </summary>
        private EnergyGun gun;
        /// <summary>
        /// コンテナ
        /// </summary>
        private GameContainer container;


        /// <summary>
        /// スコアタイプを取得する
        /// </summary>
        public override ScoreType ScoreType
        {
            // Gives the 250 score type, the same as the gun turret.
            get { return ScoreType.Score_250; }
        }

        /// <summary>
        /// X
        /// </summary>
        public override float X
        {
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
        /// エネルギー砲台
        /// </summary>
        /// <param name="container">コンテナ</param>
        /// <param name="stage">ステージリスナー</param>
        /// <param name="player">プレイヤー</param>
        /// <param name="enemyStation">要塞</param>
        /// <param name="positionX">相対位置X</param>
        /// <param name="positionY">相対位置Y</param>
        public EnemyStationEnergy(GameContainer container, IStageListener stage, IrisiumApp.Player.Player player, EnemyStation enemyStation, float positionX, float positionY)
            : base(container, stage, player)
        {
            this.container = container;

            // The body and the damage overlay share frame size and index 37 from two sheets, so
            // the overlay lines up with the body.
            this.image = new Irisium.ImageChain(this.container.Screen, this.container.ChainRender.EnemySetLittle);
            this.image.Frame.Width = 64;
            this.image.Frame.Height = 64;
            this.image.Frame.Index = 37;
            this.image.Hotspot.X = 41;
            this.image.Hotspot.Y = 32;

            this.imageDamage = new Irisium.ImageChain(this.container.Screen, this.container.ChainRender.EnemySetLittleDamage);
            this.imageDamage.Frame.Width = 64;
            this.imageDamage.Frame.Height = 64;
            this.imageDamage.Frame.Index = 37;
            this.imageDamage.Hotspot.X = 41;
            this.imageDamage.Hotspot.Y = 33;

            this.station = enemyStation;
            this.positionX = positionX;
            this.positionY = positionY;

            this.bulletDelayCounter = new LimitCounter();
            this.explodeCounter = new LimitCounter();

            // The first charge waits a random 90 to 120 count, spreading out the charges of
            // turrets that spawn together.
            this.bulletDelayCounter.Start(this.container.Random.Get(90, 120));

            // The gun gets this turret as its owner and an offset of (-20, 0).
            this.gun = new EnergyGun(this.container, this, -20, 0, this.stageListener, this.player);

            //HPを取る
            if (this.container.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
            {
                // The Hard level gives 170 hit points and any other level gives 30, the lowest of
                // the fortress turrets.
                this.hp = this.hpMax = 170.0f;
            }
            else
            {
                this.hp = this.hpMax = 30.0f;
            }

            this.IsBackDrawer = true;
        }

        /// <summary>
        /// 破壊されたときの処理
        /// </summary>
        public override void Destroyed()
        {
            // Spawns 8 to 10 small explosions with a last argument between 3.00 and 10.00, from
            // Random.Get(300, 1000) / 100. The bound is drawn again on each pass of the loop.
            for (int i = 0; i < this.container.Random.Get(8, 10); i++) this.stageListener.CreateEffect(new BreakMiniExplodeEffect(this.container, this.X, this.Y, this.container.Random.Get(300, 1000) / 100.0f));

            // Frame 45 then replaces the intact body, and explodeCounter starts with 20 to 40 for
            // the lingering blasts in Update.
            this.container.Resouce.SoundExplosion.Play();

            //画像差し替え
            this.image.Frame.Index = 45;

            //爆発カウンター開始
            this.explodeCounter.Start(this.container.Random.Get(20, 40));
        }

        /// <summary>
        /// 更新する
        /// </summary>
        /// <param name="frame">フレーム</param>
        /// <param name="environment">ステージ環境</param>
        public override void Update(int frame, StageEnvironment environment)
        {
            // Following the station every frame, alive or dead, keeps the wreck attached to the
            // moving fortress.
            this.X = this.station.X + this.positionX;
            this.Y = this.station.Y + this.positionY;
            
            // The gun is updated on every frame, even after the turret is destroyed, and unlike
            // the cannon it is not passed the angle.
            this.gun.Update(frame);

            if (this.IsAlive)
            {
                //角度を求める
                float x = this.player.X - this.X;
                float y = this.player.Y - this.Y;
                // Atan2 gives the direction to the player, and subtracting PI points the turret
                // the opposite way; a player straight below gives PI/2 - PI = -PI/2.
                this.Rotate = (float)Irisium.Math.Atan2(y, x) - (float)Irisium.Math.PI;

                //発射までのディレイ
                this.bulletDelayCounter.Update();
                // Each finished delay restarts with a new random count and then calls ChargeStart,
                // so a charge begins every 90 to 120 counts while the turret lives.
                if (this.bulletDelayCounter.IsFinish)
                {
                    this.bulletDelayCounter.Start(this.container.Random.Get(90, 120));
                    this.gun.ChargeStart();
                }
            }
            else
            {
                this.explodeCounter.Update();

                // Lingering blasts happen only while explodeCounter is unfinished, and then only
                // on frames where Random.Get(0, 10) returns 0.
                if (!this.explodeCounter.IsFinish && this.container.Random.Get(0, 10) == 0)
                {
                    for (int i = 0; i < this.container.Random.Get(3, 6); i++)
                    {
                        this.stageListener.CreateEffect(new BreakMiniExplodeEffect(this.container, this.X, this.Y, this.container.Random.Get(300, 1000) / 100.0f));
                    }
                    this.container.Resouce.SoundExplosion.Play();
                }
            }

            //死んでもらいます
            if (this.station.IsFinish)
            {
                // Ends together with the station, alive or not.
                IsFinish = true;
            }

            base.Update(frame, environment);
        }

        /// <summary>
        /// 描画する
        /// </summary>
        /// <param name="frame">フレーム</param>
        /// <param name="environment">ステージ環境</param>
        public override void Draw(int frame, StageEnvironment environment)
        {
            // The colour is set from the environment, and both images share one angle before
            // drawing.
            SetDefaultColor(this.image, environment);
 
            this.image.Rotate = Rotate;
            this.imageDamage.Rotate = Rotate;
            this.image.Draw(this.X, this.Y);

            foreach (Enemy enemy in this.childEnemys)
            {
                enemy.Draw(frame, environment);
            }

            // The damage overlay fades with the damage counter's ratio; for example, 0.2 gives
            // (int)(0.2 * 255) = 51.
            if (!this.damageLimitCount.IsFinish)
            {
                this.imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255);
                this.imageDamage.Draw(this.X, this.Y);
            }
            // The gun is drawn last, also after the turret is destroyed.
            this.gun.Draw(frame);
        }

        /// <summary>
        /// アンロードする
        /// </summary>
        public override void Unload()
        {
            // EnemyStation.Unload reaches this through its guard list.
            this.gun.Unload();
        }
    }
}

/*
 * Runs a rapid-fire gun turret fixed to the fortress at an offset from the station's center. It
 * uses two counters: a 90 to 120 delay between bursts and a 15 to 30 burst length. During a burst,
 * VulcanGun.Fire is called every frame. The turret aims opposite the player direction. Once
 * destroyed, its gun is no longer updated or drawn, and the wreck throws off small explosions for
 * a while. It ends when the station does.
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
    /// 要塞のガン砲台
    /// </summary>
    public class EnemyStationGun : Enemy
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
        /// 連射させるカウンター
        /// </summary>
        private LimitCounter bulletFireCounter;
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
        /// ガン砲台
        /// </summary>
        private VulcanGun gun;
        /// <summary>
        /// コンテナ
        /// </summary>
        private GameContainer container;


        /// <summary>
        /// スコアタイプを取得する
        /// </summary>
        public override ScoreType ScoreType
        {
            // Gives the 250 score type, the same as the energy turret.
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
        /// ガン砲台
        /// </summary>
        /// <param name="container">コンテナ</param>
        /// <param name="stage">ステージリスナー</param>
        /// <param name="player">プレイヤー</param>
        /// <param name="enemyStation">要塞</param>
        /// <param name="positionX">相対位置X</param>
        /// <param name="positionY">相対位置Y</param>
        public EnemyStationGun(GameContainer container, IStageListener stage, IrisiumApp.Player.Player player, EnemyStation enemyStation, float positionX, float positionY)
            : base(container, stage, player)
        {
            this.container = container;

            // The body and the damage overlay use frame 38 from two sheets with the same size, so
            // the flash covers the body.
            this.image = new Irisium.ImageChain(this.container.Screen, this.container.ChainRender.EnemySetLittle);
            this.image.Frame.Width = 64;
            this.image.Frame.Height = 64;
            this.image.Frame.Index = 38;
            this.image.Hotspot.X = 41;
            this.image.Hotspot.Y = 32;

            this.imageDamage = new Irisium.ImageChain(this.container.Screen, this.container.ChainRender.EnemySetLittleDamage);
            this.imageDamage.Frame.Width = 64;
            this.imageDamage.Frame.Height = 64;
            this.imageDamage.Frame.Index = 38;
            this.imageDamage.Hotspot.X = 41;
            this.imageDamage.Hotspot.Y = 33;

            this.station = enemyStation;
            this.positionX = positionX;
            this.positionY = positionY;

            this.bulletFireCounter = new LimitCounter();
            this.bulletDelayCounter = new LimitCounter();
            // The burst counter is not started here, so the first burst comes only after the first
            // delay finishes.
            this.explodeCounter = new LimitCounter();

            this.bulletDelayCounter.Start(this.container.Random.Get(90, 120));

            // The gun gets this turret as its owner and an offset of (-30, 0), further out than
            // the other two turret types.
            this.gun = new VulcanGun(this.container, this, -30, 0, this.stageListener, this.player);

            //HPを取る
            if (this.container.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
            {
                // The Hard level gives 170 hit points and any other level gives 70, the most of
                // the three turret types outside Hard.
                this.hp = this.hpMax = 170.0f;
            }
            else
            {
                this.hp = this.hpMax = 70.0f;
            }

            this.IsBackDrawer = true;
        }

        /// <summary>
        /// 破壊されたときの処理
        /// </summary>
        public override void Destroyed()
        {
            // Spawns 8 to 10 small explosions, each with a last argument between 3.00 and 10.00;
            // the loop bound is redrawn on every pass.
            for (int i = 0; i < this.container.Random.Get(8, 10); i++) this.stageListener.CreateEffect(new BreakMiniExplodeEffect(this.container, this.X, this.Y, this.container.Random.Get(300, 1000) / 100.0f));

            // Frame 46 then replaces the intact body, and explodeCounter starts with 20 to 40
            // counts of lingering blasts.
            this.container.Resouce.SoundExplosion.Play();

            //画像差し替え
            this.image.Frame.Index = 46;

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
            // The turret is placed at the station's position plus its offset each frame, so the
            // wreck moves with the fortress too.
            this.X = this.station.X + this.positionX;
            this.Y = this.station.Y + this.positionY;
            
            if (this.IsAlive)
            {
                //角度を求める
                float x = this.player.X - this.X;
                float y = this.player.Y - this.Y;
                // Subtracting PI from the angle toward the player turns the turret the opposite
                // way; a player straight to the left gives PI - PI = 0.
                this.Rotate = (float)Irisium.Math.Atan2(y, x) - (float)Irisium.Math.PI;

                //発射までのディレイ
                this.bulletFireCounter.Update();
                // The burst counter is advanced before the delay is checked, so a burst started in
                // this frame is not advanced until the next one.
                this.bulletDelayCounter.Update();
                if (this.bulletDelayCounter.IsFinish)
                {
                    // A finished delay starts a burst of 15 to 30 counts and a new 90 to 120 delay
                    // together. A burst therefore always ends well before the next delay finishes.
                    this.bulletFireCounter.Start(this.container.Random.Get(15, 30));
                    this.bulletDelayCounter.Start(this.container.Random.Get(90, 120));
                }

                if (!this.bulletFireCounter.IsFinish)
                {
                    // Fire is called on every frame of the burst, so a burst of 20 counts makes up
                    // to 20 Fire calls; how many bullets that yields depends on VulcanGun.
                    this.gun.Fire();
                }

                // The gun is updated only while the turret lives, unlike the cannon and energy
                // turrets.
                this.gun.Update(frame);
            }
            else
            {
                this.explodeCounter.Update();

                // While explodeCounter has not finished, a frame adds 3 to 6 blasts and plays the
                // sound only when Random.Get(0, 10) returns 0.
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
            // The colour is set from the environment, and both images get the same angle before
            // drawing.
            SetDefaultColor(this.image, environment);
 
            this.image.Rotate = Rotate;
            this.imageDamage.Rotate = Rotate;
            this.image.Draw(this.X, this.Y);

            foreach (Enemy enemy in this.childEnemys)
            {
                enemy.Draw(frame, environment);
            }

            if (!this.damageLimitCount.IsFinish)
            {
                // The overlay's alpha follows the damage counter's ratio; for example, 1.0 gives
                // 255.
                this.imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255);
                this.imageDamage.Draw(this.X, this.Y);
            }

            // The gun is drawn only while the turret is alive, matching its update above.
            if (IsAlive) this.gun.Draw(frame);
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

/*
 * Runs a cannon turret mounted on the fortress. EnemyStation creates it with an offset, and each
 * Update places it at the station's position plus that offset. While alive, it turns to face the
 * player and fires its CanonGun whenever a random delay runs out. Once destroyed, it shows a wreck
 * frame and throws off small explosions for a short random time. It ends when the station
 * finishes, whether or not it was destroyed.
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
    /// 要塞の大砲砲台
    /// </summary>
    public class EnemyStationCanon : Enemy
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
        /// 大砲
        /// </summary>
        private CanonGun gun;
        /// <summary>
        /// コンテナ
        /// </summary>
        private GameContainer container;


        /// <summary>
        /// スコアタイプを取得する
        /// </summary>
        public override ScoreType ScoreType
        {
            // Gives the 500 score type, higher than the 250 of the energy and gun turrets.
            get { return ScoreType.Score_500; }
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
        /// 大砲砲台
        /// </summary>
        /// <param name="container">コンテナ</param>
        /// <param name="stage">ステージリスナー</param>
        /// <param name="player">プレイヤー</param>
        /// <param name="enemyStation">要塞</param>
        /// <param name="positionX">相対位置X</param>
        /// <param name="positionY">相対位置Y</param>
        public EnemyStationCanon(GameContainer container, IStageListener stage, IrisiumApp.Player.Player player, EnemyStation enemyStation, float positionX, float positionY)
            : base(container, stage, player)
        {
            this.container = container;

            // The body and the damage overlay use the same 64 by 64 frame size and frame index
            // from two sheets, so the flash lines up with the body when both are drawn at the same
            // point.
            this.image = new Irisium.ImageChain(this.container.Screen, this.container.ChainRender.EnemySetLittle);
            this.image.Frame.Width = 64;
            this.image.Frame.Height = 64;
            this.image.Frame.Index = 36;
            this.image.Hotspot.X = 41;
            this.image.Hotspot.Y = 32;

            this.imageDamage = new Irisium.ImageChain(this.container.Screen, this.container.ChainRender.EnemySetLittleDamage);
            this.imageDamage.Frame.Width = 64;
            this.imageDamage.Frame.Height = 64;
            this.imageDamage.Frame.Index = 36;
            this.imageDamage.Hotspot.X = 41;
            this.imageDamage.Hotspot.Y = 33;

            this.station = enemyStation;
            this.positionX = positionX;
            this.positionY = positionY;

            this.bulletDelayCounter = new LimitCounter();
            this.explodeCounter = new LimitCounter();
            // The first shot waits a random 90 to 120 count, which spreads out the first shots of
            // turrets spawned in the same wave.
            this.bulletDelayCounter.Start(this.container.Random.Get(90, 120));

            // The gun is given this turret as its owner and an offset of (-20, 0).
            this.gun = new CanonGun(this.container, this, -20, 0, this.stageListener, this.player);

            //HPを取る
            if (this.container.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
            {
                // The Hard level gives 200 hit points and any other level gives 50; hp and hpMax
                // start equal.
                this.hp = this.hpMax = 200.0f;
            }
            else
            {
                this.hp = this.hpMax = 50.0f;
            }

            this.IsBackDrawer = true;
        }

        /// <summary>
        /// 破壊されたときの処理
        /// </summary>
        public override void Destroyed()
        {
            // Spawns 8 to 10 small explosions at the turret, each with a last argument of
            // Random.Get(300, 1000) / 100, that is 3.00 to 10.00. The loop bound is drawn again on
            // each pass, so the count does not come from a single draw.
            for (int i = 0; i < this.container.Random.Get(8, 10); i++) this.stageListener.CreateEffect(new BreakMiniExplodeEffect(this.container, this.X, this.Y, this.container.Random.Get(300, 1000) / 100.0f));

            // After the sound, the body switches to frame 44 for the rest of its life.
            // explodeCounter then runs for 20 to 40 counts, during which Update adds lingering
            // blasts.
            this.container.Resouce.SoundExplosion.Play();

            //画像差し替え
            this.image.Frame.Index = 44;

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
            // Position is recomputed from the station every frame, alive or dead, so the wreck
            // keeps moving with the fortress.
            this.X = this.station.X + this.positionX;
            this.Y = this.station.Y + this.positionY;
            // The gun is updated before Rotate is recomputed below, so it receives the previous
            // frame's angle.
            this.gun.Update(frame, Rotate);

            if (this.IsAlive)
            {
                //角度を求める
                float x = this.player.X - this.X;
                float y = this.player.Y - this.Y;
                // Atan2 gives the angle from the turret to the player, and subtracting PI turns it
                // to the opposite direction. A player straight to the right gives 0 - PI = -PI.
                this.Rotate = (float)Irisium.Math.Atan2(y, x) - (float)Irisium.Math.PI;

                //発射までのディレイ
                this.bulletDelayCounter.Update();
                // When the delay runs out, it restarts with a fresh 90 to 120 count before firing,
                // so shots come at uneven intervals.
                if (this.bulletDelayCounter.IsFinish)
                {
                    this.bulletDelayCounter.Start(this.container.Random.Get(90, 120));
                    this.gun.Fire();
                }
            }
            else
            {
                this.explodeCounter.Update();

                // While explodeCounter is still running, a frame adds 3 to 6 more blasts and plays
                // the sound again only when Random.Get(0, 10) returns 0.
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
                // The turret ends with the station even if it is still alive.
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
            // The body colour comes from the environment, and both images get the same angle
            // before either is drawn.
            SetDefaultColor(this.image, environment);
 
            this.image.Rotate = Rotate;
            this.imageDamage.Rotate = Rotate;
            this.image.Draw(this.X, this.Y);

            foreach (Enemy enemy in this.childEnemys)
            {
                enemy.Draw(frame, environment);
            }

            // While the damage counter runs, the overlay's alpha follows its ratio; a ratio of 0.5
            // gives (int)(0.5 * 255) = 127.
            if (!this.damageLimitCount.IsFinish)
            {
                this.imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255);
                this.imageDamage.Draw(this.X, this.Y);
            }

            // The gun is drawn last, on top of the body and the overlay, whether or not the turret
            // is alive.
            this.gun.Draw(frame);
        }

        /// <summary>
        /// アンロードする
        /// </summary>
        public override void Unload()
        {
            // EnemyStation.Unload reaches this method through its guard list.
            this.gun.Unload();
        }
    }
}

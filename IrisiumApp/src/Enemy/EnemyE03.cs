/*
 * A large flying enemy whose entry phase is chosen by its creator. After entering it flies left,
 * turns at a random point, and drifts right while its vertical speed decays. Every phase except
 * entry from below or above removes the enemy if the stage's vertical scroll carries it off
 * screen, and outside the entry phases it also finishes when it is more than 100 pixels outside
 * the window. Two counters drive its vulcan gun in bursts: fireWaitCounter sets the period between
 * bursts and fireCounter sets how long each burst lasts. Hard difficulty moves it faster and fires
 * shorter, randomized bursts more often. Hits from the machinegun, shotgun and rifle are tested
 * against a range of 45 around its centre.
 */
using System;
using System.Linq;
using Irisium;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Input;
using IrisiumApp.Container;
using IrisiumApp.Player.Bullet;
using IrisiumApp.Effect;
using IrisiumApp.Stage;
using IrisiumApp.Enemy.Weapon;

namespace IrisiumApp.Enemy
{
    public class EnemyE03 : EnemyBigFlyer
    {
        private ImageChain image;
        private ImageChain imageDamage;

        /// <summary>
        /// 破壊された時の回転速度
        /// </summary>
        private float destroyedRotate;

        public override ScoreType ScoreType { get { return ScoreType.Score_100; } }

        public override float X
        {
            get { return image.DrawArea.X; }
            protected set
            {
                image.DrawArea.X = value;
                imageDamage.DrawArea.X = value;
            }
        }
        public override float Y
        {
            get { return image.DrawArea.Y; }
            protected set
            {
                image.DrawArea.Y = value;
                imageDamage.DrawArea.Y = value;
            }
        }
        /// <summary>
        /// Unlike X and Y, rotation is applied only to the main image.
        /// </summary>
        public override float Rotate
        {
            get { return image.Rotate; }
            protected set { image.Rotate = value; }
        }

        /// <summary>
        /// In, UpIn and DownIn are entry phases; each of them leads into Forward or Back.
        /// </summary>
        public enum Status
        {
            In,
            UpIn,
            DownIn,
            Forward,
            Back
        }

        private Status status;

        private LimitCounter statusCounter;

        /// <summary>
        /// Controls the period between bursts: it starts at 120 ticks and is restarted at 160 on
        /// Hard or 180 otherwise.
        /// </summary>
        private LimitCounter fireWaitCounter;
        /// <summary>
        /// While this counter is running, the gun fires every tick.
        /// </summary>
        private LimitCounter fireCounter;

        /// <summary>
        /// 前進移動量。これが真ん中ぐらいまで行ったらバックする
        /// </summary>
        private float moveX;

        /// <summary>
        /// The vertical drift used in Back. It is chosen with a random sign when the turn happens
        /// and decays afterwards.
        /// </summary>
        private float moveY;

        private VulcanGun gun;
        public EnemyE03(GameContainer container , float x, float y, IStageListener listener, Player.Player player,Status startStatus)
            : base(container, listener, player)
        {

            image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBig);
            image.Frame.Width = 128;
            image.Frame.Height = 128;
            image.Frame.Index = 0;
            image.Hotspot.X = 64;
            image.Hotspot.Y = 64;
            image.Scale.X = 1;
            image.Scale.Y = 1;


            imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBigDamage);
            imageDamage.Frame.Width = 128;
            imageDamage.Frame.Height = 128;
            imageDamage.Frame.Index = 0;
            imageDamage.Hotspot.X = 64;
            imageDamage.Hotspot.Y = 64;
            imageDamage.Scale.X = 1;
            imageDamage.Scale.Y = 1;

            X = x;
            Y = y;
            
            heavyWaitForShock = 0.95f;
            hp = hpMax = 70;

            // The start phase comes from the caller, so spawners decide how the enemy enters.
            status = startStatus;

            statusCounter = new LimitCounter();
            statusCounter.Start();

            fireWaitCounter = new LimitCounter();
            if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
                fireWaitCounter.Start(120);
            else
                fireWaitCounter.Start(120);

            fireCounter = new LimitCounter();

            // Forward speed is 1 pixel per tick on Hard and 0.5 otherwise.
            if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
                moveX = -1.0f;
            else
                moveX = -0.5f;

            this.gun = new VulcanGun(gameContainer, this, -30, 0, listener, player);
        }

        public override void Draw(int frame , StageEnvironment environment)
        {
            SetDefaultColor(image, environment);

            image.Draw();

            foreach (Enemy e in childEnemys)
            {
                e.Draw(frame, environment);
            }

            if (!damageLimitCount.IsFinish)
            {
                imageDamage.Color.Alpha = (int)(((float)damageLimitCount.Ratio) * 255);
                imageDamage.Draw();
            }

            gun.Draw(frame);
        }

        public override void Update(int frame, StageEnvironment environment)
        {
            base.Update(frame, environment);

            gun.Update(frame);

            fireWaitCounter.Update();
            fireCounter.Update();

            if (!destroyedCounter.IsFinish)
            {
                destroyedRotate += 0.001f;
                Y +=(destroyedCounter.Max - destroyedCounter.Count) / 30f;
                image.Rotate += destroyedRotate;
            }
            switch (status)
            {
                case Status.In:
                    // Each tick, X closes 10% of its gap to 700. Starting from 800, it goes 790,
                    // 781 and so on, dropping below 705 after about 29 ticks. A start left of 700
                    // switches to Forward at once.
                    X = (700 - X) * 0.1f + X;
                    if (X < 705)
                        status = Status.Forward;
                    Y += environment.SpeedY;
                    if (Y < 0 || Y > gameContainer.WindowHeight)
                        IsFinish = true;
                    break;
                case Status.UpIn:
                    // The enemy climbs up-left at 1.5 per tick until it is 100 pixels above the
                    // window bottom, then goes straight to Back without a Forward phase.
                    X -= 1f;
                    Y -= 1.5f;
                    if (Y < gameContainer.WindowHeight - 100)
                        status = Status.Back;
                    Y += environment.SpeedY;
                    break;
                case Status.DownIn:
                    // The mirror of UpIn: it descends until it is below Y 100, then goes to Back.
                    X -= 1f;
                    Y += 1.5f;
                    if (Y > 100)
                        status = Status.Back;
                    Y += environment.SpeedY;
                    break;
                case Status.Forward:
                    X += moveX;
                    //半分の位置
                    if (X < 350 - gameContainer.Random.Get(0, 100))
                    {
                        status = Status.Back;
                        moveY = gameContainer.Random.Get(50, 200) / 100f;
                        if (gameContainer.Random.Get(0, 2) == 0)
                            moveY *= -1;
                    }
                    Y += environment.SpeedY;
                    if (Y < 0 || Y > gameContainer.WindowHeight)
                        IsFinish = true;
                    break;
                case Status.Back:
                    // In Back, X rises by a fixed 0.2 per tick. moveY keeps 98% per tick, for
                    // example 1.0, then 0.98, then 0.96.
                    X += 0.2f;
                    Y += moveY;
                    if (moveX < 2f)
                        moveX += 0.1f;
                    moveY *= 0.98f;
                    Y += environment.SpeedY;
                    if (Y < 0 || Y > gameContainer.WindowHeight)
                        IsFinish = true;
                    break;
            }

            // Only the horizontal knock-back is applied.
            X += ShockPowerX;

            // The wait and the burst restart together, so each burst begins at the start of a new
            // wait period. Hard gives a 30 to 40 tick burst every 160 ticks; otherwise it is a 45
            // tick burst every 180 ticks.
            if (fireWaitCounter.IsFinish)
            {
                if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
                {
                    fireCounter.Start(gameContainer.Random.Get(30, 40));
                    fireWaitCounter.Start(160);
                }
                else
                {
                    fireCounter.Start(45);
                    fireWaitCounter.Start(180);
                }

            }
            // The gun stops firing once the enemy is no longer alive, even if a burst is still
            // running.
            if (!fireCounter.IsFinish && IsAlive)
            {
                gun.Fire();
            }

            // During the three entry phases the window-margin check is skipped.
            if (status != Status.In && status!= Status.UpIn && status!= Status.DownIn)
            {
                if (X < -100 || X > gameContainer.WindowWidth + 100 || Y < -100 || Y > gameContainer.WindowHeight + 100)
                    IsFinish = true;
            }
        }


        protected override float LifeDrawPointX
        {
            get
            {
                return X;

            }
        }

        protected override float LifeDrawPointY
        {
            get
            {
                return Y;
            }
        }

        public override void Unload()
        {
            gun.Unload();
        }

        /// <summary>
        /// Each of the three bullet tests passes a range of 45 to CollisionCheck.Renge.
        /// </summary>
        public override bool CollisionCheckMachingun(MachinegunBullet bullet)
        {
            return CollisionCheck.Renge(bullet.X, bullet.Y, this.X, this.Y, 45);
        }

        public override bool CollisionCheckShotgun(ShotgunBullet bullet)
        {
            return CollisionCheck.Renge(bullet.X, bullet.Y, this.X, this.Y, 45);
        }

        public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
        {
            return CollisionCheck.Renge(rifleBulletX, rifleBulletY, this.X, this.Y, 45);
        }
    }
}

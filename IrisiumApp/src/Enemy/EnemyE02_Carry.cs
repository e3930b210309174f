/*
 * A small flying enemy that begins in the Carry state, where Update does not move it and its
 * position and rotation are set from outside through UpdatePosition. CastOff releases it: it rises
 * along a half-sine arc for 30 ticks, then flies left, turns at a random point and slowly reverses
 * to the right. While it is flying forward or back it charges its energy gun, first after 150
 * ticks and then every 90. The X, Y and Rotate setters write to both the normal image and the
 * damage image, so the damage flash always lines up with the body.
 */
using System;
using System.Linq;
using Irisium;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Environment;
using IrisiumApp.Container;
using IrisiumApp.Player;
using IrisiumApp.Player.Bullet;
using IrisiumApp.Effect;
using IrisiumApp.Stage;
using IrisiumApp.Enemy.Weapon;

namespace IrisiumApp.Enemy
{
    public class EnemyE02_Carry : EnemyLittleFlyer , ICarrierBasedEnemy 
    {
        private ImageChain image;
        private ImageChain imageDamage;

        /// <summary>
        /// 破壊された時の回転速度
        /// </summary>
        private float destroyedRotate;

        public override ScoreType ScoreType { get { return ScoreType.Score_100; } }

        /// <summary>
        /// The getter reads the main image only; the setter writes both images so the damage
        /// overlay is drawn at the same spot.
        /// </summary>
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
        /// Rotate is also written to both images. The destroyed spin in Update changes only the
        /// main image's Rotate directly.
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

        /// <summary>
        /// The current phase. It is Carry at construction, becomes Up in CastOff, and then moves to
        /// Forward and Back from inside Update.
        /// </summary>
        private Status status;

        /// <summary>
        /// Times the Up arc. CastOff restarts it at 30 ticks, and the Up case reads its Ratio to
        /// shape the motion.
        /// </summary>
        private LimitCounter statusCounter;

        /// <summary>
        /// 前進移動量。これが真ん中ぐらいまで行ったらバックする
        /// </summary>
        private float moveX;

        private EnergyGun energyGun;

        /// <summary>
        /// The peak horizontal step of the rise, set at random in CastOff and scaled by the sine
        /// curve on each tick.
        /// </summary>
        private float upMoveX;

        private float upMoveY;

        private float dropMoveY;
        private float dropMoveX;
        private float dropRotate;
        private float dropBoundCount;
        private LimitCounter dropCounter;

        private enum Status
        {
            Carry,
            Up,
            Forward,
            Back,
            Drop
        }

        /// <summary>
        /// Sets when the energy gun charges. Leaving Up starts it at 150 ticks, and each charge
        /// restarts it at 90.
        /// </summary>
        private LimitCounter fireDelayCounter;

        public EnemyE02_Carry(GameContainer container, IStageListener listener, Player.Player player)
            : base(container,listener,player)
        {

            image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittle);
            image.Frame.Width = 64;
            image.Frame.Height = 64;
            image.Hotspot.X = 32;
            image.Hotspot.Y = 32;
            image.Frame.Index = 2;


            imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittleDamage);
            imageDamage.Hotspot.X = 32;
            imageDamage.Hotspot.Y = 32;
            imageDamage.Frame.Width = 64;
            imageDamage.Frame.Height = 64;
            imageDamage.Frame.Index = 2;

            X = 0;
            Y = 0;
            
            heavyWaitForShock = 0.95f;
            // Sets both current and maximum HP to 25.
            hp =  hpMax = 25;

            status = Status.Carry;

            statusCounter = new LimitCounter();
            statusCounter.Start();

            // The enemy starts moving left at 1.5 per tick. In Back this value rises by 0.05 per
            // tick until it reaches 1, so the turn from -1.5 to moving right at 1 takes about 50
            // ticks.
            moveX = -1.5f;
            energyGun = new EnergyGun(gameContainer, this, -30, 0, listener, player);

            dropCounter = new LimitCounter();

            fireDelayCounter = new LimitCounter();
        }

        /// <summary>
        /// Drawing order is the body, then any child enemies, then the fading damage overlay, then
        /// the gun on top.
        /// </summary>
        public override void Draw(int frame, StageEnvironment environment)
        {
            SetDefaultColor(image, environment);

            image.Draw();

            foreach (Enemy e in childEnemys)
            {
                e.Draw(frame, environment);
            }

            if (!damageLimitCount.IsFinish)
            {
                // The overlay alpha follows the damage counter's Ratio. For example, a Ratio of
                // 0.5 gives an alpha of 127.
                imageDamage.Color.Alpha = (int)(((float)damageLimitCount.Ratio) * 255);
                imageDamage.Draw();
            }

            energyGun.Draw(frame);
        }

        public override void Update(int frame, StageEnvironment environment)
        {
            base.Update(frame, environment);

            energyGun.Update(frame);

            fireDelayCounter.Update();

            // While the destroyed counter runs, the body falls by (Max - Count) / 30 per tick and
            // spins faster each tick. With Max 60 and Count 30, it drops 1 pixel per tick.
            if (!destroyedCounter.IsFinish)
            {
                destroyedRotate += 0.003f;
                Y += (destroyedCounter.Max - destroyedCounter.Count) / 30f;
                image.Rotate += destroyedRotate;
            }
 
            switch (status)
            {
                case Status.Up:
                    statusCounter.Update();
                    // Sin(Ratio·π) is 0 at the start and end of the arc and 1 at its middle, so
                    // the rise is fastest halfway through. With upMoveY 2 and Ratio 0.5, Y moves
                    // up by 2 on that tick.
                    X += upMoveX * (float)Irisium.Math.Sin(statusCounter.Ratio * (float)Irisium.Math.PI);
                    Y -= upMoveY * (float)Irisium.Math.Sin(statusCounter.Ratio * (float)Irisium.Math.PI);
                    // The tilt follows the same curve: it peaks at 1 mid-arc and returns to 0 when
                    // the arc ends.
                    Rotate = (float)Irisium.Math.Sin(statusCounter.Ratio * (float)Irisium.Math.PI);
                    // Keeps the rising enemy from going above Y 50.
                    if (Y < 50)
                        Y = 50;
                    // When the arc ends, forward flight begins and the first gun charge is
                    // scheduled 150 ticks later.
                    if (statusCounter.IsFinish)
                    {
                        status = Status.Forward;
                        fireDelayCounter.Start(150);
                    }
                    break;
                case Status.Forward:
                    X += moveX;
                    //半分の位置
                    if (X < 350 - gameContainer.Random.Get(0, 100))
                    {
                        status = Status.Back;
                    }
                    break;
                case Status.Back:
                    X += moveX;
                    if (moveX < 1f)
                        moveX += 0.05f;
                    break;
                // Ballistic motion: each tick gravity adds 1 to the vertical speed, and the
                // horizontal speed keeps 98% of its value.
                case Status.Drop:
                    statusCounter.Update();
                    Y += dropMoveY;
                    X += dropMoveX;
                    dropMoveX *= 0.98f;
                    dropMoveY += 1.0f;
                    Rotate += dropRotate;
                    break;
            }

            // Knock-back from shocks is added after the phase movement.
            X += ShockPowerX;
            Y += ShockPowerY;

            // Outside Up, Y is held at least 30 pixels above the ground line when the stage has
            // ground.
            if (environment.IsGrand && environment.GrandY - 30 < Y && status!= Status.Up)
                Y = environment.GrandY - 30;

            // The gun charges only while the enemy is moving forward or back.
            if (fireDelayCounter.IsFinish  && (status == Status.Back || status == Status.Forward))
            {
                energyGun.ChargeStart();
                fireDelayCounter.Start(90);
            }

            // The bounds check is skipped while rising. Otherwise the enemy finishes once it is
            // more than 100 pixels outside the window.
            if (status != Status.Up)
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
            energyGun.Unload();
        }

        /// <summary>
        /// Sets all three values together, so both images follow the given pose.
        /// </summary>
        public void UpdatePosition(float x, float y, float rotate)
        {
            X = x;
            Y = y;
            Rotate = rotate;
        }

        /// <summary>
        /// The enemy cannot be missile-locked while it is still in the Carry state.
        /// </summary>
        public override bool IsCanMissileLock
        {
            get
            {
                if (status == Status.Carry)
                    return false;

                return true;
            }
        }

        public void CastOff()
        {
            // upMoveX comes out at roughly 1.0 to 2.5, and upMoveY at roughly 0.5 to 2.5. The
            // 30-tick timer then starts the Up arc.
            upMoveX = gameContainer.Random.Get(20, 50) / 20f;
            upMoveY = gameContainer.Random.Get(10, 50) / 20f;
            status = Status.Up;
            statusCounter.Start(30);
        }

        public void DestroyForBaseBreaked()
        {
            // Passes straight to Destroyed with no extra handling.
            Destroyed();
        }

        private void DropBound()
        {
            // The rebound speed grows with the bounce count: a count of 0 gives -5 and a count of
            // 1 gives -10. The spin and sideways drift are then chosen at random.
            dropMoveY = -5 * dropBoundCount - 5;
            dropRotate = gameContainer.Random.Get(-50,50) / 100f;
            dropMoveX = gameContainer.Random.Get(-5, 5);
        }
    }
}

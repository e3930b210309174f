/*
 * Runs a fighter that emerges from the ground at a given spot and then flies the same rise,
 * advance and retreat pattern as the carried fighter. Update moves it from Grand to Up to Forward
 * to Back, each step chosen by statusCounter or by X crossing a threshold. While buried it shakes
 * only in drawing, climbs slowly and throws ground debris. Once it reaches Forward,
 * fireDelayCounter starts its EnergyGun charging after 150 frames and then every 90 frames while
 * it advances or retreats. It is removed when it strays more than 100 pixels outside the window.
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
    /// <summary>
    /// Fighter that shakes in the ground for 60 to 90 frames, bursts up, then behaves like the
    /// carried fighter.
    /// </summary>
    public class EnemyE02_GrandOut : EnemyLittleFlyer
    {
        /// <summary>
        /// The normal sprite and a damage overlay share one sprite frame and hotspot, so the
        /// overlay lines up over the body.
        /// </summary>
        private ImageChain image;
        private ImageChain imageDamage;

        /// <summary>
        /// 破壊された時の回転速度
        /// </summary>
        private float destroyedRotate;

        public override ScoreType ScoreType { get { return ScoreType.Score_100; } }

        /// <summary>
        /// Position is kept in fields and passed to Draw, so the ground shake offset can be added
        /// without moving the logical position.
        /// </summary>
        public override float X { get; protected set; }
        public override float Y { get; protected set; }
        /// <summary>
        /// Rotation lives on the images, and the setter writes both so the damage overlay turns
        /// with the body.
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

        private Status status;

        private LimitCounter statusCounter;

        /// <summary>
        /// 前進移動量。これが真ん中ぐらいまで行ったらバックする
        /// </summary>
        private float moveX;

        private EnergyGun energyGun;

        private float upMoveX;

        private float upMoveY;

        private float dropMoveY;
        private float dropMoveX;
        private float dropRotate;
        private float dropBoundCount;
        private LimitCounter dropCounter;
        /// <summary>
        /// Draw-only shake offsets, rerolled each Grand frame and zeroed when the rise begins.
        /// </summary>
        private float grandShockX;
        private float grandShockY;

        private enum Status
        {
            Grand,
            Up,
            Forward,
            Back,
            Drop
        }

        private LimitCounter fireDelayCounter;

        /// <summary>
        /// x and y are the spawn point, usually below ground level, and are used as given.
        /// </summary>
        public EnemyE02_GrandOut(GameContainer container, float x, float y, IStageListener listener, Player.Player player)
            : base(container, listener, player)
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

            X = x;
            Y = y;
            
            heavyWaitForShock = 0.95f;
            hp =  hpMax = 25;

            status = Status.Grand;

            statusCounter = new LimitCounter();
            // Random wait in the ground before emerging.
            statusCounter.Start(gameContainer.Random.Get(60, 90));

            // Starting at -1.5, Back adds 0.05 per frame, so the fighter stops moving sideways
            // after 30 frames of retreat and moves right after that.
            moveX = -1.5f;
            // The gun is built with this fighter as its owner and is released in Unload.
            energyGun = new EnergyGun(gameContainer, this, -30, 0, listener, player);

            dropCounter = new LimitCounter();

            fireDelayCounter = new LimitCounter();
        }

        public override void Draw(int frame, StageEnvironment environment)
        {
            SetDefaultColor(image, environment);

            // Shake offsets only apply when drawing. Collision and the gun use the unshaken X and
            // Y.
            image.Draw(X + grandShockX, Y + grandShockY);

            foreach (Enemy e in childEnemys)
            {
                e.Draw(frame, environment);
            }

            if (!damageLimitCount.IsFinish)
            {
                imageDamage.Color.Alpha = (int)(((float)damageLimitCount.Ratio) * 255);
                imageDamage.Draw(X + grandShockX, Y + grandShockY);
            }

            energyGun.Draw(frame);
        }

        public override void Update(int frame, StageEnvironment environment)
        {
            base.Update(frame, environment);

            energyGun.Update(frame);

            fireDelayCounter.Update();

            // Fall speed shrinks as Count rises. With Max 60 and Count 30, the fighter drops 1
            // pixel that frame.
            if (!destroyedCounter.IsFinish)
            {
                destroyedRotate += 0.003f;
                Y += (destroyedCounter.Max - destroyedCounter.Count) / 30f;
                image.Rotate += destroyedRotate;
            }
            switch (status)
            {
                case Status.Grand:
                    statusCounter.Update();
                    // A jitter of up to 3 pixels each frame while buried, plus a slow 0.5 per
                    // frame climb.
                    grandShockX = gameContainer.Random.Get(-3, 3);
                    grandShockY = gameContainer.Random.Get(-3, 3);
                    Y -= 0.5f;
                    
                    if (statusCounter.IsFinish)
                    {
                        // A taller rise than the carried fighter: 3 to 6 per frame vertically at
                        // the peak.
                        upMoveX = gameContainer.Random.Get(20, 50) / 20f;
                        upMoveY = gameContainer.Random.Get(60, 120) / 20f;
                        // Shake is cleared so the fighter does not keep a stale offset after
                        // emerging.
                        grandShockX = 0;
                        grandShockY = 0;
                        status = Status.Up;
                        // The rise lasts 20 to 50 frames, chosen at random.
                        statusCounter.Start(gameContainer.Random.Get(20, 50));
                    }

                    // Ground debris appears every other frame while emerging.
                    if (frame % 2 == 0)
                        stageListener.CreateEffect(new BreakPartsGrandEffect(gameContainer, X, Y));
                    break;
                case Status.Up:
                    statusCounter.Update();
                    // At ratio 0.5 the sine is 1, so the full upMoveX and upMoveY apply that
                    // frame. At ratio 0.25 only about 71% applies.
                    X += upMoveX * (float)Irisium.Math.Sin(statusCounter.Ratio * (float)Irisium.Math.PI);
                    Y -= upMoveY * (float)Irisium.Math.Sin(statusCounter.Ratio * (float)Irisium.Math.PI);
                    // Rotate is assigned rather than added, so the tilt swells to 1 and settles
                    // back to 0 as the ratio reaches 1.
                    Rotate = (float)Irisium.Math.Sin(statusCounter.Ratio * (float)Irisium.Math.PI);
                    // Stops the fast ground rise 50 pixels below the top of the screen.
                    if (Y < 50)
                        Y = 50;
                    if (statusCounter.IsFinish)
                    {
                        status = Status.Forward;
                        // After leaving the rise, the first charge waits 150 frames.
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
                    // moveX stops growing once it reaches 1, which caps the retreat at about 1
                    // pixel per frame.
                    if (moveX < 1f)
                        moveX += 0.05f;
                    break;
                case Status.Drop:
                    statusCounter.Update();
                    Y += dropMoveY;
                    X += dropMoveX;
                    dropMoveX *= 0.98f;
                    dropMoveY += 1.0f;
                    Rotate += dropRotate;
                    break;
            }

            // Shock knockback is added after the state movement in every state, Grand included.
            X += ShockPowerX;
            Y += ShockPowerY;

            // The ground clamp also skips Grand, since the fighter starts below ground level.
            if (environment.IsGrand && environment.GrandY - 30 < Y && status != Status.Grand && status != Status.Up)
                Y = environment.GrandY - 30;

            if (fireDelayCounter.IsFinish && (status == Status.Back || status == Status.Forward))
            {
                energyGun.ChargeStart();
                // Later charges repeat every 90 frames for as long as the fighter is in Forward or
                // Back.
                fireDelayCounter.Start(90);
            }

            // Grand is not exempt, so the spawn point must lie within 100 pixels of the window or
            // the fighter is removed on its first Update.
            if (status != Status.Up)
            {
                if (X < -100 || X > gameContainer.WindowWidth + 100 || Y < -100 || Y > gameContainer.WindowHeight + 100)
                    IsFinish = true;
            }
        }

        /// <summary>
        /// The life display follows the logical position, not the shaken draw position.
        /// </summary>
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

        /// <summary>
        /// Only the gun is unloaded here. The two images are not released in this method.
        /// </summary>
        public override void Unload()
        {
            energyGun.Unload();
        }

        /// <summary>
        /// Overwrites the logical position and rotation in one call. Any shake offset is still
        /// added on top when drawing.
        /// </summary>
        public void UpdatePosition(float x, float y, float rotate)
        {
            X = x;
            Y = y;
            Rotate = rotate;
        }

        /// <summary>
        /// Goes straight to Destroyed, whatever the state or remaining hp.
        /// </summary>
        public void DestroyForBaseBreaked()
        {
            Destroyed();
        }
    }
}

/*
 * Turret mounted on a station enemy. Each update it rebuilds its position from the station plus a
 * fixed offset, turns to face the player, and after a random delay starts charging an energy
 * rifle. Once destroyed it stops aiming and shows bursts of small explosions for a short random
 * period. It is finished as soon as the station is. Damage and player shots that hit it are also
 * passed to the rifle.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;
using IrisiumApp.Enemy.Weapon;
using IrisiumApp.Player;
using IrisiumApp.Player.Bullet;
using IrisiumApp.Effect;

namespace IrisiumApp.Enemy
{
    public class EnemyStationLazer : Enemy
    {
        public override ScoreType ScoreType
        {
            get { return ScoreType.Score_1000; }
        }

        public override int ScoreCount
        {
            get
            {
                return 3;
            }
        }

        public override float X { get; protected set; }

        public override float Y { get; protected set; }

        public override float Rotate { get; protected set; }

        /// <summary>
        /// These hide the base class's image fields, so code in this class works with these chain
        /// images instead.
        /// </summary>
        private new ImageChain image;
        private new ImageChain imageDamage;

        protected override float LifeDrawPointX
        {
            get { return 0; }
        }

        protected override float LifeDrawPointY
        {
            get { return 0; }
        }

        /// <summary>
        /// Frames until the next rifle charge: the first wait is a random 90-120, later ones
        /// 300-350.
        /// </summary>
        private LimitCounter bulletDelayCounter;
        /// <summary>
        /// Started on destruction; it bounds how long the lingering explosions continue.
        /// </summary>
        private LimitCounter explodeCounter;

        /// <summary>
        /// Offset from the station's position, applied every update so the turret follows the
        /// station.
        /// </summary>
        private float positionX;
        private float positionY;

        private EnemyStation station;

        private EnergyRifle gun;
        private GameContainer container;

        public EnemyStationLazer(GameContainer container, IStageListener stage, Player.Player player,
            EnemyStation enemyStation, float positionX, float positionY)
            : base(container, stage, player)
        {
            this.container = container;

            // The sheet is cut into 256 by 128 frames. Frame 1 is used, and the hotspot at (161,
            // 64) is the point the sprite is drawn and rotated around.
            image = new ImageChain(this.container.Screen, this.container.ChainRender.EnemySetBig);
            image.Frame.Width = 256;
            image.Frame.Height = 128;
            image.Frame.Index = 1;
            image.Hotspot.X = 161;
            image.Hotspot.Y = 64;

            imageDamage = new ImageChain(this.container.Screen, this.container.ChainRender.EnemySetBigDamage);
            imageDamage.Frame.Width = 256;
            imageDamage.Frame.Height = 128;
            imageDamage.Frame.Index = 1;
            imageDamage.Hotspot.X = 161;
            imageDamage.Hotspot.Y = 64;

            station = enemyStation;

            this.positionX = positionX;
            this.positionY = positionY;

            bulletDelayCounter = new LimitCounter();
            explodeCounter = new LimitCounter();

            bulletDelayCounter.Start(this.container.Random.Get(90, 120));

            // The rifle is given this turret as its owner with zero offsets, plus the stage and
            // player it works against.
            gun = new EnergyRifle(this.container, this, 0, 0, this.stageListener, this.player);

            // The hard level doubles the turret's hit points.
            if (this.container.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
            {
                hp = hpMax = 300;
            }
            else
            {
                hp = hpMax = 150;
            }

            IsBackDrawer = true;
        }

        public override void Destroyed()
        {
            // The loop bound is redrawn on each iteration, so the number of mini explosions does
            // not come from a single random draw.
            for (int i = 0; i < container.Random.Get(8, 10); i++)
                stageListener.CreateEffect(new BreakMiniExplodeEffect(container, X, Y,
                    container.Random.Get(300, 1000) / 100.0f));
            container.Resouce.SoundExplosion.Play();

            // Opens the 20-40 frame window during which Update keeps adding random explosions.
            explodeCounter.Start(container.Random.Get(20, 40));
        }

        public override void Update(int frame, StageEnvironment environment)
        {
            X = station.X + positionX;
            Y = station.Y + positionY;

            // The rifle is updated in both branches, whether the turret is alive or destroyed.
            gun.Update(frame);

            if (IsAlive)
            {
                float x = player.X - X;
                float y = player.Y - Y;

                // Atan2 gives the angle toward the player, and subtracting pi reverses it. A
                // player directly to the right (angle 0) yields Rotate = -pi.
                Rotate = (float)Math.Atan2(y, x) - (float)Math.PI;

                bulletDelayCounter.Update();
                if (bulletDelayCounter.IsFinish)
                {
                    bulletDelayCounter.Start(container.Random.Get(300, 350));

                    gun.ChargeStart();
                }
            }
            else
            {
                explodeCounter.Update();

                // While the explosion window is open, each frame has a random chance of another
                // burst.
                if (explodeCounter.IsFinish == false &&
                    container.Random.Get(0, 10) == 0)
                {
                    for (int i = 0; i < container.Random.Get(3, 6); i++)
                        stageListener.CreateEffect(new BreakMiniExplodeEffect(container, X, Y,
                            container.Random.Get(300, 1000) / 100.0f));
                    container.Resouce.SoundExplosion.Play();
                }
            }

            // The turret is finished with its station; this is set before the base update runs.
            if (station.IsFinish) IsFinish = true;
            base.Update(frame, environment);
        }

        public override void Draw(int frame, StageEnvironment environment)
        {
            SetDefaultColor(image, environment);

            image.Rotate = Rotate;
            imageDamage.Rotate = Rotate;

            image.Draw(X, Y);
            foreach (Enemy enemy in childEnemys) enemy.Draw(frame, environment);

            // The damage overlay fades with the damage counter's ratio: a ratio of 0.5 draws it at
            // alpha 127.
            if (damageLimitCount.IsFinish == false)
            {
                imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255);
                imageDamage.Draw(X, Y);
            }

            gun.Draw(frame);
        }

        public override void Unload()
        {
            gun.Unload();
        }

        /// <summary>
        /// The rifle is told about the hit before the base class applies the damage.
        /// </summary>
        public override void Damage(float damage)
        {
            gun.Damage();
            base.Damage(damage);
        }

        /// <summary>
        /// All three shot checks use a 45-unit circle and spawn a charge-break effect at the impact
        /// point when they report a hit.
        /// </summary>
        public override bool CollisionCheckMachingun(MachinegunBullet bullet)
        {
            bool result = CollisionCheck.Renge(bullet.X, bullet.Y, X, Y, 45.0f);
            if (result)
            {
                gun.CreateChargeBreakEffect(bullet.X, bullet.Y);
            }

            return result;
        }

        public override bool CollisionCheckShotgun(ShotgunBullet bullet)
        {
            bool result = CollisionCheck.Renge(bullet.X, bullet.Y, X, Y, 45.0f);
            if (result)
            {
                gun.CreateChargeBreakEffect(bullet.X, bullet.Y);
            }

            return result;
        }

        public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
        {
            bool result = CollisionCheck.Renge(rifleBulletX, rifleBulletY, X, Y, 45.0f);

            if (result)
            {
                gun.CreateChargeBreakEffect(rifleBulletX, rifleBulletY);
            }

            return result;
        }
    }
}

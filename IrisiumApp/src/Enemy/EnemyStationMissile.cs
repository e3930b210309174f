/*
 * Missile rack mounted on a station enemy. It registers six missiles with the stage at
 * construction and keeps them fixed to rack slots that rotate with it. While alive it faces the
 * player and, after a random delay, releases one missile at a time, leaving that slot empty. When
 * destroyed it switches to another sprite frame, destroys every missile still on the rack and
 * shows lingering explosions. Null entries mark fired missiles and every loop skips them; the rack
 * finishes when its station does.
 */
using System.Collections.Generic;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;
using IrisiumApp.Player;
using IrisiumApp.Player.Bullet;
using IrisiumApp.Effect;

namespace IrisiumApp.Enemy
{
    public class EnemyStationMissile : Enemy
    {
        public override ScoreType ScoreType
        {
            get { return ScoreType.Score_500; }
        }

        public override float X { get; protected set; }

        public override float Y { get; protected set; }

        public override float Rotate { get; protected set; }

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

        private LimitCounter bulletDelayCounter;
        private LimitCounter explodeCounter;
        private float positionX;
        private float positionY;

        private EnemyStation station;

        private GameContainer container;

        /// <summary>
        /// Number of rack slots. Every loop over missiles uses it as the bound, so it must match
        /// the list's length.
        /// </summary>
        static int MissileMax = 6;
        /// <summary>
        /// Index i holds the missile in slot i, or null once that missile has been fired.
        /// </summary>
        List<EnemyMissile> missiles;

        public EnemyStationMissile(GameContainer container, IStageListener stage, Player.Player player,
            EnemyStation enemyStation, float positionX, float positionY)
            : base(container, stage, player)
        {
            this.container = container;

            image = new ImageChain(this.container.Screen, this.container.ChainRender.EnemySetLittle);
            image.Frame.Width = 64;
            image.Frame.Height = 64;
            // Frame 39 of the 64 by 64 sheet is used while the rack is intact; Destroyed switches
            // the normal image to frame 47.
            image.Frame.Index = 39;
            image.Hotspot.X = 41;
            image.Hotspot.Y = 32;

            imageDamage = new ImageChain(this.container.Screen, this.container.ChainRender.EnemySetLittleDamage);
            imageDamage.Frame.Width = 64;
            imageDamage.Frame.Height = 64;
            imageDamage.Frame.Index = 39;
            imageDamage.Hotspot.X = 41;
            imageDamage.Hotspot.Y = 33;

            station = enemyStation;

            this.positionX = positionX;
            this.positionY = positionY;

            bulletDelayCounter = new LimitCounter();
            explodeCounter = new LimitCounter();

            bulletDelayCounter.Start(this.container.Random.Get(90, 120));

            missiles = new List<EnemyMissile>();
            // Each missile is registered with the stage as a separate enemy and is also kept here,
            // so the rack can position and fire it.
            for (int i = 0; i < MissileMax; i++)
            {
                EnemyMissile missile = new EnemyMissile(
                    this.container, 0, 0, Rotate - (float)Math.PI / 2, this.stageListener, this.player, false);
                this.stageListener.CreateEnemy(missile);
                missiles.Add(missile);
            }

            // The hard level raises hit points from 50 to 160.
            if (this.container.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
            {
                hp = hpMax = 160;
            }
            else
            {
                hp = hpMax = 50;
            }

            IsBackDrawer = true;
        }

        public override void Destroyed()
        {
            for (int i = 0; i < container.Random.Get(8, 10); i++)
                stageListener.CreateEffect(new BreakMiniExplodeEffect(container, X, Y,
                    container.Random.Get(300, 1000) / 100.0f));
            container.Resouce.SoundExplosion.Play();

            // Only the normal image changes frame here; the damage overlay keeps frame 39.
            image.Frame.Index = 47;
            explodeCounter.Start(container.Random.Get(20, 40));

            // Missiles still in their slots are destroyed along with the rack; fired ones are null
            // here and are skipped.
            for (int i = 0; i < MissileMax; i++)
            {
                EnemyMissile missile = missiles[i];
                if (missile == null) continue;
                missile.Destroyed();
            }
        }

        public override void Update(int frame, StageEnvironment environment)
        {
            X = station.X + positionX;
            Y = station.Y + positionY;

            for (int i = 0; i < MissileMax; i++)
            {
                EnemyMissile nowMissile = missiles[i];
                if (nowMissile == null) continue;

                // Integer division sets the slot layout: i/2 picks the column and i%2 the row. For
                // i = 0 to 5 this gives (-20,20), (-20,-20), (-10,20), (-10,-20), (0,20) and
                // (0,-20).
                float x = i / 2 * 10 - 20;
                float y = i % 2 * -40 + 20;
                // Each offset becomes an angle and a distance so it can be rotated by the rack's
                // Rotate. Slot 0 at (-20, 20) lies about 28.3 away.
                float rotate = (float)Math.Atan2(y, x);
                float distance = (float)Math.Sqrt((x * x) + (y * y));

                float rackX = (float)Math.Cos(Rotate + rotate) * distance + X;
                float rackY = (float)Math.Sin(Rotate + rotate) * distance + Y;

                // Missiles are placed before Rotate is updated below, so they follow the previous
                // frame's heading. Adding pi undoes the turret's reversal, so they point toward
                // the player.
                nowMissile.SetPosition(rackX, rackY, Rotate + (float)Math.PI);
            }

            if (IsAlive)
            {
                float x = player.X - X;
                float y = player.Y - Y;

                Rotate = (float)Math.Atan2(y, x) - (float)Math.PI;

                bulletDelayCounter.Update();
                if (bulletDelayCounter.IsFinish)
                {
                    // After the first 90-120 frame wait, further missiles follow every 20-60
                    // frames.
                    bulletDelayCounter.Start(container.Random.Get(20, 60));

                    FireMissile();
                }
            }
            else
            {
                explodeCounter.Update();

                if (explodeCounter.IsFinish == false &&
                    container.Random.Get(0, 10) == 0)
                {
                    for (int i = 0; i < container.Random.Get(3, 6); i++)
                        stageListener.CreateEffect(new BreakMiniExplodeEffect(container, X, Y,
                            container.Random.Get(300, 1000) / 100.0f));
                    container.Resouce.SoundExplosion.Play();
                }
            }

            if (station.IsFinish) IsFinish = true;
            base.Update(frame, environment);
        }

        /// <summary>
        /// Fires the lowest-index missile still in the rack and clears its slot; returns false when
        /// every slot is already empty.
        /// </summary>
        private bool FireMissile()
        {
            for (int i = 0; i < MissileMax; i++)
            {
                EnemyMissile nowMissile = missiles[i];
                if (nowMissile == null) continue;

                nowMissile.Fire();
                nowMissile = null;
                missiles[i] = null;

                return true;
            }

            return false;
        }

        public override void Draw(int frame, StageEnvironment environment)
        {
            SetDefaultColor(image, environment);
            image.Rotate = Rotate;
            imageDamage.Rotate = Rotate;

            image.Draw(X, Y);
            foreach (Enemy enemy in childEnemys) enemy.Draw(frame, environment);

            if (damageLimitCount.IsFinish == false)
            {
                imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255);
                imageDamage.Draw(X, Y);
            }
        }

        /// <summary>
        /// Only missiles still in the rack are unloaded; fired ones are no longer referenced by the
        /// rack.
        /// </summary>
        public override void Unload()
        {
            for (int i = 0; i < MissileMax; i++)
            {
                if (missiles[i] == null) continue;
                missiles[i].Unload();
            }
        }
    }
}

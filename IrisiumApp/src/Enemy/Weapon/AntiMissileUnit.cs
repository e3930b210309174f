/*
 * Point-defence unit tied to one enemy; each call to Fire shoots down at most one of the player's
 * rockets. It scans the rocket manager's items in order and takes the first active rocket in Fire
 * mode within 400 units of the enemy. It then spawns a beam effect from the enemy toward that
 * rocket, plays two sounds and explodes the rocket.
 */
using System;
using IrisiumApp.Container;
using IrisiumApp.Stage;
using IrisiumApp.Player.Bullet;
using IrisiumApp.Effect;

namespace IrisiumApp.Enemy.Weapon
{
    public class AntiMissileUnit
    {
        private GameContainer container;
        RocketBulletManager missiles;
        IStageListener stage;
        Enemy enemy;

        public AntiMissileUnit(GameContainer container, Enemy enemy,IStageListener stage, RocketBulletManager missiles)
        {
            this.container = container;
            this.stage = stage;
            this.missiles = missiles;
            this.enemy = enemy;
        }

        public void Fire()
        {
            RocketBullet[] rb = missiles.Items;

            for (int i = 0; i < rb.Length; i++)
            {
                RocketBullet bullet = rb[i];
                if (bullet.IsActive == false || bullet.Mode != RocketBullet.RocketBulletMode.Fire) continue;

                float tmpX = enemy.X - bullet.X;
                float tmpY = enemy.Y - bullet.Y;
                float tmpDistance = (float)Math.Sqrt((tmpX * tmpX) + (tmpY * tmpY));
                // Atan2 gives the angle from the rocket to the enemy, and adding pi reverses it so
                // the effect points from the enemy to the rocket. A rocket directly right of the
                // enemy gives tmpRotate = pi and an effect angle of 2pi.
                float tmpRotate = (float)Math.Atan2(tmpY, tmpX);

                if (tmpDistance > 400) continue;
                stage.CreateEffect(new AntiMissileFireEffect(container, enemy.X, enemy.Y,
                    tmpRotate + (float)Math.PI, tmpDistance));

                container.Resouce.SoundHitRocket.Play();
                container.Resouce.SoundAntiMissileFire.Play();
                bullet.Explode();

                // Stops at the first rocket shot down, so one call destroys at most one rocket.
                break;
            }
        }
    }
}

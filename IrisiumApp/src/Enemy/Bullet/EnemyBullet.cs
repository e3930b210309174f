/*
 * Base class for enemy projectiles. Subclasses supply position, per-frame movement, drawing,
 * unloading and a Destroy effect. The base holds the shared container, the stage listener and the
 * damage value, and runs every hit test. Each check returns early once IsFinished is set, so one
 * bullet is consumed by at most one collision. On a hit it marks itself finished and calls the
 * subclass Destroy. It then acts on the other party: it finishes the player's shot, explodes the
 * rocket or damages the player.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;
using IrisiumApp.Player;
using IrisiumApp.Player.Bullet;

namespace IrisiumApp.Enemy.Bullet
{
    /// <summary>
    /// 敵の弾
    /// </summary>
    public abstract class EnemyBullet
    {
        /// <summary>
        /// Set true by a hit or by a subclass when the bullet leaves the window; every check below
        /// returns early once it is true.
        /// </summary>
        public bool IsFinished { get; protected set; }

        public abstract float X { get; set; }
        public abstract float Y { get; set; }

        protected GameContainer container;
        protected IStageListener stage;

        /// <summary>
        /// Damage dealt to the player on contact, cut to an int when applied. Subclasses may
        /// overwrite the default of 10 in their constructors.
        /// </summary>
        protected float power;

        public EnemyBullet(GameContainer container, IStageListener stage)
        {
            this.container = container;
            this.stage = stage;

            power = 10;
        }

        public abstract void Update(int frame);
        public abstract void Draw(int frame, float redRatio, float greenRatio, float blueRatio);
        public abstract void Unload();

        /// <summary>
        /// 破壊された時の処理
        /// </summary>
        public abstract void Destroy();

        /// <summary>
        /// マシンガンと当たり判定
        /// </summary>
        public virtual bool HitMachinegunBulletCheck(int frame, MachinegunBullet bullet)
        {
            if (bullet.IsActive == false) return false;
            if (IsFinished) return false;

            // A hit is any shot within the 20-unit range check. The shot is finished first, then
            // this bullet is marked and its destruction effect is spawned.
            if (CollisionCheck.Renge(X, Y, bullet.X, bullet.Y, 20.0f))
            {
                bullet.Finish();

                IsFinished = true;

                Destroy();

                return true;
            }

            return false;
        }

        /// <summary>
        /// ショットガンと当たり判定
        /// </summary>
        public virtual bool HitShotgunBulletCheck(int frame, ShotgunBullet bullet)
        {
            if (bullet.IsActive == false) return false;
            if (IsFinished) return false;

            if (CollisionCheck.Renge(X, Y, bullet.X, bullet.Y, 20.0f))
            {
                bullet.Finish();

                IsFinished = true;

                Destroy();

                return true;
            }

            return false;
        }

        /// <summary>
        /// ロケットと当たり判定
        /// </summary>
        public virtual bool HitRocketBulletCheck(int frame, RocketBullet bullet)
        {
            if (bullet.IsActive == false) return false;
            if (IsFinished) return false;

            // Only a rocket in its Fire mode can intercept an enemy bullet; a rocket in any other
            // mode passes through.
            if (bullet.Mode == RocketBullet.RocketBulletMode.Fire)
            {
                if (CollisionCheck.Renge(X, Y, bullet.X, bullet.Y, 20.0f))
                {
                    // Unlike the gun shots, the rocket is exploded rather than finished, and an
                    // extra sound is played.
                    bullet.Explode();

                    IsFinished = true;

                    Destroy();

                    container.Resouce.SoundHitRocket.Play();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 自機との当たり判定
        /// </summary>
        public virtual void HitPlayerCheck(Player.Player player)
        {
            if (IsFinished) return;
            if (player.IsAlive == false) return;

            // The player's hitbox is a 40 by 70 rectangle starting 20 left of and 30 above the
            // player's position. Only the bullet's centre point is tested, so the bullet's size
            // plays no part.
            if (CollisionCheck.RectangleOnPoint(
                player.X - 20, player.Y - 30, 40, 70, X, Y))
            {
                IsFinished = true;

                Destroy();

                player.Damage((int)power);
            }
        }
    }
}

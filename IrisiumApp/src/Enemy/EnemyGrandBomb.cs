/*
 * A bomb that accelerates leftward and is drawn as a spinning glow, with a random scale, alpha and
 * vertical jitter on every tick; it creates a break-parts effect every third frame. Each hit
 * subtracts 1 from its speed, which is floored at -1, so repeated hits push it back to the right
 * for a while. If it comes within range 100 of a living player, it destroys itself and deals 30
 * damage. It finishes once its centre leaves the window.
 */
using System;
using Irisium;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Input;
using IrisiumApp.Container;
using IrisiumApp.Player;
using IrisiumApp.Player.Bullet;
using IrisiumApp.Effect;
using IrisiumApp.Stage;
using IrisiumApp.Enemy.Weapon;
using Image = Irisium.Image;

namespace IrisiumApp.Enemy
{
    public class EnemyGrandBomb : EnemyBomb
    {
        private Image imageDamage;
        private Image imageLight;

        private float speed;

        private float boundY;

        /// <summary>
        /// Position is kept in plain properties, because both images are drawn at explicit
        /// coordinates in Draw.
        /// </summary>
        public override float X { get; protected set; }
        public override float Y { get; protected set; }
        public override float Rotate { get; protected set; }

        /// <summary>
        /// Gives no score.
        /// </summary>
        public override ScoreType ScoreType { get { return ScoreType.None; } }

        protected override float LifeDrawPointX
        {
            get { return 0; }
        }
        protected override float LifeDrawPointY
        {
            get { return 0; }
        }

        public EnemyGrandBomb(GameContainer container, float x, float y, IStageListener stage, Player.Player player)
            : base(container, stage, player)
        {

            // Both images use the same energy-light texture. The light image is always drawn with
            // normal blending; the damage image is drawn additively only during the damage flash.
            imageLight = new Image(gameContainer.Screen, gameContainer.Resouce.EnemyBulletEnergyLight, GetType().Name + "_imageLight");
            imageLight.Hotspot.Center();
            imageLight.BlendMode = Irisium.BlendMode.Normal;

            imageDamage = new Image(gameContainer.Screen, gameContainer.Resouce.EnemyBulletEnergyLight, GetType().Name + "_imageDamage");
            imageDamage.Hotspot.Center();
            imageDamage.BlendMode = Irisium.BlendMode.Add;

            speed = 0;
            boundY = 0;

            X = x;
            Y = y;

            hp = hpMax = 20;
        }

        public override void Update(int frame , StageEnvironment environment)
        {
            // Speed grows by 0.1 per tick on Hard and 0.2 otherwise. On normal difficulty, 10
            // ticks from rest give a leftward speed of 2.
            if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
                speed += 0.1f;
            else
                speed += 0.2f;
            X = X - speed;
            Y = Y;

            if (frame % 3 == 0)
            {
                stageListener.CreateEffect(new BreakPartsGrandEffect(gameContainer, X, Y));
            }

            if (X < 0 || X > gameContainer.WindowWidth || Y < 0 || Y > gameContainer.WindowHeight)
                IsFinish = true;

            Rotate -= 0.2f;
            imageDamage.Rotate = Rotate;
            imageLight.Rotate = Rotate;

            // Scale flickers around 4, at roughly 3.8 to 4.2 each tick.
            float scale = (gameContainer.Random.Get(-20, 20) / 100f) + 4f;
            imageDamage.Scale.X = scale;
            imageDamage.Scale.Y = scale;
            imageLight.Scale.X = scale;
            imageLight.Scale.Y = scale;

            // Alpha flickers between about 150 and 250, with the same value used for both images.
            int alpha = gameContainer.Random.Get(0, 100) + 150;
            imageLight.Color.Alpha = alpha;
            imageDamage.Color.Alpha = alpha;

            // The vertical jitter, roughly -3 to 3, is applied only when drawing and does not
            // change Y.
            boundY = (gameContainer.Random.Get(-30, 30) / 10f);

            if (player.IsAlive)
            {
                // Destroyed runs before the player is damaged, so the bomb is spent on its first
                // contact.
                if (CollisionCheck.Renge(player.X, player.Y, X, Y, 100))
                {
                    Destroyed();
                    player.Damage(30);
                }
            }
        }

        public override void Draw(int frame , StageEnvironment environment)
        {
            imageLight.Draw(X, Y + boundY);

            if (!damageLimitCount.IsFinish)
            {
                imageDamage.Draw(X, Y + boundY);
            }
        }

        public override void Unload()
        {
            imageDamage.Unload();
            imageLight.Unload();
        }

        public override void Damage(float damage)
        {
            // Each hit slows the bomb by 1, down to a floor of -1. At speed 0 a hit gives -1; on
            // the next normal tick that becomes -0.8, so X increases by 0.8.
            speed--;
            if (speed < -1f)
                speed = -1f;
            base.Damage(damage);
        }

        public override bool CollisionCheckMachingun(MachinegunBullet bullet)
        {
            return CollisionCheck.Renge(this.X, this.Y, bullet.X, bullet.Y, 70);
        }

        public override bool CollisionCheckShotgun(ShotgunBullet bullet)
        {
            return CollisionCheck.Renge(this.X, this.Y, bullet.X, bullet.Y, 70);
        }

        public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
        {
            return CollisionCheck.Renge(this.X, this.Y, rifleBulletX, rifleBulletY, 70);
        }

        /// <summary>
        /// Rockets use a smaller range of 50, against 70 for the other bullet types.
        /// </summary>
        public override bool CollisionCheckRocket(RocketBullet bullet)
        {
            return CollisionCheck.Renge(this.X, this.Y, bullet.X, bullet.Y, 50);
        }
    }
}

/*
 * Three detachable parts of a larger enemy, each an EnemyLittleFlyer whose position is set from
 * outside through PositionUpdate and whose Update, Draw and collision checks run each frame.
 * EnemyB03_Lazer keeps its angle tied to the player's position and passes charging, drawing,
 * damage and hit effects to an EnergyRifle it owns. EnemyB03_MissileLuncher carries MissileMax
 * EnemyMissile objects along its body and releases one per Fire call. EnemyB03_Tire spins in
 * place. All three share one Drop sequence: Drop starts a 90-frame counter and a random throw,
 * Update applies it with gravity and random blasts, and the part sets IsFinish when that counter
 * ends.
 */
using System.Collections.Generic;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Effect;
using IrisiumApp.Enemy.Bullet;
using IrisiumApp.Enemy.Weapon;
using IrisiumApp.Player;
using IrisiumApp.Player.Bullet;
using IrisiumApp.Stage;
using Sce.PlayStation.Core.Graphics;

namespace IrisiumApp.Enemy
{
    /// <summary>
    /// X and Y are plain stored values here, not the image positions, so Draw passes them plus
    /// shockX each frame. Rotate is recomputed from the player's position on every Update.
    /// </summary>
    public class EnemyB03_Lazer : EnemyLittleFlyer
    {
        /// <summary>
        /// The normal sprite and the damage-flash sprite share the same source rectangle and
        /// hotspot, so the overlay lines up exactly with the body.
        /// </summary>
        ImageChain image=null;
        ImageChain imageDamage=null;
        float destroyedRotate = 0.0f;
        
        LimitCounter statusCounter = null;

        /// <summary>
        /// Runs for 90 frames once Drop is called; its end sets IsFinish.
        /// </summary>
        LimitCounter dropCounter = null;
        float dropMoveY = 0.0f;
        float dropMoveX = 0.0f;
        float dropMoveRotate = 0.0f;
        /// <summary>
        /// Switches Update between the falling path and the normal path; only Drop sets it to true.
        /// </summary>
        bool isDrop;
        /// <summary>
        /// Horizontal draw offset added in Draw. Update multiplies it by 0.8 each frame, so 10
        /// becomes 8, then 6.4, fading toward zero.
        /// </summary>
        float shockX = 0.0f;
        
        /// <summary>
        /// Destroyed starts this for 100 frames; while it runs, Update spawns random small
        /// explosions.
        /// </summary>
        LimitCounter explodeCounter = null;

        public override ScoreType ScoreType
        {
            get { return ScoreType.Score_500; }
        }

        /// <summary>
        /// An auto-property rather than one backed by the image, because this sprite is drawn with
        /// an explicit position.
        /// </summary>
        public override float X
        {
            get;
            protected set;
        }
        public override float Y
        {
            get;
            protected set;
        }
        /// <summary>
        /// Writes both sprites so the damage overlay rotates with the normal image.
        /// </summary>
        public override float Rotate
        {
            get{ return image.Rotate; }
            protected set {
                image.Rotate = value;
                imageDamage.Rotate = value;
            }
        }


        EnergyRifle energyRifle;

        /// <summary>
        /// Reports false once the part is dead, whatever the rifle's own state.
        /// </summary>
        public bool IsFireing
        {
            get
            {
                if ( !IsAlive ) return false;
                return energyRifle.IsFireing;
            }
        }

        public EnemyB03_Lazer(GameContainer container, IStageListener listener, Player.Player player)
            : base(container, listener, player)
        {
            // The sprite is a 256 by 128 cut of the shared sheet starting at y 192. It rotates
            // around a point 160 pixels in from the left and at mid-height.
            image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss34);
            image.SourceArea.Left = 0.0f;
            image.SourceArea.Top = 192.0f;
            image.SourceArea.Width = 256.0f;
            image.SourceArea.Height = 128.0f;
            image.DrawArea.Width = 256.0f;
            image.DrawArea.Height = 128.0f;
            image.Hotspot.X = 160.0f;
            image.Hotspot.Y = 64.0f;

            imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss34Damage);
            imageDamage.SourceArea.Left = 0.0f;
            imageDamage.SourceArea.Top = 192.0f;
            imageDamage.SourceArea.Width = 256.0f;
            imageDamage.SourceArea.Height = 128.0f;
            imageDamage.DrawArea.Width = 256.0f;
            imageDamage.DrawArea.Height = 128.0f;
            imageDamage.Hotspot.X = 160.0f;
            imageDamage.Hotspot.Y = 64.0f;

            heavyWaitForShock = 0.95f;

            // hp and hpMax are both 500, so the part starts at full life.
            hp =hpMax = 500.0f;

            statusCounter = new LimitCounter();
            statusCounter.Start();

            isDrop = false;

            dropCounter = new LimitCounter();

            explodeCounter = new LimitCounter();

            shockX = 0.0f;

            // The rifle is created at the origin with this enemy as its owner. It is updated,
            // drawn, damaged and unloaded through this class.
            energyRifle = new EnergyRifle(gameContainer, this, 0.0f, 0.0f, stageListener, this.player);
        }



        public override void Draw(int frame, StageEnvironment environment)
        {
            // Once dead, the sprite is tinted from the stage light values: a value of 1.0 gives a
            // channel of 100, and 0.5 gives 50.
            if (!IsAlive)
            {
                image.Color.Red = (int)(100.0f * environment.BlueLight.Value);
                image.Color.Green = (int)(100.0f * environment.GreenLight.Value);
                image.Color.Blue = (int)(100.0f * environment.BlueLight.Value);
            }

            image.Frame.Index = 0;
            image.Draw(X + shockX, Y);

            // While the damage counter runs, the flash sprite is drawn on top with alpha set to
            // Ratio times 255; a Ratio of 0.5 gives 127 after the int cast truncates.
            if (!damageLimitCount.IsFinish)
            {
                imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255.0f);
                imageDamage.Draw(X + shockX, Y);
            }

            foreach (var it in childEnemys)
            {
                it.Draw(frame, environment);
            }

            // The rifle is drawn last, after the body and child enemies.
            energyRifle.Draw(frame);
        }

        /// <summary>
        /// Outside code places the part through this method, since the X and Y setters are
        /// protected.
        /// </summary>
        public void PositionUpdate(float x, float y)
        {
            this.X = x;
            this.Y = y;
        }

        /// <summary>
        /// Firing is handed to the rifle as a charge start.
        /// </summary>
        public void Fire()
        {
            energyRifle.ChargeStart();
        }

        /// <summary>
        /// Turns an offset (revX, revY), given in the part's own frame, into a world point. It adds
        /// Rotate to the offset's angle and keeps the offset's length, so an offset of (10, 0) with
        /// Rotate at π/2 starts the bullet at (X, Y + 10). The rotate argument is the bullet's own
        /// heading and is passed through unchanged.
        /// </summary>
        private void FireCannon(float revX, float revY, float rotate)
        {
            float atan = (float)Math.Atan2(revY, revX);
            float len =(float) Math.Sqrt(revX * revX + revY * revY);
            float fireX = X + (float)Math.Cos(atan + Rotate) * len;
            float fireY = Y + (float)Math.Sin(atan + Rotate) * len;
            
            stageListener.CreateEnemyBullet(new EnemyBulletCanon(gameContainer, stageListener, fireX, fireY, rotate));
        }

        public override void Update(int frame, StageEnvironment environment)
        {
            base.Update(frame, environment);

            // The rifle advances right after the base update, before any movement this frame.
            energyRifle.Update(frame);

            shockX *= 0.8f;

            // Falling path: the throw velocity moves the part, and dropMoveY gains 0.8 each frame
            // like gravity. A start of -8 reaches zero after ten frames and then moves the other
            // way.
            if (isDrop)
            {
                X += dropMoveX;
                Y += dropMoveY;
                dropMoveY += 0.8f;

                // The spin added each frame is dropMoveRotate times one minus the counter's Ratio,
                // so it shrinks as Ratio grows.
                this.Rotate += dropMoveRotate * (1.0f-dropCounter.Ratio);

                if (!dropCounter.IsFinish)
                {
                    dropCounter.Update();

                    // About one frame in thirty during the fall adds a blast with sound and
                    // restarts destroyedCounter for 30 frames.
                    if (gameContainer.Random.Get(0, 30) == 0)
                    {
                        destroyedCounter.Start(30);
                        stageListener.CreateEffect(new BreakExplodeEffect(gameContainer, X, Y, 10, gameContainer.Random.Get(300, 1000) / 100.0f));
                        gameContainer.Resouce.SoundExplosion.Play();
                    }

                    // This is checked right after the counter's own Update, so the final blast and
                    // IsFinish come on the same frame the 90-frame run ends.
                    if (dropCounter.IsFinish)
                    {
                        stageListener.CreateEffect(new BreakExplodeEffect(gameContainer, X, Y, 10, gameContainer.Random.Get(300, 1000) / 100.0f));
                        gameContainer.Resouce.SoundExplosion.Play();
                        IsFinish = true;
                    }
                }
            }
            else
            {
                if (!destroyedCounter.IsFinish)
                {
                    destroyedRotate += 0.003f;
                    this.Y += (destroyedCounter.Count - destroyedCounter.Count) / 20.0f;
                    image.Rotate += destroyedRotate;
                }
            }
            

            // While dead and with destroyedCounter idle, about one frame in thirty restarts it for
            // a random 5 to 10 frames.
            if (!IsAlive && destroyedCounter.IsFinish)
            {
                if (gameContainer.Random.Get(0, 30) == 0) destroyedCounter.Start(gameContainer.Random.Get(5, 10));
            }

            // Knockback from the base class is added after the drop or destroy movement.
            X += ShockPowerX;
            Y += ShockPowerY;

            float revX = X - player.X;
            float revY = Y - player.Y;

            // Angle of the vector from the player to this part. It is set after the drop and
            // destroy steps, so it is the rotation both sprites are drawn with this frame.
            Rotate = (float)Math.Atan2(revY, revX);

            explodeCounter.Update();
            // While the 100-frame explode run lasts, roughly one frame in ten plays a blast. It
            // also spawns small explosions at a random point up to 100 pixels toward negative X
            // and up to 30 above or below.
            if (!explodeCounter.IsFinish && gameContainer.Random.Get(0, 10) == 0)
            {
                gameContainer.Resouce.SoundExplosion.Play();

                float x = gameContainer.Random.Get(-100, 0) + X;
                float y = gameContainer.Random.Get(-30, 30) + Y;

                // The loop test calls Random.Get again on every pass, so the count is not one
                // fixed draw between 3 and 6.
                for (int i = 0; i < gameContainer.Random.Get(3, 6); i++)
                {
                    stageListener.CreateEffect(new BreakMiniExplodeEffect(gameContainer, x, y, gameContainer.Random.Get(300, 1000) / 100.0f));
                }
            }
        }

        protected override float LifeDrawPointX
        {
            get { return X; }
        }

        protected override float LifeDrawPointY
        {
            get { return Y; }
        }

        /// <summary>
        /// Releases the rifle this part owns.
        /// </summary>
        public override void Unload()
        {
            energyRifle.Unload();
        }

        /// <summary>
        /// Starts the 100-frame run of random explosions that Update handles.
        /// </summary>
        public override void Destroyed()
        {
            explodeCounter.Start(100);
        }

        /// <summary>
        /// Gives the part a random throw. dropMoveX is a draw between -80 and 50 divided by 10 (a
        /// draw of -30 gives -3.0), dropMoveY lies between -10 and -5, and the spin lies between
        /// -0.1 and 0.1 per frame. It then switches Update to the falling path for 90 frames.
        /// </summary>
        public void Drop()
        {
            
            dropCounter.Start(90);
            dropMoveX = gameContainer.Random.Get(-80, 50) / 10.0f;
            dropMoveY = gameContainer.Random.Get(-100, -50) / 10.0f;
            dropMoveRotate = gameContainer.Random.Get(-10, 10) / 100.0f;

            isDrop = true;
        }

        /// <summary>
        /// The rifle is told about the hit before the base class applies the damage.
        /// </summary>
        public override void Damage(float damage)
        {
            energyRifle.Damage();
            base.Damage(damage);
        }

        /// <summary>
        /// Each hit the base check confirms also makes the rifle spawn a charge-break effect at the
        /// bullet's position. The three collision overrides differ only in how the hit point is
        /// given.
        /// </summary>
        public override bool CollisionCheckMachingun(MachinegunBullet bullet)
        {
            bool r = base.CollisionCheckMachingun(bullet);
            if (r)
                energyRifle.CreateChargeBreakEffect(bullet.X, bullet.Y);
            return r;
        }

        public override bool CollisionCheckShotgun(ShotgunBullet bullet)
        {
            bool r = base.CollisionCheckShotgun(bullet);
            if ( r )
                energyRifle.CreateChargeBreakEffect(bullet.X, bullet.Y);
            return r;
        }

        public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
        {
            bool r = base.CollisionCheckRifle(rifleBulletX, rifleBulletY);
            if (r)
                energyRifle.CreateChargeBreakEffect(rifleBulletX, rifleBulletY);
            return r;
        }
    }

    

    /// <summary>
    /// X, Y and Rotate are stored in both sprites. The part carries up to MissileMax missiles,
    /// which Update repositions along its body until they are fired.
    /// </summary>
    public class EnemyB03_MissileLuncher : EnemyLittleFlyer
    {
        ImageChain image = null;
        ImageChain imageDamage = null;
        float destroyedRotate = 0.0f;

        Status status;
        LimitCounter statusCounter = null;

        LimitCounter dropCounter = null;
        float dropMoveY = 0.0f;
        float dropMoveX = 0.0f;
        float dropMoveRotate = 0.0f;
        bool isDrop;

        /// <summary>
        /// One slot per missile. A slot becomes null once its missile is fired, and every loop
        /// skips null slots.
        /// </summary>
        List<EnemyMissile> missiles = null;
        /// <summary>
        /// Number of missiles built in the constructor, and the bound of every loop over missiles.
        /// </summary>
        static int MissileMax = 8;

        LimitCounter explodeCounter = null;

        enum Status
        {
            In,
            Move,
            Fire,
            Out,
        }

        public override ScoreType ScoreType
        {
            get { return ScoreType.Score_500; }
        }

        /// <summary>
        /// Backed by the sprites' draw area, so the parameterless Draw picks these values up
        /// directly.
        /// </summary>
        public override float X
        {
            get{ return image.DrawArea.X; }
            protected set {
                image.DrawArea.X = value;
                imageDamage.DrawArea.X = value;
            }
        }
        public override float Y
        {
            get{ return image.DrawArea.Y; }
            protected set {
                image.DrawArea.Y = value;
                imageDamage.DrawArea.Y = value;
            }
        }
        public override float Rotate
        {
            get{ return image.Rotate; }
            protected set {
                image.Rotate = value;
                imageDamage.Rotate = value;
            }
        }

        public EnemyB03_MissileLuncher(GameContainer container, IStageListener listener, Player.Player player, float angle)
            : base(container, listener,player)
        {
            image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss34);
            // The sprite uses frame 6 of a 128 by 32 frame grid on the shared sheet and rotates
            // around (24, 17).
            image.Frame.Width = 128;
            image.Frame.Height = 32;
            image.Frame.Index = 6;
            image.Hotspot.X = 24.0f;
            image.Hotspot.Y = 17.0f;

            imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss34Damage);
            imageDamage.Frame.Width = 128;
            imageDamage.Frame.Height = 32;
            imageDamage.Frame.Index = 6;
            imageDamage.Hotspot.X = 24.0f;
            imageDamage.Hotspot.Y = 17.0f;

            heavyWaitForShock = 0.95f;
            hp = hpMax = 250.0f;

            status = Status.In;
            statusCounter = new LimitCounter();
            statusCounter.Start();

            isDrop = false;

            dropCounter = new LimitCounter();

            explodeCounter = new LimitCounter();

            // Rotate is set before the missiles are built, because each missile's heading is
            // Rotate minus π/2.
            this.Rotate = angle;

            missiles = new List<EnemyMissile>();
            for (int i = 0; i < MissileMax; i++)
            {
                // Missiles start at the origin and are registered with the stage as separate
                // enemies; Update then moves them onto the launcher.
                EnemyMissile m = new EnemyMissile(gameContainer, 0.0f, 0.0f, Rotate - (float)Math.PI / 2.0f, stageListener, this.player, false);
                stageListener.CreateEnemy(m);
                missiles.Add(m);
            }
        }

        public override void Draw(int frame, StageEnvironment environment)
        {
            if (!IsAlive)
            {
                image.Color.Red = (int)(100.0f * environment.BlueLight.Value);
                image.Color.Green = (int)(100.0f * environment.GreenLight.Value);
                image.Color.Blue = (int)(100.0f * environment.BlueLight.Value);
            }
            image.Draw();

            // Same damage flash as the other parts, drawn at the sprite's own stored position.
            if (!damageLimitCount.IsFinish)
            {
                imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255.0f);
                imageDamage.Draw();
            }

            foreach( var it in childEnemys )
            {
                it.Draw(frame, environment);
            }

        }

        public void PositionUpdate(float x, float y)
        {
            this.X = x;
            this.Y = y;
        }

        public override void Update(int frame, StageEnvironment environment)
        {
            base.Update(frame, environment);

            if (isDrop)
            {
                X += dropMoveX;
                Y += dropMoveY;
                // Gravity here is 0.3 per frame, so a starting dropMoveY of -6 turns around after
                // twenty frames.
                dropMoveY += 0.3f;

                this.Rotate += dropMoveRotate * (1.0f - dropCounter.Ratio);

                if (!dropCounter.IsFinish)
                {
                    dropCounter.Update();

                    if (gameContainer.Random.Get(0, 30) == 0)
                    {
                        destroyedCounter.Start(30);
                        stageListener.CreateEffect(new BreakExplodeEffect(gameContainer, X, Y, 10, gameContainer.Random.Get(300, 1000) / 100.0f));
                        gameContainer.Resouce.SoundExplosion.Play();
                    }

                    // When the 90-frame fall ends, every missile still held is destroyed along
                    // with the part.
                    if (dropCounter.IsFinish)
                    {
                        stageListener.CreateEffect(new BreakExplodeEffect(gameContainer, X, Y, 10, gameContainer.Random.Get(300, 1000) / 100.0f));
                        gameContainer.Resouce.SoundExplosion.Play();
                        IsFinish = true;

                        for (int i = 0; i < MissileMax; i++)
                        {
                            EnemyMissile m = missiles[i];
                            if (m == null) continue;
                            m.Destroyed();
                        }

                    }
                }
            }
            else
            {
                if (!destroyedCounter.IsFinish)
                {
                    destroyedRotate += 0.003f;
                    this.Y += (destroyedCounter.Count - destroyedCounter.Count) / 20.0f;
                    image.Rotate += destroyedRotate;
                }
            }

            // Each held missile sits len pixels along the launcher's heading, where len is 25 + 9
            // i: slot 0 is 25 out and slot 7 is 88. It is shifted 20 down in Y and pointed at
            // Rotate minus π/2.
            for (int i = 0; i < MissileMax; i++)
            {
                EnemyMissile m = missiles[i];
                if (m == null) continue;
                int len = 25 + i * 9;
                float mx = (float)Math.Cos(Rotate)*len + X;
                float my = (float)Math.Sin(Rotate)*len + Y;
                m.SetPosition(mx, my + 20.0f, Rotate - (float)Math.PI / 2.0f);
            }

            if (!IsAlive && destroyedCounter.IsFinish )
            {
                if (gameContainer.Random.Get(0, 30) == 0) destroyedCounter.Start(gameContainer.Random.Get(5, 10));
            }

            explodeCounter.Update();
            if (!explodeCounter.IsFinish && gameContainer.Random.Get(0, 10) == 0)
            {
                gameContainer.Resouce.SoundExplosion.Play();

                // The launcher's explosions scatter up to 20 pixels toward positive X and up to
                // 100 toward negative Y from its position.
                float x = gameContainer.Random.Get(0, 20) + X;
                float y = gameContainer.Random.Get(-100, 0) + Y;

                for (int i = 0; i < gameContainer.Random.Get(3, 6); i++)
                {
                    stageListener.CreateEffect(new BreakMiniExplodeEffect(gameContainer, x, y, gameContainer.Random.Get(300, 1000) / 100.0f));
                }
            }
        }

        /// <summary>
        /// Fires the lowest-index missile still held, clears its slot so Update stops moving it,
        /// and returns true. With every slot empty it returns false, so eight calls empty the
        /// launcher.
        /// </summary>
        public bool Fire()
        {
            for (int i = 0; i < MissileMax; i++)
            {
                EnemyMissile m = missiles[i];
                if (m == null) continue;
                m.Fire();
                missiles[i] = null;
                return true;
            }

            return false;
        }

        protected override float LifeDrawPointX
        {
            get { return X; }
        }

        protected override float LifeDrawPointY
        {
            get { return Y; }
        }

        /// <summary>
        /// Unloads only the missiles still held; fired ones are no longer referenced here.
        /// </summary>
        public override void Unload()
        {
            for (int i = 0; i < MissileMax; i++)
            {
                if (missiles[i] != null) missiles[i].Unload();
            }
        }

        public override void Destroyed()
        {
            explodeCounter.Start(100);
        }

        public void Drop()
        {
            dropCounter.Start(90);
            dropMoveX = gameContainer.Random.Get(-80, 50) / 10.0f;
            dropMoveY = gameContainer.Random.Get(-100, -50) / 10.0f;
            dropMoveRotate = gameContainer.Random.Get(-10, 10) / 100.0f;

            isDrop = true;
        }

        /// <summary>
        /// Hits are tested as a point against the sprite through CollisionCheck, instead of through
        /// the base class checks.
        /// </summary>
        public override bool CollisionCheckMachingun(MachinegunBullet bullet)
        {
            return CollisionCheck.ObjectOnPoint(image, bullet.X, bullet.Y);
        }

        public override bool CollisionCheckShotgun(ShotgunBullet bullet)
        {
            return CollisionCheck.ObjectOnPoint(image, bullet.X, bullet.Y);
        }

        public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
        {
            return CollisionCheck.ObjectOnPoint(image, rifleBulletX, rifleBulletY);
        }
    }

    /// <summary>
    /// One sprite with no damage overlay. It spins 0.3 radians each frame while attached and is
    /// excluded from missile lock.
    /// </summary>
    public class EnemyB03_Tire : EnemyLittleFlyer
    {
        ImageChain image = null;
        float destroyedRotate = 0.0f;

        Status status;
        LimitCounter statusCounter = null;

        LimitCounter dropCounter = null;
        float dropMoveY = 0.0f;
        float dropMoveX = 0.0f;
        float dropMoveRotate = 0.0f;
        bool isDrop;

        enum Status
        {
            In,
            Move,
            Fire,
            Out,
        }

        public override ScoreType ScoreType
        {
            get { return ScoreType.Score_500; }
        }

        public override float X
        {
            get
            {
                return image.DrawArea.X;
            }
            protected set
            {
                image.DrawArea.X = value;
            }
        }
        public override float Y
        {
            get
            {
                return image.DrawArea.Y;
            }
            protected set
            {
                image.DrawArea.Y = value;
            }
        }
        public override float Rotate
        {
            get
            {
                return image.Rotate;
            }
            protected set
            {
                image.Rotate = value;
            }

        }

        public override bool IsCanMissileLock { get { return false; } }

        public EnemyB03_Tire(GameContainer container, IStageListener listener, Player.Player player)
            : base(container, listener, player)
        {
            // The sprite is a 64 by 64 cut at (192, 320) that rotates around its centre.
            image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss34);
            image.SourceArea.Left = 192.0f;
            image.SourceArea.Top = 320.0f;
            image.SourceArea.Width = 64.0f;
            image.SourceArea.Height = 64.0f;
            image.DrawArea.Width = 64.0f;
            image.DrawArea.Height = 64.0f;
            image.Hotspot.X = 32.0f;
            image.Hotspot.Y = 32.0f;

            heavyWaitForShock = 0.95f;
            // 150 hp, less than the launcher's 250 and the Lazer part's 500.
            hp = hpMax = 150.0f;

            status = Status.In;
            statusCounter = new LimitCounter();
            statusCounter.Start();

            isDrop = false;

            dropCounter = new LimitCounter();
        }

        public override void Draw(int frame, StageEnvironment environment)
        {
            if (!IsAlive)
            {
                image.Color.Red = (int)(100.0f * environment.BlueLight.Value);
                image.Color.Green = (int)(100.0f * environment.GreenLight.Value);
                image.Color.Blue = (int)(100.0f * environment.BlueLight.Value);
            }
            image.Draw();
            foreach (var it in childEnemys)
            {
                it.Draw(frame, environment);
            }

        }

        public void PositionUpdate(float x, float y)
        {
            this.X = x;
            this.Y = y;
        }

        public override void Update(int frame, StageEnvironment environment)
        {
            base.Update(frame, environment);

            if (isDrop)
            {
                X += dropMoveX;
                Y += dropMoveY;
                dropMoveY += 0.3f;

                this.Rotate += dropMoveRotate * (1.0f - dropCounter.Ratio);

                if (!dropCounter.IsFinish)
                {
                    dropCounter.Update();

                    if (gameContainer.Random.Get(0, 30) == 0)
                    {
                        destroyedCounter.Start(30);
                        stageListener.CreateEffect(new BreakExplodeEffect(gameContainer, X, Y, 10, gameContainer.Random.Get(300, 1000) / 100.0f));
                        gameContainer.Resouce.SoundExplosion.Play();
                    }

                    if (dropCounter.IsFinish)
                    {
                        stageListener.CreateEffect(new BreakExplodeEffect(gameContainer, X, Y, 10, gameContainer.Random.Get(300, 1000) / 100.0f));
                        gameContainer.Resouce.SoundExplosion.Play();
                        IsFinish = true;
                    }
                }
            }
            else
            {

                // Constant spin while attached; at 0.3 radians a frame, one turn takes about 21
                // frames.
                this.Rotate += 0.3f;

                if (!destroyedCounter.IsFinish)
                {
                    destroyedRotate += 0.003f;
                    this.Y += (destroyedCounter.Count - destroyedCounter.Count) / 20.0f;
                    image.Rotate += destroyedRotate;
                }
            }

            // As with the other parts, a dead part restarts destroyedCounter now and then for 5 to
            // 10 frames.
            if (!IsAlive && destroyedCounter.IsFinish)
            {
                if (gameContainer.Random.Get(0, 30) == 0) destroyedCounter.Start(gameContainer.Random.Get(5, 10));
            }
        }

        protected override float LifeDrawPointX
        {
            get { return X; }
        }

        protected override float LifeDrawPointY
        {
            get { return Y; }
        }

        /// <summary>
        /// Holds nothing that needs releasing.
        /// </summary>
        public override void Unload()
        {
        }

        /// <summary>
        /// Destruction gives an immediate blast here: one sound and a loop of small explosions at
        /// the centre, with the loop bound drawn again on every pass.
        /// </summary>
        public override void Destroyed()
        {
            gameContainer.Resouce.SoundExplosion.Play();

            for (int i = 0; i < gameContainer.Random.Get(4, 6); i++)
            {
                stageListener.CreateEffect(new BreakMiniExplodeEffect(gameContainer, X, Y, gameContainer.Random.Get(300, 1000) / 100.0f));
            }
        }

        /// <summary>
        /// Same random throw as the other parts. With gravity at 0.3, a dropMoveY of -10 reverses
        /// after about 33 frames, well within the 90-frame fall.
        /// </summary>
        public void Drop()
        {
            dropCounter.Start(90);
            dropMoveX = gameContainer.Random.Get(-80, 50) / 10.0f;
            dropMoveY = gameContainer.Random.Get(-100, -50) / 10.0f;
            dropMoveRotate = gameContainer.Random.Get(-10, 10) / 100.0f;

            isDrop = true;
        }

    }
}

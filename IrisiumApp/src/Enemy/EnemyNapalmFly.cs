/*
 * Drives a small napalm flyer that flies left from its spawn point, speeds up and spins. When its
 * center enters a box around the player, it destroys itself and deals 50 damage. The constructor
 * randomizes its heading and spin. Update runs four steps in order: the sink-and-spin of a
 * destruction already under way, then flight, then the contact test, then the off-screen test. The
 * X, Y and Rotate setters write both the normal image and the damage image, so the two always draw
 * in the same place. Damage knocks it back to the right with a new random heading, then passes the
 * hit to the base class.
 */
namespace IrisiumApp.Enemy
{
    using Irisium;
    using IrisiumApp.Container;
    using IrisiumApp.Enemy.Weapon;
    using IrisiumApp.Stage;
    using IrisiumApp.Player;

    public class EnemyNapalmFly : EnemyBomb
    {
        // 描画オブジェクトとステータス
        private ImageChain image;
        /// <summary>
        /// Uses the same frame and hotspot as image but comes from the damage sheet. Draw lays it
        /// over the body with a fading alpha while damageLimitCount runs.
        /// </summary>
        private ImageChain imageDamage;
        private float destroyedRotate;

        // 動作ロジック
        private LimitCounter statusCounter;

        // 進行方向
        private float moveY;
        private float moveX;

        private float rotateSpeed;

        public override ScoreType ScoreType
        {
            get
            {
                return ScoreType.None;
            }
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
                imageDamage.DrawArea.X = value;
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
                imageDamage.DrawArea.Y = value;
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
                imageDamage.Rotate = value;
            }
        }

        public EnemyNapalmFly(GameContainer container, float x, float y, IStageListener listener, Player player)
            : base(container, listener, player)
        {
            // 描画オブジェクトとステータス設定
            image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittle);
            image.Frame.Width = 64;
            image.Frame.Height = 64;
            image.Frame.Index = 10;
            image.Hotspot.X = 32;
            image.Hotspot.Y = 32;
            imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittleDamage);
            imageDamage.Frame.Width = 64;
            imageDamage.Frame.Height = 64;
            imageDamage.Frame.Index = 10;
            imageDamage.Hotspot.X = 32;
            imageDamage.Hotspot.Y = 32;

            heavyWaitForShock = 0.95f;
            

            // 位置情報
            X = x;
            Y = y;

            // ライフ
            hp = hpMax = 30;

            // ステータス情報
            statusCounter = new LimitCounter();
            statusCounter.Start();

            // 進行方向
            moveY = gameContainer.Random.Get(-20, 20) / -10f;
            // Vertical speed, set on the line above, is a draw from Get(-20, 20) divided by -10; a
            // draw of 15 gives -1.5 per frame. Horizontal speed is always negative: a draw of 40
            // from Get(30, 50) gives -4.
            moveX = gameContainer.Random.Get(30, 50) / -10f;
            rotateSpeed = gameContainer.Random.Get(20, 70) / 100f;
        }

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
                // Alpha follows the counter's ratio; a ratio of 0.5 gives (int)127.5 = 127.
                imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255);
                imageDamage.Draw();
            }
        }

        public override void Update(int frame, StageEnvironment environment)
        {
            base.Update(frame, environment);

            if (!destroyedCounter.IsFinish)
            {
                destroyedRotate += 0.003f;
                // Once a destruction is under way it sinks (Max - Count) / 30 pixels per frame;
                // Max 40 and Count 10 give 1 pixel. Only image gets the extra spin here.
                Y += (destroyedCounter.Max - destroyedCounter.Count) / 30f;
                image.Rotate += destroyedRotate;
            }

            // 動作型－＝＝＝＝＝＝＝＝
            X += moveX;
            Y += moveY;
            // Acceleration stops once moveX reaches -10. Starting from -4, it takes about 20 steps
            // of -0.3.
            if (moveX > -10) moveX -= 0.3f;

            Rotate += rotateSpeed;

            // プレイヤーとの当たり判定
            if (player.IsAlive && IsAlive)
            {
                // The box is 40 wide and 70 tall, starting 20 left of and 30 above the player's
                // position. Only this enemy's center point is tested against it.
                if (CollisionCheck.RectangleOnPoint(player.X - 20, player.Y - 30, 40, 70, X, Y))
                {
                    Destroyed();
                    player.Damage(50);
                }
            }

            // 画面外判定
            if ((X < -100)
                || (X > gameContainer.WindowWidth + 100)
                || (Y < -100)
                || (Y > gameContainer.WindowHeight + 100))
            {
                IsFinish = true;
            }
        }

        #region 位置情報
        protected override float LifeDrawPointX
        {
            get { return X; }
        }
        protected override float LifeDrawPointY
        {
            get { return Y; }
        }
        #endregion

        public override void Damage(float damage)
        {
            // A hit sets horizontal speed to +1, so it recoils right. The -0.3 per frame in Update
            // pulls it back left, past -10 after about 37 frames.
            moveX = 1;
            moveY = gameContainer.Random.Get(-30, 30) / -10f;
            rotateSpeed = gameContainer.Random.Get(20, 70) / 100f;
            base.Damage(damage);
        }

        public override void Unload()
        {
        }
    }
}

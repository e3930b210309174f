/*
 * Drives a flyer that carries a napalm enemy. It enters from the right, then moves left on a curve
 * that grows in Y, and throws the napalm once X drops below 450. The constructor creates the
 * napalm and registers it with the stage as a separate enemy. Each frame Update pins it to an
 * offset from this body until it is thrown once, after which the reference is cleared. If this
 * flyer is destroyed first, the napalm is destroyed with it. Movement runs only while the flyer is
 * alive; knockback, the destruction sink and the off-screen test run every frame.
 */
namespace IrisiumApp.Enemy
{
    using Irisium;
    using IrisiumApp.Container;
    using IrisiumApp.Enemy.Weapon;
    using IrisiumApp.Stage;

    public class EnemyP02_Down : EnemyLittleFlyer
    {
        // 描画オブジェクトとステータス
        private ImageChain image;
        private ImageChain imageDamage;
        private float destroyedRotate;
        private EnemyNapalm napalm;

        // 動作ロジック
        private Status status;
        private LimitCounter statusCounter;

        // 進行方向
        private float moveX;
        private float moveY;

        private enum Status
        {
            In,
            Active,
            Out,
        }

        public override ScoreType ScoreType
        {
            get
            {
                return ScoreType.Score_50;
            }
        }

        /// <summary>
        /// The napalm's mount point, 10 left of this body and 5 lower in Y.
        /// </summary>
        private float napalmEquipX
        {
            get { return X - 10; }
        }
        private float napalmEquipY
        {
            get { return Y - 5; }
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
            }
        }

        public EnemyP02_Down(GameContainer container, float x, float y, IStageListener listener, Player.Player player)
            : base(container, listener, player)
        {
            // 描画オブジェクトとステータス設定
            image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittle);
            image.Frame.Width = 64;
            image.Frame.Height = 64;
            image.Hotspot.X = 32;
            image.Hotspot.Y = 32;

            image.Frame.Index = 6;

            imageDamage = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittleDamage);
            imageDamage.Frame.Width = 64;
            imageDamage.Frame.Height = 64;
            imageDamage.Hotspot.X = 32;
            imageDamage.Hotspot.Y = 32;

            imageDamage.Frame.Index = 6;

            // 位置情報
            X = x;
            Y = y;

            heavyWaitForShock = 0.95f;
            // ライフ
            if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
            {
                hp = hpMax = 15;
            }
            else
            {
                hp = hpMax = 15;
            }

            // ステータス情報
            status = Status.In;
            statusCounter = new LimitCounter();
            statusCounter.Start();

            // 破片
            napalm = new EnemyNapalm(gameContainer, x, y, listener, player);
            // Registered with the stage as its own enemy; this class only places it, throws it or
            // destroys it.
            stageListener.CreateEnemy(napalm);


            moveY = 0;
            moveX = 1;
        }

        public override  void Draw(int frame, StageEnvironment environment)
        {
            SetDefaultColor(image, environment);
            image.Draw();

            foreach (Enemy e in childEnemys)
            {
                e.Draw(frame, environment);
            }

            if (!damageLimitCount.IsFinish)
            {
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
                Y += (destroyedCounter.Max - destroyedCounter.Count) / 30f;
                image.Rotate += destroyedRotate;
            }

            if (IsAlive)
            {
                switch (status)
                {
                    case Status.In:
                        // Hard adds a -4 shift to the 10% easing toward 700; from 800 it moves to
                        // 786 instead of 790.
                        if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard) 
                            X = ((700 - X) * 0.1f) + X - 4;
                        else
                            X = ((700 - X) * 0.1f) + X;
                        // A start left of 705 becomes Active on the first frame.
                        if (X < 705) status = Status.Active;

                        break;
                    case Status.Active:
                        if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
                            X -= 2.5f;
                        else
                            X -= 2;

                        // Below x 600 both speeds grow by 0.03 per frame. After 100 such frames
                        // moveY is 3 and moveX is 4, so Y grows faster and faster while the
                        // leftward speed also rises.
                        if (X < 600)
                        {
                            if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
                            {
                                moveY += 0.03f;
                                moveX += 0.03f;
                            }
                            else
                            {
                                moveY += 0.03f;
                                moveX += 0.03f;
                            }
                            Y += moveY;
                            X -= moveX;
                        }

                        break;
                    case Status.Out:
                        break;
                }
            }

            X += ShockPowerX;
            Y += ShockPowerY;


            // 画面外判定
            if((Y < -50) || (Y > gameContainer.WindowHeight + 50))
            {
                // Only Y is tested, with a 50-pixel margin, so leaving by the left or right edge
                // does not end it.
                IsFinish = true;
            }

            if (napalm != null)
            {
                // Below x 450 the napalm is thrown and the reference cleared, so the throw happens
                // only once.
                if (X < 450)
                {
                    napalm.ThrowForP02(napalmEquipX, napalmEquipY);
                    napalm = null;
                }
                else
                {
                    napalm.Equip(napalmEquipX, napalmEquipY);
                }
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

        public override void Destroyed()
        {
            base.Destroyed();
            // A napalm still held dies with its carrier; one already thrown is left alone.
            if (napalm != null)
            {
                napalm.Destroyed();
                napalm = null;
            }
        }

        public override void Unload()
        {
        }
    }
}

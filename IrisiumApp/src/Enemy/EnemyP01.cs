/*
 * Drives a flyer that moves left across the screen and then drifts back while charging its energy
 * gun, together with an armor shell that rides on it. EnemyP01 is a small state machine. In brings
 * it onto the screen, and Forward moves it left to a random turn point. Up and Down first drift it
 * vertically, and every path ends in Back, the only state that fires. The constructor creates the
 * armor and adds it to childEnemys. The armor then copies the body's X, Y and Rotate during its
 * own Update. Game level Hard changes the entry speed, the fire rate and the armor's HP.
 */
namespace IrisiumApp.Enemy
{
    using Irisium;
    using IrisiumApp.Container;
    using IrisiumApp.Enemy.Weapon;
    using IrisiumApp.Stage;

    public class EnemyP01 : EnemyLittleFlyer
    {
        // 描画オブジェクトとステータス
        private ImageChain image;
        private float destroyedRotate;
        private Status status;

        // 動作ロジック
        private LimitCounter statusCounter;

        // 進行方向
        private float moveX;
        private float moveY;

        // 武器
        private EnergyGun energyGun;

        // アーマー
        private EnemyP01_Armor armor;

        #region ステータス遷移
        /// <summary>
        /// The caller picks the start state. Up and Down also set the initial vertical speed in the
        /// constructor.
        /// </summary>
        public enum Status
        {
            In,
            Forward,
            Back,
            Up,
            Down,
        }
        #endregion

        public override ScoreType ScoreType
        {
            get
            {
                return ScoreType.Score_50;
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

        public EnemyP01(GameContainer container, float x, float y, IStageListener listener, Player.Player player)
            : this(container, x, y, listener, player, Status.In)
        {
        }

        public EnemyP01(GameContainer container, float x, float y, IStageListener listener, Player.Player player, Status startStatus)
            : base(container, listener, player)
        {
            // 描画オブジェクトとステータス設定
            image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittle);
            image.Frame.Width = 64;
            image.Frame.Height = 64;
            image.Hotspot.X = 32;
            image.Hotspot.Y = 32;

            // 位置情報
            X = x;
            Y = y;



            //モーション
            image.Frame.Index = 8;

            heavyWaitForShock = 0.95f;
            // ライフ
            hp = hpMax = 50;

            // ステータス情報
            status = startStatus;
            statusCounter = new LimitCounter();
            statusCounter.Start();



            // アーマーを作成
            armor = new EnemyP01_Armor(container, x, y, listener, this, this.player);
            // The armor gets this body so it can follow its pose. Adding it to childEnemys makes
            // Draw render it after, and so over, the body image.
            childEnemys.Add(armor);



            // 進行方向
            if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
            {
                // Hard doubles the leftward speed, -3 per frame instead of -1.5.
                moveX = -3;
            }
            else
            {
                moveX = -1.5f;
            }

            // Only Up (-5) and Down (+5) start with vertical speed; every other start state is
            // level.
            switch (status)
            {
                case Status.Up:
                    moveY = -5;
                    break;
                case Status.Down:
                    moveY = 5;
                    break;
                default:
                    moveY = 0;
                    break;
            }

            // 武器を作成
            energyGun = new EnergyGun(gameContainer, this, -30, 0, listener, player);


        }

        public override void Draw(int frame, StageEnvironment environment)
        {
            SetDefaultColor(image, environment);
            image.Draw();

            foreach (Enemy e in childEnemys)
            {
                e.Draw(frame, environment);
            }
            // The gun is drawn last, on top of both body and armor.
            energyGun.Draw(frame);

        }

        public override void Update(int frame, StageEnvironment environment)
        {
            base.Update(frame, environment);

            // エネルギーガンの更新
            energyGun.Update(frame);

            if (!destroyedCounter.IsFinish)
            {
                destroyedRotate += 0.003f;
                Y += (destroyedCounter.Max - destroyedCounter.Count) / 30f;
                image.Rotate += destroyedRotate;
            }

            // 動作型－＝＝＝＝＝＝＝＝
            switch (status)
            {
                case Status.In:
                    // On Hard, In moves at the constant moveX. Otherwise X closes 10% of its
                    // distance to 700 each frame: from 800 it goes to 790, and it drops below 705
                    // after 29 frames.
                    if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
                        X += moveX;
                    else
                        X = ((700 - X) * 0.1f) + X;

                    // A spawn point already left of 705 switches to Forward on the first frame.
                    if (X < 705) status = Status.Forward;

                    break;
                case Status.Forward:
                    X += moveX;
                    // The threshold is redrawn every frame, so the turn point falls somewhere
                    // between about 250 and 350.
                    if (X < 350 - gameContainer.Random.Get(0,100))
                    {
                        status = Status.Back;
                    }

                    break;
                case Status.Back:
                    // Leftover vertical speed loses 5% per frame. moveX grows by 0.05 until it
                    // reaches 1, so the enemy slows, stops and drifts right. From -1.5 this takes
                    // 50 frames; from -3 it takes 80.
                    moveY *= 0.95f;
                    X += moveX;
                    Y += moveY;
                    if (moveX < 1) moveX += 0.05f;

                    break;
                // Up and Down change only Y here. moveX ramps toward 1 but is not applied until
                // Back.
                case Status.Up:
                    if (moveX < 1) moveX += 0.05f;
                    Y += moveY;
                    moveY *= 0.98f;
                    // Up ends when Y drops below a random value of about 240 to 340, or when the
                    // speed has decayed from -5 by 2% per frame to under 0.01 in size.
                    if (Y < 340 - gameContainer.Random.Get(0, 100) || Math.Abs(moveY) < 0.01f)
                    {
                        status = Status.Back;
                    }
                    break;
                case Status.Down:
                    if (moveX < 1) moveX += 0.05f;
                    moveY *= 0.98f;
                    Y += moveY;
                    // The test is Y above 140 minus up to 100, so a start with Y greater than 140
                    // turns to Back on the first frame.
                    if (Y > 140 - gameContainer.Random.Get(0, 100) || Math.Abs(moveY) < 0.01f)
                    {   
                        status = Status.Back;
                    }
                    break;
            }

            // Knockback is added after the state's own motion, in every state.
            X += ShockPowerX;
            Y += ShockPowerY;

            int check;

            // A fresh divisor is drawn every frame: 20 to 50 on Hard, 50 to 100 otherwise.
            if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
                check = gameContainer.Random.Get(20, 50);
            else
                check = gameContainer.Random.Get(50, 100);

            // Charging starts only in Back, on a frame that is a multiple of that frame's divisor;
            // frame 120 with a draw of 60 fires.
            if (frame % check == 0 && status == Status.Back)
            {
                energyGun.ChargeStart();
            }



            // 画面外判定
            if (status != Status.In && ((X < -100)
                || (X > gameContainer.WindowWidth + 100)
                || (Y < -100)
                || (Y > gameContainer.WindowHeight + 100)))
            {
                // The In state is exempt from the test above, so an enemy placed beyond the
                // 100-pixel margin is not removed while it comes in.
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

        public override void Unload()
        {
            // The body created the gun and the armor, so it unloads both.
            energyGun.Unload();
            armor.Unload();
        }
    }

    /// <summary>
    /// An armor shell with its own HP that scores nothing. It copies its body's pose every frame
    /// and shows a more damaged frame as its HP falls.
    /// </summary>
    public class EnemyP01_Armor : Enemy
    {
        // 描画オブジェクト
        private ImageChain image;

        // 装着機体
        private Enemy body;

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

        public EnemyP01_Armor(GameContainer container, float x, float y, IStageListener listener, Enemy body, Player.Player player)
            : base(container, listener, player)
        {
            // 描画オブジェクトとステータス設定
            image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittle);
            image.Frame.Width = 64;
            image.Frame.Height = 64;
            image.Frame.Index = 1;
            image.Hotspot.X = 32;
            image.Hotspot.Y = 32;

            // 位置情報
            X = x;
            Y = y;

            // ライフ
            if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
            {
                // Hard gives the armor three times the HP.
                hp = hpMax = 300;
            }
            else
            {
                hp = hpMax = 100;
            }


            // 装着機体情報
            this.body = body;

            // ボディ色
            bodyColorType = BodyColorType.Green;

            // アーマー
            IsAmmor = true;
        }

        public override void Draw(int frame, StageEnvironment environment)
        {
            // The frame runs from 16 at full HP up to 23 at none; hpRatio 0.5 gives 16 + (int)3.5
            // = 19. This replaces the index set in the constructor before anything is drawn.
            image.Frame.Index = 16 + (int)((1 - hpRatio) * (16 - 9));

            SetDefaultColor(body, image, environment);
            image.Draw();
        }

        public override void Update(int frame, StageEnvironment environment)
        {
            base.Update(frame, environment);

            // Once dead the armor marks itself finished, but it still takes the body's pose this
            // frame.
            if (!IsAlive)
            {
                IsFinish = true;
            }

            // 機体の位置情報に合わせる
            Rotate = body.Rotate;
            X = body.X;
            Y = body.Y;
        }

        public override void Destroyed()
        {
            base.Destroyed();
        }

        public override void Unload()
        {
        }
    }
}

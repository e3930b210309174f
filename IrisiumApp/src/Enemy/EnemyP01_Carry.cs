/*
 * Drives an armored flyer that starts attached to a carrier and is positioned by it. The carrier
 * works through ICarrierBasedEnemy: it feeds the position with UpdatePosition, calls CastOff to
 * launch the flyer into an arcing Up move, or calls DestroyForBaseBreaked to make it fall and
 * bounce to destruction. After Up it moves left to a random turn point, then drifts back. It
 * charges its gun in both of those states. In Carry it has no motion of its own.
 */
namespace IrisiumApp.Enemy
{
    using Irisium;
    using IrisiumApp.Container;
    using IrisiumApp.Enemy.Weapon;
    using IrisiumApp.Stage;

    public class EnemyP01_Carry : EnemyLittleFlyer, ICarrierBasedEnemy
    {
        // 描画オブジェクトとステータス
        private ImageChain image;
        private float destroyedRotate;
        private Status status;

        // 動作ロジック
        private LimitCounter statusCounter;

        // 進行方向
        private float moveX;

        // 武器
        private EnergyGun energyGun;

        // アーマー
        private EnemyP01_Armor armor;

        // 落下状態時の情報
        private float upMoveX;
        private float upMoveY;

        private float dropMoveY;
        private float dropMoveX;

        private float dropRotate;

        private float dropBoundCount;
        private LimitCounter dropCounter;

        /// <summary>
        /// The floor for the Drop bounces, set 25 below the position it had when
        /// DestroyForBaseBreaked was called.
        /// </summary>
        private float groundY;

        #region ステータス遷移
        private enum Status
        {
            Carry,
            Up,
            Forward,
            Back,
            Drop,

        }
        #endregion

        public override ScoreType ScoreType
        {
            get
            {
                return ScoreType.Score_100;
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

        public EnemyP01_Carry(GameContainer container, IStageListener listener, Player.Player player)
            : base(container, listener, player)
        {
            // 描画オブジェクトとステータス設定
            image = new ImageChain(gameContainer.Screen, container.ChainRender.EnemySetLittle);
            image.Frame.Width = 64;
            image.Frame.Height = 64;
            image.Frame.Index = 8;
            image.Hotspot.X = 32;
            image.Hotspot.Y = 32;

            // 位置情報
            X = 0;
            Y = 0;

            heavyWaitForShock = 0.95f;
            // ライフ
            hp = hpMax = 50;

            // ステータス情報
            status = Status.Carry;
            statusCounter = new LimitCounter();
            statusCounter.Start();

            // アーマーを作成
            armor = new EnemyP01_Armor(container, 0, 0, listener, this, this.player);
            childEnemys.Add(armor);

            // 進行方向
            moveX = -1.5f;

            // 武器を作成
            energyGun = new EnergyGun(gameContainer, this, -30, 0, listener, player);

            dropCounter = new LimitCounter();
        }

        public override void Draw(int frame, StageEnvironment environment)
        {
            SetDefaultColor(image, environment);
            image.Draw();

            foreach (Enemy e in childEnemys)
            {
                e.Draw(frame, environment);
            }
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

            switch (status)
            {
                case Status.Up:
                    statusCounter.Update();
                    // Each frame's step is scaled by sin(Ratio·π), which is zero at both ends and
                    // largest at the midpoint, so the launch eases in and out. At Ratio 0.5 it
                    // moves a full upMoveX right and subtracts a full upMoveY from Y.
                    X += upMoveX * (float)Math.Sin(statusCounter.Ratio * Math.PI);
                    Y -= upMoveY * (float)Math.Sin(statusCounter.Ratio * Math.PI);
                    // The tilt rises to 1 and returns to 0 over the same arc.
                    Rotate = (float)Math.Sin(statusCounter.Ratio * Math.PI);

                    // Forward begins only after the 60 counts started by CastOff.
                    if (statusCounter.IsFinish) status = Status.Forward;
                    break;

                case Status.Forward:
                    X += moveX;
                    if (X < 350 - gameContainer.Random.Get(0, 100))
                    {
                        status = Status.Back;
                    }

                    break;

                case Status.Back:
                    X += moveX;
                    // Back never changes Y. moveX ramps from -1.5 to 1 in 50 frames, which turns
                    // the enemy around.
                    if (moveX < 1) moveX += 0.05f;
                    break;

                case Status.Drop:
                    statusCounter.Update();

                    // Each frame gravity adds 1 to the fall speed and the sideways drift loses 2%.
                    Y += dropMoveY;
                    X += dropMoveX;
                    dropMoveX *= 0.98f;
                    dropMoveY ++;
                    Rotate += dropRotate;

                    // Each ground contact clamps Y to groundY and spends one bounce. At zero the
                    // enemy is destroyed; otherwise it jumps again, lower.
                    if (Y > groundY)
                    {
                        Y = groundY;

                        dropBoundCount --;
                        if (dropBoundCount == 0) Destroyed();
                        else DropBound();

                    }

                    break;
            }

            X += ShockPowerX;
            Y += ShockPowerY;

            // The divisor is redrawn each frame from 50 to 100, and only Forward and Back can
            // fire.
            if (frame % gameContainer.Random.Get(50, 100) == 0 && (status == Status.Back || status == Status.Forward))
            {
                energyGun.ChargeStart();
            }



            // 画面外判定
            if (status != Status.Up && ((X < -100)
                || (X > gameContainer.WindowWidth + 100)
                || (Y < -100)
                || (Y > gameContainer.WindowHeight + 100)))
                {
                // Up is exempt from the test above, so leaving the margins during the launch arc
                // does not end it.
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
            energyGun.Unload();
            armor.Unload();
        }

        #region ICarrierBasedEnemy メンバ

        public void UpdatePosition(float x, float y, float rotate)
        {
            // Once it is dead the carrier stops moving it, so its destruction fall plays out from
            // where it was hit.
            if (IsAlive)
            {
                X = x;
                Y = y;
            }
        }

        public void CastOff()
        {
            // Both sizes are Get draws divided by 20: 2.5 to 5 for upMoveX and 1.5 to 7.5 for
            // upMoveY.
            upMoveX = gameContainer.Random.Get(50, 100) / 20f;
            upMoveY = gameContainer.Random.Get(30, 150) / 20f;

            status = Status.Up;
            statusCounter.Start(60);
        }

        public void DestroyForBaseBreaked()
        {
            status = Status.Drop;
            // The bounce count comes from Get(1, 3); DropBound uses it to size the first jump.
            dropBoundCount = gameContainer.Random.Get(1, 3);

            groundY = Y + 25;

            DropBound();

            Fire(60);
        }

        private void DropBound()
        {
            // The jump grows with the bounces left: 3 left gives -20, 2 gives -15, 1 gives -10.
            dropMoveY = -5 * dropBoundCount - 5;
            dropRotate = gameContainer.Random.Get(-50, 50) / 100f;
            // The sideways kick is the raw whole-number draw from Get(-5, 5).
            dropMoveX = gameContainer.Random.Get(-5, 5);
        }
        #endregion
    }
}

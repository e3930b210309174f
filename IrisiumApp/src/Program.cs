/*
 * Provides two on-screen helpers built on the Irisium image types. PadControl keeps a cursor that
 * shows once a stick or button is used and hides when the touch panel is touched. While shown,
 * each Update moves the cursor by the summed sticks, clamps it to the window, and spins and grows
 * a square around it. It also spawns trailing squares, and pulls the cursor toward the nearest
 * lockable enemy while L1 or R1 fires a machinegun or rifle. LoadProgressBar grows and fades in a
 * two-frame bar after Start, widens its fill from UpdateLoadedRatio, and is hidden by End.
 */
using Irisium;
using IrisiumApp;

namespace IrisiumApp
{
    public class PadControl
    {
        readonly Container.GameContainer container;
        /// <summary>
        /// Cursor position in window pixels, starting at the window centre.
        /// </summary>
        float cursorX, cursorY;
        /// <summary>
        /// Position before the latest active move, read by DragX/DragY; the constructor sets it
        /// equal to the cursor so the first drag is zero.
        /// </summary>
        float lastX, lastY;

        PadControlSquareManager squares;

        /// <summary>
        /// Angle in radians of the square around the cursor; stick motion adds to it and each
        /// active frame keeps 95% of it.
        /// </summary>
        float squareRotate;
        /// <summary>
        /// Extra scale in 0..1 added to the square's base scale of 0.5.
        /// </summary>
        float squareOverScale;
        Image image;
        ImageChain imageSquareBase;
        /// <summary>
        /// True while the gamepad is in use; gates cursor movement and cursor drawing.
        /// </summary>
        bool isActive;

        public float X { get { return cursorX; } }
        public float Y { get { return cursorY; } }
        /// <summary>
        /// Drag stays at its last value while inactive, because lastX/lastY are refreshed only on
        /// active frames.
        /// </summary>
        public float DragX { get { return cursorX - lastX; } }
        public float DragY { get { return cursorY - lastY; } }

        public PadControl(Container.GameContainer container)
        {
            this.container = container;

            cursorX = this.container.WindowWidth / 2f;
            cursorY = this.container.WindowHeight / 2f;
            lastX = cursorX;
            lastY = cursorY;

            // Cross cursor, centred on its hotspot and drawn with additive blending in the same
            // tint as the square.
            image = new Image(this.container.Screen, this.container.Resouce.HubCursorCross);
            image.Hotspot.Center();
            image.Color.Red = 100;
            image.Color.Green = 150;
            image.Color.Blue = 255;
            image.BlendMode = BlendMode.Add;
            image.Scale.X = 1f;
            image.Scale.Y = 1f;

            imageSquareBase = new ImageChain(container.Screen, this.container.ChainRender.HubCursorSquare);
            imageSquareBase.Hotspot.Center();
            imageSquareBase.Color.Red = 100;
            imageSquareBase.Color.Green = 150;
            imageSquareBase.Color.Blue = 255;

            // The trailing squares are updated and drawn every frame, even while the cursor is
            // inactive, so squares already started keep advancing after a touch.
            squares = new PadControlSquareManager(container);

            squareRotate = 0f;
            squareOverScale = 0f;

            isActive = false;
        }

        /// <summary>
        /// リソースの破棄
        /// </summary>
        public void Unload()
        {
            image.Unload();
        }

        /// <summary>
        /// Touch clears the flag; any stick past a 0.1 dead zone or any held button sets it. The
        /// touch test runs first, so when touch and pad input arrive in the same frame the pad
        /// wins.
        /// </summary>
        void ActiveCheck()
        {
            //パッドでON、タッチスクリーン操作でOFFする
            if (container.Screen.TouchPanel.Points.Count > 0) isActive = false;
            if (Math.Abs(container.Screen.Buttons.AnalogLeftX) > 0.1f) isActive = true;
            if (Math.Abs(container.Screen.Buttons.AnalogLeftY) > 0.1f) isActive = true;
            if (Math.Abs(container.Screen.Buttons.AnalogRightX) > 0.1f) isActive = true;
            if (Math.Abs(container.Screen.Buttons.AnalogRightY) > 0.1f) isActive = true;
            foreach (var x in container.Screen.Buttons.Buttons)
            {
                if (x.IsDown) isActive = true;
            }
        }

        public void Update(int frameCount, Player.Weapon.IWeapon weapon ,Enemy.EnemyCollection enemys)
        {
            ActiveCheck();
            squares.Update();
            // While inactive, cursor, rotation and over-scale are frozen; only the trailing
            // squares advance.
            if (!isActive) return;

            lastX = cursorX;
            lastY = cursorY;
            float mX, mY;
            // Left and right sticks add, so pushing both the same way doubles the speed. At the
            // 15x scale a stick value of 1.0 moves 15 px per frame, and both sticks move 30 px.
            mX = container.Screen.Buttons.AnalogLeftX + container.Screen.Buttons.AnalogRightX;
            mY = container.Screen.Buttons.AnalogLeftY + container.Screen.Buttons.AnalogRightY;

            mX *= 15f;
            mY *= 15f;

            cursorX += mX;
            cursorY += mY;
            // Rotation follows the summed motion: mX = 15, mY = 0 adds 0.375 rad, while mX = 15,
            // mY = -15 adds nothing.
            squareRotate += (mX + mY) / 40f;

            while (squareRotate > Math.PI * 4) squareRotate -= Math.PI * 2;
            while (squareRotate < Math.PI * -4) squareRotate -= Math.PI * -2;
            // After wrapping back inside about plus or minus 4 pi, the angle loses 5% per frame,
            // so the square spins back toward rest once the sticks are released.
            squareRotate *= 0.95f;

            // This uses the same sum as the rotation, so opposite diagonal input counts as still
            // here too. Growing 0.02 per frame, the scale reaches its cap of 1 after 50 frames of
            // fast motion.
            if (Math.Abs(mX + mY) > 0.5)
            {
                squareOverScale += 0.02f;
                if (squareOverScale > 1f)
                {
                    squareOverScale = 1f;
                }
            }
            else
            {
                // Without motion the over-scale shrinks 10% per frame toward 0, e.g. 1 becomes 0.9
                // and then 0.81.
                squareOverScale *= 0.9f;
            }

            //キューブ作成
            if (Math.Abs(squareRotate) > 0.1f && frameCount % 4 == 0) squares.Start(X, Y, squareRotate, squareOverScale);

            //画面から消えないように
            if (cursorX > container.WindowWidth) cursorX = container.WindowWidth;
            // The left edge stops at 300 px rather than 0, so the cursor never enters the leftmost
            // 300 px.
            if (cursorX < 300f) cursorX = 300f;
            if (cursorY < 0f) cursorY = 0f;
            if (cursorY > container.WindowHeight) cursorY = container.WindowHeight;

            //射撃中、半径100以内に敵がいたらカーソルを吸着
            Irisium.ButtonStatus msButtonL = container.Screen.Buttons.Get(Irisium.ButtonType.ButtonL1);
            Irisium.ButtonStatus msButtonR = container.Screen.Buttons.Get(Irisium.ButtonType.ButtonR1);
            bool isShotCheck = false;
            // Snapping needs motion under 3 px on each axis (stick below 0.2 at the 15x scale), L1
            // or R1 down, and a machinegun or rifle.
            if (Math.Abs(mX) < 3f && Math.Abs(mY) < 3f && (msButtonL.IsDown || msButtonR.IsDown))
            {
                if (weapon is Player.Weapon.Machinegun) { isShotCheck = true; }
                if (weapon is Player.Weapon.Rifle) { isShotCheck = true; }
            }

            if (isShotCheck)
            {
                // Starting at 1000 is harmless, because the < 100 test already limits it.
                float nearestDistance = 1000f;
                Enemy.Enemy nearestEnemy = null;
                foreach (Enemy.Enemy e in enemys)
                {
                    float ePosX = cursorX - e.X;
                    float ePosY = cursorY - e.Y;
                    float targetDist = Math.Sqrt(ePosX * ePosX + ePosY * ePosY);
                    // Dead or non-lockable enemies are skipped before any comparison, even though
                    // their distance has already been computed.
                    if (!e.IsAlive || !e.IsCanMissileLock) continue;
                    // Keeps the closest enemy under 100 px; because the test is strict, the first
                    // enemy found wins a tie.
                    if (targetDist < 100f && nearestDistance > targetDist)
                    {
                        nearestDistance = targetDist;
                        nearestEnemy = e;
                    }
                }
                if (nearestEnemy != null)
                {
                    // Moves 10% of the remaining gap each frame, so an enemy 50 px away pulls the
                    // cursor 5 px, then 4.5 px on the next frame.
                    cursorX += (nearestEnemy.X - cursorX) * 0.1f;
                    cursorY += (nearestEnemy.Y - cursorY) * 0.1f;
                }
            }
        }

        public void Draw()
        {
            // The cross and the base square appear only while active, but the trailing squares are
            // drawn every frame.
            if (isActive)
            {
                //カーソル
                image.Draw(cursorX, cursorY);
                //カーソルパーツ
                imageSquareBase.Scale.Set(0.5f + squareOverScale, 0.5f + squareOverScale);
                // Scale runs from 0.5 at rest to 1.5 at full over-scale, and the square is drawn
                // turned by an extra pi/4 (45 degrees).
                imageSquareBase.Rotate = squareRotate + Math.PI / 4f;
                imageSquareBase.Draw(cursorX, cursorY);
            }
            squares.Draw();
        }

        /// <summary>
        /// Moves the cursor without touching lastX/lastY, so DragX/DragY include this jump until
        /// the next active Update refreshes them.
        /// </summary>
        public void SetPoint(float x, float y)
        {
            cursorX = x;
            cursorY = y;
        }
    }

    /// <summary>
    /// リソースロード位置表示クラス
    /// </summary>
    public class LoadProgressBar
    {
        /// <summary>
        /// Both images use the same sheet: frame 0 is the back and frame 1 is the fill.
        /// </summary>
        private Image imageBack;
        private Image imageValue;

        readonly Container.GameContainer container;

        /// <summary>
        /// 進捗率
        /// </summary>
        float loadedRatio;

        /// <summary>
        /// Disable hides the bar, and In runs the grow-and-fade-in. Active has no update case, so
        /// the bar keeps what the In phase last set.
        /// </summary>
        enum Status
        {
            Disable,
            In,
            Active,
        }

        Status status;

        LimitCounter statusCounter;

        /// <summary>
        /// 実体化
        /// </summary>
        public LoadProgressBar(Container.GameContainer container)
        {
            this.container = container;

            // The bar graphic is 512 px wide with a 24 px left cap. This centres the 488 px fill
            // area and shifts it 20 px right. With the 850 px window, barX = (850 - 488) / 2 + 20 =
            // 201.
            float barX = (this.container.WindowWidth - (512 - 24)) / 2f + 20;

            // Hotspot (24, 32) is the end of the left cap and the vertical middle of the 64 px
            // frame, so the fill starts at barX and the bar is centred on y 440.
            imageBack = new Image(this.container.Screen, this.container.Resouce.LoadProgressBar);
            imageBack.Frame.Width = 512;
            imageBack.Frame.Height = 64;
            imageBack.Frame.Index = 0;
            imageBack.Hotspot.Set(24, 32);
            imageBack.DrawArea.X = barX;
            imageBack.Scale.X = 1f;
            imageBack.DrawArea.Y = 440;
            imageBack.BlendMode = BlendMode.Add;

            imageValue = new Image(this.container.Screen, this.container.Resouce.LoadProgressBar);
            imageValue.Frame.Width = 512;
            imageValue.Frame.Height = 64;
            imageValue.Frame.Index = 1;
            imageValue.Hotspot.Set(24, 32);
            imageValue.DrawArea.X = barX;
            imageValue.DrawArea.Y = 440;
            imageValue.Scale.X = 1f;
            imageValue.BlendMode = BlendMode.Add;

            loadedRatio = 0f;
            // The bar stays hidden until Start is called.
            status = Status.Disable;
            statusCounter = new LimitCounter();
        }

        /// <summary>
        /// リソースの破棄
        /// </summary>
        public void Unload()
        {
            imageBack.Unload();
            imageValue.Unload();
        }

        /// <summary>
        /// ステータス変更
        /// </summary>
        /// <param name="status"></param>
        void SetStatus(Status status)
        {
            // Only entering In restarts the counter; Active and Disable leave it as it is.
            this.status = status;
            switch (this.status)
            {
                case Status.Disable:
                    break;
                case Status.In:
                    statusCounter.Start(30);
                    break;
            }
        }

        /// <summary>
        /// バー出現指示
        /// </summary>
        public void Start()
        {
            SetStatus(Status.In);
        }

        /// <summary>
        /// バー隠蔽指示
        /// </summary>
        public void End()
        {
            // Draw returns early in Disable, and a later Start replays the fade-in from the
            // beginning.
            SetStatus(Status.Disable);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public void Update()
        {
            // The counter advances in every state, including Disable.
            statusCounter.Update();
            switch (status)
            {
                case Status.Disable:
                    break;
                case Status.In:
                    // The value is 1 - Ratio, so scale and alpha go from 0 toward 1 as the counter
                    // runs.
                    imageValue.Scale.Y = 1f - statusCounter.Ratio;
                    imageBack.Scale.Y = 1f - statusCounter.Ratio;
                    imageValue.Color.Alpha = (int)((1f - statusCounter.Ratio) * 255);
                    imageBack.Color.Alpha = (int)((1f - statusCounter.Ratio) * 255);
                    // Once the counter finishes, scale and alpha stay at the last values set here.
                    if (statusCounter.IsFinish)
                    {
                        SetStatus(Status.Active);
                    }
                    break;
            }
        }

        /// <summary>
        /// バーに反映するローディング率を反映
        /// </summary>
        public void UpdateLoadedRatio(float loadedRatio)
        {
            // Crops the fill from the left: the width is the 24 px cap plus the ratio's share of
            // the 488 px fill. So 0 shows 24 px, 0.5 shows 268 px and 1 shows all 512 px. Source
            // and draw widths are equal, so the fill is cut rather than stretched.
            imageValue.SourceArea.Left = 0;
            imageValue.SourceArea.Width = 24 + loadedRatio * (512 - 24);
            imageValue.DrawArea.Width = 24 + loadedRatio * (512 - 24);
        }

        /// <summary>
        /// 描画
        /// </summary>
        public void Draw()
        {
            // In Disable nothing is drawn; otherwise the back is drawn before the fill so the fill
            // lies on top.
            if (status == Status.Disable) return;
            imageBack.Draw();
            imageValue.Draw();
        }
    }
}

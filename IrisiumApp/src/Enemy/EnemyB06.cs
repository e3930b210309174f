/*
 * Runs a boss enemy as a state machine. SetStatus enters a state by choosing the body frame,
 * whether the boss can be hit (isActive) and how long statusCounter runs. Update then moves or
 * rotates the boss for that state and calls SetStatus again when the counter or another condition
 * ends it, usually choosing the next state at random. The boss owns several kinds of helper: parts
 * and decoys registered with the stage listener, blink afterimages, four energy guns and a rifle.
 * Update and Draw drive the blinks, guns and rifle directly, while parts receive every status
 * change and decoys are placed on laser entry. Damage clamps hp according to the round mode, so
 * progress depends on the scripted Event methods called from outside.
 */
using Irisium;

using IrisiumApp.Container;
using IrisiumApp.Stage;
using IrisiumApp.Player;
using IrisiumApp.Player.Bullet;
using IrisiumApp.Effect;
using IrisiumApp.Stage.Area;
using IrisiumApp.Enemy.Weapon;

namespace IrisiumApp.Enemy
{
    /// <summary>
    /// Positions are screen pixels measured at the sprite centre; the boss roams mostly within X
    /// 400–700 and Y 100–400, and knockback, the life gauge and all hit checks use X and Y as that
    /// centre.
    /// </summary>
    public class EnemyB06 : Enemy
    {
        /// <summary> 自身のステータス </summary>
        private enum Mode
        {
            /// <summary>
            /// Round1 lasts until hp falls below 5000. EventToRound2Start sets Round2, and contact
            /// during the Round2 rotate attack sets RoundFinal. Only RoundFinal lets Damage take hp
            /// past the round floors.
            /// </summary>
            Round1 = 0,
            Round2,
            RoundFinal,
        }

        /// <summary>
        /// SetStatus prepares each value on entry and Update runs the per-frame behaviour; every
        /// value is also forwarded to the parts, whether or not it has its own case here.
        /// </summary>
        public enum Status
        {
            /// <summary> 惑星の中で待機中 </summary>
            StartSleep = 0,
            /// <summary>
            /// Entered through CastFromStation from StartSleep; the boss rises for 150 frames and
            /// then goes to Wait.
            /// </summary>
            CastUp,
            /// <summary> 開始 </summary>
            In,
            /// <summary> 出待ち </summary>
            Wait,
            /// <summary>
            /// The boss cannot be hit for 20 frames on Hard or 60 otherwise, then moves on to
            /// CircleCharge or SplushAttack.
            /// </summary>
            Open,
            /// <summary>
            /// Uses the same timing as Open, then returns to Wait.
            /// </summary>
            Close,
            /// <summary>
            /// Lasts 90 frames with the boss unhittable, then leads to Close.
            /// </summary>
            SplushAttack,
            /// <summary>
            /// Lasts 150 frames, spawning dark balls and drawing the blue hole, then leads to
            /// SplushAttack.
            /// </summary>
            CircleCharge,
            /// <summary>
            /// Lasts a random 60 to 150 frames of spinning, dodging and gun fire, then returns to
            /// Wait.
            /// </summary>
            RotateEnergyShoot,
            /// <summary> 腰のノコギリ </summary>
            Cutter,
            /// <summary>
            /// Vanishes through the blinks for 15 to 30 frames, then reappears through one of the
            /// three BlinkIn variants.
            /// </summary>
            BlinkOut,
            /// <summary>
            /// Reappears at a random spot, stays unhittable for 15 frames, then returns to Wait.
            /// </summary>
            BlinkIn,
            BlinkInForFlare,
            /// <summary>
            /// Lasts 60 frames beside the player, or less once enough damage lands, then returns to
            /// BlinkOut.
            /// </summary>
            Flare,
            /// <summary>
            /// The scripted spinning charge at the player that closes Round1 and, in Round2, moves
            /// the mode to RoundFinal.
            /// </summary>
            EventRotateAttack,
            /// <summary>
            /// Neither event state starts a counter, so each lasts until an outside call changes
            /// the status.
            /// </summary>
            EventRightOut,
            EventRound2In,
            /// <summary>
            /// Reappears for 15 frames aimed at the player, with the decoys placed around it, then
            /// fires the laser.
            /// </summary>
            BlinkInForLazer,
            Lazer,
        }

        /// <summary>
        /// Sizes the parts array and the loop in SetStatus that forwards each status to the parts.
        /// </summary>
        private static int PartCount = 4;
        public static readonly int BlinkCount = 6;

        /// <summary> エネルギーガン個数 </summary>
        private static readonly int EnergyGunCount = 4;

        /// <summary>
        /// Number of decoys placed in BlinkInForLazer; each one gets up to 30 random tries for a
        /// free spot.
        /// </summary>
        private static readonly int DummysCount = 4;

        public override ScoreType ScoreType
        {
            get { return ScoreType.Score_1000; }
        }

        public override int ScoreCount
        {
            get { return 10; }
        }

        /// <summary> イメージチェイン </summary>
        private ImageChain image;
        /// <summary> イメージチェイン ダメージ中</summary>
        private ImageChain imageDamage;

        /// <summary> イメージチェイン
        /// 光っているコアのキャラなし部分 </summary>
        private ImageChain imageCore;

        /// <summary> イメージチェイン
        /// 光っているコアのキャラあり部分 </summary>
        private ImageChain imageCoreLight;

        /// <summary> コアからの青いビーム </summary>
        private Image imageHole;

        /// <summary> ノコギリイメージ </summary>
        private Image imageCutter;

        /// <summary> 壊れたときの回転角度 </summary>
        private float destroyedRotate;

        /// <summary> 現在のステータスを返す </summary>
        public Status status { get; private set;}

        /// <summary> 現在のステータスカウンタ </summary>
        public LimitCounter statusCounter { get; private set; }

        /// <summary> モード </summary>
        private Mode mode;

        /// <summary> 表示レベル変化量 </summary>
        private float differenceLevelY;

        /// <summary> 回転パワー </summary>
        private float rotatePower;

        /// <summary> 回転カウンタ </summary>
        private int rotateCounter;

        /// <summary>
        /// Centre position. While in StartSleep it follows the station plus positionX and
        /// positionY.
        /// </summary>
        public override float X
        {
            get; protected set;
        }

        public override float Y
        {
            get; protected set;
        }

        /// <summary>
        /// The setter keeps the body, the damage overlay and the core light turned together;
        /// imageCore is not rotated, and the getter reads the body image.
        /// </summary>
        public override float Rotate
        {
            get{ return image.Rotate; }
            protected set{
                image.Rotate = value;
                imageDamage.Rotate = value;
                imageCoreLight.Rotate = value;
            }
        }

        /// <summary>
        /// Destination that Wait and RotateEnergyShoot ease toward; it is picked again each time
        /// moveCounter runs out.
        /// </summary>
        private float moveTargetX;
        private float moveTargetY;
        /// <summary>
        /// Updated every frame in Update whatever the state, so a new target is chosen as soon as
        /// the state that uses it checks IsFinish.
        /// </summary>
        private LimitCounter moveCounter;

        /// <summary>
        /// Each part is also registered with the stage listener as its own enemy; the boss keeps
        /// these references to forward status and destruction.
        /// </summary>
        private EnemyB06_Part[] parts;

        /// <summary>
        /// While false, Draw stops after the blinks, every hit check returns false, missile lock is
        /// refused and Damage cannot bring hp to zero.
        /// </summary>
        private bool isActive;

        public ImageChain imageFlareBomb;

        /// <summary>
        /// Damage taken since the last reset in Wait, Open, Close or BlinkOut; Flare ends early
        /// once it exceeds 80.
        /// </summary>
        float breakDamage;

        /// <summary>
        /// Not registered with the stage listener; this boss updates and draws them itself.
        /// </summary>
        private EnemyB06_Blink[] blinks;

        /// <summary> エネルギーガン </summary>
        private EnergyGun[] energyGuns;

        public override bool IsCanMissileLock
        {
            get { return isActive; }
        }

        /// <summary>
        /// Body frame, 0 in most states, 2 in the flare states and 6 in the laser states; the
        /// damage overlay draws the frame after it.
        /// </summary>
        private int ImageIndex;

        /// <summary>
        /// Mounted 20 pixels left of the centre. Lazer charges it, its IsFireing flag ends Lazer,
        /// and every hit on the boss is passed on to it.
        /// </summary>
        private EnergyRifle energyRifle;

        /// <summary>
        /// Decoys registered as separate enemies; they are moved and blinked in only when
        /// BlinkInForLazer is entered.
        /// </summary>
        private EnemyB06_dummy[] dummys;

        /// <summary>
        /// Started for 150 frames by Destroyed; once it finishes, Update sets IsFinish so the enemy
        /// can be removed.
        /// </summary>
        protected LimitCounter destroyedCounter;



        /// <summary>
        /// コンストラクタ
        /// </summary>
		/// <param name="container">ゲームコンテナ オブジェクト</param>
        public EnemyB06( GameContainer container, EnemyStation station, float positionX, float positionY, IStageListener listener, Player.Player player, IArea6Listener area6 )
			: base( container, listener, player )
		{			
			this.gameContainer = container;
            this.station = station;
            this.area6 = area6;

			this.X = 0;
			this.Y = 0;
            this.positionX = positionX;
            this.positionY = positionY;

            mode = Mode.Round1;

			// The body and the damage overlay share one 128 by 128 chain with its hotspot at the
			// centre; the overlay starts on frame 1 so it sits one frame after the body.
			image = new ImageChain(
                gameContainer.Screen,
                container.ChainRender.EnemySetBoss6Body );
            image.Frame.Width = 128;
            image.Frame.Height = 128;
            image.Hotspot.X = 64;
            image.Hotspot.Y = 64;
            image.Scale.X = 1;
            image.Scale.Y = 1;

            imageDamage = new ImageChain(
                gameContainer.Screen,
                container.ChainRender.EnemySetBoss6Body);
            imageDamage.Frame.Width = 128;
            imageDamage.Frame.Height = 128;
            imageDamage.Hotspot.X = 64;
            imageDamage.Hotspot.Y = 64;
            imageDamage.Scale.X = 1;
            imageDamage.Scale.Y = 1;
            imageDamage.Frame.Index = 1;

            imageCore = new ImageChain(
                gameContainer.Screen,
                container.ChainRender.EnemySetBoss6Core);
            imageCore.Frame.Width = 32;
            imageCore.Frame.Height = 32;
            imageCore.Hotspot.X = 16;
            imageCore.Hotspot.Y = 16;
            imageCore.Scale.X = 1;
            imageCore.Scale.Y = 1;
            imageCore.Frame.Index = 0;

            // No frame size is set for the core light. The 1.7 scale applies only until the first
            // active Update, which rescales it to a random 2.0 to 3.5 on each axis every frame.
            imageCoreLight = new ImageChain(
                gameContainer.Screen,
                container.ChainRender.EnemySetBoss6CoreLight);
            imageCoreLight.Hotspot.X = 32;
            imageCoreLight.Hotspot.Y = 32;
            imageCoreLight.Scale.X = 1.7f;
            imageCoreLight.Scale.Y = 1.7f;

            imageFlareBomb = new ImageChain(
                gameContainer.Screen,
                container.ChainRender.EnemySetBoss6LazerBomb);
            imageFlareBomb.Hotspot.X = 64;
            imageFlareBomb.Hotspot.Y = 16;

            imageHole = new Image(
                gameContainer.Screen,
                gameContainer.Resouce.EnemyB06Hole,
                GetType().Name + "_imageHole");
            imageHole.Hotspot.Center();
            imageHole.Scale.X = 3;
            imageHole.Scale.Y = 3;

            imageCutter = new Image(
                gameContainer.Screen,
                gameContainer.Resouce.EnemyB06Cutter,
                GetType().Name + "_imageCutter");
            imageCutter.Hotspot.Center();
            imageCutter.Scale.X = 3;
            imageCutter.Scale.Y = 3;
            imageCutter.BlendMode = BlendMode.Add;

            // 0.95 is the base class's knockback factor for this boss.
            heavyWaitForShock = 0.95f;

            // hp is 8000 at the start; with the Round1 floor of 4000, Round1 can remove at most
            // 4000.
            hp = hpMax = 8000;

            this.statusCounter = new LimitCounter();

			this.differenceLevelY = 0;
            ImageIndex = 0;

            rotateCounter = 0;
            rotatePower = 0;

            moveCounter = new LimitCounter();
            moveTargetX = 500;
            moveTargetY = 250;

            // Parts and decoys are created and registered here, so they exist on the stage from
            // the start, even before the boss leaves the station.
            parts = new EnemyB06_Part[PartCount];
            for (int i = 0; i < PartCount; i++)
            {
                parts[i] = new EnemyB06_Part(
                    gameContainer, stageListener, this.player, this, i);
                stageListener.CreateEnemy(parts[i]);
            }

            blinks = new EnemyB06_Blink[BlinkCount];
            for (int i = 0; i < BlinkCount; i++)
            {
                blinks[i] = new EnemyB06_Blink(
                    gameContainer);
            }

            // Set before SetStatus, which sets isActive again for Wait but leaves it unchanged for
            // StartSleep.
            isActive = true;

            // Without a station the boss starts in Wait at (300, 300) and skips the station intro.
            if (this.station == null)
            {
                SetStatus( Status.Wait );

                X = 300;
                Y = 300;
            }
            else
            {
                SetStatus( Status.StartSleep );
            }

            breakDamage = 0;

            // エネルギーガン
            energyGuns = new EnergyGun[EnergyGunCount];
            for (int i = 0; i < EnergyGunCount; i++)
            {
                // Guns sit 60 pixels from the centre at 90, 180, 270 and 360 degrees.
                float radian = ((float)(Math.PI * 2) / 4) * i +
                    ((float)(Math.PI * 2) / 4);

                // For i = 0 the angle is PI/2, so cos is about 0 and sin is 1, placing the first
                // gun at (0, 60) relative to the boss; each later gun turns a further quarter
                // circle.
                energyGuns[i] = new EnergyGun(
                    gameContainer,
                    this,
                    (float)Math.Cos(radian) * 60,
                    (float)Math.Sin(radian) * 60,
                    stageListener,
                    this.player
                    );
            }

            // The rifle gets the listener and player passed to the constructor, while guns and
            // decoys use the stageListener and player fields held by the base.
            energyRifle = new EnergyRifle(gameContainer,
                this, -20, 0, listener , player );

            dummys = new EnemyB06_dummy[DummysCount];
            for (int i = 0; i < DummysCount; i++)
            {
                dummys[i] = new EnemyB06_dummy(
                    gameContainer, stageListener, this.player, this );
                stageListener.CreateEnemy(dummys[i]);
            }

            destroyedCounter = new LimitCounter();
        }

        /// <summary>
        /// Does nothing; all setup happens in the constructor.
        /// </summary>
        public void Initalize()
		{
		}
		
		/// <summary>
		/// 描画
		/// </summary>
		public override void Draw( int frame , StageEnvironment environment )
		{
            // The charge hole is drawn first, so everything else covers it. Its alpha follows
            // sin(Ratio * PI), up to 200 plus a random 0 to 50 at mid-charge, and its scale
            // jitters between about 2 and 3.5 every frame while it spins 0.3 rad per draw.
            if (status == Status.CircleCharge)
            {
                float penetration = (float)Math.Sin( statusCounter.Ratio * Math.PI );

                float scale = gameContainer.Random.Get(20, 35) / 10.0f;
                imageHole.Scale.X = scale;
                imageHole.Scale.Y = scale;
                imageHole.Rotate += 0.3f;

                imageHole.Color.Alpha = (int)(200 * penetration) + gameContainer.Random.Get(0,50);
                
                imageHole.Draw(X, Y);
            }

            foreach (EnemyB06_Blink blink in blinks)
            {
                blink.Draw(frame);
            }

            // Blinks and the charge hole still draw while inactive; the body and weapons do not.
            if (isActive == false) return;

            // Draw order is core, body, core light, cutter, damage overlay, child enemies, flare,
            // guns, then rifle, so later items appear on top.
            imageCore.Draw(X, Y);

            if (IsAlive == false)
            {
                // The wreck is tinted by scene light; red uses the blue light value as the code
                // stands.
                image.Color.Red = (int)(100 * environment.BlueLight.Value);
                image.Color.Green = (int)(100 * environment.GreenLight.Value);
                image.Color.Blue = (int)(100 * environment.BlueLight.Value);
            }

            // The frame index is set at draw time, so ImageIndex changes made by SetStatus appear
            // on the next draw without touching the image elsewhere.
            image.Frame.Index = ImageIndex;

            image.Draw(X, Y + differenceLevelY);

            imageCoreLight.Draw(X, Y);

            if (status == Status.EventRotateAttack)
            {
                imageCutter.Draw( X, Y );
            }

            // The damage overlay uses the next frame index and fades out with damageLimitCount.
            if (damageLimitCount.IsFinish == false)
            {
                imageDamage.Frame.Index = ImageIndex + 1;
                imageDamage.Color.Alpha = (int)(damageLimitCount.Ratio * 255.0f);
                imageDamage.Draw(X, Y + differenceLevelY);
            }

            foreach (Enemy enemy in childEnemys)
            {
                enemy.Draw(frame, environment);
            }

            // The flare sprite is drawn at the boss centre; during Flare the boss sits 100 pixels
            // right of where the player was on entry, and the sprite's scale and alpha are set by
            // Update.
            if (status == Status.Flare) imageFlareBomb.Draw(X, Y);

            for (int i = 0; i < EnergyGunCount; i++)
            {
                energyGuns[i].Draw(frame);
            }

            energyRifle.Draw(frame);
		}
		
		/// <summary>
		/// ステータス変更
		/// </summary>
        public void SetStatus(Status status)
        {
            // Each case below prepares one state: the body frame, whether the boss can be hit, and
            // how many frames statusCounter runs before Update moves on.
            this.status = status;

            switch (this.status)
            {
                // No counter is started; the boss stays here, tracking the station, until
                // CastFromStation is called.
                case Status.StartSleep:
                    break;

                case Status.In:
                    this.ImageIndex = 0;
                    statusCounter.Start( 150 );
                    isActive = true;
                    break;

                case Status.CastUp:
                    this.ImageIndex = 0;
                    statusCounter.Start(150);
                    isActive = true;
                    break;

                // Wait is the hub of the loop: short 30-frame waits after which Update picks Open,
                // RotateEnergyShoot or BlinkOut, with breakDamage cleared for the next flare.
                case Status.Wait:
                    this.ImageIndex = 0;
                    statusCounter.Start( 30 );
                    isActive = true;
                    breakDamage = 0;

                    break;

                case Status.Open:
                    this.ImageIndex = 0;
                    isActive = false;
                    // Hard shortens the open and close windows from 60 to 20 frames.
                    if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard) statusCounter.Start( 20 );
                    else statusCounter.Start( 60 );
                    breakDamage = 0;
                    break;

                case Status.Close:
                    this.ImageIndex = 0;
                    isActive = false;
                    if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard) statusCounter.Start( 20 );
                    else statusCounter.Start( 60 );
                    breakDamage = 0;
                    break;

                case Status.SplushAttack:
                    this.ImageIndex = 0;
                    isActive = false;
                    statusCounter.Start( 90 );
                    break;

                case Status.CircleCharge:
                    this.ImageIndex = 0;
                    isActive = false;
                    statusCounter.Start( 150 );
                    break;

                case Status.RotateEnergyShoot:
                    this.ImageIndex = 0;
                    isActive = true;
                    statusCounter.Start( gameContainer.Random.Get( 60 , 150 ) );
                    break;

                case Status.Cutter:
                    this.ImageIndex = 0;
                    isActive = true;
                    statusCounter.Start( 60 );
                    break;

                // Blinks start at the current position and rotation with the current frame, so the
                // afterimages match the boss as it disappears.
                case Status.BlinkOut:
                    breakDamage = 0;
                    isActive = false;
                    statusCounter.Start( gameContainer.Random.Get( 15, 30 ) );
                    for (int i = 0; i < BlinkCount; i++)
                    {
                        // Offsets run from -3 to 2 for six blinks, centred on the boss.
                        blinks[i].Start( EnemyB06_Blink.Status.Out , X , Y , i - ( BlinkCount / 2 ) , Rotate , ImageIndex );
                    }
                    break;

                case Status.BlinkIn:
                    this.ImageIndex = 0;
                    // The chained assignment moves both the position and the move target, so the
                    // boss appears at the new spot at once and Wait does not ease it back toward
                    // an old target.
                    moveTargetX = X = gameContainer.Random.Get(400, 700);
                    moveTargetY = Y = gameContainer.Random.Get(100, 400);
                    isActive = false;
                    statusCounter.Start(15);

                    for (int i = 0; i < BlinkCount; i++)
                    {
                        blinks[i].Start( EnemyB06_Blink.Status.In , X , Y , i - ( BlinkCount / 2 ) , Rotate , ImageIndex );
                    }
                    break;

                case Status.BlinkInForFlare:
                    this.ImageIndex = 2;
                    Rotate = 0;
                    isActive = true;
                    statusCounter.Start( 30 );

                    // Positions the boss 100 pixels to the right of the player; the 30-frame start
                    // and active flag above are overridden by the 15-frame start and isActive =
                    // false below.
                    X = player.X + 100;
                    Y = player.Y;
                    isActive = false;
                    statusCounter.Start(15);
                    for (int i = 0; i < BlinkCount; i++)
                    {
                        blinks[i].Start(EnemyB06_Blink.Status.In, X, Y, i - (BlinkCount / 2), Rotate, ImageIndex);
                    }
                    break;

                case Status.Flare:
                    Rotate = 0;
                    this.ImageIndex = 2;
                    isActive = true;
                    statusCounter.Start(60);
                    X = player.X + 100;
                    Y = player.Y;
                    break;

                // The boss jumps to a random spot on the right side, X 600 to 700, and rotatePower
                // is reset so the spin builds up from zero in Update.
                case Status.EventRotateAttack:
                    this.ImageIndex = 0;
                    isActive = true;
                    moveTargetX = X = gameContainer.Random.Get(600, 700);
                    moveTargetY = Y = gameContainer.Random.Get(100, 400);
                    rotatePower = 0;
                    statusCounter.Start(150);
                    break;

                // Neither event case starts a counter; the state lasts until EventToRound2In or
                // EventToRound2Start changes it.
                case Status.EventRightOut:
                    isActive = true;
                    this.ImageIndex = 0;
                    break;

                case Status.EventRound2In:
                    isActive = true;
                    this.ImageIndex = 0;
                    break;

                case Status.BlinkInForLazer:
                    this.ImageIndex = 6;
                    isActive = false;
                    statusCounter.Start(15);

                    moveTargetX = X = gameContainer.Random.Get(400, 700);
                    moveTargetY = Y = gameContainer.Random.Get(100, 400);

                    // Aiming happens before the blinks start, so the afterimages already face the
                    // player.
                    RotateToPlayer();

                    // Each dummy gets up to 30 random tries for a spot clear of the boss and of
                    // earlier dummies; if all fail, the last tried position is kept.
                    for (int i = 0; i < DummysCount; i++)
                    {
                        EnemyB06_dummy d = dummys[i];

                        for (int k = 0; k < 30; k++)
                        {
                            bool isFit = true;
                            // Decoys are scattered over X 300–800 and Y 0–480, a wider area than
                            // the boss's own 400–700 by 100–400 blink spots.
                            d.SetPosition(gameContainer.Random.Get(300, 800), gameContainer.Random.Get(0, 480));
                            // Overlapping the boss retries without touching isFit, so the next try
                            // still starts as a fit.
                            if (CollisionCheck.ObjectOnObject(this.Collision, d.Collision))
                            {
                                // BOSSに当たる場合はNG
                                continue;
                            }
                            for (int t = 0; t < i; t++)
                            {
                                // 作成済みのDUMMYとぶつかったらNG
                                EnemyB06_dummy dt = dummys[t];
                                if (CollisionCheck.ObjectOnObject(dt.Collision, d.Collision))
                                {
                                    isFit = false;
                                    break;
                                }
                            }
                            if (isFit) break;
                        }
                        // Each decoy blinks in whether or not a clear spot was found.
                        d.SetStatus(EnemyB06_dummy.Status.BlinkIn);
                    }
                    for (int i = 0; i < BlinkCount; i++)
                    {
                        blinks[i].Start( EnemyB06_Blink.Status.In , X , Y , i - ( BlinkCount / 2 ) , Rotate , ImageIndex );
                    }
                    break;

                case Status.Lazer:
                    // ImageIndex and aim are set again here because Lazer can be entered only
                    // after BlinkInForLazer's 15 frames, during which the player may have moved.
                    this.ImageIndex = 6;

                    RotateToPlayer();

                    isActive = true;
                    statusCounter.Start(120);

                    // レーザー充電
                    energyRifle.ChargeStart( 5 );

                    break;

            }

            // Every part follows the boss status, including the states with no case above.
            for (int i = 0; i < PartCount; i++)
            {
                parts[i].SetStatus( status );
            }
        }

        /// <summary>
        /// Called every frame in In and Wait. Adding a random 0 to 30 to the phase makes the sine
        /// advance unevenly, so the sway wanders; for example, rotatePower 0.1 decays to about
        /// 0.036 after 50 frames.
        /// </summary>
        private void RotateRandom()
        {
            rotateCounter += gameContainer.Random.Get(0, 30);
            // rotatePower decays by 2% a frame but never below 0.01, so the idle sway never fully
            // stops.
            Rotate += (float)Math.Sin(rotateCounter / 1000.0f) * rotatePower;
            rotatePower *= 0.98f;
            if (rotatePower < 0.01f) rotatePower = 0.01f;
        }

        /// <summary>
        /// Used on entry to and during BlinkInForLazer and Lazer. With the player straight left of
        /// the boss, atan2 gives PI, so Rotate becomes 0.
        /// </summary>
        private void RotateToPlayer()
        {
            float x = player.X - X;
            float y = player.Y - Y;
            // Subtracting PI turns the sprite so its facing side points at the player.
            Rotate = (float)Math.Atan2(y, x) - (float)Math.PI;
        }

		public override void Update( int frame , StageEnvironment environment )
		{
            // Base update runs first, then timers and helpers, then statusCounter, so the IsFinish
            // checks in the state switch already see this frame's tick.
            base.Update(frame, environment);

            moveCounter.Update();

            energyRifle.Update(frame);

            // After Destroyed starts the 150-frame counter, IsFinish is set when it runs out.
            if (destroyedCounter.IsFinish == false)
            {
                destroyedCounter.Update();
                if (destroyedCounter.IsFinish == true) IsFinish = true;
            }

            if (isActive == true)
            {
                // X and Y are drawn separately from 2.0 to 3.5, so the core light flickers and
                // stretches unevenly while the boss can be hit.
                imageCoreLight.Scale.X = gameContainer.Random.Get(200, 350) / 100.0f;
                imageCoreLight.Scale.Y = gameContainer.Random.Get(200, 350) / 100.0f;
            }

            for (int i = 0; i < EnergyGunCount; i++)
            {
                energyGuns[i].Update(frame);
            }

            foreach (EnemyB06_Blink blink in blinks)
            {
                blink.Update(frame);
            }

            statusCounter.Update();

            // Once dead, the state machine stops; the wreck only spawns flashes and random
            // explosions with sound until the destroyed counter ends the enemy.
            if (IsAlive == false)
            {
                if (gameContainer.Random.Get(0, 5) == 0)
                {
                    stageListener.CreateEffect(new LastFlush(gameContainer, X, Y));
                }
                if (gameContainer.Random.Get(0, 7) == 0)
                {
                    stageListener.CreateEffect(
                        new BreakExplodeEffect( gameContainer, X + gameContainer.Random.Get( -100 , 100 )
                            , Y + gameContainer.Random.Get( -100, 100 ) , 10, gameContainer.Random.Get( 300, 1000 ) / 100.0f ) );
                    gameContainer.Resouce.SoundExplosion.Play();
                }
            }
            else
            {
                switch (status)
                {
                    case Status.StartSleep:
                        // Needs a station. The constructor enters StartSleep only when a station
                        // was given, so station is not null here.
                        X = station.X + positionX;
                        Y = station.Y + positionY;
                        break;

                    case Status.CastUp:
                        // Rises toward Y = 150, closing 1% of the gap each frame.
                        Y -= (Y - 150) / 100.0f;
                        if (statusCounter.IsFinish)
                        {
                            SetStatus( Status.Wait );
                        }
                        break;

                    case Status.In:
                        // Eases X 10% of the gap toward 500 each frame while swaying.
                        X -= (X - 500) / 10.0f;
                        if (statusCounter.IsFinish)
                        {
                            SetStatus( Status.Wait );
                        }
                        RotateRandom();
                        break;

                    case Status.Wait:

                        // Picks a new target every 60 to 150 frames and eases 1% of the gap per
                        // frame; X = 300 with target 500 moves to 302.
                        if (moveCounter.IsFinish)
                        {
                            moveTargetX = gameContainer.Random.Get(400, 700);
                            moveTargetY = gameContainer.Random.Get(100, 400);
                            moveCounter.Start(gameContainer.Random.Get(60, 150));
                        }
                        X -= (X - moveTargetX) / 100.0f;
                        Y -= (Y - moveTargetY) / 100.0f;


                        // Damps X toward 700 only once X passes 350, e.g. X = 600 gives 100 * 0.03
                        // = 3, so X becomes 603; the correction grows as X moves away from 350.
                        if (X > 700 - X)
                        {
                            X = (700 - X) * 0.03f + X;
                        }

                        if (statusCounter.IsFinish)
                        {
                            // Values 0, 1 and 2 map to Open, RotateEnergyShoot and BlinkOut in the
                            // switch below.
                            int status = gameContainer.Random.Get(0, 3);

                            // Forcing case 2 sends the boss to BlinkOut, whose update then starts
                            // EventRotateAttack; Round1 triggers at hp < 5000, and Damage holds hp
                            // at 4000, so the trigger is always reachable before the floor.
                            if( mode == Mode.Round1 && hp < 5000 )
                            {
                                status = 2;
                            }
                            else if (mode == Mode.Round2 && hp <= 1)
                            {
                                status = 2;
                            }

                            switch (status)
                            {
                                case 0: SetStatus(Status.Open); break;
                                case 2: SetStatus(Status.BlinkOut); break;
                                case 1: SetStatus(Status.RotateEnergyShoot); break;
                            }
                        }
                        RotateRandom();
                        break;

                    case Status.Open:
                        if (statusCounter.IsFinish)
                        {
                            // Either choice leads back through SplushAttack and Close to Wait.
                            int status = gameContainer.Random.Get(0, 2);


                            switch (status)
                            {
                                case 0: SetStatus(Status.CircleCharge); break;
                                case 1: SetStatus(Status.SplushAttack); break;
                            }
                        }
                        break;

                    case Status.SplushAttack:
                        if (statusCounter.IsFinish)
                        {
                            int status = gameContainer.Random.Get(0, 1);
                            switch (status)
                            {
                                case 0: SetStatus(Status.Close); break;
                            }
                        }
                        break;

                    case Status.RotateEnergyShoot:
                        if (moveCounter.IsFinish)
                        {
                            // Faster dodging than Wait: a new target every 10 to 20 frames over a
                            // wider area, easing 10% of the gap per frame on Hard and 5%
                            // otherwise.
                            moveTargetX = gameContainer.Random.Get(300, 800);
                            moveTargetY = gameContainer.Random.Get(0, 480);
                            moveCounter.Start(gameContainer.Random.Get(10, 20));
                        }
                        if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
                        {
                            X -= (X - moveTargetX) / 10.0f;
                            Y -= (Y - moveTargetY) / 10.0f;
                        }
                        else
                        {
                            X -= (X - moveTargetX) / 20.0f;
                            Y -= (Y - moveTargetY) / 20.0f;
                        }
                        // Spin is 0.1 to 0.4 rad per frame, fastest just after a new move target
                        // is picked.
                        Rotate += 0.3f * moveCounter.Ratio + 0.1f;
                        // On even frames one random gun starts charging: 10 frames on Hard, 30
                        // otherwise.
                        if (frame % 2 == 0)
                        {
                            int EnergyGunIndex = gameContainer.Random.Get(0, EnergyGunCount);
                            if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard) this.energyGuns[EnergyGunIndex].ChargeStart(10);
                            else this.energyGuns[EnergyGunIndex].ChargeStart(30);
                        }

                        if (statusCounter.IsFinish)
                        {
                            int status = gameContainer.Random.Get(0, 1);
                            switch (status)
                            {
                                case 0: SetStatus(Status.Wait); break;
                            }
                        }
                        break;

                    case Status.CircleCharge:

                        // Turns by up to 0.1 rad per frame, most at mid-charge when sin(Ratio *
                        // PI) reaches 1.
                        Rotate += (float)Math.Sin(statusCounter.Ratio * (float)Math.PI) * 0.1f;
                        
                        int frameDot = 0;

                        if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard) frameDot = 4;
                        else frameDot = 7;

                        // Dark balls spawn only in the middle 40% of the charge, every 4th frame
                        // on Hard and every 7th otherwise; over 150 frames that is about 15 balls
                        // on Hard and about 8 otherwise.
                        if (statusCounter.Ratio < 0.7f && statusCounter.Ratio > 0.3f && frame % frameDot == 0 )
                        {
                            if (statusCounter.Ratio > 0.3f)
                            {

                                // Angle is PI plus up to ±1 rad, so balls spawn on the left side
                                // of the core within 50 pixels.
                                float angle = (float)Math.PI * -1 + gameContainer.Random.Get(-100, 100) / 100.0f;
                                float renge = gameContainer.Random.Get(0, 50 );

                                float x = (float)Math.Cos(angle) * renge + X;
                                float y = (float)Math.Sin(angle) * renge + Y;

                                EnemyDarkBall db = new EnemyDarkBall(gameContainer, x, y, stageListener, player);
                                stageListener.CreateEnemy(db);
                            }
                        } 

                         

                        if (statusCounter.IsFinish)
                        {
                            int status = gameContainer.Random.Get(0, 1);
                            switch (status)
                            {
                                case 0: SetStatus(Status.SplushAttack); break;
                            }
                        }
                        break;

                    case Status.Close:
                        if (statusCounter.IsFinish)
                        {
                            SetStatus(Status.Wait);
                        }
                        break;

                    case Status.BlinkOut: // 消滅
                        
                        // These checks run before statusCounter is tested, so once the round
                        // threshold is met the blink ends on the very next frame and the scripted
                        // rotate attack starts.
                        if ( mode == Mode.Round1 && hp < 5000 )
                        {
                            SetStatus( Status.EventRotateAttack );
                        }
                        else if (mode == Mode.Round2 && hp <= 1)
                        {
                            SetStatus( Status.EventRotateAttack );
                        }
                        else if (statusCounter.IsFinish)
                        {
                            // Values 0, 1 and 2 choose the laser, flare or plain reappearance.
                            int status = gameContainer.Random.Get(0, 3);

                            switch (status)
                            {
                                case 0: SetStatus(Status.BlinkInForLazer); break;
                                case 1: SetStatus(Status.BlinkInForFlare); break;
                                case 2: SetStatus(Status.BlinkIn); break;
                            }
                        }
                        break;

                    case Status.BlinkIn:
                        if (statusCounter.IsFinish)
                        {
                            int status = gameContainer.Random.Get(0, 1);
                            switch (status)
                            {
                                case 0: SetStatus(Status.Wait); break;
                            }
                        }
                        break;
                        
                    case Status.BlinkInForFlare:
                        if (statusCounter.IsFinish)
                        {
                            // The move to Flare places the boss 100 pixels right of the player
                            // again, using the player's position at that moment.
                            SetStatus( Status.Flare );
                        }
                        break;

                    case Status.Flare: // 降臨
                        // sin(Ratio * PI) rises from 0 to 1 at mid-phase and back, so the flare is
                        // tallest and most opaque halfway through the 60 frames.
                        float flareScale = (float)Math.Sin(statusCounter.Ratio * (float)Math.PI);
                        imageFlareBomb.Scale.Y = flareScale * 10;
                        imageFlareBomb.Scale.X = 6;
                        imageFlareBomb.Color.Alpha = (int)(255f * flareScale );
                        // The player is hit only while Ratio < 0.7, on about half of those frames,
                        // for 10 damage each hit.
                        if (statusCounter.Ratio < 0.7f )
                        {
                            if (gameContainer.Random.Get(0, 2) == 0)
                            {
                                stageListener.CreateEffect(
                                    new BreakMiniExplodeEffect(
                                        gameContainer,
                                        player.X + gameContainer.Random.Get(-30, 30),
                                        player.Y + gameContainer.Random.Get(-50, 50),
                                        0));
                                gameContainer.Resouce.SoundExplosion.Play();
                                
                                if( player.IsAlive == true ) player.Damage( 10 );
                            }
                        }

                        // The flare also ends early once more than 80 damage has landed since the
                        // last BlinkOut or Wait reset breakDamage.
                        if (statusCounter.IsFinish || breakDamage > 80 )
                        {
                            SetStatus(Status.BlinkOut);
                        }
                        
                        break;

                    case Status.BlinkInForLazer:
                        // Keeps aiming during the 15-frame blink-in so the laser starts pointed at
                        // the player's current position.
                        RotateToPlayer();
                        if (statusCounter.IsFinish)
                        {
                            SetStatus(Status.Lazer);
                        }
                        break;
                    case Status.Lazer:
                        RotateToPlayer();
                        // The laser phase lasts as long as the rifle keeps firing, then the boss
                        // blinks out.
                        if (energyRifle.IsFireing == false)
                        {
                            SetStatus(Status.BlinkOut);
                        }
                        break;


                    // Eases X 1/30 of the gap toward 1000 each frame; for example, X = 700 moves
                    // to 710.
                    case Status.EventRightOut: // 右にアウトして消える演出 ルーチン２用
                        X -= (X - 1000) / 30.0f;
                        break;

                    case Status.EventRound2In: // 右からインして出待ちになる ルーチン2用
                        // Eases toward (700, 200) at 1/80 of the gap per frame; the move to Wait
                        // comes only from EventToRound2Start.
                        X -= (X - 700) / 80.0f;
                        Y -= (Y - 200) / 80.0f;
                        break;

                    case Status.EventRotateAttack:
                        // The spin grows by 0.1 each frame and stops growing once rotatePower
                        // reaches 0.5.
                        if (rotatePower < 0.5f) rotatePower += 0.1f;
                        Rotate += rotatePower;

                        // Homes toward a point 75 pixels right of the player, closing 1/30 of the
                        // gap per frame.
                        X -= (X - (player.X + 75)) / 30.0f;
                        Y -= (Y - player.Y) / 30.0f;

                        // Only horizontal distance is tested: it is true whenever the boss is less
                        // than 100 pixels to the right of the player or anywhere to its left,
                        // whatever the vertical gap.
                        if (X - player.X < 100)
                        {
                            player.Damage(0);

                            // Entering contact range in Round2 moves the mode to RoundFinal; from
                            // then on the hp floors in Damage no longer apply and base.Damage can
                            // take the boss to zero.
                            if (mode == Mode.Round2) mode = Mode.RoundFinal;

                            if (gameContainer.Random.Get(0, 3) == 0 )
                            {
                                gameContainer.Resouce.SoundExplosion.Play();
                                // The loop bound calls Random.Get on each check, so the number of
                                // effects is decided as the loop runs.
                                for (int i = 0; i < gameContainer.Random.Get( 2 , 3 ); i++)
                                {
                                    stageListener.CreateEffect(
                                    new BreakMiniExplodeEffect(
                                        gameContainer,
                                        X - (X - player.X) / 2,
                                        Y - (Y - player.Y) / 2,
                                        gameContainer.Random.Get( 300 , 1000 ) / 100.0f ) );
                                }
                                // Only rounds after Round1 deal real damage here; Round1 contact
                                // calls Damage(0) and ends in PlayerBlownAway instead.
                                if (mode != Mode.Round1) player.Damage( gameContainer.Random.Get( 1 , 3 ) );
                            }

                            // The statusCounter finish is only checked while in contact range, so
                            // the Round1 blow-away fires only if the boss is touching the player
                            // when the 150 frames run out.
                            if (statusCounter.IsFinish )
                            {
                                if (mode == Mode.Round1)
                                {
                                    area6.PlayerBlownAway();

                                    stageListener.CreateEffect(
                                        new Effect.WhiteBreakExplodeEffect(
                                            gameContainer,
                                            X - (X - player.X) / 2,
                                            Y - (Y - player.Y) / 2));
                                    for (int i = 0; i < 15; i++)
                                    {
                                        stageListener.CreateEffect(
                                        new Effect.BreakPartsBarrierEffect(
                                            gameContainer,
                                            X,
                                            Y));
                                    }
                                }
                            }
                        }
                        // The cutter image follows the boss spin. As Ratio moves between 0 and 1,
                        // its scale spans 1 to 4 and its alpha 0 to 255; at Ratio 0.5 the scale is
                        // 2.5 and the alpha 127.
                        imageCutter.Rotate = Rotate;
                        imageCutter.Scale.X = (1 - statusCounter.Ratio) * 3 + 1;
                        imageCutter.Scale.Y = (1 - statusCounter.Ratio) * 3 + 1;
                        imageCutter.Color.Alpha = (int)((1 - statusCounter.Ratio) * 255.0f);
                        break;
                }

                // Knockback from ShockPower is skipped during the rotate attack so the boss keeps
                // homing on the player.
                if( status != Status.EventRotateAttack )
                {
                    // ShockPowerX and ShockPowerY are added after the state movement each frame,
                    // so knockback offsets the eased position rather than replacing it.
                    X += ShockPowerX;
                    Y += ShockPowerY;
                }
            }
        }

        /// <summary>
        /// Called from outside to launch the boss out of StartSleep; it has no effect on its own
        /// other than the status change.
        /// </summary>
        public void CastFromStation()
        {
            SetStatus( Status.CastUp );
        }

        /// <summary>
        /// ライフゲージ描画X
        /// </summary>
        protected override float LifeDrawPointX
        {
            get { return X; }
        }

        /// <summary>
        /// ライフゲージ描画Y
        /// </summary>
        protected override float LifeDrawPointY
        {
            get { return Y; }
        }

		/// <summary>
		/// イメージデーター削除
		/// </summary>
		public override void Unload()
		{
            // Releases the separate images and the helpers this boss created and drives itself:
            // guns, decoys, blinks and the rifle.
            imageHole.Unload();
            imageCutter.Unload();
            for ( int i = 0; i < EnergyGunCount; i++ )
            {
                energyGuns[i].Unload();
            }
            for ( int i = 0; i < DummysCount; i++ )
            {
                dummys[i].Unload();
            }
            for ( int i = 0; i < BlinkCount; i++ )
            {
                blinks[i].Unload();
            }
            energyRifle.Unload();
        }

        private EnemyStation station;

        private float positionX;
        private float positionY;

        private IArea6Listener area6;
        

        public override void Destroyed()
        {
            // Starts the final flash and the 150-frame wreck timer, then destroys every part and
            // decoy at the same time.
            stageListener.CreateEffect(new LastFlushBall(gameContainer, X, Y));
            destroyedCounter.Start(150);

            foreach (EnemyB06_Part part in parts)
            {
                part.Destroyed();
            }
            foreach (EnemyB06_dummy d in dummys)
            {
                d.Destroyed();
            }
        }

        public override void Damage(float damage)
        {
            // Each hit adds damage/100 to the sway, capped at 0.1.
            rotatePower += damage / 100;
            if (rotatePower > 0.1f) rotatePower = 0.1f;

            // Counted before any hp clamp, so hits that do not lower hp still shorten a Flare.
            breakDamage += damage;

            // Every hit, including one clamped below, is passed to the rifle.
            energyRifle.Damage();

            // Damage floors hp at 1 while not active (open, charging, blinking), so the boss can
            // only die while active; in Round1 hp never drops below 4000 and in Round2 never below
            // 1, which leaves the kill to the scripted rounds.
            if (isActive == false && hp - damage <= 0 ) hp = 1;
            else if (mode == Mode.Round1 && hp - damage < 4000)
            {
                hp = 4000;
            }
            else if (mode == Mode.Round2 && hp - damage <= 1)
            {
                hp = 1;
            }
            else base.Damage(damage);
        }

        /// <summary>
        /// 残骸に対して右方面に向かって退場する命令
        /// </summary>
        public void EventToRight()
        {
            SetStatus(Status.EventRightOut);
        }

        /// <summary>
        /// 残骸に右から登場して出待ち状態になる
        /// </summary>
        public void EventToRound2In()
        {
            SetStatus(Status.EventRound2In);
        }

        public void EventToRound2Start()
        {
            // Round2 must be set before Wait so the hp checks in Wait use the Round2 rules.
            mode = Mode.Round2;
            SetStatus( Status.Wait );
        }

        /// <summary>
        /// ヒットチェック(マシンガン用)
        /// </summary>
        /// <param name="bullet">マシンガン弾</param>
        /// <returns></returns>
        public override bool CollisionCheckMachingun(MachinegunBullet bullet)
        {
            // Nothing can be hit while inactive; hits within 40 pixels of the centre also break
            // the rifle charge.
            if (isActive == false) return false;
            else
            {
                bool col = CollisionCheck.Renge(X, Y, bullet.X, bullet.Y, 40);
                if (col) { energyRifle.CreateChargeBreakEffect( bullet.X , bullet.Y );}
                return col;
            }
        }

        /// <summary>
        /// ヒットチェック(ショットガン用)
        /// </summary>
        /// <param name="bullet">ショットガン弾</param>
        /// <returns></returns>
        public override bool CollisionCheckShotgun(ShotgunBullet bullet)
        {
            if (isActive == false) return false;
            else
            {
                // Same 40-pixel radius and charge-break effect as the machine gun check.
                bool col = CollisionCheck.Renge(X, Y, bullet.X, bullet.Y, 40);
                if (col) { energyRifle.CreateChargeBreakEffect( bullet.X , bullet.Y );}
                return col;
            }
        }
        /// <summary>
        /// Exposes the body image as the collision shape; BlinkInForLazer uses it to keep decoys
        /// from overlapping the boss.
        /// </summary>
        public Irisium.ICollisionObject Collision
        {
            get { return image; }
        }

        public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
        {
            if (isActive == false) return false;
            else
            {
                // The rifle check receives coordinates instead of a bullet, but applies the same
                // 40-pixel radius and charge-break effect.
                bool col = CollisionCheck.Renge(X, Y, rifleBulletX, rifleBulletY, 40);
                if (col) { energyRifle.CreateChargeBreakEffect(rifleBulletX, rifleBulletY);}
                return col;
            }
        }

        public override bool CollisionCheckRocket(RocketBullet bullet)
        {
            // Rockets use the same 40-pixel radius but do not break the rifle charge.
            if (isActive == false) return false;
            else return CollisionCheck.Renge(X, Y, bullet.X, bullet.Y, 40);
        }
    }
}

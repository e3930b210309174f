/*
 * Drives one wing piece of the EnemyB02 boss, mounted on the top or bottom side. The parent is
 * expected to call PositionUpdate with its own position, rotation and status. The wing places
 * itself at a rotated offset from that point, and a status change starts an opening or closing
 * animation that Update advances 0.1 radian per frame. Update then fires missiles, napalm or the
 * vulcan gun according to the parent status and the wing's resting state, and carries along the
 * eight missiles registered with the stage in the constructor. After Destroyed the wing closes and
 * explodes, and Drop sends it falling until it finishes itself and destroys its remaining
 * missiles.
 */
using System;
using System.Collections.Generic;

using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Effect;
using IrisiumApp.Enemy.Weapon;
using IrisiumApp.Player;
using IrisiumApp.Player.Bullet;
using IrisiumApp.Stage;

namespace IrisiumApp.Enemy
{
    /// <summary>
    /// 敵キャラクタからの子供
    /// </summary>
    public class EnemyB02_Wing : EnemyLittleFlyer
    {
        /// <summary>
        /// Chooses the side. Bottom flips both images vertically and mirrors the offsets used for
        /// the gun, the body position, the missiles and the napalm, and it also mirrors the sign of
        /// the wing angles.
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// 上に出す場合
            /// </summary>
            Top,
            /// <summary>
            /// 下に出す場合
            /// </summary>
            Bottom
        }

        /// <summary>
        /// 羽の状態
        /// </summary>
        private enum WingStatus
        {
            /// <summary>
            /// Only ToOpen and ToClose are animated in Update; Stop, Open and Close are resting
            /// states that the Update switch leaves unchanged.
            /// </summary>
            Stop,
            Close,
            Open,
            ToOpen,
            ToClose
        }

        #region フィールド
        /// <summary>ミサイルの数</summary>
        static int MissileMax= 8;

        /// <summary>描画クラス</summary>
        Irisium.ImageChain image;
        /// <summary>描画クラス</summary>
        Irisium.ImageChain imageDamage;
        /// <summary>破壊時の回転量</summary>
        float destroyedRotate;
        /// <summary>羽の状態</summary>
        WingStatus wingStatus;
        /// <summary>羽の向き</summary>
        Type type;
        /// <summary>ステータスより変化するカウンタ</summary>
        LimitCounter statusCounter;
        /// <summary>落下まで</summary>
        LimitCounter dropCounter;
        /// <summary>落下時の座標増加値</summary>
        float dropMoveY;
        /// <summary>落下時の座標増加値</summary>
        float dropMoveX;
        /// <summary>落下時の角度増加値</summary>
        float dropMoveRotate;
        /// <summary>落下フラグ</summary>
        bool isDrop;
        /// <summary>ミサイルのリスト</summary>
        List<EnemyMissile> missiles;
        /// <summary>爆発する間隔</summary>
        LimitCounter explodeCounter;
        /// <summary>羽の広がり角度</summary>
        float wingRotate;
        /// <summary>親の行動</summary>
        EnemyB02.Status rootStatus;
        /// <summary>羽の目標角度</summary>
        float wingRotateTarget;
        /// <summary>
        /// Created in the constructor with offset 35 for Top and -35 for Bottom. It is updated,
        /// drawn and fired from this class and unloaded in Unload.
        /// </summary>
        VulcanGun gun;
        #endregion

        #region プロパティ

        /// <summary>スコアの区分</summary>
        public override ScoreType ScoreType
        {
            // Fixed score category for this wing, whatever the difficulty.
            get { return ScoreType.Score_500; }
        }

        /// <summary>X座標</summary>
        public override float X
        {
            // Position and angle are read from image, while the setters write both images so the
            // damage overlay stays exactly on top of the normal sprite.
            get { return image.DrawArea.X; }
            protected set { image.DrawArea.X = imageDamage.DrawArea.X = value; }
        }
        /// <summary>y座標</summary>
        public override float Y
        {
            get { return image.DrawArea.Y; }
            protected set { image.DrawArea.Y = imageDamage.DrawArea.Y = value; }
        }
        /// <summary>画像の角度</summary>
        public override float Rotate
        {
            get { return image.Rotate; }
            protected set { image.Rotate = imageDamage.Rotate = value; }
        }
        #endregion

        #region メソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EnemyB02_Wing(GameContainer container, IStageListener listener, Player.Player player, Type type)
            : base(container,listener,player)
        {
            // Both images use the same sheet layout of 128x128 frames, frame index 5 and scale
            // 1.5, and differ only in render source, so the overlay matches the normal image.
            image = new Irisium.ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss2);
            image.Frame.Width = 128; image.Frame.Height = 128;
            image.Frame.Index = 5;
            image.Scale.X = image.Scale.Y = 1.5f;

            imageDamage = new Irisium.ImageChain(gameContainer.Screen, container.ChainRender.EnemySetBoss2Damage);
            imageDamage.Frame.Width = 128; imageDamage.Frame.Height = 128;
            imageDamage.Frame.Index = 5;
            imageDamage.Scale.X = imageDamage.Scale.Y = 1.5f;

            // Bottom wings flip the sprite vertically, so the hotspot Y is mirrored within the
            // 128-pixel frame: 128 - 84 = 44, keeping the pivot on the same part of the artwork.
            if (type == Type.Bottom)
            {
                image.IsReverseY = true;
                imageDamage.IsReverseY = true;
                image.Hotspot.X = 22;
                image.Hotspot.Y = 44;

                imageDamage.Hotspot.X = 22;
                imageDamage.Hotspot.Y = 44;
            }
            else
            {
                image.Hotspot.X = 22;
                image.Hotspot.Y = 84;

                imageDamage.Hotspot.X = 22;
                imageDamage.Hotspot.Y = 84;
            }

            // type must be stored before the gun is created and before SetWingStatus runs, since
            // both branch on it.
            this.type = type;
            if (this.type == Type.Top)
                gun = new VulcanGun(gameContainer, this, 0, 35, stageListener,player);
            else
                gun = new VulcanGun(gameContainer, this, 0, -35, stageListener,player);

            this.heavyWaitForShock = 0.95f;

            // The Hard level doubles the hit points, 600 against 300; hpMax and hp are set
            // together so the wing starts at full life.
            if (gameContainer.Option.Data.GameLevel == Container.OptionManager.GameLevel_Hard)
                hpMax = hp = 600f;
            else
                hpMax = hp = 300f;

            // statusCounter is started here and updated every frame in Update; dropCounter and
            // explodeCounter stay idle until Drop and Destroyed start them.
            wingStatus = WingStatus.Stop;
            statusCounter = new LimitCounter();
            statusCounter.Start();
            isDrop = false;
            dropCounter = new LimitCounter();
            explodeCounter = new LimitCounter();

            // Each missile is created at the origin and registered with the stage at once. Update
            // moves the held ones onto the wing every frame, so their start position does not
            // matter. A slot becomes null when FireMissile launches that missile.
            missiles = new List<EnemyMissile>();
            for (int i = 0; i < MissileMax; i++)
            {
                EnemyMissile missile = new EnemyMissile(gameContainer, 0, 0, this.Rotate - (float)Irisium.Math.PI / 2, stageListener,player,false);
                stageListener.CreateEnemy(missile);
                missiles.Add(missile);
            }

            // Starting with rootStatus In means a first PositionUpdate with In triggers no wing
            // change. SetWingStatus(Open) puts both angle and target at 0 without animation.
            this.rootStatus = EnemyB02.Status.In;
            //開くか閉じているかはこれが用
            SetWingStatus(WingStatus.Open);
        }

        /// <summary>
        /// 描画
        /// </summary>
        public override void Draw(int frame,StageEnvironment environment)
        {
            // Starts from the environment's default color. A dead wing is then set to 100 times
            // the environment light values, so it follows the stage lighting at reduced strength.
            base.SetDefaultColor(image, environment);
            if (!IsAlive)
            {
                image.Color.Red = (int)(100 * environment.BlueLight.Value);
                image.Color.Green = (int)(100 * environment.GreenLight.Value);
                image.Color.Blue = (int)(100 * environment.BlueLight.Value);
            }
            this.image.Draw();

            // While damageLimitCount runs, the damage image is drawn over the normal one with
            // alpha equal to Ratio times 255, so its opacity follows the counter.
            if (!this.damageLimitCount.IsFinish)
            {
                this.imageDamage.Color.Alpha = (int)(this.damageLimitCount.Ratio * 255);
                this.imageDamage.Draw();
            }
            //子はこっち
            foreach (Enemy child in childEnemys)
                child.Draw(frame, environment);

            // The gun is drawn last, above the wing and its children.
            gun.Draw(frame);
        }

        /// <summary>
        /// 羽の状態をセット
        /// </summary>
        private void SetWingStatus(WingStatus status)
        {
            // Once the wing is dead, only Close and ToClose are accepted, so a later attack status
            // from the parent cannot reopen a destroyed wing.
            if (!this.IsAlive && status != WingStatus.Close
                && status != WingStatus.ToClose)
            {
                return;
            }
            switch (status)
            {
                case WingStatus.Stop:
                    break;
                // Open snaps both angle and target to 0, the rest angle of an open wing. The
                // ToOpen animation lands here after overshooting to -0.3 or 0.3.
                case WingStatus.Open:
                    wingRotateTarget = 0;
                    wingRotate = 0;
                    break;
                case WingStatus.ToOpen:
                    // A ToOpen request on an already open wing returns before wingStatus is
                    // written, so the status stays Open and no animation starts.
                    if (wingStatus == WingStatus.Open)
                    {
                        return;
                    }
                    if (type == Type.Top)
                        wingRotateTarget = -0.3f;
                    else if (type == Type.Bottom)
                        wingRotateTarget = 0.3f;
                    break;
                // Close snaps to PI/3 for Top and -PI/3 for Bottom. The ToClose animation targets
                // 0.3 beyond that, and this case then pulls it back; for Top that is 1.047 + 0.3 =
                // 1.347, then 1.047.
                case WingStatus.Close:
                    if (type == Type.Top)
                        wingRotateTarget = (float)Irisium.Math.PI / 3;
                    else if (type == Type.Bottom)
                        wingRotateTarget = (float)Irisium.Math.PI / -3;
                    wingRotate = wingRotateTarget;
                    break;
                case WingStatus.ToClose:
                    if (wingStatus == WingStatus.Close)
                    {
                        return;
                    }
                    if (type == Type.Top)
                        wingRotateTarget = (float)Irisium.Math.PI / 3 + 0.3f;
                    else if (type == Type.Bottom)
                        wingRotateTarget = (float)Irisium.Math.PI / -3 - 0.3f;
                    break;
            }
            // Recorded last, after the early returns, so rejected requests leave the previous
            // status in place.
            wingStatus = status;

        }

        /// <summary>
        /// 座標の更新を行う
        /// </summary>
        /// <param name="rootStatus">親の行動</param>
        public void PositionUpdate(float x, float y, float rotate, EnemyB02.Status rootStatus)
        {
            // Wing changes run only when the parent status changes, so repeated calls with the
            // same status do not restart an animation. Statuses other than the three listed only
            // update rootStatus.
            if (this.rootStatus != rootStatus)
            {
                this.rootStatus = rootStatus;
                switch (rootStatus)
                {
                    case EnemyB02.Status.FireMissile:
                        SetWingStatus(WingStatus.ToOpen);
                        break;
                    case EnemyB02.Status.ThrowNapalm:
                        SetWingStatus(WingStatus.ToOpen);
                        break;
                    case EnemyB02.Status.FireGun:
                        SetWingStatus(WingStatus.ToClose);
                        break;

                }
            }

            // The mount point is a fixed offset in the parent's frame, rotated by the parent
            // angle. For Top, offset (-35, -50) gives distance sqrt(3725) ≈ 61.0 and an angle near
            // -2.18 rad. With rotate 0 the wing sits at x - 35, y - 50, and any other rotate turns
            // that point around the parent.
            float distanceX = 0, distanceY = 0;
            float distance = 0, rad = 0;
            switch (type)
            {
                case Type.Top:
                    distanceX = -35;
                    distanceY = -50;
                    break;
                case Type.Bottom:
                    distanceX = -35;
                    distanceY = 50;
                    break;
            }
            distance = (float)Irisium.Math.Sqrt(distanceY * distanceY + distanceX * distanceX);
            rad = (float)Irisium.Math.Atan2(distanceY, distanceX);

            this.X = x + (float)Irisium.Math.Cos(rad + rotate) * distance;
            this.Y = y + (float)Irisium.Math.Sin(rad + rotate) * distance;

            // Adding the animated spread to the parent angle makes opening and closing relative to
            // the parent's orientation.
            this.Rotate = rotate + wingRotate;
        }

        /// <summary>
        /// 更新
        /// </summary>
        public override void Update(int frame,StageEnvironment environment)
        {
            // base.Update and the gun run every frame, whether the wing is falling or not.
            base.Update(frame,environment);
            gun.Update(frame);
            statusCounter.Update();
            // A dropping wing skips the wing animation, the attacks and the destroyed spin below.
            // It still positions its remaining missiles and runs the burn and explode effects at
            // the end.
            if (isDrop)
            {
                // Horizontal speed stays fixed while vertical speed grows by 0.3 each frame,
                // giving a parabolic path. The spin is scaled by 1 - Ratio of dropCounter.
                X += this.dropMoveX;
                Y += this.dropMoveY;
                dropMoveY += 0.3f;
                Rotate += dropMoveRotate * (1 - this.dropCounter.Ratio);
                #region 爆破
                // dropCounter is updated only while it runs. On the frame its update finishes it,
                // the final explosion fires, IsFinish is set and every missile still held is
                // destroyed.
                if (!this.dropCounter.IsFinish)
                {
                    dropCounter.Update();
                    // Whenever Get(0, 30) returns 0, a burn of 30 and an explosion with a random
                    // size of about 3 to 10 are started.
                    if (gameContainer.Random.Get(0, 30) == 0)
                    {
                        burnCounter.Start(30);//画面が揺れる
                        stageListener.CreateEffect(new BreakExplodeEffect(gameContainer, X, Y,
                            10, gameContainer.Random.Get(300, 1000) / 100f));
                        gameContainer.Resouce.SoundExplosion.Play();

                    }
                    if (this.dropCounter.IsFinish)
                    {
                        stageListener.CreateEffect(new BreakExplodeEffect(gameContainer, X, Y, 10,
                            gameContainer.Random.Get(300, 1000) / 100f));
                        gameContainer.Resouce.SoundExplosion.Play();

                        IsFinish = true;

                        #region 消えた場合
                        //小ミサイルを全て消しておく
                        for (int i = 0; i < MissileMax; i++)
                        {
                            EnemyMissile missiles = this.missiles[i];
                            if (missiles == null)
                            {
                                continue;
                            }
                            missiles.Destroyed();
                        }
                        #endregion
                    }
                }
                #endregion
            }
            else
            {
                #region ステータスによる状態の更新
                // Each animation step moves wingRotate 0.1 toward wingRotateTarget. Once it
                // reaches or passes the target, the angle is clamped and the wing switches to its
                // resting state. From Open at 0, ToClose on Top needs 14 steps to reach 1.347,
                // since 1.3 is still short; Close then resets the angle to PI/3. The final else
                // covers an angle already at the target.
                switch (this.wingStatus)
                {
                    case WingStatus.ToClose:
                        if (wingRotate < wingRotateTarget)
                        {
                            wingRotate += 0.1f;
                            if (wingRotate >= wingRotateTarget)
                            {
                                wingRotate = wingRotateTarget;
                                SetWingStatus(WingStatus.Close);
                            }
                        }
                        else if (wingRotate > wingRotateTarget)
                        {
                            wingRotate -= 0.1f;
                            if (wingRotate <= wingRotateTarget)
                            {
                                wingRotate = wingRotateTarget;
                                SetWingStatus(WingStatus.Close);
                            }
                        }
                        else 
                        {
                            this.SetWingStatus(WingStatus.Close);
                        }
                        break;
                    // ToOpen works the same way toward -0.3 or 0.3 and ends in Open, which then
                    // snaps the angle to 0.
                    case WingStatus.ToOpen: 
                        if (wingRotate < wingRotateTarget)
                        {
                            wingRotate += 0.1f;
                            if (wingRotate >= wingRotateTarget)
                            {
                                wingRotate = wingRotateTarget;
                                SetWingStatus(WingStatus.Open);
                            }
                        }
                        else if (wingRotate > wingRotateTarget)
                        {
                            wingRotate -= 0.1f;
                            if (wingRotate <= wingRotateTarget)
                            {
                                wingRotate = wingRotateTarget;
                                SetWingStatus(WingStatus.Open);
                            }
                        }
                        else
                        {
                            SetWingStatus(WingStatus.Open);
                        }
                        break;
                }
                // Attacks follow the parent status but also need the matching resting state:
                // missiles and napalm only when Open, and the gun only when Close, so nothing
                // fires mid-animation.
                switch (this.rootStatus)
                {
                    // Hard halves the interval to every 15 frames instead of 30. Each call
                    // launches at most one missile, so eight shots on Hard span about 105 frames
                    // of open wing before FireMissile finds every slot empty.
                    case EnemyB02.Status.FireMissile:
                        if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
                        {
                            if (this.wingStatus == WingStatus.Open && frame % 15 == 0)
                                this.FireMissile();
                        }
                        else
                        {
                            if (this.wingStatus == WingStatus.Open && frame % 30 == 0)
                                this.FireMissile();
                        }
                        break;
                    // Napalm has no stock. One is thrown every 10 frames on Hard, or every 20
                    // otherwise, for as long as the wing is open in this status.
                    case EnemyB02.Status.ThrowNapalm:
                        if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
                        {
                            if (this.wingStatus == WingStatus.Open && frame %10==0)
                                this.ThrowNapalm();
                        }
                        else
                        {
                            if (this.wingStatus == WingStatus.Open && frame %20==0)
                                this.ThrowNapalm();
                        }
                        break;
                    case EnemyB02.Status.FireGun:
                        if (wingStatus == WingStatus.Close)
                        {
                            // Top fires at frame % 6 == 0 and Bottom at frame % 6 == 4, so with
                            // both wings present their shots alternate. The normal level uses a
                            // period of 8 with the same offsets.
                            if (gameContainer.Option.Data.GameLevel == OptionManager.GameLevel_Hard)
                            {
                                if (this.type == Type.Top && frame % 6 == 0)
                                    gun.Fire();
                                else if (this.type == Type.Bottom && frame % 6 == 4)
                                    gun.Fire();
                            }
                            else
                            {
                                if (this.type == Type.Top && frame % 8 == 0)
                                    gun.Fire();
                                else if (this.type == Type.Bottom && frame % 8 == 4)
                                    gun.Fire();
                            }
                        }
                        break;
                }

                #endregion

                //破壊されていれば回転する
                if (!this.destroyedCounter.IsFinish)
                {
                    destroyedRotate += 0.003f;
                    Y += (destroyedCounter.Count - destroyedCounter.Count) / 20;
                    this.image.Rotate += destroyedRotate;
                }

            }

            

            // Every held missile is kept on the wing along a slanted row. Slot i sits at (40 + 5i,
            // -(40 + 8i)) for Top, mirrored in Y for Bottom, and rotated by the wing angle. Slot 0
            // is at (40, -40), distance 56.6 at -PI/4, and slot 7 is at (75, -96). Fired slots are
            // null and skipped.
            for (int i = 0; i < MissileMax; i++)
            {
                EnemyMissile missiles = this.missiles[i];
                if (missiles == null)
                {
                    continue;
                }
                float distanceX = 5 * i + 40;
                float distanceY = 0;
                if (type == Type.Top)
                    distanceY = -40 - i * 8;
                else distanceY = 40 + i * 8;

                float rad = (float)Irisium.Math.Atan2(distanceY, distanceX);
                float distance = (float)Irisium.Math.Sqrt(distanceX * distanceX + distanceY * distanceY);

                float x = (float)Irisium.Math.Cos(Rotate + rad) * distance + X;
                float y = (float)Irisium.Math.Sin(Rotate + rad) * distance + Y;
                // The missile faces the wing angle minus 5PI/6 (PI/3 plus PI/2) on Top, and plus
                // 5PI/6 on Bottom.
                if (type == Type.Top)
                {
                    missiles.SetPosition(x, y, this.Rotate + (float)Irisium.Math.PI / -3 + (float)Irisium.Math.PI / -2);
                }
                else
                {
                    missiles.SetPosition(x, y, this.Rotate + (float)Irisium.Math.PI / 3 + (float)Irisium.Math.PI / 2);
                }
            }

            // A dead wing whose burn has ended restarts it on random draws, with a random length
            // of 5 to 10, so short burns keep recurring after death.
            if (!IsAlive && burnCounter.IsFinish && gameContainer.Random.Get(0, 30) == 0)
                burnCounter.Start(gameContainer.Random.Get(5, 10));

            // explodeCounter runs for 100 after Destroyed. During that time, random draws play the
            // explosion sound and spawn several mini effects at one point, offset 0 to 20 in X and
            // -100 to 0 in Y from the wing.
            this.explodeCounter.Update();
            if (!this.explodeCounter.IsFinish && gameContainer.Random.Get(0, 10) == 0)
            {
                gameContainer.Resouce.SoundExplosion.Play();

                float explodeX = gameContainer.Random.Get(0, 20) + X;
                float explodeY = gameContainer.Random.Get(-100, 0) + Y;
                for (int i = 0; i < gameContainer.Random.Get(3, 6); i++)
                    stageListener.CreateEffect(new BreakMiniExplodeEffect(gameContainer, explodeX
                        , explodeY, gameContainer.Random.Get(300, 1000) / 100f));
            }
        }

        /// <summary>
        /// 死骸でなく、生存中の小ミサイルを発射する
        /// </summary>
        /// <returns>発射できたか</returns>
        bool FireMissile()
        {
            // Scans from slot 0 and fires the first missile still held, then clears its slot so
            // Update stops moving it and Unload and the drop cleanup skip it. Missiles therefore
            // leave in slot order, slot 0 first. Returns false once every slot is null.
            for (int i = 0; i < MissileMax; i++)
            {
                EnemyMissile missile = this.missiles[i];
                if (missile == null)
                {
                    continue;
                }
                missile.Fire();
                missile = null;
                this.missiles[i] = null;
                return true;
            }
            //生きている小ミサイルがない場合
            return false;
        }

        /// <summary>
        /// ナパームを投げる
        /// </summary>
        private void ThrowNapalm()
        {
            // The napalm starts from offset (-25, -10) for Top or (-25, 10) for Bottom, rotated by
            // the wing angle in the same way PositionUpdate places the wing. The new enemy is
            // handed to the stage and not kept here.
            float distanceX = 0f , distanceY = 0;
            float distance = 0, rad = 0;
            switch (type)
            {
                case Type.Top:
                    distanceX = -25;
                    distanceY = -10;
                    break;
                case Type.Bottom:
                    distanceX = -25;
                    distanceY = 10;
                    break;
            }
            distance = (float) Irisium.Math.Sqrt(distanceY * distanceY + distanceX * distanceX);
            rad = (float)Irisium.Math.Atan2(distanceY, distanceX);

            float x = this.X + (float)Irisium.Math.Cos(rad + this.Rotate) * distance;
            float y = this.Y + (float)Irisium.Math.Sin(rad + this.Rotate) * distance;


            stageListener.CreateEnemy(new EnemyNapalmFly(gameContainer, x, y, stageListener,player));
        }

        #region 敵キャラクタの影響を受けるもの
        /// <summary>ライフゲージを表示する座標X</summary>
        protected override float LifeDrawPointX
        {
            // The life gauge is anchored at the wing position itself.
            get
            {
                return this.X;
            }
        }
        /// <summary>ライフゲージを表示する座標Y</summary>
        protected override float LifeDrawPointY
        {
            get
            {
                return this.Y;
            }
        }
        #endregion


        /// <summary>
        /// データのアンロード
        /// </summary>
        public override void Unload()
        {
            // Only missiles still held are unloaded; fired ones have null slots and are not
            // touched here.
            gun.Unload();
            for (int i = 0; i < MissileMax; i++)
            {
                if (this.missiles[i] != null)
                    this.missiles[i].Unload();
            }
        }

        /// <summary>
        /// 破壊
        /// </summary>
        public override void Destroyed()
        {
            // Starts the 100-long explosion sequence and a close animation; ToClose is one of the
            // statuses SetWingStatus still accepts for a dead wing. IsFinish is not set here but
            // at the end of the drop in Update.
            explodeCounter.Start(100);
            SetWingStatus(WingStatus.ToClose);
            
        }

        /// <summary>
        /// 落下する
        /// </summary>
        public void Drop()
        {
            // Starts a 90-long fall with random velocity: X about -8.0 to 5.0, Y about -10.0 to
            // -5.0 and spin about -0.1 to 0.1 per frame. The 0.3 per-frame increase in Update
            // turns the negative Y speed around; for example, -10 becomes positive after 34
            // frames.
            this.dropCounter.Start(90);
            this.dropMoveX = gameContainer.Random.Get(-80, 50) / 10f;
            this.dropMoveY = gameContainer.Random.Get(-100, -50) / 10f;

            this.dropMoveRotate = gameContainer.Random.Get(-10, 10) / 100f;
            isDrop = true;
        }

        /// <summary>
        /// マシンガンバレットとの当たり判定を行う
        /// </summary>
        public override bool CollisionCheckMachingun(MachinegunBullet bullet)
        {
            // Every bullet type is tested against the same range of 30 around the wing position.
            // The hit area follows the wing as it moves and does not depend on its angle.
            return CollisionCheck.Renge(bullet.X, bullet.Y, X, Y, 30);
        }

        /// <summary>
        /// ランチャーバレットとの当たり判定を行う
        /// </summary>
        /// <param name="bullet">バレット</param>
        public override bool CollisionCheckRocket(RocketBullet bullet)
        {
            return CollisionCheck.Renge(bullet.X, bullet.Y, X, Y, 30);
        }

        /// <summary>
        /// ショットガンバレットとの当たり判定を行う
        /// </summary>
        public override bool CollisionCheckShotgun(ShotgunBullet bullet)
        {
            return CollisionCheck.Renge(bullet.X, bullet.Y, X, Y, 30);
        }

        /// <summary>
        /// ライフルバレットとの当たり判定を行う
        /// </summary>
        public override bool CollisionCheckRifle(float rifleBulletX, float rifleBulletY)
        {
            return CollisionCheck.Renge(rifleBulletX, rifleBulletY, X, Y, 30);
        }
        #endregion
    }
}

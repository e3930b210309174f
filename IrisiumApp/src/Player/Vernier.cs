/*
 * Animates and draws the thruster unit attached to the player. A Status is chosen either by
 * ChangeStatus, which only sets the wing target angles, or by SetStatus, which also snaps the
 * current angles. Update eases the two wing angles toward their targets at 0.03 per call and ramps
 * three 0-to-1 ratios for high-speed, brake and hovering. Those ratios feed the Speed and shock
 * properties and scale the exhaust, back plate and foot sprites. Draw then places the sprites
 * around the player position according to the player's state.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;
using Sce.PlayStation.Core;

namespace IrisiumApp.Player
{
    /// <summary>
    /// 増強型スラスタ
    /// </summary>
    public class Vernier
    {
        #region フィールド

        /// <summary>
        /// 画像：動翼
        /// </summary>
        private Image imageUnitUpWing;

        /// <summary>
        /// 画像：動翼
        /// </summary>
        private Image imageUnitDownWing;

        /// <summary>
        /// 画像：後部プレート
        /// </summary>
        private Image imageBack;

        /// <summary>
        /// 画像：足[前]
        /// </summary>
        private Image imageFootFront;

        /// <summary>
        /// 画像：足[後ろ]
        /// </summary>
        private Image imageFootBack;

        /// <summary>
        /// 画像：噴射炎
        /// </summary>
        private Image imageHigh;

        /// <summary>
        /// ゲーム全体の管理
        /// </summary>
        private GameContainer container;

        /// <summary>
        /// 上側の動翼の角度
        /// </summary>
        private float upWingRotate;

        /// <summary>
        /// 下側の動翼の角度
        /// </summary>
        private float downWingRotate;

        /// <summary>
        /// 上側の動翼の目標角度
        /// </summary>
        private float upWingTargetRotate;

        /// <summary>
        /// 下側の動翼の目標角度
        /// </summary>
        private float downWingTargetRotate;

        /// <summary>
        /// 高機動状態の割合
        /// </summary>
        private float highVernierRatio;

        /// <summary>
        /// ブレーキ状態の割合
        /// </summary>
        private float breakVernierRatio;

        /// <summary>
        /// 滞空状態の割合
        /// </summary>
        private float hoveringRatio;

        #endregion

        #region プロパティ

        /// <summary>
        /// 状態
        /// </summary>
        public Status status { get; private set; }

        /// <summary>
        /// 高機動状態の衝撃力
        /// </summary>
        public int VernierHighPowerShock
        {
            get
            {
                // Truncation to int makes the shock 0 until the ratio reaches one third, then 1
                // and 2, and 3 only at a full ratio of 1.
                return (int)(this.highVernierRatio * 3);
            }
        }

        /// <summary>
        /// 速度
        /// </summary>
        public float Speed
        {
            get
            {
                // Close overrides everything with 0. Otherwise the base of 30 rises by up to 60
                // from the high ratio and drops by up to 28 from the brake ratio. Full high with
                // no brake gives 90, full brake alone gives 2, and both at 0 give 30.
                if (this.status == Status.Close) return 0f;

                return 30f + highVernierRatio * 60f - breakVernierRatio * 28f;
            }
        }

        #endregion

        #region 状態

        /// <summary>
        /// 状態
        /// </summary>
        public enum Status
        {
            /// <summary>
            /// 通常
            /// </summary>
            Normal,

            /// <summary>
            /// 高機動
            /// </summary>
            HighVernier,

            /// <summary>
            /// ブレーキ
            /// </summary>
            BreakVernier,

            /// <summary>
            /// 滞空
            /// </summary>
            Hovering,

            /// <summary>
            /// 閉じる
            /// </summary>
            Close,

            /// <summary>
            /// 離陸
            /// </summary>
            Launch
        }

        #endregion

        #region 初期化 / 解放

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Vernier(GameContainer container)
        {
            this.container = container;

            //画像：後部プレート
            this.imageBack = new Image(
                container.Screen,
                container.Resouce.PlayerVernierBack,
                this.GetType().Name + "_imageBack"
                );
            // The back plate uses 64x64 frames and is scaled and rotated around hotspot (48,32).
            // Update cycles its Frame.Index through 0 to 3, and additive blending brightens
            // whatever lies beneath it.
            this.imageBack.Frame.Width = 64;
            this.imageBack.Frame.Height = 64;
            this.imageBack.Hotspot.X = 48;
            this.imageBack.Hotspot.Y = 32;
            this.imageBack.BlendMode = BlendMode.Add;

            //画像：動翼
            this.imageUnitUpWing = new Image(
                this.container.Screen,
                this.container.Resouce.PlayerVernierUnit,
                this.GetType().Name + "_imageUnitUpWing"
                );
            this.imageUnitUpWing.Frame.Width = 128;
            this.imageUnitUpWing.Frame.Height = 128;
            this.imageUnitUpWing.Hotspot.X = 118;
            this.imageUnitUpWing.Hotspot.Y = 64;
            // Both wings share one texture and differ only by frame: 0 for the upper wing and 1
            // for the lower.
            this.imageUnitUpWing.Frame.Index = 0;
            this.imageUnitUpWing.Scale.X = 0.5f;
            this.imageUnitUpWing.Scale.Y = 0.5f;

            //画像：動翼
            this.imageUnitDownWing = new Image(
                this.container.Screen,
                this.container.Resouce.PlayerVernierUnit,
                this.GetType().Name + "_imageUnitDownWing"
                );
            this.imageUnitDownWing.Frame.Width = 128;
            this.imageUnitDownWing.Frame.Height = 128;
            this.imageUnitDownWing.Hotspot.X = 118;
            this.imageUnitDownWing.Hotspot.Y = 64;
            this.imageUnitDownWing.Frame.Index = 1;
            this.imageUnitDownWing.Scale.X = 0.5f;
            this.imageUnitDownWing.Scale.Y = 0.5f;

            //画像：噴射炎
            this.imageHigh = new Image(
                this.container.Screen,
                this.container.Resouce.PlayerVernierHigh,
                this.GetType().Name + "_imageHigh"
                );
            this.imageHigh.Hotspot.X = 0 + 256;
            this.imageHigh.Hotspot.Y = 32;
            this.imageHigh.BlendMode = BlendMode.Add;

            //画像：足
            this.imageFootFront = new Image(
                container.Screen,
                container.Resouce.PlayerVernierBack,
                this.GetType().Name + "_imageFootFront"
                );
            // The feet reuse the back-plate texture at a smaller scale and lower alpha (130 front,
            // 80 back). Update only widens their X scale.
            this.imageFootFront.Frame.Width = 64;
            this.imageFootFront.Frame.Height = 64;
            this.imageFootFront.Hotspot.X = 48;
            this.imageFootFront.Hotspot.Y = 32;
            this.imageFootFront.Scale.X = 0.4f;
            this.imageFootFront.Scale.Y = 0.3f;
            this.imageFootFront.Color.Alpha = 130;
            this.imageFootFront.BlendMode = BlendMode.Add;

            //画像：足
            this.imageFootBack = new Image(
                container.Screen,
                container.Resouce.PlayerVernierBack,
                this.GetType().Name + "_imageFootBack"
                );
            this.imageFootBack.Frame.Width = 64;
            this.imageFootBack.Frame.Height = 64;
            this.imageFootBack.Hotspot.X = 48;
            this.imageFootBack.Hotspot.Y = 32;
            this.imageFootBack.Scale.X = 0.4f;
            this.imageFootBack.Scale.Y = 0.3f;
            this.imageFootBack.Color.Alpha = 80;
            this.imageFootBack.BlendMode = BlendMode.Add;

            // All three ratios start at 0, but SetStatus below then sets the high ratio to 1.
            this.highVernierRatio = 0;
            this.breakVernierRatio = 0;
            this.hoveringRatio = 0;

            this.upWingRotate = (float)Irisium.Math.PI / 4 * 2;
            this.downWingRotate = 0;

            this.status = Status.Normal;

            // Snapping to HighVernier (ratio 1, wings at PI/4 and PI/5) and then only retargeting
            // to Normal makes the first Updates animate out of the boosted pose. The upper wing
            // takes about 27 steps of 0.03 to reach PI/2, the lower wing about 21 to reach 0, and
            // the high ratio about 34 to fall to 0.
            this.SetStatus(Status.HighVernier);
            this.ChangeStatus(Status.Normal);
        }

        #endregion

        #region 更新

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="frame"></param>
        /// <param name="playerStatus"></param>
        /// <param name="environment"></param>
        /// <param name="berserkerRatio"></param>
        public void Update(int frame, PlayerState playerStatus, StageEnvironment environment, float berserkerRatio)
        {
            // The speed variable is reused twice: first as the wing easing step, later as the
            // random wing jitter.
            float speed,wave;


            // Any positive berserker ratio gives both wings a fixed red tint (255,150,150) that
            // ignores the stage lights. Otherwise the wings follow the stage light values, scaled
            // from 120 instead of 255 when the player is in BrownDown.
            if(berserkerRatio > 0){
                this.imageUnitUpWing.Color.Red = 255;
                this.imageUnitUpWing.Color.Green = 150;
                this.imageUnitUpWing.Color.Blue = 150;
                this.imageUnitDownWing.Color.Red = 255;
                this.imageUnitDownWing.Color.Green = 150;
                this.imageUnitDownWing.Color.Blue = 150;

            }else if(playerStatus == PlayerState.BrownDown){
                this.imageUnitUpWing.Color.Red = (int)(120 * environment.RedLight.Value);
                this.imageUnitUpWing.Color.Green = (int)(120 * environment.GreenLight.Value);
                this.imageUnitUpWing.Color.Blue = (int)(120 * environment.BlueLight.Value);
                this.imageUnitDownWing.Color.Red = (int)(120 * environment.RedLight.Value);
                this.imageUnitDownWing.Color.Green = (int)(120 * environment.GreenLight.Value);
                this.imageUnitDownWing.Color.Blue = (int)(120 * environment.BlueLight.Value);
            }else{
                this.imageUnitUpWing.Color.Red = (int)(255 * environment.RedLight.Value);
                this.imageUnitUpWing.Color.Green = (int)(255 * environment.GreenLight.Value);
                this.imageUnitUpWing.Color.Blue = (int)(255 * environment.BlueLight.Value);
                this.imageUnitDownWing.Color.Red = (int)(255 * environment.RedLight.Value);
                this.imageUnitDownWing.Color.Green = (int)(255 * environment.GreenLight.Value);
                this.imageUnitDownWing.Color.Blue = (int)(255 * environment.BlueLight.Value);
            }

            speed = 0.03f;
            // Each wing moves at most 0.03 per Update toward its target and is clamped on the
            // final step so it lands exactly on the target. For example, going from 1.0 toward
            // 0.98 it stops at 0.98 rather than 0.97.
            if (this.upWingRotate > this.upWingTargetRotate)
            {
                this.upWingRotate -= speed;
                if (this.upWingRotate < this.upWingTargetRotate) this.upWingRotate = this.upWingTargetRotate;
            }
            else if (this.upWingRotate < this.upWingTargetRotate)
            {
                this.upWingRotate += speed;
                if (this.upWingRotate > this.upWingTargetRotate) this.upWingRotate = this.upWingTargetRotate;
            }
            if (this.downWingRotate > this.downWingTargetRotate)
            {
                this.downWingRotate -= speed;
                if (this.downWingRotate < this.downWingTargetRotate) this.downWingRotate = this.downWingTargetRotate;
            }
            else if (this.downWingRotate < this.downWingTargetRotate)
            {
                this.downWingRotate += speed;
                if (this.downWingRotate > this.downWingTargetRotate) this.downWingRotate = this.downWingTargetRotate;
            }

            // The high ratio rises only in HighVernier and Launch. It gains 0.03 per call in
            // HighVernier (full after 34 calls) and 0.01 in Launch (full after about 100). In any
            // other state it falls by 0.03 and is clamped at 0.
            if (this.status == Status.HighVernier || this.status == Status.Launch)
            {
                if (this.highVernierRatio < 1)
                {
                    if (this.status == Status.Launch) this.highVernierRatio += 0.01f;
                    else this.highVernierRatio += 0.03f;

                    if (this.highVernierRatio > 1) this.highVernierRatio = 1;
                }
            }
            else
            {
                if (this.highVernierRatio > 0)
                {
                    if (this.status == Status.Launch) this.highVernierRatio -= 0.01f;
                    else this.highVernierRatio -= 0.03f;

                    if (this.highVernierRatio < 0) this.highVernierRatio = 0;
                }
            }

            // The brake ratio rises in both BreakVernier and Hovering, so hovering also lowers
            // Speed by up to 28. In other states it falls by 0.03 per call.
            if (this.status == Status.BreakVernier || this.status == Status.Hovering)
            {
                if (this.breakVernierRatio < 1)
                {
                    this.breakVernierRatio += 0.03f;
                    if (this.breakVernierRatio > 1) this.breakVernierRatio = 1;
                }
            }
            else
            {
                if (this.breakVernierRatio > 0)
                {
                    this.breakVernierRatio -= 0.03f;
                    if (this.breakVernierRatio < 0) this.breakVernierRatio = 0;
                }
            }

            // The hover ratio grows only in Hovering. It feeds the sprite scales but not Speed.
            if (this.status == Status.Hovering)
            {
                if (this.hoveringRatio < 1)
                {
                    this.hoveringRatio += 0.03f;
                    if (this.hoveringRatio > 1) this.hoveringRatio = 1;
                }
            }
            else
            {
                if (this.hoveringRatio > 0)
                {
                    this.hoveringRatio -= 0.03f;
                    if (this.hoveringRatio < 0) this.hoveringRatio = 0;
                }
            }

            // Random flicker factor for the back plate: Get(80, 150) divided by 100.
            wave = this.container.Random.Get(80, 150) / 100f;
            imageBack.Frame.Index = frame % 4;
            // With wave 1, a full high ratio and no hovering, the plate is 3 wide and 0.5 tall,
            // stretched into a streak. Full hovering alone gives 2.5 by 2.5.
            imageBack.Scale.X = wave + 2f * this.highVernierRatio + 1.5f * this.hoveringRatio;
            imageBack.Scale.Y = wave + 0.5f * -this.highVernierRatio + 1.5f * this.hoveringRatio;


            // The feet lengthen with both the high and hover ratios, from 0.4 up to 4.4 when both
            // are full.
            imageFootFront.Scale.X = 0.4f + 2f * this.highVernierRatio + 2f * this.hoveringRatio;
            imageFootFront.Scale.Y = 0.3f;

            imageFootBack.Scale.X = 0.4f + 2f * this.highVernierRatio + 2f * this.hoveringRatio;
            imageFootBack.Scale.Y = 0.3f;

            // Close has no case, so the plate keeps whatever angle it had last.
            switch (status)
            {
                case Status.Normal:
                    this.imageBack.Rotate = 0;
                    break;
                case Status.HighVernier:
                    this.imageBack.Rotate = 0;
                    break;
                case Status.BreakVernier:
                    this.imageBack.Rotate = -0.8f;
                    break;
                case Status.Hovering:
                    this.imageBack.Rotate = -0.8f;
                    break;
                case Status.Launch:
                    this.imageBack.Rotate = -0.8f;
                    break;
            }

            // The jitter stays 0 unless the high ratio is positive. It is then a random value
            // scaled by that ratio and applied with opposite signs to the two wings, so they
            // flutter apart.
            speed = 0;
            if (this.highVernierRatio > 0)
            {
                this.imageHigh.Rotate = this.imageBack.Rotate;
                // The flame follows the plate's angle. Its thickness, length and alpha are
                // re-randomized on every Update, with the alpha floor rising to 155 at a full
                // ratio.
                this.imageHigh.Scale.Y = this.container.Random.Get(10, 50) / 100f * this.highVernierRatio;
                this.imageHigh.Scale.X = this.container.Random.Get(100, 150) / 100f;
                this.imageHigh.Color.Alpha = this.container.Random.Get(0, 100) + (int)(155 * this.highVernierRatio);
                speed = this.container.Random.Get(-10, 10) / 100f * this.highVernierRatio;
            }
            this.imageUnitUpWing.Rotate = this.upWingRotate - speed;
            this.imageUnitDownWing.Rotate = this.downWingRotate + speed;

            // Frame.Index cycles 0 to 3 with the frame counter, animating the feet in step with
            // the plate.
            this.imageFootFront.Frame.Index = frame % 4;
            this.imageFootBack.Frame.Index = frame % 4;
        }

        #endregion

        #region ステータスの変更

        /// <summary>
        /// 状態を変更
        /// </summary>
        public void ChangeStatus(Status status)
        {
            // Only the targets are set here; later Updates ease the current wing angles toward
            // them and ramp the ratios. Close is the only case that also zeroes highVernierRatio
            // at once, which immediately removes the flame and the shock value.
            this.status = status;

            switch (this.status)
            {
                case Status.Normal:
                    this.upWingTargetRotate = (float)Irisium.Math.PI / 4 * 2;
                    this.downWingTargetRotate = 0;
                    break;
                case Status.HighVernier:
                    this.upWingTargetRotate = (float)Irisium.Math.PI / 4 * 1;
                    this.downWingTargetRotate = (float)Irisium.Math.PI / 5 * 1;
                    break;
                case Status.BreakVernier:
                    this.upWingTargetRotate = (float)Irisium.Math.PI / 4 * 1;
                    this.downWingTargetRotate = 0;
                    break;
                case Status.Hovering:
                    this.upWingTargetRotate = (float)Irisium.Math.PI / 4 * 1;
                    this.downWingTargetRotate = 0;
                    break;
                case Status.Close:
                    this.upWingTargetRotate = 0;
                    // Folds the lower wing to -PI/2.
                    this.downWingTargetRotate = (float)Irisium.Math.PI / -4 * 2;
                    this.highVernierRatio = 0;
                    break;
                case Status.Launch:
                    this.upWingTargetRotate = (float)Irisium.Math.PI / 4 * 1;
                    this.downWingTargetRotate = 0;
                    break;
            }
        }

        /// <summary>
        /// 状態を設定
        /// </summary>
        /// <param name="status"></param>
        public void SetStatus(Status status)
        {
            // Snaps both the current and target wing angles, so no easing follows. It sets
            // highVernierRatio directly, to 1 for HighVernier and 0 otherwise, and leaves the
            // brake and hover ratios to ramp in Update.
            this.status = status;

            switch (this.status)
            {
                case Status.Normal:
                    this.upWingTargetRotate = this.upWingRotate = (float)Irisium.Math.PI / 4 * 2;
                    this.downWingTargetRotate = this.downWingRotate = 0;
                    this.highVernierRatio = 0;
                    break;
                case Status.HighVernier:
                    this.upWingTargetRotate = this.upWingRotate = (float)Irisium.Math.PI / 4 * 1;
                    this.downWingTargetRotate = this.downWingRotate = (float)Irisium.Math.PI / 5 * 1;
                    this.highVernierRatio = 1;
                    break;
                case Status.BreakVernier:
                    this.upWingTargetRotate = this.upWingRotate = (float)Irisium.Math.PI / 4 * 1;
                    // Here the lower wing goes to -PI/4 for BreakVernier, Hovering and Launch,
                    // where ChangeStatus targets 0. The pose holds because the current and target
                    // angles match.
                    this.downWingTargetRotate = this.downWingRotate = (float)Irisium.Math.PI / 4 * -1;
                    this.highVernierRatio = 0;
                    break;
                case Status.Hovering:
                    this.upWingTargetRotate = this.upWingRotate = (float)Irisium.Math.PI / 4 * 1;
                    this.downWingTargetRotate = this.downWingRotate = (float)Irisium.Math.PI / 4 * -1;
                    this.highVernierRatio = 0;
                    break;
                case Status.Close:
                    this.upWingTargetRotate = this.upWingRotate = 0;
                    this.downWingTargetRotate = this.downWingRotate = (float)Irisium.Math.PI / -4 * 2;
                    this.highVernierRatio = 0;
                    break;
                case Status.Launch:
                    this.upWingTargetRotate = this.upWingRotate = (float)Irisium.Math.PI / 4 * 1;
                    this.downWingTargetRotate = this.downWingRotate = (float)Irisium.Math.PI / 4 * -1;
                    this.highVernierRatio = 0;
                    break;
            }
        }

        #endregion

        #region 描画

        /// <summary>
        /// 描画処理
        /// </summary>
        /// <param name="frame"></param>
        public void Draw(int frame, float playerX, float playerY, PlayerState status)
        {
            // Switches on the player state passed in, not on the thruster's own status; player
            // states without a case draw nothing.
            switch (status)
            {
                case PlayerState.Fly:
                    // The back plate, flame, lower wing and upper wing share an anchor 10 left of
                    // and 5 above the player and are drawn in that order. The flame is drawn only
                    // while the high ratio is positive.
                    this.imageBack.Draw(playerX - 10, playerY - 5);
                    if (this.highVernierRatio > 0) this.imageHigh.Draw(playerX - 10, playerY - 5);
                    this.imageUnitDownWing.Draw(playerX - 10, playerY - 5);
                    this.imageUnitUpWing.Draw(playerX - 10, playerY - 5);
                    // Foot angles are set here rather than in Update because they depend on the
                    // player state. In flight the feet trail behind the player at angles 0 and
                    // -0.5.
                    this.imageFootFront.Rotate = 0;
                    this.imageFootFront.Draw(playerX - 40, playerY + 10);
                    this.imageFootBack.Rotate = -0.5f;
                    this.imageFootBack.Draw(playerX - 40, playerY + 30);
                    break;

                case PlayerState.FlyToGrand:
                    this.imageBack.Draw(playerX - 10, playerY - 5);
                    if (this.highVernierRatio > 0) this.imageHigh.Draw(playerX - 10, playerY - 5);
                    this.imageUnitDownWing.Draw(playerX - 10, playerY - 5);
                    this.imageUnitUpWing.Draw(playerX - 10, playerY - 5);
                    // When descending to the ground the feet swing to -1.1 and -2.2 and move ahead
                    // of and below the player; SlowDown uses the same pose.
                    this.imageFootFront.Rotate = -1.1f;
                    this.imageFootFront.Draw(playerX + 2, playerY + 38);
                    this.imageFootBack.Rotate = -2.2f;
                    this.imageFootBack.Draw(playerX + 20, playerY + 38);
                    break;

                case PlayerState.SlowDown:
                    this.imageBack.Draw(playerX - 10, playerY - 5);
                    if (this.highVernierRatio > 0) this.imageHigh.Draw(playerX - 10, playerY - 5);
                    this.imageUnitDownWing.Draw(playerX - 10, playerY - 5);
                    this.imageUnitUpWing.Draw(playerX - 10, playerY - 5);
                    this.imageFootFront.Rotate = -1.1f;
                    this.imageFootFront.Draw(playerX + 2, playerY + 38);
                    this.imageFootBack.Rotate = -2.2f;
                    this.imageFootBack.Draw(playerX + 20, playerY + 38);
                    break;

                // The standing states show only the wings, with no plate, flame or feet.
                case PlayerState.Stand:
                    this.imageUnitDownWing.Draw(playerX - 10, playerY - 5);
                    this.imageUnitUpWing.Draw(playerX - 10, playerY - 5);
                    break;

                case PlayerState.LiftStandUp:
                    this.imageUnitDownWing.Draw(playerX - 10, playerY - 5);
                    this.imageUnitUpWing.Draw(playerX - 10, playerY - 5);
                    break;
            }
        }

        #endregion

        #region 解放

        /// <summary>
        /// 解放
        /// </summary>
        public void Unload()
        {
            // Releases each of the six images created in the constructor.
            this.imageBack.Unload();
            this.imageFootBack.Unload();
            this.imageFootFront.Unload();
            this.imageHigh.Unload();
            this.imageUnitDownWing.Unload();
            this.imageUnitUpWing.Unload();
        }

        #endregion
    }
}

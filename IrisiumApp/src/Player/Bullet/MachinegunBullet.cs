/*
 * A single pooled machine-gun shot. Start places it at a position and angle with speed 65. Update
 * moves it along that angle while the speed decays by 9% per call, and it deactivates once the
 * speed falls below 0.05. Draw stretches and fades its sprite from the life counter's Ratio, and
 * Damage scales with the same Ratio. IsHitGrand tests its Y against the stage ground.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;
using Sce.PlayStation.Core;

namespace IrisiumApp.Player.Bullet
{
    /// <summary>
    /// バルカン
    /// </summary>
    public class MachinegunBullet : IBullet
    {
        #region フィールド

        /// <summary>
        /// Distance moved per Update along Rotate. Start sets it to 65 and each Update multiplies
        /// it by 0.91, so steps run 65, 59.15, 53.8 and so on, and the total travel approaches 65 /
        /// 0.09, about 722.
        /// </summary>
        private float speed;

        private GameContainer container;

        /// <summary>
        /// Public life counter. Start restarts it and each active Update advances it. Its Ratio
        /// drives both Damage and the sprite's stretch and fade, and Draw hides the bullet for its
        /// last two counts before Max.
        /// </summary>
        public LimitCounter AliveCounter;

        private ImageChain image;

        #endregion

        #region プロパティ

        /// <summary>
        /// X 座標
        /// </summary>
        public float X { get; private set; }

        /// <summary>
        /// Y 座標
        /// </summary>
        public float Y { get; private set; }

        /// <summary>
        /// 回転
        /// </summary>
        public float Rotate { get; private set; }

        /// <summary>
        /// アクティビティ
        /// </summary>
        public bool IsActive { get; private set; }

        #endregion

        #region 初期化・解放

        /// <summary>
        /// 初期化
        /// </summary>
        public MachinegunBullet(GameContainer container)
        {
            this.container = container;

            this.IsActive = false;

            this.image = new ImageChain(container.Screen, this.container.ChainRender.PlayerBulletMachinegun);
            // Drawing and rotation pivot on this point of the sprite, so the position and Rotate
            // passed to the image apply around it.
            this.image.Hotspot.X = 60;
            this.image.Hotspot.Y = 32;

            // Life span of 22 counts, advanced only while the bullet is active.
            this.AliveCounter = new LimitCounter(22);
        }

        /// <summary>
        /// 解放
        /// </summary>
        public void Unload()
        {

        }

        /// <summary>
        /// 始動
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="rotate"></param>
        public void Start(float x, float y, float rotate)
        {
            this.X = x;
            this.Y = y;
            this.Rotate = rotate;
            // Speed is reset here because Update leaves it decayed from this pooled object's
            // previous flight.
            this.speed = 65f;
            this.AliveCounter.Start();
            this.IsActive = true;
        }

        /// <summary>
        /// ダメージ（攻撃力）
        /// </summary>
        /// <returns></returns>
        public float Damage()
        {
            // Damage is 5 times the counter's Ratio, so it changes with the bullet's age; a Ratio
            // of 0.4 yields 2.
            return 5f * this.AliveCounter.Ratio;
        }

        #endregion

        #region 更新

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="frame"></param>
        public void Update(int frame)
        {
            if (!this.IsActive) return;

            this.X += (float)Irisium.Math.Cos(this.Rotate) * this.speed;
            this.Y += (float)Irisium.Math.Sin(this.Rotate) * this.speed;
            // At 9% decay per call, 65 falls below 0.05 after about 76 updates, and the bullet
            // then deactivates itself even if it hit nothing.
            this.speed *= 0.91f;
            if (this.speed < 0.05f) this.IsActive = false;

            this.AliveCounter.Update();
        }

        #endregion

        #region 描画

        /// <summary>
        /// 描画
        /// </summary>
        /// <param name="frame"></param>
        public void Draw(int frame)
        {
            if (!this.IsActive) return;
            // Skips drawing in the counter's final two steps before Max, while the bullet stays
            // active and keeps moving.
            if (this.AliveCounter.Count >= this.AliveCounter.Max - 2) return;

            this.image.Rotate = this.Rotate;
            // Width follows a sine of Ratio times PI, so it peaks at 4.5 when Ratio is 0.5 and
            // shrinks to 0 when Ratio is 0 or 1.
            this.image.Scale.X = (float)Irisium.Math.Sin(this.AliveCounter.Ratio * Irisium.Math.PI) * 4.5f;
            // The right corners take their alpha from Ratio and the left corners are fully
            // transparent, which gives a gradient across the sprite; a Ratio of 0.5 gives 127 on
            // the right.
            this.image.Color.BottomRight.Alpha = (int)(this.AliveCounter.Ratio * 255);
            this.image.Color.TopRight.Alpha = (int)(this.AliveCounter.Ratio * 255);
            this.image.Color.TopLeft.Alpha = 0;
            this.image.Color.BottomLeft.Alpha = 0;
            this.image.Draw(this.X, this.Y);
        }

        #endregion

        #region 提案

        /// <summary>
        /// 終了
        /// </summary>
        public void Finish()
        {
            this.IsActive = false;
        }

        /// <summary>
        /// 地面へ到達したどうか
        /// </summary>
        public bool IsHitGrand(StageEnvironment Environment)
        {
            if(Environment.IsGrand){
                // Reports a hit only when the stage has ground, and only once the bullet's Y
                // exceeds GrandY.
                if(Environment.GrandY < this.Y) return true;
            }
            return false;
        }

        #endregion
    }
}

/*
 * Keeps a fixed ring of 15 machine-gun bullets, all created up front, and cycles through them.
 * Start fires the next slot in order, Update advances every bullet and recounts the active ones,
 * and Draw draws them all. Inactive bullets return early from their own Update and Draw, so the
 * manager calls every slot each frame without checking.
 */
using Irisium;
using IrisiumApp.Container;
using Sce.PlayStation.Core;

namespace IrisiumApp.Player.Bullet
{
    /// <summary>
    /// バルカン
    /// </summary>
    public class MachinegunBulletManager
    {
        #region フィールド

        /// <summary>
        /// Pool size; the array and every loop here are bounded by it.
        /// </summary>
        private readonly int Count = 15;

        /// <summary>
        /// Next slot that Start will fire, wrapping from 14 back to 0.
        /// </summary>
        private int index = 0;

        #endregion

        #region プロパティ

        /// <summary>
        /// 弾リスト
        /// </summary>
        public MachinegunBullet[] Items { get; private set; }

        /// <summary>
        /// 有効なもの
        /// </summary>
        public int	ActiveCount { get; private set; }

        #endregion

        #region 初期化・解放

        /// <summary>
        /// 初期化
        /// </summary>
        public MachinegunBulletManager(GameContainer container)
        {
            this.Items = new MachinegunBullet[this.Count];
            for (int x = 0; x < this.Count; x++)
            {
                this.Items[x] = new MachinegunBullet(container);
            }
        }

        /// <summary>
        /// 解放
        /// </summary>
        public void Unload()
        {
            // 弾
            for (int x = 0; x < this.Count; x++)
            {
                this.Items[x].Unload();
            }
        }

        /// <summary>
        /// 始動
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="rotate"></param>
        public void Start(float x, float y, float rotate)
        {
            // The slot is reused whether or not its bullet is still flying, so a 16th shot within
            // one bullet's lifetime restarts the oldest one.
            this.Items[this.index].Start(x, y, rotate);
            index++;
            if (this.index < this.Count) return;
            this.index = 0;
        }

        #endregion

        #region 更新

        /// <summary>
        /// 更新
        /// </summary>
        public void Update(int frame)
        {
            // Recounted from zero on each Update, so ActiveCount reflects the latest Update and
            // not shots started since then.
            this.ActiveCount = 0;
            foreach (MachinegunBullet item in this.Items)
            {
                item.Update(frame);
                if (item.IsActive) this.ActiveCount += 1;
            }
        }

        #endregion

        #region 描画

        /// <summary>
        /// 描画
        /// </summary>
        public void Draw(int frame)
        {
            // 弾
            foreach (MachinegunBullet item in this.Items)
            {
                item.Draw(frame);
            }
        }

        #endregion
    }
}

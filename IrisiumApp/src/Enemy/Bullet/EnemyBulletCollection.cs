using System.Collections.Generic;

namespace IrisiumApp.Enemy.Bullet
{
    /// <summary>
    /// 敵弾コレクション
    /// </summary>
    public class EnemyBulletCollection : List<EnemyBullet>
    { }
}

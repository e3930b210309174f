using System.Collections.Generic;

namespace IrisiumApp.Effect
{
    /// <summary>
    /// エフェクトのコレクション
    /// </summary>
    public class EffectCollection : List<Effect>
    {

    }
}

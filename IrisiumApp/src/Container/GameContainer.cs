/*
 * Builds and holds the objects that all scenes share: screen, resources, options, random source,
 * records, BGM controller and chain renderer. The constructor creates them in dependency order.
 * Options are loaded before the record manager, which keeps a reference to them, and before the
 * BGM controller, which takes its starting volume from them. Update only advances the BGM.
 */
using System;
using Irisium;

namespace IrisiumApp.Container
{
    /// <summary>
    /// ゲームで共有されるオブジェクトコンテナ
    /// </summary>
    public class GameContainer
    {
        /// <summary>
        /// メインのスクリーンを保持
        /// </summary>
        public IScreen Screen { get; private set; }

        /// <summary>
        /// リソースを保持
        /// </summary>
        public ResouceManager Resouce { get; private set; }

        /// <summary>
        /// 乱数クラス
        /// </summary>
        public Irisium.Random Random { get; private set; }

        /// <summary>
        /// 記録保存用クラス
        /// </summary>
        public RecordManager Recorder { get; private set; }


        /// <summary>
        /// 言語を決定
        /// </summary>
        public Language Language { get; private set; }

        /// <summary>
        /// BGM用オブジェクトを保持
        /// </summary>
        public Music Music { get; private set; }

        /// <summary>
        /// BGM用クラスを保持
        /// </summary>
        public BgmController Bgm { get; private set; }

        /// <summary>
        /// オプション情報管理クラス
        /// </summary>
        public OptionManager Option { get; private set; }

        /// <summary>
        /// 鎖オブジェクトを描画するクラス
        /// </summary>
        public ChainRender ChainRender { get; private set; }

        /// <summary>
        /// 仮想画面
        /// </summary>
        public Image Window { get; set; }

        /// <summary>
        /// Always false.
        /// </summary>
        public bool IsTrial { get { return false; } }

        /// <summary>
        /// 仮想画面幅
        /// </summary>
        public readonly float WindowWidth = 850f;

        /// <summary>
        /// 仮想画面高さ
        /// </summary>
        public readonly float WindowHeight = 480f;

        /// <summary>
        /// エリア数
        /// </summary>
        public static int AreaCount = 6;

        public GameContainer(IScreen screen)
        {
            // Only the system language "ja-JP" selects Japanese; every other value selects
            // English. This first assignment is always overwritten by the if/else below.
            Language = Language.English;
            if (Sce.PlayStation.Core.Environment.SystemParameters.Language == "ja-JP")
                Language = Language.Japanese;
            else
                Language = Language.English;

            //コンテナに各オブジェクトを挿入
            Screen = screen;
            Screen.Log.Debug("resource load.");
            // Resources are loaded for the chosen language, so Language must be set before this
            // line.
            Resouce = new ResouceManager(screen, this.Language);
            Resouce.InitalLoad();
            Screen.Log.Debug("resource load finish.");
            // Stays null until the owner assigns the virtual screen image after construction.
            Window = null;
            //オプション情報
            Option = new OptionManager();
            Option.Load();
            
            //乱数クラス生成
            Random = new Irisium.Random();

            //記録クラス読み込み
            Recorder = new RecordManager(Option,Random);
            Recorder.Load();

            // The volume comes from the options loaded above. Without an option file, the default
            // level 3 is used.
            Bgm = new BgmController(screen, Option.Data.MusicVolumeLevel);

            ChainRender = new ChainRender(screen, Resouce);
        }

        /// <summary>
        /// 共有情報の更新
        /// </summary>
        /// <param name="frame"></param>
        public void Update(int frame)
        {
            // Only the BGM is advanced; the other shared objects have no per-frame work here.
            Bgm.Update(frame);
        }

        /// <summary>
        /// [未使用]コンボ数から得点アップの倍率を決定する。
        /// </summary>
        /// <param name="comboCount"></param>
        /// <returns></returns>
        public static float ConvertScoreUpRatioForCombo(int comboCount)
        {
            // Each combo adds 3 percent: 0 combos give 1.0 and 10 combos give 1.3.
            return comboCount * 0.03f + 1f;
        }

        public void LicenseChanged()
        {
        }

        /// <summary>
        /// 振動制御
        /// </summary>
        /// <param name="msec"></param>
        public void Vibrate(int msec)
        {
        }

        /// <summary>
        /// 敵のX座標修正位置
        /// </summary>
        public float EnemyReviseX { get { return 50; } }
    }
}

/*
 * Keeps the player's option settings in memory and stores them as five 32-bit integers in a binary
 * file. Save writes to a temporary file first, then deletes the old file and moves the temporary
 * one into its place. Load reads the file if it exists; otherwise it keeps the defaults set by
 * OptionData2's constructor. OptionData2.Write and Read must handle the fields in the same order,
 * because the file holds no field names and no length.
 */
using System.IO;
using Irisium;
using IrisiumApp.Container;

namespace IrisiumApp.Container
{
    /// <summary>
    /// オプション管理クラス
    /// </summary>
    public class OptionManager
    {
        /// <summary>
        /// オプション保存情報
        /// </summary>
        public OptionData2 Data { get; private set; }

        /// <summary>
        /// Saved file and the temporary file used while writing it.
        /// </summary>
        private static string FileName = "/Documents/option_v2.obj";
        private static string TempFileName = "/Documents/option_v2_temp.obj";

        /// <summary>
        /// オプションボリュームの最大値
        /// </summary>
        public static readonly int VolumeLevelMax = 5;
        /// <summary>
        /// ゲーム難易度 - 普通
        /// </summary>
        public static readonly int GameLevel_Normal = 0;
        /// <summary>
        /// ゲーム難易度 - 嫌ゲー
        /// </summary>
        public static readonly int GameLevel_Hard = 1;

        /// <summary>
        /// グラフィック負荷の最低（携帯電話版とほぼ同じ処理になります）
        /// </summary>
        public static readonly int GameGraphic_Low = 0;
        /// <summary>
        /// グラフィック負荷が通常
        /// </summary>
        public static readonly int GameGraphic_Normal = 1;
        /// <summary>
        /// グラフィック負荷は高負荷
        /// </summary>
        public static readonly int GameGraphic_High = 2;

        public OptionManager()
        {
            Data = new OptionData2();
        }

        /// <summary>
        /// オプション情報をファイルシステムに保存する
        /// </summary>
        public void Save()
        {
            FileStream fs = null;
            BinaryWriter writer = null;
            if (System.IO.File.Exists(TempFileName))
            {
                System.IO.File.Delete(TempFileName);
            }

            fs = new FileStream(TempFileName, FileMode.Create);
            writer = new BinaryWriter(fs);

            this.Data.Write(writer);
            // The writer is closed before the move, so all buffered data reaches the temporary
            // file first.
            writer.Close();
            fs.Close();
            // File.Move throws if the destination exists, so the old file is deleted first.
            // Between this delete and the move, only the temporary file holds the settings.
            if (System.IO.File.Exists(FileName))
            {
                System.IO.File.Delete(FileName);
            }
            System.IO.File.Move(TempFileName, FileName);
        }

        /// <summary>
        /// オプション情報をファイルから読み込む
        /// </summary>
        public void Load()
        {
            FileStream fs = null;
            BinaryReader reader = null;
            // A missing file leaves every field at its constructor default.
            if (!System.IO.File.Exists(FileName))
            {
                return;
            }
            fs = new FileStream(FileName, FileMode.Open, FileAccess.Read);
            reader = new BinaryReader(fs);
            // BinaryReader throws EndOfStreamException if the file holds fewer than five integers.
            // Fields read before the exception keep their new values.
            Data.Read(reader);
            reader.Close();
            fs.Close();
        }

    }

    /// <summary>
    /// オプションの保存情報
    /// </summary>
    public class OptionData2
    {
        /// <summary>
        /// ミュージックボリューム情報
        /// </summary>
        public int MusicVolumeLevel { get; set; }
        /// <summary>
        /// ゲーム中の音のボリューム情報
        /// </summary>
        public int SoudVolumeLevel { get; set; }
        /// <summary>
        /// 振動オプション情報（現在HTC EVO発売中止で使われていません）
        /// </summary>
        public int VibrateEnable { get; set; }
        /// <summary>
        /// ゲーム難易度情報
        /// </summary>
        public int GameLevel { get; set; }
        /// <summary>
        /// グラフィック負荷軽減情報
        /// </summary>
        public int GraphicLevel { get; set; }

        public OptionData2()
        {
            // Defaults: music and sound at 3 on the 0 to 5 scale, vibration on, normal difficulty,
            // high graphics load.
            MusicVolumeLevel = 3;
            SoudVolumeLevel = 3;
            VibrateEnable = 1;
            GameLevel = OptionManager.GameLevel_Normal;
            GraphicLevel = OptionManager.GameGraphic_High;
        }

        public void Write(BinaryWriter writer)
        {
            // Write order is the file layout: music, sound, vibration, difficulty, graphics. Read
            // below must use the same order.
            writer.Write(MusicVolumeLevel);
            writer.Write(SoudVolumeLevel);
            writer.Write(VibrateEnable);
            writer.Write(GameLevel);
            writer.Write(GraphicLevel);
        }

        public void Read(BinaryReader reader)
        {
            // Values are taken as stored, without any range check against VolumeLevelMax or the
            // level constants.
            MusicVolumeLevel = reader.ReadInt32();
            SoudVolumeLevel = reader.ReadInt32();
            VibrateEnable = reader.ReadInt32();
            GameLevel = reader.ReadInt32();
            GraphicLevel = reader.ReadInt32();
        }
    }
}

/*
 * Holds per-area records for the normal and hard difficulties and saves each set to its own binary
 * file. Both arrays get AreaCount + 1 fresh entries at construction. The stageRecord property
 * picks one array by the option's GameLevel each time it is read, so changing difficulty switches
 * records without reloading. Save and Load handle the normal file first and the hard file second,
 * and process the entries in array order.
 */
using System;
using IrisiumApp.Container;

namespace IrisiumApp.Container
{
    /// <summary>
    /// レコードマネージャークラス
    /// </summary>
    public class RecordManager
    {
        /// <summary>
        /// Each difficulty has its own saved file and its own temporary file used during Save.
        /// </summary>
        private static string FileNameNormal = "/Documents/record.obj";
        private static string FileNameHard = "/Documents/record_hard.obj";
        private static string TempFileNameNormal = "/Documents/record_temp.obj";
        private static string TempFileNameHard = "/Documents/record_hard_temp.obj";

        /// <summary>
        /// ノーマル難易度でのレコード
        /// </summary>
        private StageRecordData[] stageRecordNormal;
        /// <summary>
        /// ハード難易度でのレコード
        /// </summary>
        private StageRecordData[] stageRecordHard;

        /// <summary>
        /// 現在プレイ中の難易度のレコード
        /// </summary>
        public StageRecordData[] stageRecord
        {
            get
            {
                // Any GameLevel other than GameLevel_Hard, including an out-of-range value,
                // selects the normal records.
                if (option.Data.GameLevel == OptionManager.GameLevel_Hard)
                    return stageRecordHard;
                else
                    return stageRecordNormal;
            }
        }

        /// <summary>
        /// [未使用]ライセンス情報
        /// </summary>
        public bool IsFullLicense { get; private set; }

        private OptionManager option;
        private Irisium.Random random;

        /// <summary>
        /// レコード管理クラスの生成
        /// </summary>
        /// <param name="option"></param>
        /// <param name="random"></param>
        public RecordManager(OptionManager option,Irisium.Random random)
        {
            this.option = option;
            this.random = random;

            // The loop bound uses <= to match the array length. With AreaCount 6, each array holds
            // 7 entries at indices 0 to 6.
            stageRecordNormal = new StageRecordData[GameContainer.AreaCount + 1];
            for (int i = 0; i <= GameContainer.AreaCount; i++)
            {
                stageRecordNormal[i] = new StageRecordData();
            }

            stageRecordHard = new StageRecordData[GameContainer.AreaCount + 1];
            for (int i = 0; i <= GameContainer.AreaCount; i++)
            {
                stageRecordHard[i] = new StageRecordData();
            }
        }

        /// <summary>
        /// レコード管理クラスをファイルシステムに保存する
        /// </summary>
        public void Save()
        {
            // Each difficulty goes through the same sequence as the option file: delete any old
            // temporary file, write the temporary file, delete the saved file, then move the
            // temporary file into its place.
            System.IO.FileStream fs = null;
            System.IO.BinaryWriter writer = null;
            if (System.IO.File.Exists(TempFileNameNormal))
            {
                System.IO.File.Delete(TempFileNameNormal);
            }

            fs = new System.IO.FileStream(TempFileNameNormal, System.IO.FileMode.Create);
            writer = new System.IO.BinaryWriter(fs);

            foreach (StageRecordData record in stageRecordNormal)
            {
                record.Write(writer);
            }

            // Closing before the move makes sure every entry is flushed into the temporary file.
            writer.Close();
            fs.Close();

            if (System.IO.File.Exists(FileNameNormal))
            {
                System.IO.File.Delete(FileNameNormal);
            }
            // The normal file is fully replaced before the hard file is started. A failure in the
            // second half therefore leaves the normal file already updated.
            System.IO.File.Move(TempFileNameNormal, FileNameNormal);

            if (System.IO.File.Exists(TempFileNameHard))
            {
                System.IO.File.Delete(TempFileNameHard);
            }

            fs = new System.IO.FileStream(TempFileNameHard, System.IO.FileMode.Create);
            writer = new System.IO.BinaryWriter(fs);

            foreach (StageRecordData record in stageRecordHard)
            {
                record.Write(writer);
            }

            writer.Close();
            fs.Close();

            if (System.IO.File.Exists(FileNameHard))
            {
                System.IO.File.Delete(FileNameHard);
            }
            System.IO.File.Move(TempFileNameHard, FileNameHard);
        }

        /// <summary>
        /// レコード管理クラスをファイルシステムから読み込む
        /// </summary>
        public void Load()
        {
            System.IO.FileStream fs = null;
            System.IO.BinaryReader reader = null;
            // Each file is read only if it exists; a missing file leaves that difficulty's fresh
            // entries. The file stores no count and is read as exactly one entry per array slot,
            // so its layout is tied to AreaCount.
            if (System.IO.File.Exists(FileNameNormal))
            {
                // FileShare.Read lets other readers open the file while it is being read.
                fs = new System.IO.FileStream(
                    FileNameNormal, System.IO.FileMode.Open, System.IO.FileAccess.Read,
                    System.IO.FileShare.Read);
                reader = new System.IO.BinaryReader(fs);
                foreach (StageRecordData record in stageRecordNormal)
                {
                    record.Read(reader);
                }
                reader.Close();
                fs.Close();
            }

            if (System.IO.File.Exists(FileNameHard))
            {
                fs = new System.IO.FileStream(
                    FileNameHard, System.IO.FileMode.Open, System.IO.FileAccess.Read,
                    System.IO.FileShare.Read);
                reader = new System.IO.BinaryReader(fs);
                foreach (StageRecordData record in stageRecordHard)
                {
                    record.Read(reader);
                }
                reader.Close();
                fs.Close();
            }
        }
    }
}

/*
 * Holds one stage's best score and rank index and saves them as two 64-bit integers. Write and
 * Read use the same field order, BestScore then RankIndex, so a record written by Write reads back
 * unchanged. A newly constructed record holds zero in both fields.
 */
using System.IO;
using Sce.PlayStation.Core;
using Irisium;

using IrisiumApp.Container;
using IrisiumApp.Effect;
using IrisiumApp.Stage;

namespace IrisiumApp.Container
{
    //ステージ記録
    public class StageRecordData
    {
        //ステージ記録：ステージリザルトのスコア×ステージ数にかかる倍数
        public long BestScore { get; set; }
        //ステージ記録：ABCDEのランクインデックス
        public long RankIndex { get; set; }

        //コンストラクタ
        public StageRecordData()
        {
            //ステージ記録：ステージリザルトのスコア×ステージ数にかかる倍数の初期値
            BestScore = 0;
            //ステージ記録：ランクインデックスの初期値
            RankIndex = 0;
        }

        //ファイル出力
        public void Write(BinaryWriter writer)
        {
            writer.Write(BestScore);//ステージ記録：ステージリザルトのスコア×ステージ数にかかる倍数
            writer.Write(RankIndex);//ステージ記録：ランクインデックス
        }

        //ファイル読込
        public void Read(BinaryReader reader)
        {
            BestScore = reader.ReadInt64(); //ステージ記録：ステージリザルトのスコア×ステージ数にかかる倍数
            RankIndex = reader.ReadInt64(); //ステージ記録：ランクインデックス
        }
    }
}

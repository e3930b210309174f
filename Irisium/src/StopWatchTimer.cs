using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace Irisium
{
	/// <summary>
	/// 経過時間を測定するクラスです
	/// </summary>
	public class StopWatchTimer
	{
		#region プロパティ
		/// <summary>
		/// 測定した時間（分単位）
		/// </summary>
		public int Minute { get; private set; }
		/// <summary>
		/// 測定した時間（秒単位）
		/// </summary>
		public int Second { get; private set; }
		/// <summary>
		/// 測定した時間（ミリ秒単位）
		/// </summary>
		public int MilliSecond { get; private set; }
		/// <summary>
		/// 測定した時間（全部を足して、秒単位。例　11.421秒）
		/// </summary>
		public float TotalTime { get; private set; }
		#endregion
		
		/// <summary>
		/// ストップウォッチが動作中かを判定する
		/// </summary>
		/// <value>
		/// true :動作中, false :動作中ではない
		/// </value>
		public bool IsRunnning {get{return this.timer.IsRunning;}}
		
		private System.Diagnostics.Stopwatch timer;
		public StopWatchTimer(){this.timer = new System.Diagnostics.Stopwatch();}

		/// <summary>
		/// 計測を開始する
		/// </summary>
		public void Start()
		{
			// Start always resets, so it cannot be used to resume. Use PauseCancel for that.
			this.timer.Reset();
			this.timer.Start();
		}

		/// <summary>
		/// 計測を完了する
		/// </summary>
		public void Stop()
		{
			this.timer.Stop();
			// Results are only filled in by Stop. While the watch runs, the properties keep the
			// values from the last Stop.
			CreateResult();
			this.timer.Reset();
		}

		/// <summary>
		/// 計測中のストップウォッチを一時停止する
		/// </summary>
		public void Pause()
		{
			this.timer.Stop();
		}

		/// <summary>
		/// 一時停止したストップウォッチを再び動かす
		/// </summary>
		public void PauseCancel()
		{
			this.timer.Start();
		}

		/// <summary>
		/// 計測した結果を得る
		/// </summary>
		private void CreateResult()
		{
			long timeMilliSeconds = this.timer.ElapsedMilliseconds;
			
			// Example: 71421 ms gives TotalTime 71.421.
			this.TotalTime = timeMilliSeconds / 1000f;
			
			// The cast applies to TotalTime before the division, so 71.421 gives Minute 1 and
			// Second 11.
			this.Minute = (int)this.TotalTime / 60;
			this.Second = (int)this.TotalTime - (this.Minute * 60);
			// With 71.421, this gives MilliSecond 421, though float rounding can take off one
			// millisecond.
			this.MilliSecond = (int)((this.TotalTime * 1000) - ((int) this.TotalTime * 1000));
		}
	}
}

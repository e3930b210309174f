using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace Irisium
{
	/// <summary>
	/// 既定回数だけ数えるカウンタ
	/// </summary>
	/// <example>
	/// using Irisium;	<br/>
	/// using Sce.PlayStation.Core;	<br/>
	/// using Sce.PlayStation.Core.Graphics;	<br/>
	/// 		<br/>
	/// public class UiEngineSample{	
	/// 	<br/>
	/// 	public void Update(){	<br/>
	/// 		//5カウント後に メッセージを変える、位置を変えるなどのメソッドを実行させる	<br/>
	/// 		_checkCounter.Update();	<br/>
	/// 		if (_checkCounter.IsFinish) {	<br/>
	/// 			//メッセージを変える処理	<br/>
	/// 			//位置を変える処理など	<br/>
	/// 			_resultText = "";	<br/>
	/// 			//1から始める	<br/>
	/// 			_checkCounter.Start(1);	<br/>
	/// 		}	<br/>
	/// 	}	<br/>
	/// 	public void Cick(){	<br/>
	/// 		//このインスタンスを実行するたびにカウントを5回始める	<br/>
	/// 		_checkCounter.Start(5);	<br/>
	/// 		_resultText = "ボタンチェック中";		
	/// 	}	<br/>
	/// }	
	/// 		<br/>
	/// </example>
	public class LimitCounter
	{
		int count;
		int max;
		
		/// <summary>
		/// カウントの許容範囲を満たしている時
		/// </summary>
		public bool IsFinish {
			get {
				// A new counter counts as finished, because count starts at 0.
				return  this.count == 0;
			}
		}
		
		/// <summary>
		/// カウントが終了しているか、否かの比率で表す
		/// </summary>
		/// <returns>
		/// A <see cref="System.Single"/>
		/// </returns>
		public float Ratio {
			get {
				// A max of 0 returns 0, which avoids a division by zero. Ratio drops from 1 to 0
				// as the count goes down.
				return(this.max > 0) ? this.count / (float)this.max : 0;
			}
		}
		
		/// <summary>
		/// 現在のカウント
		/// </summary>
		public int Count {
			get {
				return this.count;
			}
		}
		
		/// <summary>
		/// 最大値
		/// </summary>
		public int Max {
			get {
				return this.max;
			}
		}
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public LimitCounter()
		{
			this.count = 0;
			this.max = 0;
		}
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="count">
		/// A <see cref="System.Int32"/>
		/// </param>
		public LimitCounter(int count)
		{
			// This sets only max, so the counter stays finished until Start() is called.
			this.count= 0;
			this.max = count;
		}
		
		/// <summary>
		/// カウントを開始
		/// </summary>
		public void Start()
		{
			this.count = this.max;
		}
		
		/// <summary>
		/// カウントを開始
		/// </summary>
		/// <param name="count">開始する回数</param>
		public void Start(int count)
		{
			// Start(0) leaves the counter finished at once.
			this.max = count;
			this.count = this.max;
		}
		
		/// <summary>
		/// カウント
		/// </summary>
		public void Update()
		{
			if (this.count > 0) this.count --;
		}
		
		/// <summary>
		/// カウント
		/// </summary>
		public void Update(int addCount)
		{
			if (this.count > 0) {
				// The count never goes below 0. A negative addCount makes the count go up.
				this.count -= addCount;
				if (this.count<0)
					this.count = 0;
			}
		}
	}
}

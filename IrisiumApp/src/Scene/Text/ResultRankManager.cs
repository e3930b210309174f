/*
 * Animates the result-screen rank with three panels around one point, given rankValue-1, rankValue
 * and rankValue+1. Draw compares the rank it receives with the last one seen; on a change it
 * restarts the rotate counter, vibrates and plays a sound, so the panels slide by the static
 * PanelWidth (50) as the counter's Ratio moves. The three panel classes read PanelWidth for their
 * offsets, so changing it moves all three. Update moves In to Active and Out to Disable when the
 * status counter finishes.
 */
using Sce.PlayStation.Core;
using Irisium;

namespace IrisiumApp.Scene.Text
{
	/// <summary>
	/// 結果シーンの評価画像
	/// </summary>
	public class ResultRankManager
	{
		// 評価の枠のサイズ
		public static float PanelWidth		= 50;
		
		#region /* フィールド定義 */
		IrisiumApp.Container.GameContainer	container = null;							// リソースコンテナクラスへの参照
		float 				x;														// 座標
		float 				y;														// 座標
		/// <summary>
		/// Initalize sets this to 1, so a first Draw with rank 1 starts no animation, while any
		/// other rank starts one at once.
		/// </summary>
		int					lastLankIndex;											// 前の評価
		ResultRankAfter		rankPanelAfter = null;									// 評価表示用クラス		
		ResultRankNow		rankPanelNow = null;									// 評価表示用クラス		
		ResultRankBefore	rankPanelBefore = null;									// 評価表示用クラス		
		LimitCounter		rotateCounter = null;									// 回転演出用		
		Status				status = Status.Disable;								// ステータス			
		LimitCounter		statusCounter = null;									// ステータス用カウンタ


		// ステータス定義
		enum Status {
	    	Disable,
	    	In,
	    	Active,
	    	Out
		};
		#endregion

		#region /* 公開メソッド定義  */
		// コンストラクタ
		public ResultRankManager( IrisiumApp.Container.GameContainer container, float x, float y )
		{
			this.container = container;
			
			this.x = x;
			this.y = y;
			
			//------- 評価表示オブジェクトの生成 ------//
			rankPanelAfter = new ResultRankAfter(container);
			rankPanelNow = new ResultRankNow(container);
			rankPanelBefore = new ResultRankBefore(container);
			
			//------- 回転演出用カウンタの生成 ------//
			rotateCounter = new LimitCounter(5);
			rotateCounter.Start();
			
			//------- ステータスカウンタ生成・初期化 ------//
			statusCounter = new LimitCounter();
			
			//------- ステータス初期化------//
			SetStatus( Status.Disable );
			
			//------- 初期化 ------//
			Initalize();
		}
		
		// 初期化
		public void Initalize()
		{
			// 前回のランクを初期化する
			lastLankIndex = 1;
		}
		
		// 描画処理
		public void Draw( int frame, int rankValue )
		{
			//------- ステータスチェック ------//
			if( status == Status.Disable )
				return;
			
			//------- 前回登場したランクと今回のランクを比較し　-------//
			//------- 変化していた場合は演出を始動する　　　-------//
			if( rankValue != lastLankIndex )
			{
				// 今回のランクを残す
				lastLankIndex = rankValue;
				
				// 演出開始
				rotateCounter.Start();
				
				// バイブレーションを発動させる
				container.Vibrate(100);
				
				// 効果音の再生
				container.Resouce.SoundResultItem.Play();
			}
			
			//-------	演出表示 ------//
			rankPanelAfter.Draw(frame,x,y,rotateCounter.Ratio,rankValue-1);
			rankPanelNow.Draw(frame,x,y,rotateCounter.Ratio,rankValue);
			rankPanelBefore.Draw(frame,x,y,rotateCounter.Ratio,rankValue+1);
		}
		
		// 更新処理
		public void Update( int frame )
		{
			//------- ステータスチェック ------//
			if( status == Status.Disable )
				return;

			//------- ステータスの確認　-------//
			switch( status )
			{
				case Status.In:;
					statusCounter.Update();
					if( statusCounter.IsFinish == true ) {
						SetStatus(Status.Active);
					}
					break;
				
				case Status.Active:;
					// The rotate counter advances only while Active, so the slide holds still
					// during In and Out.
					rotateCounter.Update();
					break;
				
				case Status.Out:;
					statusCounter.Update();
					if( statusCounter.IsFinish == true ) {
						SetStatus(Status.Disable);
					}
					break;
					
			}			
		}

		// イメージの開放
		public void Unload()
		{
			rankPanelAfter.Unload();
			rankPanelNow.Unload();
			rankPanelBefore.Unload();
		}
		
		// ステータスをセットする
		void SetStatus( Status status )
		{
			this.status = status;
		}
		
		// 開始
		public void Start()
		{
			SetStatus(Status.In);
		}
		
		// 終了
		public void End()
		{
			SetStatus(Status.Out);
		}
		#endregion
	}
}

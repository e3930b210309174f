/*
 * Base for single-image captions that fade in, hold and fade out. Start sets In and starts the
 * counter with inFrameMax. Update advances the counter, writes the image alpha each frame, and
 * moves In to Active and Out to Disable when the counter finishes. Draw draws only while not
 * Disable. Update and Draw both use image, so subclasses assign it in their constructors and may
 * change the frame maxima or override Update and Draw.
 */
using Sce.PlayStation.Core;
using Irisium;

namespace IrisiumApp.Scene.Text
{
	/// <summary>
	/// GAMEOVERなどのリザルト表記用クラス
	/// </summary>
	public class Text
	{
		#region /* フィールド定義 */
		IrisiumApp.Container.GameContainer	container = null;									// リソースコンテナクラスへの参照				
		protected Status			status = Status.Disable;					// ステータス
		protected LimitCounter		statusCounter = null;						// ステータス用カウンタ
		protected int				inFrameMax = 0;								// INモード最大フレーム数
		protected int				outFrameMax = 0;							// OUTモード最大フレーム数
		protected Image 			 image;										// イメージ

		// ステータス定義
		protected enum Status {
	    	Disable,
	    	In,
	    	Active,
	    	Out
		};
		#endregion
		
		#region /* 公開メソッド定義  */
		// コンストラクタ
		public Text( IrisiumApp.Container.GameContainer container )
		{
			this.container = container;
			
			//------- ステータスカウンタ生成・初期化 ------//
			statusCounter = new LimitCounter();
			
			//------- フレーム数初期化 ------//
			inFrameMax = 10;
			outFrameMax = 10;
			
			//------- イメージスタンス初期化 ------//
			image = null;
			
			//------- ステータス初期化------//
			 status = Status.Disable;			
		}
		
		// 開始
		public void Start()
		{
			status = Status.In;
			statusCounter.Start(inFrameMax);
		}
		
		// 終了
		public void End()
		{
			// On a caption that was never started or has already finished, End does nothing, so it
			// cannot start a fade-out from Disable.
			if( status != Status.Disable ) {
				status = Status.Out;
				statusCounter.Start(outFrameMax);
			}
		}

		// 更新
		public virtual void Update( int frame )
		{
			//------- ステータスチェック ------//
			if( status == Status.Disable )
				return;

			//------- ステータスの確認　-------//
			switch( status )
			{
				case Status.In:;
					statusCounter.Update();
					image.Color.Alpha = (int)(255*(1-statusCounter.Ratio));
					if( statusCounter.IsFinish == true ) {
						status = Status.Active;
					}
					break;
				
				case Status.Active:;
					image.Color.Alpha = 255;
					break;
				
				case Status.Out:;
					statusCounter.Update();
					// In writes 255*(1-Ratio) and Out writes 255*Ratio, so a Ratio of 0.4 gives
					// 153 during In and 102 during Out.
					image.Color.Alpha = (int)(255*statusCounter.Ratio);
					if( statusCounter.IsFinish == true ) {
						status = Status.Disable;
					}
					break;
					
			}			
		}
		
		// 描画
		public virtual void Draw( int frame )
		{
			//------- ステータスチェック ------//
			if( status == Status.Disable )
				return;
			
			image.Draw();
		}
		
		// イメージの開放
		public void Unload()
		{
			if( image != null )	image.Unload();
		}
		#endregion
	}
}

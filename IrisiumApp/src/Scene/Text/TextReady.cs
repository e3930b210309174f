/*
 * Shows the READY caption, cell 0, at the window centre at 1.5 times size with additive blending.
 * It pulses while Active and leaves with an outFrameMax of 3 instead of the base 10.
 */
using System;
using Sce.PlayStation.Core;
using Irisium;

namespace IrisiumApp.Scene.Text
{
	/// <summary>
	/// READY表記用のクラス
	/// </summary>
	public class TextReady : Text
	{
		float alphaSeed;
		
		#region /* 公開メソッド定義  */
		// コンストラクタ
		public TextReady( IrisiumApp.Container.GameContainer container )
			:base(container)
		{
			//------- イメージの読み込み ------//
			image = new Image(container.Screen, container.Resouce.UiText, this.GetType().Name+"_image");
		
			//------- イメージのフレーム設定 ------//
			image.Frame.Width		= 512;
			image.Frame.Height		= 64;
			image.Frame.Index 		= 0;

			//------- イメージの中心位置の設定 ------//		
			image.Hotspot.X		= 256;
			image.Hotspot.Y		= 32;
					
			//------- 拡大・縮小率の設定 ------//
			image.Scale.X	= 1.5f;
			image.Scale.Y	= 1.5f;
		
			//------- イメージの描画位置 ------//
			image.DrawArea.X		= container.WindowWidth/2f;
			image.DrawArea.Y		= container.WindowHeight/2f;

			//------- ブレンドモードの設定 -------//
			image.BlendMode 	= BlendMode.Add;
		
			//------- 透明度演出用変数 ------//
			alphaSeed = 0;
			
			//------- フレーム数初期化 ------//
			outFrameMax = 3;
		}
		
		// 更新モジュール
		public override void Update( int frame )
		{	
			base.Update(frame);
			
			// 透明度を調整する
			if( status == Status.Active ) {
				alphaSeed++;
				// alphaSeed grows by 1 per update, a step of one radian, so successive alphas jump
				// across the range 50 to 250. For example, a seed of 3 gives about 51.
				image.Color.Alpha = (int)(Irisium.Math.Cos(alphaSeed)*100+150);
			}
		}
		#endregion
	}
}

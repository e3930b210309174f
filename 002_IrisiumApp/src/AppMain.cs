namespace IrisiumApp
{
	/// <summary>
	/// アプリケーションのメインクラス
	/// </summary>
	public class AppMain
	{
		/// <summary>
		/// Hands a Process to the screen, which calls back into it for each frame until the loop
		/// ends.
		/// </summary>
		public static void Main(string[] args)
		{
			//mainProcessクラスにmainLoopを呼ばせて、毎フレーム更新する
			Process main = new Process();
			Irisium.Screen mainScreen = new Irisium.Screen(main);
			mainScreen.MainLoop();
		}

	}
}

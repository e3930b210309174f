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
			// "process2" or "test" as the first argument starts the demo or the draw benchmark instead.
			Irisium.IScreenListener main = new Process();
			if (args.Length > 0 && args[0] == "process2") main = new Process2();
			if (args.Length > 0 && args[0] == "test") main = new TestProcess();
			Irisium.Screen mainScreen = new Irisium.Screen(main);
			mainScreen.MainLoop();
		}

	}
}

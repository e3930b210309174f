// Stand-in for the device runtime (Sce.PlayStation.Core.Environment): CheckEvents counts frames and
// feeds the input script; Language is the process's UI culture. Written from the project's callers
// only.
using System;
using System.Globalization;

namespace Sce.PlayStation.Core.Environment
{
	public static class SystemEvents
	{
		/// <summary>
		/// Starts the next frame (the first call starts frame 0) and applies the input script's
		/// commands for it; a "close" command ends the program here with exit code 0.
		/// </summary>
		public static void CheckEvents()
		{
			int frame = StandIn.NextFrame();
			Sce.PlayStation.Core.Input.InputScript.Advance(frame);
		}
	}
	
	public static class SystemParameters
	{
		/// <summary>
		/// The UI culture's name, e.g. "ja-JP" under LANG=ja_JP.UTF-8; "" when it is invariant.
		/// </summary>
		public static string Language
		{
			get
			{
				return CultureInfo.CurrentUICulture.Name;
			}
		}
	}
}

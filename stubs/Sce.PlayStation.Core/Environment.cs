// Stand-in for the device runtime (Sce.PlayStation.Core.Environment): CheckEvents counts frames and
// feeds the input script; Language is the process's UI culture, or where that is invariant, the
// locale variables. Written from the project's callers only.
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
		/// The UI culture's name, e.g. "ja-JP" under LANG=ja_JP.UTF-8. Where .NET runs without ICU
		/// (invariant globalization) the culture is always invariant, so the name is then read from
		/// the locale variables as the C library does (LC_ALL, LC_MESSAGES, LANG); "" for C/POSIX.
		/// </summary>
		public static string Language
		{
			get
			{
				string name = CultureInfo.CurrentUICulture.Name;
				if (name != "")
					return name;
				foreach (string variable in new[] { "LC_ALL", "LC_MESSAGES", "LANG" })
				{
					string locale = System.Environment.GetEnvironmentVariable(variable);
					if (!string.IsNullOrEmpty(locale))
					{
						name = locale.Split('.', '@')[0].Replace('_', '-');
						return (name == "C" || name == "POSIX") ? "" : name;
					}
				}
				return "";
			}
		}
	}
}

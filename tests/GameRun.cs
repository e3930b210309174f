using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Irisium;
using IrisiumApp;
using Xunit;

namespace Irisium.Tests
{
	/// <summary>
	/// Every run of the game shares the stand-in's frame count, input and trace, and /Documents,
	/// so the tests that run it go one at a time.
	/// </summary>
	[CollectionDefinition("game", DisableParallelization = true)]
	public class GameCollection { }

	/// <summary>
	/// Runs the game's Process on Irisium.Screen, as AppMain joins them, with an input script, and
	/// keeps the trace that the stand-in writes. The run ends by throwing from Update at StopFrame.
	/// </summary>
	public class GameRun : IScreenListener
	{
		public const string Documents = "/Documents/";

		[ModuleInitializer]
		internal static void TraceOn()
		{
			Environment.SetEnvironmentVariable("IRISIUM_TRACE", "1");
		}

		public IScreenListener Listener;
		public int StopFrame;
		public Action<int> OnFrame;
		public List<string> Trace = new List<string>();

		public static GameRun Play(string script, int stopFrame, Action<GameRun, int> onFrame = null)
		{
			var run = new GameRun { Listener = new IrisiumApp.Process(), StopFrame = stopFrame };
			if (onFrame != null) run.OnFrame = frame => onFrame(run, frame);
			run.Run(script);
			return run;
		}

		/// <summary>
		/// Empties the save folder and writes the given files into it, before a run.
		/// </summary>
		public static void SetDocuments(params (string name, byte[] data)[] files)
		{
			Directory.CreateDirectory(Documents);
			foreach (string file in Directory.GetFiles(Documents, "*.obj")) File.Delete(file);
			foreach (var file in files) File.WriteAllBytes(Documents + file.name, file.data);
		}

		public void Run(string script)
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path, script);
			Environment.SetEnvironmentVariable("IRISIUM_INPUT", path);
			Sce.PlayStation.Core.Input.InputScript.Reset();
			Sce.PlayStation.Core.StandIn.ResetFrames();
			var output = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(output);
			try
			{
				new Screen(this).MainLoop();
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				Console.SetOut(console);
			}
			Trace = output.ToString().Split('\n').Select(line => line.TrimEnd('\r')).ToList();
		}

		public void Created(IScreen screen) { Listener.Created(screen); }
		public void Closed() { Listener.Closed(); }
		public void Draw() { Listener.Draw(); }
		public void Update(int frame)
		{
			if (frame == StopFrame) throw new OperationCanceledException();
			Listener.Update(frame);
			if (OnFrame != null) OnFrame(frame);
		}
		public void CatchLogMessage(string fullMessage, LogLevel level, string Date, string sender, string message)
		{
			Listener.CatchLogMessage(fullMessage, level, Date, sender, message);
		}

		/// <summary>
		/// The built program itself, started as the README starts it, with its trace on.
		/// </summary>
		public static List<string> Start(string script, string argument = "", string lang = "en_US.UTF-8")
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path, script);
			var info = new ProcessStartInfo("dotnet", "IrisiumApp.dll " + argument)
			{
				WorkingDirectory = AppContext.BaseDirectory,
				RedirectStandardOutput = true,
			};
			info.Environment["IRISIUM_INPUT"] = path;
			info.Environment["IRISIUM_TRACE"] = "1";
			info.Environment["LANG"] = lang;
			info.Environment["LC_ALL"] = lang;
			using (var process = System.Diagnostics.Process.Start(info))
			{
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				Assert.Equal(0, process.ExitCode);
				return output.Split('\n').ToList();
			}
		}

		// What the trace shows.

		public static IEnumerable<string> Draws(List<string> trace, int frame)
		{
			string line = trace.FirstOrDefault(l => l.StartsWith("frame " + frame + " draw"));
			Assert.NotNull(line);
			return line.Split(' ').Skip(3).Where(word => !word.StartsWith("x"));
		}

		public static List<int> Plays(List<string> trace, string file)
		{
			return trace.Where(l => l.StartsWith("frame ") && l.Contains(" play " + file + " "))
				.Select(l => int.Parse(l.Split(' ')[1])).ToList();
		}

		// The game's own state, read as the code holds it.

		public static object Field(object target, string name)
		{
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (field != null) return field.GetValue(target);
				PropertyInfo property = type.GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (property != null) return property.GetValue(target);
			}
			throw new MissingMemberException(target.GetType().Name, name);
		}

		public object Get(params string[] names)
		{
			object value = Listener;
			foreach (string name in names) value = value == null ? null : Field(value, name);
			return value;
		}

		public object Scene { get { return Get("scene"); } }
	}
}

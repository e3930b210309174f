// Stand-in for the device runtime (Sce.PlayStation.Core.Input): the touch panel and the pad report
// what the input script (file named by IRISIUM_INPUT) says for the current frame; without a script
// there is no input. Written from the project's callers only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Sce.PlayStation.Core.Input
{
	[Flags]
	public enum GamePadButtons
	{
		Left = 1 << 0,
		Up = 1 << 1,
		Right = 1 << 2,
		Down = 1 << 3,
		Square = 1 << 4,
		Cross = 1 << 5,
		Circle = 1 << 6,
		Triangle = 1 << 7,
		L = 1 << 8,
		R = 1 << 9,
		Select = 1 << 10,
		Start = 1 << 11
	}
	
	public struct GamePadData
	{
		public GamePadButtons Buttons;
		public float AnalogLeftX;
		public float AnalogLeftY;
		public float AnalogRightX;
		public float AnalogRightY;
	}
	
	public static class GamePad
	{
		public static GamePadData GetData(int deviceIndex)
		{
			return InputScript.GamePad;
		}
	}
	
	public enum TouchStatus
	{
		Down,
		Up,
		Move
	}
	
	public struct TouchData
	{
		public int ID;
		public TouchStatus Status;
		/// <summary>
		/// -0.5 at the left edge to 0.5 at the right.
		/// </summary>
		public float X;
		/// <summary>
		/// -0.5 at the top edge to 0.5 at the bottom.
		/// </summary>
		public float Y;
	}
	
	public static class Touch
	{
		public static List<TouchData> GetData(int deviceIndex)
		{
			return InputScript.Touches();
		}
	}
	
	/// <summary>
	/// Reads the input script and turns it, frame by frame, into touch and pad data.
	/// One command per line, "#" starts a comment:
	///   &lt;frame&gt; down|move|up|tap &lt;id&gt; &lt;x&gt; &lt;y&gt;   (device pixels of the 960x544 screen)
	///   &lt;frame&gt; press|release &lt;Button&gt; [&lt;Button&gt; ...]
	///   &lt;frame&gt; stick left|right &lt;x&gt; &lt;y&gt;   (-1..1)
	///   &lt;frame&gt; close
	/// </summary>
	internal static class InputScript
	{
		const float ScreenWidth = 960.0f;
		const float ScreenHeight = 544.0f;
		
		class Command
		{
			public int Frame;
			public int Line;
			public string Kind;
			public int Id;
			public float X;
			public float Y;
			public GamePadButtons Buttons;
			public bool RightStick;
		}
		
		class TouchPoint
		{
			public int Id;
			public float X;
			public float Y;
			public TouchStatus Status;
		}
		
		static List<Command> commands;
		static int next = 0;
		static List<TouchPoint> points = new List<TouchPoint>();
		static GamePadData pad;
		
		public static GamePadData GamePad
		{
			get
			{
				Load();
				return pad;
			}
		}
		
		public static List<TouchData> Touches()
		{
			Load();
			List<TouchData> list = new List<TouchData>();
			foreach(TouchPoint point in points)
			{
				TouchData data = new TouchData();
				data.ID = point.Id;
				data.Status = point.Status;
				data.X = point.X / ScreenWidth - 0.5f;
				data.Y = point.Y / ScreenHeight - 0.5f;
				list.Add(data);
			}
			return list;
		}
		
		/// <summary>
		/// Called by CheckEvents at the start of each frame.
		/// </summary>
		public static void Advance(int frame)
		{
			Load();
			
			// A touch reported Up last frame is gone; a held one is reported as Move where it was.
			points.RemoveAll(p => p.Status == TouchStatus.Up);
			foreach(TouchPoint point in points)
			{
				point.Status = TouchStatus.Move;
			}
			
			while(next < commands.Count && commands[next].Frame <= frame)
			{
				Apply(commands[next]);
				next++;
			}
		}
		
		static void Apply(Command command)
		{
			switch(command.Kind)
			{
			case "down":
			case "move":
			case "up":
				TouchPoint point = points.FirstOrDefault(p => p.Id == command.Id);
				if(point == null)
				{
					point = new TouchPoint();
					point.Id = command.Id;
					points.Add(point);
				}
				point.X = command.X;
				point.Y = command.Y;
				point.Status = command.Kind == "down" ? TouchStatus.Down : command.Kind == "move" ? TouchStatus.Move : TouchStatus.Up;
				break;
			case "press":
				pad.Buttons |= command.Buttons;
				break;
			case "release":
				pad.Buttons &= ~command.Buttons;
				break;
			case "stick":
				if(command.RightStick)
				{
					pad.AnalogRightX = command.X;
					pad.AnalogRightY = command.Y;
				}
				else
				{
					pad.AnalogLeftX = command.X;
					pad.AnalogLeftY = command.Y;
				}
				break;
			case "close":
				Console.Out.Flush();
				System.Environment.Exit(0);
				break;
			}
		}
		
		/// <summary>
		/// Forgets the script and all input, so the tests can start another run in one process.
		/// </summary>
		internal static void Reset()
		{
			commands = null;
			next = 0;
			points.Clear();
			pad = new GamePadData();
		}
		
		/// <summary>
		/// Adds script lines while the program runs, so a test can answer what it sees.
		/// </summary>
		internal static void Add(string lines)
		{
			Load();
			List<Command> parsed = new List<Command>();
			foreach(string line in lines.Split('\n'))
			{
				ParseLine("added", 0, line, parsed);
			}
			// Pending lines and added ones are sorted together; lines of one frame keep their order.
			List<Command> pending = commands.Skip(next).Concat(parsed).OrderBy(c => c.Frame).ToList();
			commands.RemoveRange(next, commands.Count - next);
			commands.AddRange(pending);
		}
		
		static void Load()
		{
			if(commands != null)
			{
				return;
			}
			string path = System.Environment.GetEnvironmentVariable("IRISIUM_INPUT");
			List<Command> parsed = new List<Command>();
			if(!string.IsNullOrEmpty(path))
			{
				string[] lines = File.ReadAllLines(path);
				for(int i = 0; i < lines.Length; i++)
				{
					ParseLine(path, i + 1, lines[i], parsed);
				}
			}
			// Stable: commands of one frame keep the order of their lines.
			parsed = parsed.OrderBy(c => c.Frame).ToList();
			CheckTouches(path, parsed);
			commands = parsed;
		}
		
		static void ParseLine(string path, int lineNumber, string line, List<Command> parsed)
		{
			string text = line;
			int comment = text.IndexOf('#');
			if(comment >= 0)
			{
				text = text.Substring(0, comment);
			}
			string[] parts = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if(parts.Length == 0)
			{
				return;
			}
			
			Command command = new Command();
			command.Line = lineNumber;
			if(!int.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out command.Frame))
			{
				throw Error(path, lineNumber, line, "frame must be a number from 0");
			}
			if(parts.Length < 2)
			{
				throw Error(path, lineNumber, line, "command missing");
			}
			command.Kind = parts[1];
			
			switch(command.Kind)
			{
			case "down":
			case "move":
			case "up":
			case "tap":
				if(parts.Length != 5
				   || !int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out command.Id)
				   || !TryParseFloat(parts[3], out command.X)
				   || !TryParseFloat(parts[4], out command.Y))
				{
					throw Error(path, lineNumber, line, "expected <frame> " + command.Kind + " <id> <x> <y>");
				}
				if(command.Kind == "tap")
				{
					parsed.Add(TouchCommand(command, 0, "down"));
					parsed.Add(TouchCommand(command, 1, "move"));
					parsed.Add(TouchCommand(command, 2, "up"));
					return;
				}
				break;
			case "press":
			case "release":
				if(parts.Length < 3)
				{
					throw Error(path, lineNumber, line, "expected <frame> " + command.Kind + " <Button> [<Button> ...]");
				}
				for(int i = 2; i < parts.Length; i++)
				{
					if(!Enum.GetNames(typeof(GamePadButtons)).Contains(parts[i]))
					{
						throw Error(path, lineNumber, line, "unknown button " + parts[i] + " (one of " + string.Join(", ", Enum.GetNames(typeof(GamePadButtons))) + ")");
					}
					command.Buttons |= (GamePadButtons)Enum.Parse(typeof(GamePadButtons), parts[i]);
				}
				break;
			case "stick":
				if(parts.Length != 5
				   || (parts[2] != "left" && parts[2] != "right")
				   || !TryParseFloat(parts[3], out command.X)
				   || !TryParseFloat(parts[4], out command.Y)
				   || command.X < -1.0f || command.X > 1.0f
				   || command.Y < -1.0f || command.Y > 1.0f)
				{
					throw Error(path, lineNumber, line, "expected <frame> stick left|right <x> <y> with x and y in -1..1");
				}
				command.RightStick = parts[2] == "right";
				break;
			case "close":
				if(parts.Length != 2)
				{
					throw Error(path, lineNumber, line, "expected <frame> close");
				}
				break;
			default:
				throw Error(path, lineNumber, line, "unknown command " + command.Kind);
			}
			parsed.Add(command);
		}
		
		static Command TouchCommand(Command tap, int frameOffset, string kind)
		{
			Command command = new Command();
			command.Frame = tap.Frame + frameOffset;
			command.Line = tap.Line;
			command.Kind = kind;
			command.Id = tap.Id;
			command.X = tap.X;
			command.Y = tap.Y;
			return command;
		}
		
		/// <summary>
		/// A touch must be down before it moves or goes up, and up before it goes down again.
		/// </summary>
		static void CheckTouches(string path, List<Command> parsed)
		{
			HashSet<int> held = new HashSet<int>();
			foreach(Command command in parsed)
			{
				if(command.Kind == "down" && !held.Add(command.Id))
				{
					throw Error(path, command.Line, null, "touch " + command.Id + " goes down on frame " + command.Frame + " while it is already down");
				}
				if((command.Kind == "move" || command.Kind == "up") && !held.Contains(command.Id))
				{
					throw Error(path, command.Line, null, "touch " + command.Id + " is not down on frame " + command.Frame);
				}
				if(command.Kind == "up")
				{
					held.Remove(command.Id);
				}
			}
		}
		
		static bool TryParseFloat(string text, out float value)
		{
			return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}
		
		static FormatException Error(string path, int lineNumber, string line, string message)
		{
			string text = path + ":" + lineNumber + ": " + message;
			if(line != null)
			{
				text += ": " + line.Trim();
			}
			return new FormatException(text);
		}
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using IrisiumApp.Scene;
using Sce.PlayStation.Core.Input;
using Xunit;

namespace Irisium.Tests
{
	/// <summary>
	/// The title menu, pause, game over and manual jobs, played from boot through the game's Process.
	/// </summary>
	[Collection("game")]
	public class MenuAndPlayFlowTests
	{
		const string Theme = "UnicornSavior_Theme.mp3";

		/// <summary>
		/// Boots with empty /Documents. On the frame the title menu first turns Active (L, loading found
		/// finished) the script is added with its frames counted from L, and the run is set to stop at
		/// L + stopAfter. Each change of scene or status is kept as "frame Scene Status"; onFrame gets
		/// the run, the frame and L (-1 before).
		/// </summary>
		static GameRun FromTitle(string script, int stopAfter, List<string> states, Action<GameRun, int, int> onFrame = null)
		{
			GameRun.SetDocuments();
			int loaded = -1;
			string last = "";
			return GameRun.Play("", 20000, (run, frame) =>
			{
				object scene = run.Scene;
				string state = scene.GetType().Name + " " + GameRun.Field(scene, "status");
				if (state != last)
				{
					states.Add(frame + " " + state);
					last = state;
				}
				if (loaded < 0 && state == "SceneMenu Active")
				{
					loaded = frame;
					run.StopFrame = frame + stopAfter;
					if (script != "")
					{
						InputScript.Add(string.Join("\n", script.Split('\n').Select(line =>
						{
							string[] words = line.Split(' ');
							words[0] = (frame + int.Parse(words[0])).ToString();
							return string.Join(" ", words);
						})));
					}
				}
				if (onFrame != null) onFrame(run, frame, loaded);
			});
		}

		static int Frame(string state) { return int.Parse(state.Split(' ')[0]); }

		static string[] Names(List<string> states) { return states.Select(s => s.Substring(s.IndexOf(' ') + 1)).ToArray(); }

		static string DrawLine(GameRun run, int frame) { return run.Trace.First(l => l.StartsWith("frame " + frame + " draw")) + " "; }

		[Fact]
		public void BootLoadsAndShowsTheTitleMenuWithTheTheme()
		{
			var states = new List<string>();
			GameRun run = FromTitle("", 100, states);

			Assert.Equal(new[] { "SceneMenu LoadingWait", "SceneMenu LoadingIn", "SceneMenu Loading", "SceneMenu Active" }, Names(states));
			// Play, Manual and Option: one frame of the menu text each (no record, so no Area select).
			Assert.Contains(" menu_text_en.png x3 ", DrawLine(run, Frame(states[3]) + 99));
			Assert.Equal(new[] { 0 }, GameRun.Plays(run.Trace, Theme));
			Assert.DoesNotContain(run.Trace, line => line.StartsWith("ERROR"));
		}

		[Fact]
		public void PauseThenContinueResumesAndPauseThenReturnReachesTheTitle()
		{
			var states = new List<string>();
			var timerRuns = new List<bool>();
			// Play at L+90 builds area 1 at L+150, in Play from L+241. Pause, Continue, pause, Return.
			GameRun run = FromTitle("90 tap 0 745 407\n250 tap 0 40 40\n270 tap 0 672 340\n300 tap 0 40 40\n320 tap 0 288 340", 400, states,
				(r, frame, loaded) =>
				{
					int at = frame - loaded;
					if (at == 245 || at == 260 || at == 285 || at == 310)
						timerRuns.Add((bool)GameRun.Field(GameRun.Field(r.Scene, "areaPlayTimer"), "IsRunnning"));
				});

			Assert.Equal(new[] { "SceneMenu Active", "SceneMenu FadeOut", "ScenePlay Ready", "ScenePlay Go", "ScenePlay Play",
				"ScenePlay Pause", "ScenePlay Play", "ScenePlay Pause", "ScenePlay Exit", "SceneMenu Active" }, Names(states).Skip(3));
			// The play timer stops while paused and runs again after Continue.
			Assert.Equal(new[] { true, false, true, false }, timerRuns);
			Assert.Contains(Frame(states[12]), GameRun.Plays(run.Trace, Theme));
		}

		[Fact]
		public void ShieldGameOverContinueReplaysTheAreaAndReturnReachesTheTitle()
		{
			var states = new List<string>();
			var plays = new List<object>();
			// Play at L+90, then no input: the shield breaks. The first game over takes Continue, the
			// second Return; the run stops when the menu is back.
			GameRun run = FromTitle("90 tap 0 745 407", 15000, states, (r, frame, loaded) =>
			{
				if (r.Scene is ScenePlay && !plays.Contains(r.Scene)) plays.Add(r.Scene);
				if (states.Last() == frame + " ScenePlay GameOverForShieldBreak")
					InputScript.Add((frame + 20) + (plays.Count == 1 ? " tap 0 672 340" : " tap 0 288 340"));
				if (states.Last() == frame + " SceneMenu Active" && states.Count > 4) r.StopFrame = frame + 1;
			});

			Assert.Equal(new[] { "SceneMenu Active", "SceneMenu FadeOut",
				"ScenePlay Ready", "ScenePlay Go", "ScenePlay Play", "ScenePlay GameOverForShieldBreak", "ScenePlay Exit",
				"ScenePlay Ready", "ScenePlay Go", "ScenePlay Play", "ScenePlay GameOverForShieldBreak", "ScenePlay Exit",
				"SceneMenu Active" }, Names(states).Skip(3));
			// Continue builds a new play scene of the same area, which starts its music again.
			Assert.Equal(new object[] { 1, 1 }, plays.Select(p => GameRun.Field(p, "currentAreaId")));
			Assert.Equal(2, GameRun.Plays(run.Trace, "UnicornSavior_Area1.mp3").Count);
			Assert.Contains(Frame(states.Last()), GameRun.Plays(run.Trace, Theme));
		}

		[Fact]
		public void ManualTurnsPagesBothWaysAndReturnsToTheTitle()
		{
			var states = new List<string>();
			var pages = new List<int>();
			// Manual at L+90 builds the manual at L+105, buttons live from L+120. Next, Next, Prev, Return.
			GameRun run = FromTitle("90 tap 0 169 407\n130 tap 0 813 227\n150 tap 0 813 227\n170 tap 0 90 227\n190 tap 0 452 475", 230, states,
				(r, frame, loaded) =>
				{
					if (r.Scene is SceneManual && (pages.Count == 0 || pages.Last() != (int)GameRun.Field(r.Scene, "curretnPage")))
						pages.Add((int)GameRun.Field(r.Scene, "curretnPage"));
				});

			Assert.Equal(new[] { "SceneMenu Active", "SceneMenu NextMenu", "SceneManual In", "SceneManual Active", "SceneManual Out",
				"SceneMenu Active" }, Names(states).Skip(3));
			Assert.Equal(new[] { 0, 1, 2, 1 }, pages);
			int loaded = Frame(states[3]);
			Assert.Contains(" manual_00_en.png ", DrawLine(run, loaded + 125));
			Assert.Contains(" manual_01_en.png ", DrawLine(run, loaded + 145));
			Assert.Contains(" manual_02_en.png ", DrawLine(run, loaded + 165));
			Assert.Contains(" manual_01_en.png ", DrawLine(run, loaded + 185));
		}
	}
}

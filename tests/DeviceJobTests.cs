/*
 * Runs the game and checks pad input, the system language and the start argument. The pad test
 * runs Process in this process and reads its fields by reflection each frame. The others start the
 * built program and read only its printed trace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sce.PlayStation.Core.Input;
using Xunit;

namespace Irisium.Tests
{
	/// <summary>
	/// What the device brings to the game: the pad in play, the system language, and the listeners
	/// the program's start argument picks.
	/// </summary>
	[Collection("game")]
	public class DeviceJobTests
	{
		[Fact]
		public void PadMovesCursorStepsWeaponFiresAndPauses()
		{
			GameRun.SetDocuments();
			int p = -1;
			var seen = new Dictionary<int, string>();
			// Tapping (745,407) at frame 400 starts play. The callback waits for ScenePlay to
			// report Play, takes that frame as p and times every pad step from p, so seen is keyed
			// by frames since p.
			var run = GameRun.Play("400 tap 0 745 407\n", 2000, (r, f) =>
			{
				object scene = r.Scene;
				if (scene == null || scene.GetType().Name != "ScenePlay") return;
				string status = GameRun.Field(scene, "status").ToString();
				if (p < 0 && status == "Play")
				{
					p = f;
					r.StopFrame = p + 85;
					InputScript.Add(string.Join("\n",
						(p + 10) + " stick left 1 0", (p + 10) + " stick right 0 0.5",
						(p + 20) + " stick left 0 0", (p + 20) + " stick right 0 0",
						(p + 30) + " press Up", (p + 32) + " release Up",
						(p + 40) + " press Down", (p + 42) + " release Down",
						(p + 50) + " press Square", (p + 70) + " release Square",
						(p + 80) + " press Select", (p + 82) + " release Select"));
				}
				if (p < 0) return;
				object stage = GameRun.Field(scene, "stage");
				object pad = GameRun.Field(stage, "padControl");
				seen[f - p] = GameRun.Field(pad, "X") + "," + GameRun.Field(pad, "Y") + " "
					+ GameRun.Field(GameRun.Field(stage, "Player"), "CurrentWeapon").GetType().Name + " " + status;
			});

			Assert.True(p > 0, "play never started");
			// Both sticks add up at 15 px a frame, for 10 frames, from the window's centre (425,240).
			Assert.Equal("425,240 Machinegun Play", seen[9]);
			// Offset 9 is one frame before the sticks act, so the pad hasn't moved and no cross
			// cursor is drawn yet.
			Assert.DoesNotContain("cursor_cross.png", GameRun.Draws(run.Trace, p + 9));
			// From (425,240), the ten frames add 150 in x and 75 in y, and the cursor image is now
			// drawn.
			Assert.Equal("575,315 Machinegun Play", seen[25]);
			Assert.Contains("cursor_cross.png", GameRun.Draws(run.Trace, p + 25));
			// Up at offset 30 selects the shotgun and Down at 40 goes back to the machine gun,
			// while the cursor stays where the sticks left it.
			Assert.StartsWith("575,315 Shotgun", seen[35]);
			Assert.StartsWith("575,315 Machinegun", seen[45]);
			Assert.True(GameRun.Plays(run.Trace, "machingun_fire.wav").Count(f => f >= p + 50 && f <= p + 70) >= 5);
			// Select pressed at offset 80 has paused play by offset 81.
			Assert.EndsWith("Pause", seen[81]);
		}

		[Fact]
		public void JapaneseSystemLanguageDrawsJapaneseImages()
		{
			List<string> trace = GameRun.Start("401 close\n", "", "ja_JP.UTF-8");
			Assert.Contains("menu_text_jp.png", GameRun.Draws(trace, 400));
			Assert.DoesNotContain(trace, line => line.Contains("_en.png"));
		}

		[Fact]
		public void Process2ArgumentRunsTheDemo()
		{
			List<string> trace = GameRun.Start("10 close\n", "process2");
			Assert.Equal(new[] { "player.png", "-", "test2.jpg" }, GameRun.Draws(trace, 9));
			Assert.Equal(new[] { 0 }, GameRun.Plays(trace, "UnicornSavior_Theme.mp3"));
		}

		[Fact]
		public void TestArgumentRunsTheDrawBenchmarkAndLogsItsTimings()
		{
			List<string> trace = GameRun.Start("31 close\n", "test");
			Assert.Contains("frame 30 draw player.png x501", trace);
			Assert.Contains(trace, line => line.StartsWith("DEBUG    chain rander: "));
			Assert.Contains(trace, line => line.StartsWith("DEBUG    normal render: "));
		}
	}
}

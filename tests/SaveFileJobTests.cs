using System;
using System.IO;
using System.Linq;
using Sce.PlayStation.Core.Input;
using Xunit;

namespace Irisium.Tests
{
	/// <summary>
	/// The jobs that rest on the save files in /Documents: area select from the records, the
	/// options saved on Return and read at the next start, and the hard level's own areas and records.
	/// </summary>
	[Collection("game")]
	public class SaveFileJobTests
	{
		/// <summary>
		/// record.obj / record_hard.obj: 7 × {Int64 BestScore, Int64 RankIndex}, index 0 unused.
		/// </summary>
		static byte[] Record(long area1BestScore, long area1Rank)
		{
			var stream = new MemoryStream();
			var writer = new BinaryWriter(stream);
			for (int i = 0; i <= 6; i++)
			{
				writer.Write(i == 1 ? area1BestScore : 0L);
				writer.Write(i == 1 ? area1Rank : 0L);
			}
			return stream.ToArray();
		}

		/// <summary>
		/// option_v2.obj: 5 × Int32 MusicVolumeLevel, SoudVolumeLevel, VibrateEnable, GameLevel, GraphicLevel.
		/// </summary>
		static byte[] Option(params int[] values)
		{
			return values.SelectMany(BitConverter.GetBytes).ToArray();
		}

		/// <summary>
		/// Runs the game from its start; each step waits for a scene (type name, or "type:status"),
		/// then adds its script lines (if any) with frames counted from that frame ("+90 tap 0 745 487").
		/// Returns the run and the frame each step's scene was first seen.
		/// </summary>
		static (GameRun run, int[] seen) Play(int stopFrame, params (string scene, string lines)[] steps)
		{
			var seen = new int[steps.Length];
			int step = 0;
			var run = GameRun.Play("", stopFrame, (r, frame) =>
			{
				if (step == steps.Length) return;
				string name = r.Scene.GetType().Name;
				if (name != steps[step].scene && name + ":" + GameRun.Field(r.Scene, "status") != steps[step].scene) return;
				seen[step] = frame;
				if (steps[step].lines != "")
				{
					InputScript.Add(string.Join("\n", steps[step].lines.Split('\n')
						.Select(line => (frame + int.Parse(line.Split(' ')[0])) + line.Substring(line.IndexOf(' ')))));
				}
				step++;
			});
			Assert.True(step == steps.Length, "never reached " + (step < steps.Length ? steps[step].scene : ""));
			return (run, seen);
		}

		[Fact]
		public void AreaSelectShowsUnlockedPanelsAndStartsTheChosenArea()
		{
			GameRun.SetDocuments(("record.obj", Record(10000, 2)));

			var (run, seen) = Play(400,
				("SceneMenu:Active", "+90 tap 0 745 487"),
				("SceneAreaSelect", "+15 tap 0 181 306\n+45 tap 0 791 396"),
				("ScenePlay", ""));

			var panels = GameRun.Draws(run.Trace, seen[1] + 40).ToList();
			Assert.Contains("area_select_bar_area1.png", panels);
			Assert.Contains("area_select_bar_area2.png", panels);
			Assert.DoesNotContain(run.Trace, line => line.Contains(" draw ") && new[] { 3, 4, 5, 6 }.Any(n => line.Contains("area_select_bar_area" + n + ".png")));
			Assert.NotEmpty(GameRun.Plays(run.Trace, "UnicornSavior_Area2.mp3"));
			Assert.Empty(GameRun.Plays(run.Trace, "UnicornSavior_Area1.mp3"));
		}

		[Fact]
		public void OptionsReturnSavesTheSettingsThatTheNextStartReads()
		{
			GameRun.SetDocuments();

			// Music + (3→4), sound − (3→2), graphics Low, level Hard, Return.
			Play(400,
				("SceneMenu:Active", "+90 tap 0 169 487"),
				("SceneOption", "+40 tap 0 813 57\n+50 tap 0 531 131\n+60 tap 0 508 278\n+70 tap 0 791 351\n+80 tap 0 480 453"),
				("SceneMenu", ""));
			Assert.Equal(Option(4, 2, 1, 1, 0), File.ReadAllBytes(GameRun.Documents + "option_v2.obj"));

			GameRun next = GameRun.Play("", 2);
			Assert.Contains("frame 0 play UnicornSavior_Theme.mp3 volume 0.267", next.Trace);
			Assert.Equal(new object[] { 2, 1, 0 }, new[] { "SoudVolumeLevel", "GameLevel", "GraphicLevel" }
				.Select(name => next.Get("container", "Option", "Data", name)).ToArray());
		}

		[Fact]
		public void HardLevelReadsTheHardRecordsAndBuildsTheHardArea()
		{
			// Only the hard record set has an area-1 best score.
			GameRun.SetDocuments(("option_v2.obj", Option(3, 3, 1, 1, 2)), ("record_hard.obj", Record(10000, 2)));

			var (run, seen) = Play(400,
				("SceneMenu:Active", "+90 tap 0 745 487"),
				("SceneAreaSelect", "+45 tap 0 791 396"),
				("ScenePlay", ""));

			Assert.Contains("area_select_bar_area2.png", GameRun.Draws(run.Trace, seen[1] + 40));
			Assert.Equal("Area01_Hard", GameRun.Field(run.Scene, "currentArea").GetType().Name);
		}
	}
}

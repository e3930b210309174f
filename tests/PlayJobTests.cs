/*
 * Plays the game in this process through GameRun and checks the play scene: weapon switching and
 * firing, the corner swipe, area clear with its scores and saved record, the rank index of every
 * area, and the hard level's records. Each frame a Play snapshot reads the scene, stage, player,
 * weapons and enemies by reflection. Tests either add fixed touch scripts timed from the frame
 * play starts, or let a Bot add touches every frame from the snapshot. Save files are set before
 * the run with SetDocuments and read back from /Documents after it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sce.PlayStation.Core.Input;
using Xunit;

namespace Irisium.Tests
{
	[Collection("game")]
	public class PlayJobTests
	{
		/// <summary>
		/// Turns an enemy's position into the touch position the script sends by scaling and
		/// truncating; Py adds 0.94 first, so 100 gives 113.88 → 113, where Px(100) gives 112.9 →
		/// 112.
		/// </summary>
		static int Px(float x) { return (int)(1.129412f * x); }
		static int Py(float y) { return (int)(1.129412f * y + 0.94f); }
		/// <summary>
		/// Touch y of the weapon buttons at x = 68, indexed like Weapons; the fire sounds after
		/// each tap in the first test show the order: machine gun, shotgun, rifle, rockets.
		/// </summary>
		static readonly int[] WeaponButtonY = { 475, 374, 272, 170 };

		/// <summary>
		/// A snapshot taken once per frame; Ammo is a new list each time, so stored snapshots keep
		/// that frame's counts.
		/// </summary>
		class Play
		{
			public object Scene, Stage, Player;
			public string Status;
			public List<object> Weapons;
			public List<int> Ammo;
			public int Current;
			public List<object> Enemies;

			public Play(object scene)
			{
				Scene = scene;
				Status = GameRun.Field(scene, "status").ToString();
				Stage = GameRun.Field(scene, "stage");
				Player = GameRun.Field(Stage, "Player");
				Weapons = ((Array)GameRun.Field(Player, "Weapons")).Cast<object>().ToList();
				Ammo = Weapons.Select(w => (int)GameRun.Field(w, "BulletCount")).ToList();
				Current = Weapons.IndexOf(GameRun.Field(Player, "CurrentWeapon"));
				// Keeps living enemies inside x 250–840 and y 10–470, sorted by X, so index 0 is
				// the leftmost target.
				Enemies = ((IEnumerable)GameRun.Field(Stage, "Enemys")).Cast<object>()
					.Where(e => (bool)GameRun.Field(e, "IsAlive") && X(e) > 250 && X(e) < 840 && Y(e) > 10 && Y(e) < 470)
					.OrderBy(e => X(e)).ToList();
			}

			public static float X(object enemy) { return (float)GameRun.Field(enemy, "X"); }
			public static float Y(object enemy) { return (float)GameRun.Field(enemy, "Y"); }
		}

		static Play PlayOf(GameRun run)
		{
			// Null whenever the current scene is not ScenePlay, so callers skip menu and loading
			// frames.
			return run.Scene != null && run.Scene.GetType().Name == "ScenePlay" ? new Play(run.Scene) : null;
		}

		[Fact]
		public void PlayStartsTheAreaAndEachWeaponSwitchesAndFires()
		{
			GameRun.SetDocuments();
			int start = -1;
			var ammo = new Dictionary<int, List<int>>();
			var statuses = new List<string>();
			// Frame 400 taps Play. From the first frame with status Play (start), the script holds
			// fire over offsets 10–40 with the machine gun, takes the shotgun at 50 and fires once
			// at 60, takes the rifle at 80 and holds over 90–115, then takes rockets at 130.
			var run = GameRun.Play("400 tap 0 745 407\n", 2000, (r, f) => {
				Play play = PlayOf(r);
				if (play == null) return;
				if (statuses.LastOrDefault() != play.Status) statuses.Add(play.Status);
				if (start < 0 && play.Status == "Play")
				{
					start = f;
					InputScript.Add((f + 10) + " down 0 678 272\n" + (f + 40) + " up 0 678 272\n"
						+ (f + 50) + " tap 0 68 374\n" + (f + 60) + " tap 0 678 272\n"
						+ (f + 80) + " tap 0 68 272\n" + (f + 90) + " down 0 678 272\n" + (f + 115) + " up 0 678 272\n"
						+ (f + 130) + " tap 0 68 170");
					r.StopFrame = f + 300;
				}
				if (start >= 0) ammo[f - start] = play.Ammo;
				// At offset 150 the finger goes down on the leftmost enemy; up to offset 189 each
				// frame adds a move that follows it, and the touch lifts at offset 190.
				if (start >= 0 && f - start == 150)
				{
					object target = play.Enemies.First();
					InputScript.Add((f + 1) + " down 0 " + Px(Play.X(target)) + " " + Py(Play.Y(target)));
				}
				if (start >= 0 && f - start > 151 && f - start < 190 && play.Enemies.Count > 0)
				{
					object target = play.Enemies.First();
					InputScript.Add((f + 1) + (f - start == 189 ? " up 0 " : " move 0 ") + Px(Play.X(target)) + " " + Py(Play.Y(target)));
				}
			});

			Assert.Equal(new[] { "Ready", "Go", "Play" }, statuses);
			Assert.Single(GameRun.Plays(run.Trace, "UnicornSavior_Area1.mp3"));
			Assert.Equal(new[] { 1000, 60, 36, 32 }, ammo[0]);
			Assert.Contains("shield_life_bar.png", GameRun.Draws(run.Trace, start));
			Assert.Contains("pause_button.png", GameRun.Draws(run.Trace, start));
			Assert.Contains("button_plate_number.png", GameRun.Draws(run.Trace, start));

			// Thirty frames of holding fire give 10 to 20 machine-gun sounds and leave 980 to 990
			// rounds by offset 45.
			Assert.InRange(GameRun.Plays(run.Trace, "machingun_fire.wav").Count, 10, 20);
			Assert.InRange(ammo[45][0], 980, 990);
			Assert.Single(GameRun.Plays(run.Trace, "shotgun_fire_sound.wav"));
			Assert.Equal(59, ammo[70][1]);
			Assert.Single(GameRun.Plays(run.Trace, "rifle_fire.wav"));
			Assert.Equal(35, ammo[125][2]);
			Assert.NotEmpty(GameRun.Plays(run.Trace, "rocket_fire.wav"));
			Assert.True(ammo[299][3] < 32);
			Assert.Equal(3, GameRun.Plays(run.Trace, "change_weapon.wav").Count(frame => frame > start));
		}

		[Fact]
		public void CornerSwipeStartsBerserkerOnceTheLastAreaHasABestScore()
		{
			// record.obj holds 7 entries of Int64 best score and Int64 rank, 16 bytes each, so
			// byte 96 is the low byte of entry 6's best score.
			var record = new byte[112];
			record[6 * 16] = 1;
			GameRun.SetDocuments(("record.obj", record));
			int start = -1;
			var run = GameRun.Play("400 tap 0 745 407\n", 3000, (r, f) => {
				Play play = PlayOf(r);
				if (start >= 0 || play == null || play.Status != "Play") return;
				start = f;
				// A touch at (150,20) dragged left to (90,20) and lifted at offset 14; the start
				// sound must come exactly once, at offset 12.
				InputScript.Add((f + 10) + " down 0 150 20\n" + (f + 11) + " move 0 90 20\n" + (f + 14) + " up 0 90 20");
				r.StopFrame = f + 20;
			});
			Assert.Equal(new[] { start + 12 }, GameRun.Plays(run.Trace, "Berserker_start.wav"));
		}

		/// <summary>
		/// Plays as a player does: aims the game's own weapons at the enemies the area script
		/// sends, through the touch panel: the rifle at the leftmost strong enemy while it has
		/// rounds, else the machine gun at the leftmost enemy, then rockets, then the shotgun.
		/// </summary>
		class Bot
		{
			/// <summary>
			/// busyUntil holds back new input after a switch or release; heldSince is the frame the
			/// current touch went down.
			/// </summary>
			int busyUntil, heldSince;
			bool held;
			/// <summary>Hard area 1 isn't cleared by play alone: there the bot refills the shield, and the weapons by these amounts.</summary>
			public int[] Refill;

			public void Step(int f, Play play)
			{
				// With Refill set, HpRecover is called while the shield is under 300, and
				// WeaponReload gets the Refill amounts once machine gun and rockets are both
				// empty.
				if (Refill != null && (int)GameRun.Field(play.Player, "ShiledHp") < 300) play.Player.GetType().GetMethod("HpRecover").Invoke(play.Player, null);
				if (Refill != null && play.Ammo[0] + play.Ammo[3] == 0) play.Player.GetType().GetMethod("WeaponReload").Invoke(play.Player, Refill.Cast<object>().ToArray());
				if (f < busyUntil) return;
				// When play is not running or no enemy is in range, a held touch is lifted and
				// input waits 3 frames.
				if (play.Status != "Play" || play.Enemies.Count == 0)
				{
					if (held) { InputScript.Add((f + 1) + " up 0 600 272"); held = false; busyUntil = f + 3; }
					return;
				}
				var tough = play.Enemies.Where(e => (float)GameRun.Field(e, "hpMax") > 30).ToList();
				// The rifle if an enemy has hpMax above 30 and rifle rounds remain, else the
				// machine gun, else rockets, else the shotgun; ammo {0, 60, 36, 0} with no tough
				// enemy gives 1, the shotgun.
				int want = tough.Count > 0 && play.Ammo[2] > 0 ? 2 : play.Ammo[0] > 0 ? 0 : play.Ammo[3] > 0 ? 3 : 1;
				if (want != play.Current)
				{
					// A held touch is lifted first and the step waits 3 frames; the button tap
					// comes in a later step and is followed by a 6-frame wait.
					InputScript.Add(held ? (f + 1) + " up 0 600 272" : (f + 1) + " tap 0 68 " + WeaponButtonY[want]);
					busyUntil = f + (held ? 3 : 6);
					held = false;
					return;
				}
				object target = want == 2 ? tough[0] : play.Enemies[0];
				string at = Px(Play.X(target)) + " " + Py(Play.Y(target));
				// A touch goes down, then moves with the target each frame. The shotgun lets go
				// once it has been held more than 2 frames, the rifle and rockets more than 18,
				// and the machine gun keeps holding; with the shotgun down at 100, the step at 103
				// sends up at 104.
				bool release = held && (want == 1 ? f - heldSince > 2 : want >= 2 && f - heldSince > 18);
				InputScript.Add((f + 1) + (!held ? " down 0 " : release ? " up 0 " : " move 0 ") + at);
				if (!held) heldSince = f;
				held = !release;
				if (release) busyUntil = f + (want == 1 ? 8 : 12);
			}
		}

		[Fact]
		public void AreaClearShowsTheResultSavesTheRecordAndStartsTheNextArea()
		{
			GameRun.SetDocuments();
			int clear = -1, after = -1, areaScore = 0, shield = 0;
			int[] bonus = null;
			var bot = new Bot();
			object firstScene = null;
			var run = GameRun.Play("400 tap 0 745 407\n", 20000, (r, f) => {
				Play play = PlayOf(r);
				if (play == null) return;
				if (firstScene == null) firstScene = play.Scene;
				if (clear < 0 && play.Status == "Clear")
				{
					clear = f;
					areaScore = (int)GameRun.Field(play.Stage, "AreaScore");
					shield = (int)GameRun.Field(play.Player, "ShiledHp");
					bonus = new[] { "timeBonus", "comboBonus", "lifeBonus", "totalScore" }.Select(name => (int)GameRun.Field(play.Scene, name)).ToArray();
					// On the first Clear frame the score parts are kept, and a tap 150 frames
					// later goes on to the next area.
					InputScript.Add((f + 150) + " tap 1 791 283");
				}
				if (clear >= 0 && after < 0 && play.Status == "Ready")
				{
					after = f;
					r.StopFrame = f + 5;
				}
				// The bot stops after clear, so its touches don't mix with the result tap.
				if (clear >= 0) return;
				bot.Step(f, play);
			});

			Assert.True(clear > 0, "area 1 was not cleared");
			Assert.True(after > clear, "the next area did not start");
			Assert.NotEmpty(GameRun.Plays(run.Trace, "result_item.wav"));
			Assert.Contains(run.Trace, line => line.StartsWith("frame " + (clear + 140) + " draw") && line.Contains(" rank.png "));

			object scene = run.Scene;
			Assert.Same(firstScene, scene);
			Assert.Equal(2, GameRun.Field(scene, "currentAreaId"));
			Assert.Contains(GameRun.Plays(run.Trace, "UnicornSavior_Area2.mp3"), frame => frame > clear);

			int total = bonus[3];
			Assert.Equal(shield * 5, bonus[2]);
			Assert.True(areaScore > 0);
			Assert.Equal(areaScore + bonus[0] + bonus[1] + bonus[2], total);
			byte[] record = File.ReadAllBytes(GameRun.Documents + "record.obj");
			Assert.Equal(112, record.Length);
			// Entry 1 of record.obj starts at byte 16: the best score is there and the rank at
			// byte 24.
			Assert.Equal(total, BitConverter.ToInt64(record, 16));
			Assert.InRange(BitConverter.ToInt64(record, 24), 1, 7);
		}

		[Fact]
		public void RankIndexRisesWithTheScoreFromOneToSevenInEveryArea()
		{
			var areas = typeof(IrisiumApp.Stage.Area.IArea).Assembly.GetTypes()
				.Where(t => typeof(IrisiumApp.Stage.Area.IArea).IsAssignableFrom(t) && !t.IsInterface).ToList();
			Assert.Equal(12, areas.Count);
			foreach (var type in areas)
			{
				// GetRankIndex reads no field, so the area needs no stage behind it.
				var area = (IrisiumApp.Stage.Area.IArea)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				// Scores from 0 to 1,000,000 must give rank 1 up to rank 7 and never drop.
				var ranks = new[] { 0, 20000, 40000, 60000, 1000000 }.Select(area.GetRankIndex).ToList();
				Assert.True(ranks[0] == 1 && ranks[4] == 7, type.Name + ": " + string.Join(",", ranks));
				Assert.Equal(ranks.OrderBy(r => r), ranks);
			}
		}

		[Fact]
		public void HardAreaClearSavesToTheHardRecords()
		{
			// Five Int32 values: music 3, sound 3, vibrate 1, GameLevel 1 (the value the options
			// test saves for Hard) and graphics 2.
			var option = new byte[] { 3, 0, 0, 0, 3, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 2, 0, 0, 0 };
			GameRun.SetDocuments(("option_v2.obj", option));
			var bot = new Bot { Refill = new[] { 1000, 50, 32, 32 } };
			int total = -1;
			string area = null;
			var run = GameRun.Play("400 tap 0 745 407\n", 20000, (r, f) => {
				Play play = PlayOf(r);
				if (play == null) return;
				area = GameRun.Field(play.Scene, "currentArea").GetType().Name;
				if (play.Status == "Clear")
				{
					total = (int)GameRun.Field(play.Scene, "totalScore");
					r.StopFrame = f + 1;
				}
				else bot.Step(f, play);
			});

			Assert.Equal("Area01_Hard", area);
			Assert.True(total > 0, "hard area 1 was not cleared");
			Assert.Equal(total, BitConverter.ToInt64(File.ReadAllBytes(GameRun.Documents + "record_hard.obj"), 16));
			Assert.Equal(0, BitConverter.ToInt64(File.ReadAllBytes(GameRun.Documents + "record.obj"), 16));
		}
	}
}

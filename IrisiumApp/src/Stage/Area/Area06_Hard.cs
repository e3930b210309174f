/*
 * Scripts the hard version of area 6 as a fixed list of step handlers. The list runs from the
 * opening waves through a two-round boss fight, then the clear, the ending credits and the final
 * finish call. The constructor fills missionProcessList; each handler gets a missionFrameCounter
 * and the scene status, and returns Contine to stay on its step or Finish to let the next one run.
 * Wave handlers spawn enemies through stage.CreateEnemy, sleep handlers hold on a frame count or
 * an empty enemy count, and event handlers drive the view, music and player. The boss fight
 * depends on callbacks: the station receives this object, and CastBoss and PlayerBlownAway set the
 * fields that the waiting steps poll.
 */
using IrisiumApp.Effect;
using IrisiumApp.Enemy;
using IrisiumApp.Player;
using IrisiumApp.Scene;
using IrisiumApp.Stage.View;

namespace IrisiumApp.Stage.Area
{
	/// <summary>
	/// Besides IArea it implements IArea6Listener, and both the station and the boss constructors
	/// receive this object, which is how they report back into the script.
	/// </summary>
	public class Area06_Hard : IArea, IArea6Listener
	{
		/// <summary>
		/// Shared services: Bgm for music, plus Random and EnemyReviseX, which feed most spawn x
		/// positions in this class.
		/// </summary>
		private Container.GameContainer container;

		/// <summary>
		/// Spawns enemies and effects, counts live enemies, and owns player HP, player control and
		/// RocketBulletManager.
		/// </summary>
		private Stage stage;

		/// <summary>
		/// Cached from stage.View in the constructor; every background change (earth, sky,
		/// meteorites, white fades, sea) goes through it.
		/// </summary>
		private ViewManager view;

		/// <summary>
		/// Cached from stage.Player; the event steps set its state, berserker mode, fly target and
		/// weapons.
		/// </summary>
		private Player.Player player;

		/// <summary>
		/// Receives AreaClear at step 71 and AreaFinish at the last step.
		/// </summary>
		private IScenePlayListener scenePlay;

		/// <summary>
		/// Each ending text lives in a field because one step creates it and a later step ends it;
		/// an _End step run before its _Start would find the field still null.
		/// </summary>
		private EndlingText endingTitle;

		private EndlingText endingSpecalThanks;

		private EndlingText endingMusic;

		private EndlingText endingFont;

		private EndlingText endingTestAdvice;

		private EndlingText endingIris;

		/// <summary>
		/// Null until CastBoss or EnemyBossTest stores it; the boss event steps call it directly
		/// and rely on Mission_SleepForCastBoss at step 43 having seen it set.
		/// </summary>
		private EnemyB06 boss;

		/// <summary>
		/// Set only by PlayerBlownAway and cleared only here in the constructor; step 44 waits for
		/// it.
		/// </summary>
		private bool isPlayerBlownAway;

		/// <summary>
		/// Ordered step table; the index comments in the constructor match array positions, so
		/// inserting a step shifts every later number.
		/// </summary>
		public Stage.MissionProcessHandler[] missionProcessList
		{
			get;
			private set;
		}

		/// <summary>
		/// Fixed at 420 for this area; nothing in this class reads it.
		/// </summary>
		public int ClearTargetTime
		{
			get { return 420; }
		}

		/// <summary>
		/// stage.View and stage.Player must already be set, since both are read once here and
		/// stored.
		/// </summary>
		public Area06_Hard(Container.GameContainer container, Stage stage, IScenePlayListener scenePlay)
		{
			this.container = container;
			this.stage = stage;
			this.view = this.stage.View;
			this.player = this.stage.Player;
			this.scenePlay = scenePlay;

			// All ending texts and the boss start null; later steps and listener callbacks fill
			// them.
			this.endingTitle = null;
			this.endingSpecalThanks = null;
			this.endingMusic = null;
			this.endingFont = null;
			this.endingIris = null;
			this.endingTestAdvice = null;

			this.boss = null;
			this.isPlayerBlownAway = false;

			// MissionHandlerの生成
			this.missionProcessList = new Stage.MissionProcessHandler[]
			{
				/*   0 */ Mission_MusicStart,
				/*   1 */ this.Mission_Reload,
				/*   2 */ this.MissionSleep_60Frame,
				/*   3 */ this.MissionSleep_60Frame,
				/*   4 */ this.Mission_MeteoritesStart,
				/*   5 */ this.EnemyE01_5Wing,
				/*   6 */ this.MissionSleep_30Frame,
				/*   7 */ this.EnemyP01One,
				/*   8 */ this.MissionSleep_Enemy0,
				/*   9 */ this.MissionSleep_60Frame,
				/*  10 */ this.EnemyE01_LineDown,
				/*  11 */ this.EnemyP02_UpLine,
				/*  12 */ this.MissionSleep_Enemy0,
				/*  13 */ this.EnemyE01_LineUp,
				/*  14 */ this.EnemyP02_DownLine,
				/*  15 */ this.MissionSleep_30Frame,
				/*  16 */ this.EnemyP01Dobuley,
				/*  17 */ this.MissionSleep_Enemy0,
				/*  18 */ this.Mission_SkyDisable,
				/*  19 */ this.EnemyP04_TripleUp,
				/*  20 */ this.MissionSleep_60Frame,
				/*  21 */ this.EnemyP04_TripleDown,
				/*  22 */ this.MissionSleep_Enemy0,
				/*  23 */ this.EnemyP01_5Wing,
				/*  24 */ this.EnemyM01_Single,
				/*  25 */ this.MissionSleep_30Frame,
				/*  26 */ this.EnemyE03_SingleDownIn,
				/*  27 */ this.EnemyE03_SingleUpIn,
				/*  28 */ this.MissionSleep_Enemy0,
				/*  29 */ this.EnemyP06_Triple,
				/*  30 */ this.MissionSleep_Enemy0,
				/*  31 */ this.MissionSleep_30Frame,
				/*  32 */ this.EnemyP04_Double,
				/*  33 */ this.MissionSleep_30Frame,
				/*  34 */ this.EnemyP05_Down_widthBarrier,
				/*  35 */ this.MissionSleep_60Frame,
				/*  36 */ this.EnemyP04_TripleUp,
				/*  37 */ this.MissionSleep_90Frame,
				/*  38 */ this.EnemyP04_TripleDown,
				/*  39 */ this.MissionSleep_Enemy0,
				/*  40 */ this.MissionSleep_30Frame,
				/*  41 */ this.MissionSleep_Enemy0,
				/*  42 */ this.EnemyStation,
				/*  43 */ this.Mission_SleepForCastBoss,

				// Boss Round 1
				/*  44 */ this.Mission_SleepForPlayerBlownDown,
				/*  45 */ this.Mission_PlayerBlownDown,
				/*  46 */ this.Mission_MusicFadeOut,
				/*  47 */ this.Mission_BossEventToRight,
				/*  48 */ this.MissionSleep_60Frame,
				/*  49 */ this.MissionSleep_60Frame,
				/*  50 */ this.MissionSleep_60Frame,

				//Boss Round2
				/*  51 */ this.MissionSleep_60Frame,
				/*  52 */ this.Mission_BossEventRound2In,
				/*  53 */ this.Mission_MusicLastBossStart,
				/*  54 */ this.MissionSleep_60Frame,
				/*  55 */ this.MissionSleep_60Frame,
				/*  56 */ this.Mission_PlayerBerserker,
				/*  57 */ this.MissionSleep_60Frame,
				/*  58 */ this.MissionSleep_60Frame,
				/*  59 */ this.Mission_BossEventRound2Start,

				// Clear
				/*  60 */ this.MissionSleep_Enemy0,
				/*  61 */ this.Mission_EarthEndingIn,
				/*  62 */ this.MissionSleep_Enemy0,
				/*  63 */ this.Mission_MusicFadeOut,
				/*  64 */ this.Mission_WhiteIn,
				/*  65 */ this.MissionSleep_60Frame,
				/*  66 */ this.MissionSleep_60Frame,
				/*  67 */ this.MissionSleep_60Frame,
				/*  68 */ this.Mission_WhiteOut,
				/*  69 */ this.MissionSleep_60Frame,
				/*  70 */ this.MissionSleep_60Frame,
				/*  71 */ this.Mission_Clear,
				/*  72 */ this.Mission_SleepForClearFinish,

				/*  73 */ this.Mission_MusicEndingStart,
				/*  74 */ this.Mission_EarthZoomIn,
				/*  75 */ this.MissionSleep_60Frame,
				/*  76 */ this.MissionSleep_60Frame,
				/*  77 */ this.Mission_WhiteIn,

				// Ending
				/*  78 */ this.MissionSleep_150Frame,
				/*  79 */ this.Mission_SkyEndingStart,
				/*  80 */ this.Mission_WhiteOut,
				/*  81 */ this.MissionSleep_60Frame,

				/*  82 */ this.Mission_EndingTitle_Start,
				/*  83 */ this.MissionSleep_120Frame,
				/*  84 */ this.MissionSleep_120Frame,
				/*  85 */ this.Mission_EndingTitle_End,

				/*  86 */ this.Mission_DropDownPlayerWeapon_Rocket,
				/*  87 */ this.MissionSleep_120Frame,
				/*  88 */ this.Mission_DropDownPlayerWeapon_Rifle,
				/*  89 */ this.MissionSleep_120Frame,
				/*  90 */ this.Mission_DropDownPlayerWeapon_ShotGun,
				/*  91 */ this.MissionSleep_120Frame,
				/*  92 */ this.Mission_DropDownPlayerWeapon_MachineGun,
				/*  93 */ this.Mission_PlayerDownStart,

				/*  94 */ this.Mission_EndingSpecialThanks_Start,
				/*  95 */ this.Mission_EndingMusic_Start,
				/*  96 */ this.MissionSleep_120Frame,
				/*  97 */ this.MissionSleep_120Frame,
				/*  98 */ this.MissionSleep_120Frame,
				/*  99 */ this.Mission_EndingMusic_End,

				/* 100 */ this.Mission_EndingFont_Start,
				/* 101 */ this.MissionSleep_120Frame,
				/* 102 */ this.MissionSleep_120Frame,
				/* 103 */ this.MissionSleep_120Frame,
				/* 104 */ this.Mission_EndingFont_End,

				/* 105 */ this.Mission_EndingTestAdvice_Start,
				/* 106 */ this.MissionSleep_120Frame,
				/* 107 */ this.MissionSleep_120Frame,
				/* 108 */ this.MissionSleep_120Frame,
				/* 109 */ this.Mission_EndingTestAdvice_End,
				/* 110 */ this.Mission_EndingSpecialThanks_End,

				/* 111 */ this.Mission_EndingIris_Start,
				/* 112 */ this.Mission_Ending_SeaUp,
				/* 113 */ this.MissionSleep_120Frame,
				/* 114 */ this.MissionSleep_120Frame,
				/* 115 */ this.MissionSleep_120Frame,
				/* 116 */ this.MissionSleep_120Frame,
				/* 117 */ this.MissionSleep_120Frame,
				/* 118 */ this.MissionSleep_120Frame,
				/* 119 */ this.Mission_EndingIris_End,

				// Finish
				/* 120 */ this.MissionSleep_150Frame,
				/* 121 */ Mission_Finish,
			};
		}

		/// <summary>
		/// Maps a score to a rank from 7 down to 1 by testing descending thresholds: 50000, 40000,
		/// 35000, 30000, 25000, 20000, 15000. For example, 37000 fails 50000 and 40000, rank drops
		/// to 5, and it returns 5 at the 35000 check.
		/// </summary>
		public int GetRankIndex(int score)
		{
			int line = 10000;
			int target = 50000;
			int rank = 7;

			while (true)
			{
				// Returns as soon as the score meets a threshold. That check is the loop's only
				// exit.
				if (target <= score)
					return rank;

				// Rank bottoms out at 1; below 15000 the loop keeps lowering target by 5000 until
				// it reaches the score, still returning 1.
				if (rank > 1)
					rank--;

				// Subtracting before halving makes the first drop 10000 and every later drop 5000.
				target -= line;

				// Integer halving turns 10000 into 5000, then 2500, which the floor below raises
				// back to 5000.
				line /= 2;

				if (line < 5000)
					line = 5000;
			}
		}

		/// <summary>
		/// Shows the earth background before the first step; Mission_MeteoritesStart later moves it
		/// out.
		/// </summary>
		public void Initalize()
		{
			view.EarthActive();
		}

		/// <summary>
		/// Step 1, right after the music starts: restores HP, reloads weapons with four fixed
		/// values and hands control to the player, all in one call.
		/// </summary>
		private Stage.MissionProcessResult Mission_Reload(int missionFrameCounter, ScenePlay.Status status)
		{
			this.stage.PlayerHpRecover();
			this.player.WeaponReload(2800, 120, 98, 86);
			this.stage.PlayerControlIn();
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Polls until the boss field is non-null, which happens when CastBoss is called back;
		/// every boss step after this dereferences boss.
		/// </summary>
		private Stage.MissionProcessResult Mission_SleepForCastBoss(int missionFrameCounter, ScenePlay.Status status)
		{
			return boss == null ? Stage.MissionProcessResult.Contine : Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Polls the flag set by the PlayerBlownAway callback, so round 1 only moves on to the
		/// blow-down steps once that report arrives.
		/// </summary>
		private Stage.MissionProcessResult Mission_SleepForPlayerBlownDown(int missionFrameCounter, ScenePlay.Status status)
		{
			return this.isPlayerBlownAway == false ? Stage.MissionProcessResult.Contine : Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Puts the player into BrownDown and sends the meteorites off to the right; the music fade
		/// and the boss's move right follow.
		/// </summary>
		private Stage.MissionProcessResult Mission_PlayerBlownDown(int missionFrameCounter, ScenePlay.Status status)
		{
			this.player.SetState(Player.PlayerState.BrownDown);
			this.view.MeteoritesToOverRight();
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Requires boss to be set; a null boss here throws NullReferenceException.
		/// </summary>
		private Stage.MissionProcessResult Mission_BossEventToRight(int missionFrameCounter, ScenePlay.Status status)
		{
			this.boss.EventToRight();
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Runs after four 60-frame sleeps (steps 48–51) that follow the boss's move right.
		/// </summary>
		private Stage.MissionProcessResult Mission_BossEventRound2In(int missionFrameCounter, ScenePlay.Status status)
		{
			this.boss.EventToRound2In();
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Last round 2 step; step 60 then waits for the enemy count to reach zero before the clear
		/// sequence.
		/// </summary>
		private Stage.MissionProcessResult Mission_BossEventRound2Start(int missionFrameCounter, ScenePlay.Status status)
		{
			this.boss.EventToRound2Start();
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Sets full berserker mode, switches the player to LastSceneDown and sends it to (130,
		/// 350) with the ToFast move type and 90 as the last argument. The meteorites switch to
		/// moving up at the same time.
		/// </summary>
		private Stage.MissionProcessResult Mission_PlayerBerserker(int missionFrameCounter, ScenePlay.Status status)
		{
			this.player.SetBerserkerMode(Player.Player.BerserkerMode.Full);
			this.player.SetState(Player.PlayerState.LastSceneDown);
			this.player.SetFlyMoveTarget(130, 350, Player.Player.FlyMoveType.ToFast, 90);
			this.view.MeteoritesToUp();
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Every music-start handler calls SetPlayMode(Normal, 1) before Play, the same pair
		/// CastBoss uses; FadeOut is set only by Mission_MusicFadeOut and BossReady.
		/// </summary>
		private Stage.MissionProcessResult Mission_MusicStart(int missionFrameCounter, ScenePlay.Status status)
		{
			this.container.Bgm.SetPlayMode(Container.BgmController.PlayMode.Normal, 1);
			this.container.Bgm.Play(Container.BgmController.MusicType.Area6);
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Same pattern with the Boss track; CastBoss starts this track with identical calls.
		/// </summary>
		private Stage.MissionProcessResult Mission_MusicBossStart(int missionFrameCounter, ScenePlay.Status status)
		{
			this.container.Bgm.SetPlayMode(Container.BgmController.PlayMode.Normal, 1);
			this.container.Bgm.Play(Container.BgmController.MusicType.Boss);
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Step 53, right after the boss's round 2 entry, following the fade set at step 46.
		/// </summary>
		private Stage.MissionProcessResult Mission_MusicLastBossStart(int missionFrameCounter, ScenePlay.Status status)
		{
			this.container.Bgm.SetPlayMode(Container.BgmController.PlayMode.Normal, 1);
			this.container.Bgm.Play(Container.BgmController.MusicType.LastBoss);
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Step 73 starts the ending track once step 72 has seen the clear status end.
		/// </summary>
		private Stage.MissionProcessResult Mission_MusicEndingStart(int missionFrameCounter, ScenePlay.Status status)
		{
			this.container.Bgm.SetPlayMode(Container.BgmController.PlayMode.Normal, 1);
			this.container.Bgm.Play(Container.BgmController.MusicType.Ending);
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Sets FadeOut with 90 and starts no new track; it is used at step 46 before round 2 and
		/// at step 63 before the white fade.
		/// </summary>
		private Stage.MissionProcessResult Mission_MusicFadeOut(int missionFrameCounter, ScenePlay.Status status)
		{
			this.container.Bgm.SetPlayMode(Container.BgmController.PlayMode.FadeOut, 90);
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Step 71 reports the clear to the scene and takes player control away; step 72 then waits
		/// on the scene status.
		/// </summary>
		private Stage.MissionProcessResult Mission_Clear(int missionFrameCounter, ScenePlay.Status status)
		{
			scenePlay.AreaClear();
			this.stage.PlayerControlOut();
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Holds while status equals ScenePlay.Status.Clear and finishes on any other status, so
		/// the ending waits for the scene to leave its clear state.
		/// </summary>
		private Stage.MissionProcessResult Mission_SleepForClearFinish(int missionFrameCounter, ScenePlay.Status status)
		{
			return status == ScenePlay.Status.Clear ? Stage.MissionProcessResult.Contine : Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Last entry in the list; it hands the end of the area to the scene.
		/// </summary>
		private Stage.MissionProcessResult Mission_Finish(int missionFrameCounter, ScenePlay.Status status)
		{
			this.scenePlay.AreaFinish();
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Step 4 moves the earth out downward and starts the meteorite background, replacing what
		/// Initalize showed.
		/// </summary>
		private Stage.MissionProcessResult Mission_MeteoritesStart(int missionFrameCounter, ScenePlay.Status status)
		{
			this.view.EarthDownOut();
			this.view.MeteoritesStart();
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Step 18 turns the sky layer off between waves.
		/// </summary>
		private Stage.MissionProcessResult Mission_SkyDisable(int missionFrameCounter, ScenePlay.Status status)
		{
			this.view.SkyDisable();
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Creates a text effect with container, 400, 200 and index 0, keeps it, and registers it
		/// with the stage; the two 120-frame sleeps at steps 83–84 keep it up for 240 frames before
		/// step 85.
		/// </summary>
		private Stage.MissionProcessResult Mission_EndingTitle_Start(int missionFrameCounter, ScenePlay.Status status)
		{
			this.endingTitle = new EndlingText(this.container, 400, 200, 0);
			this.stage.CreateEffect(this.endingTitle);
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Needs step 82 to have run first; it ends the same object that step created.
		/// </summary>
		private Stage.MissionProcessResult Mission_EndingTitle_End(int missionFrameCounter, ScenePlay.Status status)
		{
			this.endingTitle.End();
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Open the longest of the texts: it starts at step 94 and ends at step 110, after the
		/// music, font and test-advice texts have each come and gone.
		/// </summary>
		private Stage.MissionProcessResult Mission_EndingSpecialThanks_Start(int missionFrameCounter, ScenePlay.Status status)
		{
			this.endingSpecalThanks = new EndlingText(this.container, 600, 300, 1);
			this.stage.CreateEffect(this.endingSpecalThanks);
			return Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult Mission_EndingSpecialThanks_End(int missionFrameCounter, ScenePlay.Status status)
		{
			this.endingSpecalThanks.End();
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Index 2, started in the step right after the special-thanks text; three 120-frame sleeps
		/// pass before step 99 ends it.
		/// </summary>
		private Stage.MissionProcessResult Mission_EndingMusic_Start(int missionFrameCounter, ScenePlay.Status status)
		{
			this.endingMusic = new EndlingText(this.container, 600, 400, 2);
			this.stage.CreateEffect(this.endingMusic);
			return Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult Mission_EndingMusic_End(int missionFrameCounter, ScenePlay.Status status)
		{
			this.endingMusic.End();
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Index 3, shown through three 120-frame sleeps (steps 101–103).
		/// </summary>
		private Stage.MissionProcessResult Mission_EndingFont_Start(int missionFrameCounter, ScenePlay.Status status)
		{
			this.endingFont = new EndlingText(this.container, 600, 400, 3);
			this.stage.CreateEffect(this.endingFont);
			return Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult Mission_EndingFont_End(int missionFrameCounter, ScenePlay.Status status)
		{
			this.endingFont.End();
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Index 4, with the same 600, 400 arguments and timing as the font text.
		/// </summary>
		private Stage.MissionProcessResult Mission_EndingTestAdvice_Start(int missionFrameCounter, ScenePlay.Status status)
		{
			this.endingTestAdvice = new EndlingText(this.container, 600, 400, 4);
			this.stage.CreateEffect(this.endingTestAdvice);
			return Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult Mission_EndingTestAdvice_End(int missionFrameCounter, ScenePlay.Status status)
		{
			this.endingTestAdvice.End();
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Index 7, started just before the sea rises; six 120-frame sleeps (720 frames) pass
		/// before step 119 ends it.
		/// </summary>
		private Stage.MissionProcessResult Mission_EndingIris_Start(int missionFrameCounter, ScenePlay.Status status)
		{
			this.endingIris = new EndlingText(this.container, 600, 400, 7);
			this.stage.CreateEffect(this.endingIris);
			return Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult Mission_EndingIris_End(int missionFrameCounter, ScenePlay.Status status)
		{
			this.endingIris.End();
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Step 112, right after the last ending text starts.
		/// </summary>
		private Stage.MissionProcessResult Mission_Ending_SeaUp(int missionFrameCounter, ScenePlay.Status status)
		{
			this.view.EndingSeaUp();
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Each drop-down effect gets the stage and a weapon index. The list runs indices 3, 2, 1,
		/// 0 with a 120-frame sleep between, and this index 0 one is followed at once by
		/// Mission_PlayerDownStart.
		/// </summary>
		private Stage.MissionProcessResult Mission_DropDownPlayerWeapon_MachineGun(int missionFrameCounter, ScenePlay.Status status)
		{
			this.stage.CreateEffect(new DropDownPlayerWeapon(this.container, this.stage, 0));
			return Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult Mission_DropDownPlayerWeapon_ShotGun(int missionFrameCounter, ScenePlay.Status status)
		{
			this.stage.CreateEffect(new DropDownPlayerWeapon(this.container, this.stage, 1));
			return Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult Mission_DropDownPlayerWeapon_Rifle(int missionFrameCounter, ScenePlay.Status status)
		{
			this.stage.CreateEffect(new DropDownPlayerWeapon(this.container, this.stage, 2));
			return Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult Mission_DropDownPlayerWeapon_Rocket(int missionFrameCounter, ScenePlay.Status status)
		{
			this.stage.CreateEffect(new DropDownPlayerWeapon(this.container, this.stage, 3));
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Step 93 starts the player's ending animation on the view.
		/// </summary>
		private Stage.MissionProcessResult Mission_PlayerDownStart(int missionFrameCounter, ScenePlay.Status status)
		{
			this.view.EndingPlayerStart();
			return Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult Mission_PlayerZoomOut(int missionFrameCounter, ScenePlay.Status status)
		{
			this.view.EndingPlayerZoomOut();
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Step 74, right after the ending music begins.
		/// </summary>
		private Stage.MissionProcessResult Mission_EarthZoomIn(int missionFrameCounter, ScenePlay.Status status)
		{
			this.view.EarthZoomIn();
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Step 61, after all enemies are gone; step 62 then waits for zero enemies again.
		/// </summary>
		private Stage.MissionProcessResult Mission_EarthEndingIn(int missionFrameCounter, ScenePlay.Status status)
		{
			this.view.EarthEndingIn();
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Used at steps 64 and 77; it only starts the fade, and the 60-frame sleeps after it give
		/// the fade time to run.
		/// </summary>
		private Stage.MissionProcessResult Mission_WhiteIn(int missionFrameCounter, ScenePlay.Status status)
		{
			this.view.WhiteInStart();
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Besides starting the white-out, it disables the player and ends the meteorites; it is
		/// used at steps 68 and 80, so the second call repeats all three.
		/// </summary>
		private Stage.MissionProcessResult Mission_WhiteOut(int missionFrameCounter, ScenePlay.Status status)
		{
			this.view.WhiteOutStart();
			this.player.SetState(Player.PlayerState.Disable);
			this.view.MeteoritesEnd();
			return Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult Mission_Earth(int missionFrameCounter, ScenePlay.Status status)
		{
			this.view.EarthActive();
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Step 79, between the white-in at 77 and the white-out at 80, swaps the earth for the
		/// ending sky.
		/// </summary>
		private Stage.MissionProcessResult Mission_SkyEndingStart(int missionFrameCounter, ScenePlay.Status status)
		{
			this.view.EarthDisable();
			this.view.SkyEnding();
			return Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult Mission_CaveOutShadowStart(int missionFrameCounter, ScenePlay.Status status)
		{
			this.view.CaveOutShadowStart();
			return Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult Mission_CaveOutShadowDown(int missionFrameCounter, ScenePlay.Status status)
		{
			this.view.CaveOutShadowDown();
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Holds while stage.EnemysCount is above zero, so the next step only runs once every
		/// counted enemy from the previous waves is gone.
		/// </summary>
		private Stage.MissionProcessResult MissionSleep_Enemy0(int missionFrameCounter, ScenePlay.Status status)
		{
			return this.stage.EnemysCount > 0 ? Stage.MissionProcessResult.Contine : Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult MissionSleep_10Frame(int missionFrameCounter, ScenePlay.Status status)
		{
			// Frame sleeps finish on the first call with missionFrameCounter at or above their
			// limit; for example, MissionSleep_60Frame returns Contine for counters 0 through 59
			// and Finish at 60.
			return missionFrameCounter < 10 ? Stage.MissionProcessResult.Contine : Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult MissionSleep_30Frame(int missionFrameCounter, ScenePlay.Status status)
		{
			return missionFrameCounter < 30 ? Stage.MissionProcessResult.Contine : Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult MissionSleep_60Frame(int missionFrameCounter, ScenePlay.Status status)
		{
			return missionFrameCounter < 60 ? Stage.MissionProcessResult.Contine : Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult MissionSleep_90Frame(int missionFrameCounter, ScenePlay.Status status)
		{
			return missionFrameCounter < 90 ? Stage.MissionProcessResult.Contine : Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult MissionSleep_120Frame(int missionFrameCounter, ScenePlay.Status status)
		{
			return missionFrameCounter < 120 ? Stage.MissionProcessResult.Contine : Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult MissionSleep_150Frame(int missionFrameCounter, ScenePlay.Status status)
		{
			return missionFrameCounter < 150 ? Stage.MissionProcessResult.Contine : Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// The x comes from Random.Get(250, 450) without EnemyReviseX, and y is fixed at 450.
		/// </summary>
		private Stage.MissionProcessResult EnemyE02_GrandOut(int missionFrameCounter, ScenePlay.Status status)
		{
			stage.CreateEnemy(new EnemyE02_GrandOut(container, container.Random.Get(250, 450), 450, stage, player));
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// The carrier is registered first, then the ball is built with a reference to it.
		/// </summary>
		private Stage.MissionProcessResult EnemyCristalBall(int missionFrameCounter, ScenePlay.Status status)
		{
			EnemyE02_Carry carry = new EnemyE02_Carry(container, stage, player);
			stage.CreateEnemy(carry);
			stage.CreateEnemy(new EnemyCristalBall(container, 800 + container.EnemyReviseX, 0, stage, player, carry));
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Same carrier-first order; the tank starts at 800 + 65 plus EnemyReviseX, at y 410.
		/// </summary>
		private Stage.MissionProcessResult EnemyP03Tank_CaryP01(int missionFrameCounter, ScenePlay.Status status)
		{
			EnemyP01_Carry carry = new EnemyP01_Carry(container, stage, player);
			stage.CreateEnemy(carry);
			stage.CreateEnemy(new EnemyP03_Tank(container, 800 + 65 + container.EnemyReviseX, 410, stage, player, carry));
			return Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult EnemyP03NapalmTank_Carrier(int missionFrameCounter, ScenePlay.Status status)
		{		
			stage.CreateEnemy(new EnemyP03_Napalm_Tank(container, 800 + 65 + container.EnemyReviseX, 410, stage, player));
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// This tank starts at x 1600, further right than the other tanks at 865.
		/// </summary>
		private Stage.MissionProcessResult EnemyP03GunTank_Carrier(int missionFrameCounter, ScenePlay.Status status)
		{
			stage.CreateEnemy(new EnemyP03_Gun_Tank(container, 1600 + container.EnemyReviseX, 410, stage, player));
			return Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult EnemyP03MissileTank_Carrier(int missionFrameCounter, ScenePlay.Status status)
		{		
			stage.CreateEnemy(new EnemyP03_Missile_Tank(container, 800 + 65 + container.EnemyReviseX, 410, stage, player));
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Two at y 140 and 340, the pair heights many waves here use; _Single puts one at 240
		/// between them.
		/// </summary>
		private Stage.MissionProcessResult EnemyM01(int missionFrameCounter, ScenePlay.Status status)
		{		
			stage.CreateEnemy(new EnemyM01(this.container, 800 + container.EnemyReviseX, 140, this.stage, this.player));
			stage.CreateEnemy(new EnemyM01(this.container, 800 + container.EnemyReviseX, 340, this.stage, this.player));
			return Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult EnemyM01_Single(int missionFrameCounter, ScenePlay.Status status)
		{
			stage.CreateEnemy(new EnemyM01(this.container, 800 + container.EnemyReviseX, 240, this.stage, this.player));
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Frame 0 spawns an Up at 140 and a Down at 340; each later multiple of 20 adds a pair
		/// around each of those, offset by 20 × (counter / 20).
		/// </summary>
		private Stage.MissionProcessResult EnemyP02(int missionFrameCounter, ScenePlay.Status status)
		{
			if (missionFrameCounter == 0)
			{
				stage.CreateEnemy(new EnemyP02_Up(this.container, 800 + container.EnemyReviseX, 140, this.stage, this.player));
				stage.CreateEnemy(new EnemyP02_Down(this.container, 800 + container.EnemyReviseX, 340, this.stage, this.player));
			}
			else if (missionFrameCounter % 20 == 0)
			{
				// Integer division gives k = 1, 2, 3 at frames 20, 40, 60; at frame 40 the Ups go
				// to 100 and 180 and the Downs to 300 and 380.
				stage.CreateEnemy(new EnemyP02_Up(this.container, 800 + container.EnemyReviseX, 140 - 20 * (missionFrameCounter / 20), this.stage, this.player));
				stage.CreateEnemy(new EnemyP02_Up(this.container, 800 + container.EnemyReviseX, 140 + 20 * (missionFrameCounter / 20), this.stage, this.player));
				stage.CreateEnemy(new EnemyP02_Down(this.container, 800 + container.EnemyReviseX, 340 - 20 * (missionFrameCounter / 20), this.stage, this.player));
				stage.CreateEnemy(new EnemyP02_Down(this.container, 800 + container.EnemyReviseX, 340 + 20 * (missionFrameCounter / 20), this.stage, this.player));
			}

			// Frame 60 spawns its four enemies before returning Finish, for 14 enemies in all;
			// calls between multiples of 20 only wait.
			return (missionFrameCounter >= 60) ? Stage.MissionProcessResult.Finish : Stage.MissionProcessResult.Contine;
		}

		/// <summary>
		/// Spawns at counters 0, 20, 40 and 60, putting four enemies at y 140, and finishes on the
		/// 60 call.
		/// </summary>
		private Stage.MissionProcessResult EnemyP02_UpLine(int missionFrameCounter, ScenePlay.Status status)
		{
			if (missionFrameCounter % 20 == 0)
			{
				stage.CreateEnemy(new EnemyP02_Up(container, 800 + container.EnemyReviseX, 140, stage, player));
			}

			return (missionFrameCounter >= 60) ? Stage.MissionProcessResult.Finish : Stage.MissionProcessResult.Contine;
		}

		/// <summary>
		/// Same as UpLine at y 340, also four enemies.
		/// </summary>
		private Stage.MissionProcessResult EnemyP02_DownLine(int missionFrameCounter, ScenePlay.Status status)
		{
			if (missionFrameCounter % 20 == 0)
			{
				stage.CreateEnemy(new EnemyP02_Down(this.container, 800 + container.EnemyReviseX, 340, this.stage, this.player));
			}

			return (missionFrameCounter >= 60) ? Stage.MissionProcessResult.Finish : Stage.MissionProcessResult.Contine;
		}

		/// <summary>
		/// Builds the boss directly without the station, passing null and 0, 0 as its second to
		/// fourth arguments. It then initializes the boss, tells it CastFromStation, and stores it
		/// so the boss steps can use it.
		/// </summary>
		private Stage.MissionProcessResult EnemyBossTest(int missionFrameCounter, ScenePlay.Status status)
		{
			EnemyB06 b01 = new EnemyB06(this.container, null, 0, 0, this.stage, this.player, this);
			stage.CreateEnemy(b01);
			b01.Initalize();
			b01.CastFromStation();
			this.boss = b01;
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Five-enemy wedge: one at frame 30 (x 800, y 240), two at 60 (x 1000, y 160/320) and two
		/// at 90 (x 1200, y 80/400), with the outer ones starting further right. Finish comes on
		/// the 90 call, after that pair is spawned.
		/// </summary>
		private Stage.MissionProcessResult EnemyE01_5Wing(int missionFrameCounter, ScenePlay.Status status)
		{
			if (missionFrameCounter == 30)
				stage.CreateEnemy(new EnemyE01(this.container, 800 + container.EnemyReviseX, 240, this.stage, this.player));

			if (missionFrameCounter == 60)
			{
				stage.CreateEnemy(new EnemyE01(this.container, 1000 + container.EnemyReviseX, 160, this.stage, this.player));
				stage.CreateEnemy(new EnemyE01(this.container, 1000 + container.EnemyReviseX, 320, this.stage, this.player));
			}

			if (missionFrameCounter == 90)
			{
				stage.CreateEnemy(new EnemyE01(this.container, 1200 + container.EnemyReviseX, 80, this.stage, this.player));
				stage.CreateEnemy(new EnemyE01(this.container, 1200 + container.EnemyReviseX, 400, this.stage, this.player));
			}

			return missionFrameCounter < 90 ? Stage.MissionProcessResult.Contine : Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Spawns every 10 frames at y 100 and finishes at 10 × num = 50; the 50 call spawns before
		/// returning, so the line holds six enemies, at counters 0, 10, 20, 30, 40 and 50.
		/// </summary>
		private Stage.MissionProcessResult EnemyE01_LineUp(int missionFrameCounter, ScenePlay.Status status)
		{
			int num = 5;
			float posY = 100;

			if ((missionFrameCounter % 10) == 0)
			{
				stage.CreateEnemy(new EnemyE01(this.container, 800 + container.EnemyReviseX, posY, this.stage, this.player));
			}

			return ((missionFrameCounter >= (10 * num)) ? Stage.MissionProcessResult.Finish : Stage.MissionProcessResult.Contine);
		}

		/// <summary>
		/// Same as LineUp at y 380, also six enemies.
		/// </summary>
		private Stage.MissionProcessResult EnemyE01_LineDown(int missionFrameCounter, ScenePlay.Status status)
		{
			int num = 5;
			float posY = 380;
			if ((missionFrameCounter % 10) == 0)
			{
				stage.CreateEnemy(new EnemyE01(this.container, 800 + container.EnemyReviseX, posY, this.stage, this.player));
			}

			return ((missionFrameCounter >= (10 * num)) ? Stage.MissionProcessResult.Finish : Stage.MissionProcessResult.Contine);
		}

		/// <summary>
		/// The E03 variants differ in start point and Status: In from x 800, UpIn at x 700 and y
		/// 580, and DownIn at x 700 and y -100.
		/// </summary>
		private Stage.MissionProcessResult EnemyE03_Single(int missionFrameCounter, ScenePlay.Status status)
		{
			stage.CreateEnemy(new EnemyE03(this.container, 800 + container.EnemyReviseX, 240, this.stage, this.player, EnemyE03.Status.In));
			return Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult EnemyE03_Double(int missionFrameCounter, ScenePlay.Status status)
		{
			stage.CreateEnemy(new EnemyE03(this.container, 800 + container.EnemyReviseX, 140, this.stage, this.player, EnemyE03.Status.In));
			stage.CreateEnemy(new EnemyE03(this.container, 800 + container.EnemyReviseX, 340, this.stage, this.player, EnemyE03.Status.In));
			return Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult EnemyE03_SingleDownCourse(int missionFrameCounter, ScenePlay.Status status)
		{
			stage.CreateEnemy(new EnemyE03(this.container, 800 + container.EnemyReviseX, 450, this.stage, this.player, EnemyE03.Status.In));
			return Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult EnemyE03_SingleUpIn(int missionFrameCounter, ScenePlay.Status status)
		{
			stage.CreateEnemy(new EnemyE03(this.container, 700 + container.EnemyReviseX, 580, this.stage, this.player, EnemyE03.Status.UpIn));
			return Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult EnemyE03_SingleDownIn(int missionFrameCounter, ScenePlay.Status status)
		{
			stage.CreateEnemy(new EnemyE03(this.container, 700 + container.EnemyReviseX, -100, this.stage, this.player, EnemyE03.Status.DownIn));
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// One P01 at the centre height 240.
		/// </summary>
		private Stage.MissionProcessResult EnemyP01One(int missionFrameCounter, ScenePlay.Status status)
		{
			stage.CreateEnemy(new EnemyP01(this.container, 800 + container.EnemyReviseX, 240, this.stage, this.player));
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Same wedge timing and positions as EnemyE01_5Wing, using EnemyP01.
		/// </summary>
		private Stage.MissionProcessResult EnemyP01_5Wing(int missionFrameCounter, ScenePlay.Status status)
		{
			if (missionFrameCounter == 30)
				stage.CreateEnemy(new EnemyP01(this.container, 800 + container.EnemyReviseX, 240, this.stage, this.player));

			if (missionFrameCounter == 60)
			{
				stage.CreateEnemy(new EnemyP01(this.container, 1000 + container.EnemyReviseX, 160, this.stage, this.player));
				stage.CreateEnemy(new EnemyP01(this.container, 1000 + container.EnemyReviseX, 320, this.stage, this.player));
			}

			if (missionFrameCounter == 90)
			{
				stage.CreateEnemy(new EnemyP01(this.container, 1200 + container.EnemyReviseX, 80, this.stage, this.player));
				stage.CreateEnemy(new EnemyP01(this.container, 1200 + container.EnemyReviseX, 400, this.stage, this.player));
			}

			return missionFrameCounter < 90 ? Stage.MissionProcessResult.Contine : Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult EnemyP01Dobuley(int missionFrameCounter, ScenePlay.Status status)
		{
			stage.CreateEnemy(new EnemyP01(this.container, 800 + container.EnemyReviseX, 140, this.stage, this.player));
			stage.CreateEnemy(new EnemyP01(this.container, 800 + container.EnemyReviseX, 340, this.stage, this.player));
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// P04 pair at y 140 and 340, spawned in a single call.
		/// </summary>
		private Stage.MissionProcessResult EnemyP04_Double(int missionFrameCounter, ScenePlay.Status status)
		{
			stage.CreateEnemy(new EnemyP04(this.container, 800 + container.EnemyReviseX, 140, this.stage, this.player));
			stage.CreateEnemy(new EnemyP04(this.container, 800 + container.EnemyReviseX, 340, this.stage, this.player));
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// One at 240 on frame 0 and two at 140 and 340 on frame 30, then Finish.
		/// </summary>
		private Stage.MissionProcessResult EnemyP04_Triple(int missionFrameCounter, ScenePlay.Status status)
		{
			if (missionFrameCounter == 0)
			{
				stage.CreateEnemy(new EnemyP04(this.container, 800 + container.EnemyReviseX, 240, this.stage, this.player));
			}

			if (missionFrameCounter == 30)
			{
				stage.CreateEnemy(new EnemyP04(this.container, 800 + container.EnemyReviseX, 140, this.stage, this.player));
				stage.CreateEnemy(new EnemyP04(this.container, 800 + container.EnemyReviseX, 340, this.stage, this.player));
			}


			return missionFrameCounter < 30 ? Stage.MissionProcessResult.Contine : Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Takes a random x from Random.Get(600, 700) plus EnemyReviseX. The middle ship sits 50
		/// left of the other two, and the three are staggered 50 apart in y (500, 550, 600) with
		/// UpIn.
		/// </summary>
		private Stage.MissionProcessResult EnemyP04_TripleUp(int missionFrameCounter, ScenePlay.Status status)
		{
			float posX = this.container.Random.Get(600, 700) + this.container.EnemyReviseX;
			stage.CreateEnemy(new EnemyP04(this.container, posX, 500, this.stage, this.player, EnemyP04.Status.UpIn));
			stage.CreateEnemy(new EnemyP04(this.container, posX - 50, 550, this.stage, this.player, EnemyP04.Status.UpIn));
			stage.CreateEnemy(new EnemyP04(this.container, posX, 600, this.stage, this.player, EnemyP04.Status.UpIn));
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Same layout as TripleUp with y -50, -100, -150 and DownIn.
		/// </summary>
		private Stage.MissionProcessResult EnemyP04_TripleDown(int missionFrameCounter, ScenePlay.Status status)
		{
			float posX = this.container.Random.Get(600, 700) + this.container.EnemyReviseX;
			stage.CreateEnemy(new EnemyP04(this.container, posX, -50, this.stage, this.player, EnemyP04.Status.DownIn));
			stage.CreateEnemy(new EnemyP04(this.container, posX - 50, -100, this.stage, this.player, EnemyP04.Status.DownIn));
			stage.CreateEnemy(new EnemyP04(this.container, posX, -150, this.stage, this.player, EnemyP04.Status.DownIn));
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Starts at x 825 rather than the usual 800.
		/// </summary>
		private Stage.MissionProcessResult EnemyP06_Single(int missionFrameCounter, ScenePlay.Status status)
		{
			stage.CreateEnemy(new EnemyP06(this.container, 825 + container.EnemyReviseX, 240, this.stage, this.player));
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Same 0/30 timing as EnemyP04_Triple, but each P06 is followed by an EnemyBarrier built
		/// with that enemy as its last argument.
		/// </summary>
		private Stage.MissionProcessResult EnemyP06_Triple(int missionFrameCounter, ScenePlay.Status status)
		{
			Enemy.Enemy center;

			if (missionFrameCounter == 0)
			{
				center = new EnemyP06(this.container, 800 + container.EnemyReviseX, 240, this.stage, this.player);
				stage.CreateEnemy(center);
				stage.CreateEnemy(new EnemyBarrier(this.container, this.stage, this.player, center));
			}

			if (missionFrameCounter == 30)
			{
				Enemy.Enemy up, down;
				up = new EnemyP06(this.container, 800 + container.EnemyReviseX, 140, this.stage, this.player);
				stage.CreateEnemy(up);
				stage.CreateEnemy(new EnemyBarrier(this.container, this.stage, this.player, up));

				down = new EnemyP06(this.container, 800 + container.EnemyReviseX, 340, this.stage, this.player);
				stage.CreateEnemy(down);
				stage.CreateEnemy(new EnemyBarrier(this.container, this.stage, this.player, down));
			}
			return missionFrameCounter < 30 ? Stage.MissionProcessResult.Contine : Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// P05 also receives stage.RocketBulletManager.
		/// </summary>
		private Stage.MissionProcessResult EnemyP05(int missionFrameCounter, ScenePlay.Status status)
		{
			stage.CreateEnemy(new EnemyP05(this.container, 800 + container.EnemyReviseX, 240, this.stage, this.player, this.stage.RocketBulletManager));
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// P05 starting at x 700, y -50 with Status.Down, paired with a barrier built on it.
		/// </summary>
		private Stage.MissionProcessResult EnemyP05_Down_widthBarrier(int missionFrameCounter, ScenePlay.Status status)
		{
			Enemy.Enemy center = new EnemyP05(this.container, 700 + container.EnemyReviseX, -50, this.stage, this.player, this.stage.RocketBulletManager, Enemy.EnemyP05.Status.Down);
			stage.CreateEnemy(center);

			stage.CreateEnemy(new EnemyBarrier(this.container, this.stage, this.player, center));

			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Meteorite at x 850, y 100 with a null last argument; the Down variant uses y 380.
		/// </summary>
		private Stage.MissionProcessResult EnemyMeteorite_Up(int missionFrameCounter, ScenePlay.Status status)
		{
			stage.CreateEnemy(new EnemyMeteorite(container, 800 + 50 + container.EnemyReviseX, 100, stage, player, null));
			return Stage.MissionProcessResult.Finish;
		}

		private Stage.MissionProcessResult EnemyMeteorite_Down(int missionFrameCounter, ScenePlay.Status status)
		{
			stage.CreateEnemy(new EnemyMeteorite(container, 800 + 50 + container.EnemyReviseX, 380, stage, player, null));
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// Passes this so the station can reach the IArea6Listener methods below; Initalize is
		/// called after it is registered with the stage.
		/// </summary>
		private Stage.MissionProcessResult EnemyStation(int missionFrameCounter, ScenePlay.Status status)
		{
			EnemyStation st = new EnemyStation(container, stage, player, this);
			stage.CreateEnemy(st);
			st.Initalize();
			return Stage.MissionProcessResult.Finish;
		}

		#region IArea6Listener member

		/// <summary>
		/// Fades the area music with the same FadeOut, 90 pair that Mission_MusicFadeOut uses.
		/// </summary>
		public void BossReady()
		{
			this.container.Bgm.SetPlayMode(Container.BgmController.PlayMode.FadeOut, 90);
		}

		/// <summary>
		/// Storing the boss releases Mission_SleepForCastBoss at step 43; the boss track starts
		/// here rather than from a step.
		/// </summary>
		public void CastBoss(Enemy.EnemyB06 boss)
		{
			this.boss = boss;
			this.container.Bgm.SetPlayMode(Container.BgmController.PlayMode.Normal, 1);
			this.container.Bgm.Play(Container.BgmController.MusicType.Boss);
		}

		/// <summary>
		/// Releases Mission_SleepForPlayerBlownDown at step 44.
		/// </summary>
		public void PlayerBlownAway()
		{
			this.isPlayerBlownAway = true;
		}

		#endregion
	}
}

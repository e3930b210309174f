/*
 * Scripts area three as an ordered table of step handlers, and supplies the rank, start-up state
 * and clear-target values the stage asks for. Each handler receives a frame counter and the scene
 * status and returns Contine to be called again or Finish to let the next entry run. The wait and
 * wave handlers read the counter as frames spent in their own step, starting from 0. The handlers
 * fall into three kinds: waits that hold on frames, remaining enemies, combo or clear status;
 * one-shot cues to the music, highway view and player; and spawners that hand new enemies to the
 * stage.
 */
using System;
using IrisiumApp.Container;
using IrisiumApp.Enemy;
using IrisiumApp.Player;
using IrisiumApp.Scene;
using IrisiumApp.Stage.View;

namespace IrisiumApp.Stage.Area
{
	// エリア３を製作する
	public class Area03 : IArea
	{
		// フィールド
		private GameContainer container;
		/// <summary>
		/// Receives every CreateEnemy call in this class and supplies the enemy count and combo
		/// flag that the wait steps poll.
		/// </summary>
		private Stage stage;
		private ViewManager view;
		private Player.Player player;
		/// <summary>
		/// Told of AreaClear and AreaFinish; the status passed back to the handlers is what lets
		/// the step after Mission_Clear end.
		/// </summary>
		private IScenePlayListener scenePlay;

		
		// ミッション処理リスト
		public Stage.MissionProcessHandler[] missionProcessList { get; private set; }

		// クリアタイム
		public int ClearTargetTime { get { return 300; } }
		
		// コンストラクタ
		public Area03(GameContainer container, Stage stage, IScenePlayListener scenePlay)
		{
			this.container = container;
			this.stage = stage;
			// View and Player are read from the stage only here and never re-read, so the stage
			// must already hold them when this constructor runs.
			this.view = stage.View;
			this.player = stage.Player;
			this.scenePlay = scenePlay;
			// Entries run strictly in the order written, so position is timing: spawns listed back
			// to back start with no wait step between them, a MissionSleep entry sets the gap, and
			// stacked MissionSleep_60Frame entries add their waits together. The same handler may
			// appear many times, and each occurrence is a separate step. Each sequence closes with
			// MissionSleep_Enemy0 then MissionSleep_ComboStop, so the script moves on only after
			// the field is empty and the combo has ended. Mission_Finish must stay last.
			this.missionProcessList = new Stage.MissionProcessHandler[]
			{
				// 開戦
				Mission_Reload,
				Mission_MusicStart,
				MissionSleep_60Frame,
				
				// シーン：第１シーケンス（第一連戦：初見殺し）
				MissionSleep_60Frame,
				MissionSleep_60Frame,
				EnemyE01_DoubleLine,
				MissionSleep_30Frame,
				EnemyP01Dobuley,
				MissionSleep_60Frame,
				EnemyP03GunTank,
				
				// シーン：第２シーケンス（上下搦手）
				MissionSleep_30Frame,
				MissionSleep_60Frame,
				EnemyE03_Double,
				MissionSleep_Enemy0,
				MissionSleep_30Frame,
				EnemyP01Dobuley,
				MissionSleep_60Frame,
				EnemyE01_5Wing,
				MissionSleep_30Frame,
				EnemyE03_Single,
				MissionSleep_30Frame,
				EnemyP03NapalmTank_Carrier,
				MissionSleep_Enemy0,
				MissionSleep_ComboStop,
				MissionSleep_60Frame,

				// シーン：第３シーケンス（大型三連戦）
				// １戦目
				EnemyP03Tank_CaryP01,
				EnemyE01Grand_Accele,
				MissionSleep_60Frame,
				EnemyP03Tank_CaryP01,
				EnemyE01_MultiDown,
				EnemyM01_Single_Top,
				EnemyE01_MultiDown,
				MissionSleep_60Frame,
				MissionSleep_60Frame,
				EnemyP03Tank_CaryP01,
				MissionSleep_60Frame,
				EnemyE03_Single,
				EnemyP03Tank_CaryP01,
				MissionSleep_60Frame,
				EnemyP03CanonTank,
				MissionSleep_Enemy0,
				MissionSleep_ComboStop,
				MissionSleep_60Frame,

				// シーン：第４シーケンス（ハイウェイ区間）
				// ２戦目
				EnemyP03MissileTank_NapalmTrain,
				EnemyE01_5Wing,
				MissionSleep_30Frame,
				EnemyP03MissileTank_Carrier,
				MissionSleep_Enemy0,
				EnemyP03CanonTank,
				EnemyM01_Single_Top,
				MissionSleep_30Frame,
				EnemyE01Grand_RandomJump,
				MissionSleep_Enemy0,
				MissionSleep_ComboStop,
				MissionSleep_60Frame,

				// シーン：最終シーケンス（高射砲地帯）
				// ３戦目
				EnemyE03_SingleDownIn,
				MissionSleep_60Frame,
				EnemyP03GunTank,
				MissionSleep_60Frame,
				EnemyM01_Single_DownIn,
				MissionSleep_Enemy0,
				EnemyE01Grand_Accele,
				EnemyM01_Single_Top,
				Mission_HighwayLittleDown,
				MissionSleep_60Frame,
				MissionSleep_60Frame,
				MissionSleep_60Frame,
				EnemyE01_5Wing,
				EnemyP01Dobuley,
				MissionSleep_60Frame,
				EnemyE01_MultiDown,
				MissionSleep_60Frame,
				EnemyE03_Double,
				MissionSleep_60Frame,
				EnemyE01_MultiDown,
				MissionSleep_60Frame,
				EnemyE01_MultiDown,
				MissionSleep_60Frame,
				EnemyM01_Single_Center,
				EnemyE01_MultiDown,
				MissionSleep_Enemy0,
				EnemyE03_SingleDownCourse,
				Mission_HighwayToUpForLittleDown,
				EnemyP03NapalmTank_Carrier,
				MissionSleep_30Frame,
				EnemyE01Grand_Accele,
				EnemyP03GunTank,
				MissionSleep_Enemy0,
				MissionSleep_ComboStop,
				MissionSleep_60Frame,
				
				// 決着
				Mission_MusicFadeOut,
				MissionSleep_60Frame,
				MissionSleep_60Frame,
				Mission_MusicBossStart,
				Mission_HighVernierForBoss,
				MissionSleep_60Frame,
				Mission_HighVernierForBossNormalPossiton,
				EnemyBoss,
				MissionSleep_Enemy0,
				MissionSleep_60Frame,
				MissionSleep_60Frame,
				Mission_Clear,
				Mission_SleepForClearFinish,
				Mission_MusicFadeOut,
				MissionSleep_60Frame,
				Mission_PlayerShortUp,
				MissionSleep_60Frame,
				Mission_PlayerDown,
				Mission_HighwayDropDown,
				MissionSleep_60Frame,
				Mission_HighwayToCave,
				Mission_PlayerVernierReverse,
				MissionSleep_60Frame,
				Mission_PlayerNextAreaDefalutPostion,
				Mission_MusicFadeOut,
				MissionSleep_60Frame,
				Mission_PlayerNextAreaFlyStatus,
				Mission_Finish
			};
		}
		// エリア遷移時にステージから実行される
		public int GetRankIndex(int score)
		{
			// Thresholds are tried from the top down. Example: score 23000 fails 28000 (rank 7)
			// and 24000 (rank 6), then meets 22000 and returns 5.
			int divide = 4000;
			int rankNext = 28000;
			int rankIndex = 7;
			while (true)
			{
				// The loop's only exit: it stops at the first threshold the score meets.
				if (rankNext <= score)
				{
					break;
				}
				else
				{
					// The rank stops falling at 1, but the threshold keeps dropping by 2000 each
					// pass, so any score below 16000 still ends the loop, with rank 1.
					if (1 < rankIndex)
					{
						rankIndex--;
					}
					rankNext -= divide;
					// The step is 4000 once, then halves to 2000 and is clamped there. This gives
					// thresholds 28000, 24000, 22000, 20000, 18000, 16000 for ranks 7 down to 2.
					divide /= 2;
					if (divide < 2000)
					{
						divide = 2000;
					}
				}
			}
			return rankIndex;
		}
		// ステージが初期化された時に実行される
		public void Initalize()
		{
			// Sets the starting view and player state. The 130, 250 position is the same spot the
			// later handlers send the player back to before the area ends.
			this.view.HighwayStart();
			this.player.SetState(PlayerState.Fly);
			this.player.SetVernierStatus(Vernier.Status.Normal);
			this.player.SetPosition(130f, 250f);
		}
		
		// ミッション：リロード
		private Stage.MissionProcessResult Mission_Reload(int missionFrameCounter, ScenePlay.Status status)
		{
			stage.PlayerHpRecover();
			// Mission_Reload is the first entry, so HP and ammunition are restored and control
			// handed over before the music starts.
			player.WeaponReload(1500, 65, 70, 38);
			// Control stays with the player until Mission_Clear calls PlayerControlOut.
			stage.PlayerControlIn();
			return Stage.MissionProcessResult.Finish;
		}
		// ミッション：BGM開始
		private Stage.MissionProcessResult Mission_MusicStart(int missionFrameCounter, ScenePlay.Status status)
		{
			// The mode is set to Normal before Play because Mission_MusicFadeOut sets FadeOut. The
			// two music-start handlers are the only places in this script that set it back to
			// Normal.
			container.Bgm.SetPlayMode(BgmController.PlayMode.Normal, 1);
			container.Bgm.Play(BgmController.MusicType.Area3);
			return Stage.MissionProcessResult.Finish;
		}
		// ミッション：BGM開始
		private Stage.MissionProcessResult Mission_MusicBossStart(int missionFrameCounter, ScenePlay.Status status)
		{
			// Runs after a fade-out and two 60-frame sleeps in the list, so the boss track
			// replaces the area track only after that wait.
			container.Bgm.SetPlayMode(BgmController.PlayMode.Normal, 1);
			container.Bgm.Play(BgmController.MusicType.Boss);
			return Stage.MissionProcessResult.Finish;
		}
		// ミッション：BGMフェードアウト
		private Stage.MissionProcessResult Mission_MusicFadeOut(int missionFrameCounter, ScenePlay.Status status)
		{
			// Returns at once. The MissionSleep entries placed after it in the list are what give
			// the fade time before the next cue.
			container.Bgm.SetPlayMode(BgmController.PlayMode.FadeOut, 90);
			return Stage.MissionProcessResult.Finish;
		}
		// ミッション：クリア
		private Stage.MissionProcessResult Mission_Clear(int missionFrameCounter, ScenePlay.Status status)
		{
			// The scene is told of the clear first, and then control is taken away. The next
			// entry, Mission_SleepForClearFinish, waits for the scene to leave Clear.
			scenePlay.AreaClear();
			stage.PlayerControlOut();
			return Stage.MissionProcessResult.Finish;
		}
		// ミッション：クリア演出終了待ち
		private Stage.MissionProcessResult Mission_SleepForClearFinish(int missionFrameCounter, ScenePlay.Status status)
		{
			// Holds only while the status is Clear. Any other status ends the step on its first
			// call.
			if (status == ScenePlay.Status.Clear)
			{
				return Stage.MissionProcessResult.Contine;
			}
			else
			{
				return Stage.MissionProcessResult.Finish;
			}
		}
		// ミッション：ステージ終了
		private Stage.MissionProcessResult Mission_Finish(int missionFrameCounter, ScenePlay.Status status)
		{
			// The final entry. Nothing after it is run by this list.
			scenePlay.AreaFinish();
			return Stage.MissionProcessResult.Finish;
		}
		// ミッション：ハイウェイを上に
		private Stage.MissionProcessResult Mission_HighwayChangeToUp(int missionFrameCounter, ScenePlay.Status status)
		{
			// Returns Finish on the same call, as every view handler here does; any pause after a
			// view change comes from the sleeps listed after it.
			view.HighwayChangeToUp();
			return Stage.MissionProcessResult.Finish;
		}
		// ミッション：ハイウェイを夜仕様に
		private Stage.MissionProcessResult Mission_ToNight(int missionFrameCounter, ScenePlay.Status status)
		{
			view.EnvironmentToNight();
			return Stage.MissionProcessResult.Finish;
		}
		// ミッション：ハイウェイを下に
		private Stage.MissionProcessResult Mission_HighwayDropDown(int missionFrameCounter, ScenePlay.Status status)
		{
			view.HighwayDropDown();
			return Stage.MissionProcessResult.Finish;
		}
		// ミッション：ハイウェイを少し下に
		private Stage.MissionProcessResult Mission_HighwayLittleDown(int missionFrameCounter, ScenePlay.Status status)
		{
			// Placed in the final sequence, with Mission_HighwayToUpForLittleDown listed several
			// waves later in the same sequence.
			view.HighwayLittleDown();
			return Stage.MissionProcessResult.Finish;
		}
		// ミッション：ハイウェイのしたから少し上に
		private Stage.MissionProcessResult Mission_HighwayToUpForLittleDown(int missionFrameCounter, ScenePlay.Status status)
		{
			view.HighwayToUpForLittleDown();
			return Stage.MissionProcessResult.Finish;
		}
		// ミッション：ハイウェイを初期に
		private Stage.MissionProcessResult Mission_HighwayToCave(int missionFrameCounter, ScenePlay.Status status)
		{
			view.HighwayToCave();
			return Stage.MissionProcessResult.Finish;
		}
		// ミッション：敵が残っていたら継続
		private Stage.MissionProcessResult MissionSleep_Enemy0(int missionFrameCounter, ScenePlay.Status status)
		{
			// Earlier wave steps have already returned Finish before this entry runs, so every
			// enemy of a multi-frame wave such as EnemyE01_MultiDown is spawned and counted here.
			if (stage.EnemysCount > 0)
			{
				return Stage.MissionProcessResult.Contine;
			}
			else
			{
				return Stage.MissionProcessResult.Finish;
			}
		}
		// ミッション：コンボストップを待つ
		private Stage.MissionProcessResult MissionSleep_ComboStop(int missionFrameCounter, ScenePlay.Status status)
		{
			// Placed after MissionSleep_Enemy0, so the script waits first for the field to clear
			// and then for the combo to lapse.
			if (stage.ComboActive)
			{
				return Stage.MissionProcessResult.Contine;
			}
			else
			{
				return Stage.MissionProcessResult.Finish;
			}
		}
		// ミッション：３０フレーム経過待ち
		private Stage.MissionProcessResult MissionSleep_30Frame(int missionFrameCounter, ScenePlay.Status status)
		{
			// Counters 0 through 29 return Contine; the first call at 30 or more returns Finish.
			if (missionFrameCounter < 30)
			{
				return Stage.MissionProcessResult.Contine;
			}
			else
			{
				return Stage.MissionProcessResult.Finish;
			}
		}
		// ミッション：６０フレーム経過待ち
		private Stage.MissionProcessResult MissionSleep_60Frame(int missionFrameCounter, ScenePlay.Status status)
		{
			if (missionFrameCounter < 60)
			{
				return Stage.MissionProcessResult.Contine;
			}
			else
			{
				return Stage.MissionProcessResult.Finish;
			}
		}
		// ミッション：１２０フレーム経過待ち
		private Stage.MissionProcessResult MissionSleep_120Frame(int missionFrameCounter, ScenePlay.Status status)
		{
			// Same pattern as the 30- and 60-frame waits, with a limit of 120.
			if (missionFrameCounter < 120)
			{
				return Stage.MissionProcessResult.Contine;
			}
			else
			{
				return Stage.MissionProcessResult.Finish;
			}
		}
		// ミッション：自キャラを前に[短]
		private Stage.MissionProcessResult Mission_PlayerShortUp(int missionFrameCounter, ScenePlay.Status status)
		{
			// The target is relative to the current spot; from 130, 250 it aims at 230, 220. The
			// state and vernier changes follow the move order in the same call.
			player.SetFlyMoveTarget(player.X+100, player.Y-30, Player.Player.FlyMoveType.ToSlow, 100);
			player.SetState(PlayerState.SlowDown);
			player.SetVernierStatus(Vernier.Status.BreakVernier);
			return Stage.MissionProcessResult.Finish;
		}
		// ミッション：自キャラをボスに備えた位置[短]
		private Stage.MissionProcessResult Mission_HighVernierForBoss(int missionFrameCounter, ScenePlay.Status status)
		{
			// Pushes the player 80 forward on the same height; the next listed step after a
			// 60-frame sleep pulls it back to 130, 250.
			player.ChangeVernierStatus(Player.Vernier.Status.HighVernier);
			player.SetFlyMoveTarget(player.X+80, player.Y, Player.Player.FlyMoveType.ToSlow, 50);
			return Stage.MissionProcessResult.Finish;
		}
		// ミッション：自キャラをボスに備えた位置[短]
		private Stage.MissionProcessResult Mission_HighVernierForBossNormalPossiton(int missionFrameCounter, ScenePlay.Status status)
		{
			// Absolute target, so the player returns to the Initalize position wherever the
			// previous step left it.
			player.SetFlyMoveTarget(130f, 250f, Player.Player.FlyMoveType.ToFast, 150);
			return Stage.MissionProcessResult.Finish;
		}
		// ミッション：自キャラを下に
		private Stage.MissionProcessResult Mission_PlayerDown(int missionFrameCounter, ScenePlay.Status status)
		{
			// Relative drop of 50 back and 100 on Y from wherever Mission_PlayerShortUp left the
			// player.
			player.SetFlyMoveTarget(player.X-50, player.Y-100, Player.Player.FlyMoveType.ToSlow, 120);
			return Stage.MissionProcessResult.Finish;
		}
		// ミッション：自キャラを前に＋通常状態
		private Stage.MissionProcessResult Mission_PlayerVernierReverse(int missionFrameCounter, ScenePlay.Status status)
		{
			// Switches to Hovering and sends the player to a fixed point rather than a relative
			// one.
			player.SetVernierStatus(Vernier.Status.Hovering);
			player.SetFlyMoveTarget(100, 300, Player.Player.FlyMoveType.ToFast, 60);
			return Stage.MissionProcessResult.Finish;
		}
		// ミッション：自キャラを元の場所に
		private Stage.MissionProcessResult Mission_PlayerNextAreaDefalutPostion(int missionFrameCounter, ScenePlay.Status status)
		{
			// Uses the same BreakVernier and SlowDown pair as Mission_PlayerShortUp, aimed at the
			// 130, 250 spot.
			player.SetVernierStatus(Vernier.Status.BreakVernier);
			player.SetState(PlayerState.SlowDown);
			player.SetFlyMoveTarget(130, 250, Player.Player.FlyMoveType.ToFast, 60);
			return Stage.MissionProcessResult.Finish;
		}
		// ミッション：自キャラを元の場所に
		private Stage.MissionProcessResult Mission_PlayerNextAreaFlyStatus(int missionFrameCounter, ScenePlay.Status status)
		{
			// Restores exactly the vernier, state and position that Initalize sets.
			player.SetVernierStatus(Vernier.Status.Normal);
			player.SetState(PlayerState.Fly);
			player.SetFlyMoveTarget(130, 250, Player.Player.FlyMoveType.ToFast, 60);
			return Stage.MissionProcessResult.Finish;
		}
		// 敵：パンサータンク
		private Stage.MissionProcessResult EnemyP03Tank_CaryP01(int missionFrameCounter, ScenePlay.Status status)
		{
			// The P01 carrier is created and registered first because the tank constructor takes
			// it as an argument. Both end up as separate enemies in the stage.
			EnemyP01_Carry catcher = new EnemyP01_Carry(container, stage, player);
			stage.CreateEnemy(catcher);
			// All P03 tank spawners in the main script use x 865 plus EnemyReviseX and y 365.
			EnemyP03_Tank carier = new EnemyP03_Tank(container, 865f+container.EnemyReviseX, 365f, stage, player, catcher);
			stage.CreateEnemy(carier);
			return Stage.MissionProcessResult.Finish;
		}
		// 敵：パンサータンクガード
		private Stage.MissionProcessResult EnemyP01_Guard(int missionFrameCounter, ScenePlay.Status status)
		{
			// Spawns once on counter 0 and once on counter 30, the second 30 further right and 30
			// higher, and finishes on that second spawn.
			if (missionFrameCounter == 0)
			{
				stage.CreateEnemy(new EnemyP01(container, 865f+container.EnemyReviseX, 365f, stage, player));
			}
			if (missionFrameCounter == 30)
			{
				stage.CreateEnemy(new EnemyP01(container, 895f+container.EnemyReviseX, 335f, stage, player));
			}
			if (missionFrameCounter < 30)
			{
				return Stage.MissionProcessResult.Contine;
			}
			else
			{
				return Stage.MissionProcessResult.Finish;
			}
		}
		// 敵：パンサータンク
		private Stage.MissionProcessResult EnemyP03NapalmTank_Carrier(int missionFrameCounter, ScenePlay.Status status)
		{
			// Single spawn that returns Finish on the same call; the other single-tank handlers
			// below differ only in the tank class.
			stage.CreateEnemy(new EnemyP03_Napalm_Tank(container, 865f+container.EnemyReviseX, 365f, stage, player));
			return Stage.MissionProcessResult.Finish;
		}
		// 敵：パンサータンク単体
		private Stage.MissionProcessResult EnemyP03GunTank(int missionFrameCounter, ScenePlay.Status status)
		{
			stage.CreateEnemy(new EnemyP03_Gun_Tank(container, 865f+container.EnemyReviseX, 365f, stage, player));
			return Stage.MissionProcessResult.Finish;
		}
		// 敵：パンサータンク単体
		private Stage.MissionProcessResult EnemyP03CanonTank(int missionFrameCounter, ScenePlay.Status status)
		{
			stage.CreateEnemy(new EnemyP03_Canon_Tank(container, 865f+container.EnemyReviseX, 365f, stage, player));
			return Stage.MissionProcessResult.Finish;
		}
		// 敵：パンサータンク単体
		private Stage.MissionProcessResult EnemyP03MissileTank_Carrier(int missionFrameCounter, ScenePlay.Status status)
		{
			stage.CreateEnemy(new EnemyP03_Missile_Tank(container, 865f+container.EnemyReviseX, 365f, stage, player));
			return Stage.MissionProcessResult.Finish;
		}
		// 敵：MINO上
		private Stage.MissionProcessResult EnemyM01_Single_Top(int missionFrameCounter, ScenePlay.Status status)
		{
			// M01 spawns from the right edge at y 140.
			stage.CreateEnemy(new EnemyM01(container, 800f+container.EnemyReviseX, 140, stage, player));
			return Stage.MissionProcessResult.Finish;
		}
		// 敵：MINO上
		private Stage.MissionProcessResult EnemyM01_Single_Center(int missionFrameCounter, ScenePlay.Status status)
		{
			// Same as the top variant but at y 200.
			stage.CreateEnemy(new EnemyM01(container, 800f+container.EnemyReviseX, 200, stage, player));
			return Stage.MissionProcessResult.Finish;
		}
		// 敵：MINO上
		private Stage.MissionProcessResult EnemyM01_Single_DownIn(int missionFrameCounter, ScenePlay.Status status)
		{
			// Unlike the other M01 spawns, this one starts above the screen at x 300 and y -50,
			// with the DownIn status.
			stage.CreateEnemy(new EnemyM01(container, 300f+container.EnemyReviseX, -50, stage, player, EnemyM01.Status.DownIn));
			return Stage.MissionProcessResult.Finish;
		}
		// 敵：MINO上下
		private Stage.MissionProcessResult EnemyM01_Double(int missionFrameCounter, ScenePlay.Status status)
		{
			stage.CreateEnemy(new EnemyM01(container, 800f+container.EnemyReviseX, 140, stage, player));
			stage.CreateEnemy(new EnemyM01(container, 800f+container.EnemyReviseX, 340, stage, player));
			return Stage.MissionProcessResult.Finish;
		}
		// 敵：エアブーツ上下
		private Stage.MissionProcessResult EnemyP02(int missionFrameCounter, ScenePlay.Status status)
		{
			// At counter 30 the offset is 20*30/20 = 30, giving y 110 and 270. The step finishes
			// on that same call, so two pairs spawn in all.
			if (missionFrameCounter == 0)
			{
				stage.CreateEnemy(new EnemyP02_Up(container, 800f+container.EnemyReviseX, 140, stage, player));
				stage.CreateEnemy(new EnemyP02_Down(container, 800f+container.EnemyReviseX, 240, stage, player));
			}
			else if (missionFrameCounter % 30 == 0)
			{
				stage.CreateEnemy(new EnemyP02_Up(container, 800f+container.EnemyReviseX, 140-(20*missionFrameCounter/20), stage, player));
				stage.CreateEnemy(new EnemyP02_Down(container, 800f+container.EnemyReviseX, 240+(20*missionFrameCounter/20), stage, player));
			}
			if (missionFrameCounter < 30)
			{
				return Stage.MissionProcessResult.Contine;
			}
			else
			{
				return Stage.MissionProcessResult.Finish;
			}
		}
		// 敵：エアブーツ上
		private Stage.MissionProcessResult EnemyP02_Up(int missionFrameCounter, ScenePlay.Status status)
		{
			// The up half of EnemyP02 on its own: y 140 at counter 0, then y 110 at counter 30.
			if (missionFrameCounter == 0)
			{
				stage.CreateEnemy(new EnemyP02_Up(container, 800f+container.EnemyReviseX, 140, stage, player));
			}
			else if (missionFrameCounter % 30 == 0)
			{
				stage.CreateEnemy(new EnemyP02_Up(container, 800f+container.EnemyReviseX, 140-(20*missionFrameCounter/20), stage, player));
			}
			if (missionFrameCounter < 30)
			{
				return Stage.MissionProcessResult.Contine;
			}
			else
			{
				return Stage.MissionProcessResult.Finish;
			}
		}
		// 敵：エアブーツ下
		private Stage.MissionProcessResult EnemyP02_Down(int missionFrameCounter, ScenePlay.Status status)
		{
			if (missionFrameCounter == 0)
			{
				stage.CreateEnemy(new EnemyP02_Down(container, 800f+container.EnemyReviseX, 240, stage, player));
			}
			else if (missionFrameCounter % 30 == 0)
			{
				stage.CreateEnemy(new EnemyP02_Down(container, 800f+container.EnemyReviseX, 240+(20*missionFrameCounter/20), stage, player));
			}
			if (missionFrameCounter < 30)
			{
				return Stage.MissionProcessResult.Contine;
			}
			else
			{
				return Stage.MissionProcessResult.Finish;
			}
		}
		// 敵：エアブーツ上
		private Stage.MissionProcessResult EnemyP02UpLine(int missionFrameCounter, ScenePlay.Status status)
		{
			// Spawns at counters 0, 30 and 60 on a fixed y and finishes at 60, giving three
			// enemies in a row.
			if (missionFrameCounter % 30 == 0)
			{
				stage.CreateEnemy(new EnemyP02_Up(container, 800f+container.EnemyReviseX, 140, stage, player));
			}
			if (missionFrameCounter < 60)
			{
				return Stage.MissionProcessResult.Contine;
			}
			else
			{
				return Stage.MissionProcessResult.Finish;
			}
		}
		// 敵：エアブーツ下
		private Stage.MissionProcessResult EnemyP02DownLine(int missionFrameCounter, ScenePlay.Status status)
		{
			// Mirror of EnemyP02UpLine at y 340.
			if (missionFrameCounter % 30 == 0)
			{
				stage.CreateEnemy(new EnemyP02_Down(container, 800f+container.EnemyReviseX, 340, stage, player));
			}
			if (missionFrameCounter < 60)
			{
				return Stage.MissionProcessResult.Contine;
			}
			else
			{
				return Stage.MissionProcessResult.Finish;
			}
		}
		// 敵：ボス
		private Stage.MissionProcessResult EnemyBoss(int missionFrameCounter, ScenePlay.Status status)
		{
			// The boss is registered with the stage before its Initalize is called, and it
			// receives the stage's RocketBulletManager.
			var boss = new EnemyB03(container, 900f+container.EnemyReviseX, 360, stage, player, stage.RocketBulletManager);
			stage.CreateEnemy(boss);
			boss.Initalize();
			return Stage.MissionProcessResult.Finish;
		}
		// 敵：E01上下＋センター下上
		private Stage.MissionProcessResult EnemyE01_5Wing(int missionFrameCounter, ScenePlay.Status status)
		{
			// Nothing spawns at counter 0, so the first 30 frames are an empty lead-in. Waves of
			// 1, 2 and 2 then enter at x 800, 1000 and 1200, and the last wave spawns on the same
			// call that returns Finish.
			if (missionFrameCounter == 30)
			{		
				stage.CreateEnemy(new EnemyE01(container, 800f+container.EnemyReviseX, 200, stage, player));
			}
			if (missionFrameCounter == 60)
			{		
				stage.CreateEnemy(new EnemyE01(container, 1000f+container.EnemyReviseX, 140, stage, player));
				stage.CreateEnemy(new EnemyE01(container, 1000f+container.EnemyReviseX, 260, stage, player));
			}
			if (missionFrameCounter == 90)
			{		
				stage.CreateEnemy(new EnemyE01(container, 1200f+container.EnemyReviseX, 80, stage, player));
				stage.CreateEnemy(new EnemyE01(container, 1200f+container.EnemyReviseX, 320, stage, player));
			}
			if (missionFrameCounter < 90)
			{
				return Stage.MissionProcessResult.Contine;
			}
			else
			{
				return Stage.MissionProcessResult.Finish;
			}
		}
		// 敵：E01上下下
		private Stage.MissionProcessResult EnemyE01_MultiDown(int missionFrameCounter, ScenePlay.Status status)
		{
			// Spawns at counters 0, 15, 30 through 90, which is seven enemies, and finishes at
			// 100, which is not a multiple of 15.
			if (missionFrameCounter % 15 == 0)
			{		
				// X is drawn from container.Random.Get(500, 700) with no EnemyReviseX offset, and
				// y -50 puts the spawn above the top edge.
				stage.CreateEnemy(new EnemyE01(container, container.Random.Get(500, 700), -50, stage, player, EnemyE01.Status.ForwardDown));
			}
			if (missionFrameCounter < 100)
			{
				return Stage.MissionProcessResult.Contine;
			}
			else
			{
				return Stage.MissionProcessResult.Finish;
			}
		}
		// 敵：E01中心
		private Stage.MissionProcessResult EnemyE01_LineCenter(int missionFrameCounter, ScenePlay.Status status)
		{
			// The limit is 30*3 = 90, and the spawn check runs before the limit check, so enemies
			// appear on counters 0, 30, 60 and 90.
			int lineMax = 3;
			float posY = 240;
			if (missionFrameCounter % 30 == 0)
			{		
				stage.CreateEnemy(new EnemyE01(container, 800f+container.EnemyReviseX, posY, stage, player));
			}
			if (missionFrameCounter < 30*lineMax)
			{
				return Stage.MissionProcessResult.Contine;
			}
			else
			{
				return Stage.MissionProcessResult.Finish;
			}
		}
		// 敵：E01中心
		private Stage.MissionProcessResult EnemyE01_DoubleLine(int missionFrameCounter, ScenePlay.Status status)
		{
			int lineMax = 3;
			if (missionFrameCounter % 30 == 0)
			{		
				// Same timing as EnemyE01_LineCenter, but each tick spawns a pair at y 80 and 280.
				stage.CreateEnemy(new EnemyE01(container, 800f+container.EnemyReviseX, 80, stage, player));
				stage.CreateEnemy(new EnemyE01(container, 800f+container.EnemyReviseX, 280, stage, player));
			}
			if (missionFrameCounter < 30*lineMax)
			{
				return Stage.MissionProcessResult.Contine;
			}
			else
			{
				return Stage.MissionProcessResult.Finish;
			}
		}
		// 敵：E01上
		private Stage.MissionProcessResult EnemyE01_LineUp(int missionFrameCounter, ScenePlay.Status status)
		{
			int lineMax = 3;
			float posY = 100;
			if (missionFrameCounter % 30 == 0)
			{		
				stage.CreateEnemy(new EnemyE01(container, 800f+container.EnemyReviseX, posY, stage, player));
			}
			if (missionFrameCounter < 30*lineMax)
			{
				return Stage.MissionProcessResult.Contine;
			}
			else
			{
				return Stage.MissionProcessResult.Finish;
			}
		}
		// 敵：E01下
		private Stage.MissionProcessResult EnemyE01_LineDown(int missionFrameCounter, ScenePlay.Status status)
		{
			int lineMax = 3;
			float posY = 360;
			if (missionFrameCounter % 30 == 0)
			{		
				stage.CreateEnemy(new EnemyE01(container, 800f+container.EnemyReviseX, posY, stage, player));
			}
			if (missionFrameCounter < 30*lineMax)
			{
				return Stage.MissionProcessResult.Contine;
			}
			else
			{
				return Stage.MissionProcessResult.Finish;
			}
		}
		// 敵：E01大
		private Stage.MissionProcessResult EnemyE01Grand_Accele(int missionFrameCounter, ScenePlay.Status status)
		{
			// Spawns at counters 0, 10 through 50, so six enemies, the last on the call that
			// returns Finish.
			if (missionFrameCounter % 10 == 0)
			{		
				stage.CreateEnemy(new EnemyE01_Grand(container, 850f+container.EnemyReviseX, 340f, stage, player));
			}
			if (missionFrameCounter < 50)
			{
				return Stage.MissionProcessResult.Contine;
			}
			else
			{
				return Stage.MissionProcessResult.Finish;
			}
		}
		// 敵：E01大
		private Stage.MissionProcessResult EnemyE01Grand_RandomJump(int missionFrameCounter, ScenePlay.Status status)
		{
			if (missionFrameCounter % 10 == 0)
			{		
				// Same timing and spot as EnemyE01Grand_Accele, with the Accele_RandomJump status
				// passed in.
				stage.CreateEnemy(new EnemyE01_Grand(container, 850f+container.EnemyReviseX, 340f, stage, player, EnemyE01_Grand.Status.Accele_RandomJump));
			}
			if (missionFrameCounter < 50)
			{
				return Stage.MissionProcessResult.Contine;
			}
			else
			{
				return Stage.MissionProcessResult.Finish;
			}
		}
		// 敵：E03
		private Stage.MissionProcessResult EnemyE03_Single(int missionFrameCounter, ScenePlay.Status status)
		{
			// Single E03 entering from the right at y 200.
			stage.CreateEnemy(new EnemyE03(container, 800f+container.EnemyReviseX, 200, stage, player, EnemyE03.Status.In));
			return Stage.MissionProcessResult.Finish;
		}
		// 敵：E03上下
		private Stage.MissionProcessResult EnemyE03_Double(int missionFrameCounter, ScenePlay.Status status)
		{
			stage.CreateEnemy(new EnemyE03(container, 800f+container.EnemyReviseX, 140, stage, player, EnemyE03.Status.In));
			stage.CreateEnemy(new EnemyE03(container, 800f+container.EnemyReviseX, 340, stage, player, EnemyE03.Status.In));
			return Stage.MissionProcessResult.Finish;
		}
		// 敵：E03上下
		private Stage.MissionProcessResult EnemyE03_SingleDownCourse(int missionFrameCounter, ScenePlay.Status status)
		{
			// Enters at y 450, lower than the other right-edge E03 spawns.
			stage.CreateEnemy(new EnemyE03(container, 800f+container.EnemyReviseX, 450, stage, player, EnemyE03.Status.In));
			return Stage.MissionProcessResult.Finish;
		}
		// 敵：E03上下
		private Stage.MissionProcessResult EnemyE03_SingleUpIn(int missionFrameCounter, ScenePlay.Status status)
		{
			// Starts below the screen at y 580 with the UpIn status.
			stage.CreateEnemy(new EnemyE03(container, 650f+container.EnemyReviseX, 580, stage, player, EnemyE03.Status.UpIn));
			return Stage.MissionProcessResult.Finish;
		}
		// 敵：E03上下
		private Stage.MissionProcessResult EnemyE03_SingleDownIn(int missionFrameCounter, ScenePlay.Status status)
		{
			// Starts above the screen at y -100 with the DownIn status.
			stage.CreateEnemy(new EnemyE03(container, 650f+container.EnemyReviseX, -100, stage, player, EnemyE03.Status.DownIn));
			return Stage.MissionProcessResult.Finish;
		}
		// 敵：P01
		private Stage.MissionProcessResult EnemyP01One(int missionFrameCounter, ScenePlay.Status status)
		{
			stage.CreateEnemy(new EnemyP01(container, 800f+container.EnemyReviseX, 200, stage, player));
			return Stage.MissionProcessResult.Finish;
		}
		// 敵：P01上下
		private Stage.MissionProcessResult EnemyP01Dobuley(int missionFrameCounter, ScenePlay.Status status)
		{
			// Pair at y 100 and 300, both in a single call.
			stage.CreateEnemy(new EnemyP01(container, 800f+container.EnemyReviseX, 100, stage, player));
			stage.CreateEnemy(new EnemyP01(container, 800f+container.EnemyReviseX, 300, stage, player));
			return Stage.MissionProcessResult.Finish;
		}
		// 敵：P01上下下
		private Stage.MissionProcessResult EnemyP01_5Wing(int missionFrameCounter, ScenePlay.Status status)
		{
			// Same wave timing and positions as EnemyE01_5Wing, spawning P01 instead.
			if (missionFrameCounter == 30)
			{		
				stage.CreateEnemy(new EnemyP01(container, 800f+container.EnemyReviseX, 200, stage, player));
			}
			if (missionFrameCounter == 60)
			{		
				stage.CreateEnemy(new EnemyP01(container, 1000f+container.EnemyReviseX, 140, stage, player));
				stage.CreateEnemy(new EnemyP01(container, 1000f+container.EnemyReviseX, 260, stage, player));
			}
			if (missionFrameCounter == 90)
			{		
				stage.CreateEnemy(new EnemyP01(container, 1200f+container.EnemyReviseX, 80, stage, player));
				stage.CreateEnemy(new EnemyP01(container, 1200f+container.EnemyReviseX, 320, stage, player));
			}
			if (missionFrameCounter < 90)
			{
				return Stage.MissionProcessResult.Contine;
			}
			else
			{
				return Stage.MissionProcessResult.Finish;
			}
		}
		// 敵：パナマ＋ナパーム
		private Stage.MissionProcessResult EnemyP03MissileTank_NapalmTrain(int missionFrameCounter, ScenePlay.Status status)
		{
			// Fires on counters 0, 45 and 90.
			if (missionFrameCounter % 45 == 0)
			{
				// Even quotients spawn a napalm tank and odd ones a plain tank: counter 0 gives
				// napalm, 45 gives plain and 90 gives napalm, then the step finishes.
				if (missionFrameCounter / 45 % 2 == 0)
				{
					
					stage.CreateEnemy(new EnemyP03_Napalm_Tank(container, 860f+container.EnemyReviseX, 410, stage, player));
				}
				else
				{
					// The null catcher argument gives a tank with no P01 carried, unlike
					// EnemyP03Tank_CaryP01.
					EnemyP03_Tank newTank = new EnemyP03_Tank(container, 860f+container.EnemyReviseX, 410, stage, player, null);
					stage.CreateEnemy(newTank);
				}
			}

			if (missionFrameCounter < 90)
			{
				return Stage.MissionProcessResult.Contine;
			}
			else
			{
				return Stage.MissionProcessResult.Finish;
			}
		}
	}
}

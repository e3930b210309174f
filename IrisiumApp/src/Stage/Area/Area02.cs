/*
 * Runs one play area as a fixed script of mission handlers. The constructor fills
 * missionProcessList with this class's private methods in playing order. Each handler gets a frame
 * counter and the play status, and returns Contine to stay on its step or Finish to let the next
 * entry run. Spawn handlers place enemies through stage.CreateEnemy at fixed coordinates shifted
 * by container.EnemyReviseX. Wait handlers hold on a frame count, the enemy count, combo state or
 * the Clear status, and event handlers switch music, backdrop and player movement through the
 * references the constructor stores. GetRankIndex maps a score to a rank from 1 to 7.
 */
using Sce.PlayStation.Core;

namespace IrisiumApp.Stage.Area
{	
	/// <summary>
	/// Beyond the mission list, the members used from outside are Initalize, which sets the opening
	/// view and player state, ClearTargetTime, which is fixed at 240, and GetRankIndex.
	/// </summary>
	public class Area02 : IArea
	{
		/// <summary>
		/// Supplies the BGM controller and the EnemyReviseX offset that every spawn handler adds to
		/// its X coordinate.
		/// </summary>
		private IrisiumApp.Container.GameContainer container;
		private Stage stage;
		private IrisiumApp.Stage.View.ViewManager view;
		private IrisiumApp.Player.Player player;
		/// <summary>
		/// Receives AreaClear from Mission_Clear and AreaFinish from Mission_Finish, the two calls
		/// through which this script reports its end to the scene.
		/// </summary>
		private IrisiumApp.Scene.IScenePlayListener scenePlay;
		
		/// <summary>
		/// ミッションパターン（生成、消去、イベント発生）
		/// </summary>
		public Stage.MissionProcessHandler[] missionProcessList { get; private set; }
		
		/// <summary>
		/// あてはめるクリアタイム
		/// </summary>
		public int ClearTargetTime { get { return 240; } }
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Area02(IrisiumApp.Container.GameContainer container, Stage stage, IrisiumApp.Scene.IScenePlayListener scenePlay)
		{
			this.container = container;
			this.stage = stage;
			// View and player are read from the stage once, here. Every handler afterwards uses
			// these stored references rather than asking the stage again.
			this.view = stage.View;
			this.player = stage.Player;
			this.scenePlay = scenePlay;
			
			// Order in this array is the whole schedule, and a handler may appear many times, such
			// as MissionSleep_60Frame and MissionSleep_Enemy0. Most waves are followed by a frame
			// wait or MissionSleep_Enemy0, so the next wave is held back until the timer passes or
			// the field is empty. Mission_SleepForClearFinish sits between Mission_Clear and the
			// exit moves, so those moves run only after the status leaves Clear. Mission_Finish is
			// the last entry.
			this.missionProcessList =  new Stage.MissionProcessHandler[]{
				Mission_Reload,
				Mission_MusicStart,
				MissionSleep_60Frame,
				Mission_ToEvening,
				
				// P01 単体
				EnemyP01One,
				// E01 ブロック展開
				EnemyE01_DoubleLine,
				MissionSleep_60Frame,
				
				// M01 上
				EnemyM01_Top,
				MissionSleep_Enemy0,
				MissionSleep_60Frame,
		
				// E03 単体展開
				EnemyE03_SingleDownCourse,
				MissionSleep_60Frame,
				
				// E01 ブロック展開 縦
				EnemyE01_RifleLineFarUp,
				MissionSleep_Enemy0,
				
				// M01 中
				EnemyM01_Center,
				MissionSleep_30Frame,
				// E01 ブロック展開 縦2
				EnemyE01_RifleLineFarDown,
				MissionSleep_Enemy0,
				// E03 上下
				EnemyE03_Double,
				MissionSleep_Enemy0,
				
				// P02 ２ブロック
				EnemyP02_DoubleLine,
				MissionSleep_30Frame,
				MissionSleep_Enemy0,
				MissionSleep_ComboStop,
				Mission_SeaAndCoundDown,
				
				// P01 単体
				EnemyP01One,
				// E01 ブロック展開
				EnemyE01_LineDown,
				// P01 単体
				EnemyP01One,
				// E01 ブロック展開
				EnemyE01_LineUp,
				// E03 単体展開
				EnemyE03_Single,
				MissionSleep_Enemy0,
				MissionSleep_60Frame,
				
				// P01 ダブル
				EnemyP01Dobuley,
				// E01 ブロック展開
				EnemyE01_DoubleLine,
				MissionSleep_Enemy0,
				MissionSleep_30Frame,
				
				// E03 単体展開
				EnemyE03_SingleDownIn,
				MissionSleep_120Frame,
				// E03 単体展開
				EnemyE03_SingleUpIn,
				MissionSleep_120Frame,
				
				// M01 ２
				EnemyM01_Double,
				MissionSleep_Enemy0,
				
				MissionSleep_ComboStop,
				Mission_ToNight,
				// E01 ブロック展開 縦2
				EnemyE01_RifleLineFarDown,
				MissionSleep_60Frame,
				// E01 ブロック展開
				EnemyE01_RifleLineNearUp,
				MissionSleep_60Frame,
				// E01 ブロック展開 縦1
				EnemyE01_RifleLineNearDown,
				MissionSleep_60Frame,
				// E01 ブロック展開 縦2
				EnemyE01_RifleLineFarUp,
				MissionSleep_Enemy0,
				
				// E03 上下
				EnemyE03_SingleUpIn,
				EnemyE03_SingleDownIn,
				MissionSleep_60Frame,
				
				// E01 ブロック展開 VERTICAL
				EnemyE01_VerticalLine,
				MissionSleep_30Frame,
				MissionSleep_60Frame,
				// E03 単体展開
				EnemyE03_Single,
				
				MissionSleep_Enemy0,
				// E03 上下
				EnemyE03_SingleUpCourse,
				EnemyE03_SingleDownCourse,
				MissionSleep_Enemy0,		

				//前後疑似大ガード
				//往路に属している雑魚二体
				EnemyP01GuardTop,
				//復路に属している雑魚二体
				EnemyP01GuardBottom,
				MissionSleep_60Frame,
				
				// E03 上下
				EnemyE03_Double,
				MissionSleep_Enemy0,
				MissionSleep_ComboStop,
				
				//まっすぐ進む人達(E01)
				EnemyE01_DoubleLine,
				MissionSleep_60Frame,
				
				// P01大ガード
				// 直進してくる人達(P01)
				EnemyP01_UpDownNearCross,
				MissionSleep_60Frame,
				
				// E03 下向き放射
				EnemyE03_Double,
				MissionSleep_60Frame,
				//「いまから曲がるよ」な人達(M01*2)
				EnemyM01_Double_MiddleRenge,

				MissionSleep_Enemy0, //最終列消去
				Mission_MusicFadeOut,
				MissionSleep_60Frame,
				MissionSleep_60Frame,

				Mission_MusicBossStart,
				MissionSleep_60Frame,
				MissionSleep_60Frame,
				//エリア2ボス
				EnemyB02,
				MissionSleep_Enemy0,
				
				
				MissionSleep_60Frame,
				MissionSleep_60Frame,
				
				// ステージクリア
				Mission_Clear,
				// クリア分岐
				Mission_SleepForClearFinish,
				
				// クリアされたら
				MissionSleep_60Frame,
				Mission_HighVernierForNextStage,
				MissionSleep_60Frame,
				Mission_HighwayChangeToUp,
				MissionSleep_60Frame,
				Mission_MusicFadeOut,
				MissionSleep_60Frame,
				MissionSleep_60Frame,
				Mission_PlayerToDefaultPoint,
				
				// ステージ終了
				Mission_Finish,
			};			
		}
		
		/// <summary>
		/// Returns 7 at 22000 or more, 6 at 18000 or more, then 5, 4, 3 and 2 at 16000, 14000,
		/// 12000 and 10000 or more, and 1 below 10000. For example, a score of 17000 fails 22000,
		/// drops to rank 6 against 18000, fails again, drops to rank 5 against 16000 and returns 5.
		/// </summary>
		public int GetRankIndex(int score)
		{
			// The gap to the next lower threshold. After the first step it stays at 2000.
			int gap = 4000;
			int threshold = 22000;
			int rank = 7;
			// The loop has no exit other than a return. Every pass lowers the threshold by at least
			// 2000, so ordinary scores, including 0, reach a return.
			while (true) {
				// Equality counts as reaching a rank, so exactly 18000 returns 6.
				if (threshold <= score) return rank;
				// Rank bottoms out at 1. Further passes only lower the threshold until the score
				// meets it.
				if (rank > 1) rank--;
				threshold -= gap;
				gap = gap / 2;
				if (gap < 2000) gap = 2000;
			}				
		}
		
		
		
		/// <summary>
		/// 初期化
		/// </summary>
		public void Initalize()
		{
			// Sets the starting backdrop and player state before the first mission runs.
			view.SkyRunStart();
			player.SetVernierStatus(IrisiumApp.Player.Vernier.Status.Normal);
			// Mission_PlayerToDefaultPoint flies the player back to this same point (130, 250) at
			// the end of the script.
			player.SetPosition(130, 250);
		}
		

		/// <summary>
		/// リロードミッション
		/// </summary>	
		private Stage.MissionProcessResult Mission_Reload(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Runs as the first mission. It refills weapons and HP and then gives control to the
			// player, so the area starts with a full load whatever state the player arrives in.
			player.WeaponReload(1500, 50, 50, 32);
			stage.PlayerHpRecover();
			// Matched by PlayerControlOut in Mission_Clear, which takes control away again for the
			// scripted exit.
			stage.PlayerControlIn();
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// 音楽スタートミッション
		/// </summary>		
		private Stage.MissionProcessResult Mission_MusicStart(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Normal mode is set before Play, so a FadeOut mode left over from an earlier step
			// does not carry into the new track.
			container.Bgm.SetPlayMode(IrisiumApp.Container.BgmController.PlayMode.Normal, 1);
			container.Bgm.Play(IrisiumApp.Container.BgmController.MusicType.Area2);
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// 音楽スタートミッション
		/// </summary>		
		private Stage.MissionProcessResult Mission_MusicBossStart(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Same pattern as Mission_MusicStart, but plays the Boss track. The list runs it after
			// Mission_MusicFadeOut and two 60-frame waits.
			container.Bgm.SetPlayMode(IrisiumApp.Container.BgmController.PlayMode.Normal, 1);
			container.Bgm.Play(IrisiumApp.Container.BgmController.MusicType.Boss);
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// 音楽フェードアウトミッション
		/// </summary>	
		private Stage.MissionProcessResult Mission_MusicFadeOut(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// The second argument is 90 here, while Normal uses 1. Its meaning depends on the
			// mode.
			container.Bgm.SetPlayMode(IrisiumApp.Container.BgmController.PlayMode.FadeOut, 90);
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// クリアミッション
		/// </summary>	
		private Stage.MissionProcessResult Mission_Clear(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Reports the clear to the scene first and then takes control from the player. The
			// next list entry, Mission_SleepForClearFinish, then waits on the status.
			scenePlay.AreaClear();
			stage.PlayerControlOut();
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// クリア終了待ちミッション
		/// </summary>	
		private Stage.MissionProcessResult Mission_SleepForClearFinish(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			//クリア状態ならば繰り返し
			if (status == IrisiumApp.Scene.ScenePlay.Status.Clear) return Stage.MissionProcessResult.Contine;
			
			// Once the status passed in is anything other than Clear, the script moves on to the
			// exit sequence that follows in the list.
			return Stage.MissionProcessResult.Finish;
		}
		
		
		
		
		/// <summary>
		/// オーバーミッション
		/// </summary>
		private Stage.MissionProcessResult Mission_Finish(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Last entry in the mission list. It reports the end of the area to the scene listener
			// after the player has been flown back to the default point.
			scenePlay.AreaFinish();
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// 夕雲から空へ
		/// </summary>
		private Stage.MissionProcessResult Mission_ChangeToSky(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Only switches the backdrop and completes in the same call.
			view.CloudChangeToSky();
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// ハイウェイ高所へ
		/// </summary>
		private Stage.MissionProcessResult Mission_HighwayChangeToUp(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Switches the highway view and, in the same call, sets a slow fly target 60 units
			// along Y from the current position.
			view.HighwayChangeToUp();
			// The target is computed from the player's position at the moment this mission runs,
			// so the move is relative and not to a fixed point.
			player.SetFlyMoveTarget(player.X, player.Y+60.0f, IrisiumApp.Player.Player.FlyMoveType.ToSlow, 60);
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// 夕方へ
		/// </summary>
		private Stage.MissionProcessResult Mission_ToEvening(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Called near the start of the script, right after the first 60-frame wait.
			view.EnvironmentToEvening();
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// 海と雲下
		/// </summary>
		private Stage.MissionProcessResult Mission_SeaAndCoundDown(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Placed after a MissionSleep_ComboStop, so the backdrop changes only once the combo
			// has ended.
			view.NightCloudAndSeaDown();
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_HighVernierForNextStage(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			//バーニヤ、状態変1更
			player.ChangeVernierStatus(IrisiumApp.Player.Vernier.Status.HighVernier);
			// Changes the vernier status first, then sets a slow move 80 units along X from
			// wherever the player is now.
			player.SetFlyMoveTarget(player.X+80.0f, player.Y, IrisiumApp.Player.Player.FlyMoveType.ToSlow, 50);//右へ
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_PlayerToDefaultPoint(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			//バーニヤ、状態変更
			player.ChangeVernierStatus(IrisiumApp.Player.Vernier.Status.Normal);
			// Unlike the other fly moves, this one targets a fixed point (130, 250) with ToFast,
			// using 150 as the last argument instead of 50 or 60.
			player.SetFlyMoveTarget(130.0f, 250.0f, IrisiumApp.Player.Player.FlyMoveType.ToFast, 150);
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// 上昇
		/// </summary>
		private Stage.MissionProcessResult Mission_PlayerShortUp(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Moves the player by +50 on both X and Y from the current position, so the end point
			// depends on where the player is.
			player.SetFlyMoveTarget(player.X+50.0f, player.Y+50.0f, IrisiumApp.Player.Player.FlyMoveType.ToSlow, 60);//右下
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// 下降
		/// </summary>
		private Stage.MissionProcessResult Mission_PlayerDown(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Sets the BreakVernier status and then a slow move of +80 on both axes with 120 as
			// the last argument, the largest value among the relative moves here.
			player.SetVernierStatus(IrisiumApp.Player.Vernier.Status.BreakVernier);
			player.SetFlyMoveTarget(player.X+80.0f, player.Y+80.0f, IrisiumApp.Player.Player.FlyMoveType.ToSlow, 120);//右下
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// 夜へ
		/// </summary>
		private Stage.MissionProcessResult Mission_ToNight(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Runs after a MissionSleep_ComboStop, so the switch happens only once the combo is
			// over.
			view.EnvironmentToNight();
			return Stage.MissionProcessResult.Finish;
		}

		/// <summary>
		/// 撃滅ミッション(0にならないと終了しない)
		/// </summary>
		private Stage.MissionProcessResult MissionSleep_Enemy0(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Holds the script until stage.EnemysCount reaches 0, so a wave and anything it leaves
			// on the field must be cleared before the next entry. Having no time limit, it waits
			// as long as enemies remain.
			if (stage.EnemysCount > 0) return Stage.MissionProcessResult.Contine;
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// 0.5秒間のウエイトミッション
		/// </summary>
		private Stage.MissionProcessResult MissionSleep_30Frame(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// The counter value 30 itself gives Finish, so the step ends on the call that receives
			// 30.
			if (missionFrameCounter < 30) return Stage.MissionProcessResult.Contine;
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// １秒間のウエイトミッション
		/// </summary>
		private Stage.MissionProcessResult MissionSleep_60Frame(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Finishes on the call whose counter is 60. Two of these in a row in the list give two
			// separate waits, each with its own counter.
			if (missionFrameCounter < 60) return Stage.MissionProcessResult.Contine;
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// 2秒間のウエイトミッション
		/// </summary>
		private Stage.MissionProcessResult MissionSleep_120Frame(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Used between the single E03 arrivals from above and below, leaving a longer gap than
			// the 60-frame waits.
			if (missionFrameCounter < 120) return Stage.MissionProcessResult.Contine;
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// コンボ停止ミッション
		/// </summary>
		private Stage.MissionProcessResult MissionSleep_ComboStop(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Waits while stage.ComboActive is true. The list puts it before backdrop and music
			// changes, so those happen only after the combo ends.
			if (stage.ComboActive) return Stage.MissionProcessResult.Contine;
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// ブロック(M01*2)
		/// </summary>
		private Stage.MissionProcessResult EnemyM01_Double(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Two M01 at y 140 and 340, the same heights used separately by EnemyM01_Top and
			// EnemyM01_Bottom, created in one call.
			stage.CreateEnemy(new Enemy.EnemyM01(container, 800.0f+container.EnemyReviseX, 140.0f, stage, player));			
			stage.CreateEnemy(new Enemy.EnemyM01(container, 800.0f+container.EnemyReviseX, 340.0f, stage, player));			
			return Stage.MissionProcessResult.Finish;
		}
		/// <summary>
		/// ブロック(M01*2)
		/// </summary>
		private Stage.MissionProcessResult EnemyM01_Double_MiddleRenge(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Both start at x 400, nearer than the usual 800. One starts above at y -50 with
			// DownIn, the other below at 520 with UpIn, so they close in from opposite edges.
			stage.CreateEnemy(new Enemy.EnemyM01(container, 400.0f+container.EnemyReviseX, -50.0f,  stage, player, Enemy.EnemyM01.Status.DownIn));			
			stage.CreateEnemy(new Enemy.EnemyM01(container, 400.0f+container.EnemyReviseX, 520.0f, stage, player, Enemy.EnemyM01.Status.UpIn));			
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// ブロック(M01*1) 上部
		/// </summary>
		private Stage.MissionProcessResult EnemyM01_Top(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// A single M01 at y 140. In the list it is followed by MissionSleep_Enemy0, so it must
			// be destroyed before the script continues.
			stage.CreateEnemy(new Enemy.EnemyM01(container, 800.0f+container.EnemyReviseX, 140.0f, stage, player));
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// ブロック(M01*1) 中部
		/// </summary>
		private Stage.MissionProcessResult EnemyM01_Center(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// A single M01 at y 240, the middle height used by the other single spawns.
			stage.CreateEnemy(new Enemy.EnemyM01(container, 800.0f+container.EnemyReviseX, 240.0f, stage, player));
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// ブロック(M01*1) 下部
		/// </summary>
		private Stage.MissionProcessResult EnemyM01_Bottom(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// A single M01 at y 340, the lower height used by EnemyM01_Double.
			stage.CreateEnemy(new Enemy.EnemyM01(container, 800.0f+container.EnemyReviseX, 340.0f, stage, player));
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// E03 中部
		/// </summary>
		private Stage.MissionProcessResult EnemyE03_Single(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// One E03 at the middle height 240, entering with Status.In from x 800.
			stage.CreateEnemy(new Enemy.EnemyE03(container, 800.0f+container.EnemyReviseX, 240.0f, stage, player, Enemy.EnemyE03.Status.In));
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// E03 2体
		/// </summary>
		private Stage.MissionProcessResult EnemyE03_Double(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Two E03 at y 140 and 340 entering with Status.In, the same upper and lower heights
			// as the M01 and P01 pairs.
			stage.CreateEnemy(new Enemy.EnemyE03(container, 800.0f+container.EnemyReviseX, 140.0f, stage, player, Enemy.EnemyE03.Status.In));
			stage.CreateEnemy(new Enemy.EnemyE03(container, 800.0f+container.EnemyReviseX, 340.0f, stage, player, Enemy.EnemyE03.Status.In));
			return Stage.MissionProcessResult.Finish;
		}		

		/// <summary>
		/// EnemyE03 単体で上コース
		/// </summary>
		private Stage.MissionProcessResult EnemyE03_SingleUpCourse(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// One E03 at y 45, farther out than the 140 used by EnemyE03_Double.
			stage.CreateEnemy(new Enemy.EnemyE03(container, 800.0f+container.EnemyReviseX, 45.0f, stage, player, Enemy.EnemyE03.Status.In));
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// E03 下
		/// </summary>
		private Stage.MissionProcessResult EnemyE03_SingleDownCourse(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// One E03 at y 435, mirroring EnemyE03_SingleUpCourse about y 240 (45 + 435 = 480).
			stage.CreateEnemy(new Enemy.EnemyE03(container, 800.0f+container.EnemyReviseX, 435.0f, stage, player, Enemy.EnemyE03.Status.In));
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyE03_SingleUpIn(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Starts at x 650 and y 580 with Status.UpIn. The list pairs it with
			// EnemyE03_SingleDownIn, either separated by 120-frame waits or back to back.
			stage.CreateEnemy(new Enemy.EnemyE03(container, 650.0f+container.EnemyReviseX, 580.0f,  stage, player, Enemy.EnemyE03.Status.UpIn));
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyE03_SingleDownIn(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Starts at x 650 and y -100 with Status.DownIn. This is the top counterpart of
			// EnemyE03_SingleUpIn, spaced the same distance from y 240 (240 + 340 = 580, 240 - 340
			// = -100).
			stage.CreateEnemy(new Enemy.EnemyE03(container, 650.0f+container.EnemyReviseX, -100.0f,  stage, player, Enemy.EnemyE03.Status.DownIn));
			return Stage.MissionProcessResult.Finish;
		}
		
		
		
		/// <summary>
		/// EnemyP02 2段
		/// </summary>
		private Stage.MissionProcessResult EnemyP02(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Counter 0 places one P02_Up at y 140 and one P02_Down at y 340. Later calls widen
			// each pair.
			if (missionFrameCounter == 0)	
			{
				stage.CreateEnemy(new Enemy.EnemyP02_Up(container, 800.0f+container.EnemyReviseX, 140.0f, stage, player));
				stage.CreateEnemy(new Enemy.EnemyP02_Down(container, 800.0f+container.EnemyReviseX, 340.0f, stage, player));
			}
			else
			{
				if (missionFrameCounter % 20 == 0)	
				{
					// With integer math, 20 * counter / 20 equals the counter. At counter 20 the
					// Up spawns are at 120 and 160, at 40 at 100 and 180, and at 60 at 80 and 200,
					// and the Down spawns spread the same way around 340.
					stage.CreateEnemy(new Enemy.EnemyP02_Up(container, 800.0f+container.EnemyReviseX, 140 - 20 * missionFrameCounter / 20, stage, player));
					stage.CreateEnemy(new Enemy.EnemyP02_Up(container, 800.0f+container.EnemyReviseX, 140 + 20 * missionFrameCounter / 20, stage, player));
					stage.CreateEnemy(new Enemy.EnemyP02_Down(container, 800.0f+container.EnemyReviseX, 340 - 20 * missionFrameCounter / 20, stage, player));
					stage.CreateEnemy(new Enemy.EnemyP02_Down(container, 800.0f+container.EnemyReviseX, 340 + 20 * missionFrameCounter / 20, stage, player));
				}
			}
			// Counter 60 both spawns its four enemies and returns Finish. Over counters 0, 20, 40
			// and 60 that makes 2 + 4 + 4 + 4 = 14 enemies.
			if (missionFrameCounter < 60) return Stage.MissionProcessResult.Contine;
			return Stage.MissionProcessResult.Finish;
		}	
		
		/// <summary>
		/// EnemyP02
		/// </summary>
		private Stage.MissionProcessResult EnemyP02UpLine(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{			
			// Creates a P02_Up at y 140 on counters 0, 30 and 60, for three in total, and finishes
			// at 60.
			if (missionFrameCounter % 30 == 0)	
			{
				stage.CreateEnemy(new Enemy.EnemyP02_Up(container, 800.0f+container.EnemyReviseX, 140.0f, stage, player));
			}
			if (missionFrameCounter < 60) return Stage.MissionProcessResult.Contine;
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// EnemyP02単体
		/// </summary>
		private Stage.MissionProcessResult EnemyP02DownLine(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{			
			// Same timing as EnemyP02UpLine but with P02_Down at y 340: three spawns on counters
			// 0, 30 and 60.
			if (missionFrameCounter % 30 == 0)	
			{
				stage.CreateEnemy(new Enemy.EnemyP02_Down(container, 800.0f+container.EnemyReviseX, 340.0f, stage, player));
			}
			if (missionFrameCounter < 60) return Stage.MissionProcessResult.Contine;
			return Stage.MissionProcessResult.Finish;
		}
		
		
		/// <summary>
		/// EnemyP02綺麗なヤツ
		/// </summary>
		private Stage.MissionProcessResult EnemyP02_DoubleLine(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{			
			// Creates an Up and Down pair at y 140 and 340 on counters 0, 30 and 60, giving three
			// pairs. The list follows it with a 30-frame wait and MissionSleep_Enemy0.
			if (missionFrameCounter % 30 == 0)	
			{
				stage.CreateEnemy(new Enemy.EnemyP02_Up(container, 800.0f+container.EnemyReviseX, 140.0f, stage, player));
				stage.CreateEnemy(new Enemy.EnemyP02_Down(container, 800.0f+container.EnemyReviseX, 340.0f, stage, player));
			}
			if (missionFrameCounter < 60) return Stage.MissionProcessResult.Contine;
			return Stage.MissionProcessResult.Finish;
		}
		
		
		/// <summary>
		///ボス
		/// </summary>
		private Stage.MissionProcessResult EnemyB02(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			Enemy.EnemyB02 enemy;
			
			// Spawns at x 900, farther right than the 800 used by the ordinary waves.
			enemy = new Enemy.EnemyB02(container, 900.0f+container.EnemyReviseX, 240.0f, stage, player);
			stage.CreateEnemy(enemy);
			// Initalize is called after the boss has been handed to stage.CreateEnemy. None of the
			// other spawns in this class make such a call.
			enemy.Initalize();
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// E01 51ィング
		/// </summary>
		private Stage.MissionProcessResult EnemyE01_5Wing(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Counters 0 to 29 create nothing. Counter 30 places the lead enemy at (800, 240),
			// counter 60 adds two at x 1000 and counter 90 adds two at x 1200, for five in total.
			if (missionFrameCounter == 30) stage.CreateEnemy(new Enemy.EnemyE01(container, 800.0f+container.EnemyReviseX, 240.0f, stage, player));
			if (missionFrameCounter == 60)
			{
				stage.CreateEnemy(new Enemy.EnemyE01(container, 1000.0f+container.EnemyReviseX, 160.0f, stage, player));
				stage.CreateEnemy(new Enemy.EnemyE01(container, 1000.0f+container.EnemyReviseX, 320.0f, stage, player));
			}
			
			if (missionFrameCounter == 90)
			{
				stage.CreateEnemy(new Enemy.EnemyE01(container, 1200.0f+container.EnemyReviseX, 80.0f, stage, player));
				stage.CreateEnemy(new Enemy.EnemyE01(container, 1200.0f+container.EnemyReviseX, 400.0f, stage, player));
			}
			
			// Counter 90 both creates the last pair and returns Finish, so none of the three spawn
			// frames is skipped.
			if (missionFrameCounter < 90) return Stage.MissionProcessResult.Contine;
			return Stage.MissionProcessResult.Finish;
		}	
		
		
		/// <summary>
		/// E01 ツェーゲン
		/// </summary>
		private Stage.MissionProcessResult EnemyE01_UpDownCross(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Fires on counters 0, 30, 60, 90, 120 and 150, six pairs in total, because the
			// counter check below still lets 150 spawn before finishing.
			if (missionFrameCounter % 30 == 0)
			{
				// Each pair moves 2 × counter to the right, so the first pair is at x 250 and 300
				// and the last, at counter 150, at 550 and 600 (plus EnemyReviseX). One enemy of
				// each pair comes down from y -50 and the other goes up from 520.
				stage.CreateEnemy(new Enemy.EnemyE01(container, 250.0f+container.EnemyReviseX+2*missionFrameCounter, -50.0f, stage, player, Enemy.EnemyE01.Status.Down));
				stage.CreateEnemy(new Enemy.EnemyE01(container, 300.0f+container.EnemyReviseX+2*missionFrameCounter, 520.0f, stage, player, Enemy.EnemyE01.Status.Up));
			}
			
			if (missionFrameCounter < 150) return Stage.MissionProcessResult.Contine;
			return Stage.MissionProcessResult.Finish;
		}			
				
		/// <summary>
		/// E01 横道
		/// </summary>
		private Stage.MissionProcessResult EnemyE01_RifleLineFarUp(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Five E01 heading Down, 70 apart on X from 350 to 630. Each one further right starts
			// 20 higher, from y -50 to -130, so they enter one after another as a slanted line.
			stage.CreateEnemy(new Enemy.EnemyE01(container, 350.0f+container.EnemyReviseX+0.0f, -50.0f, stage, player, Enemy.EnemyE01.Status.Down));
			stage.CreateEnemy(new Enemy.EnemyE01(container, 350.0f+container.EnemyReviseX+70.0f, -70.0f, stage, player, Enemy.EnemyE01.Status.Down));
			stage.CreateEnemy(new Enemy.EnemyE01(container, 350.0f+container.EnemyReviseX+140.0f, -90.0f, stage, player, Enemy.EnemyE01.Status.Down));
			stage.CreateEnemy(new Enemy.EnemyE01(container, 350.0f+container.EnemyReviseX+210.0f, -110.0f, stage, player, Enemy.EnemyE01.Status.Down));
			stage.CreateEnemy(new Enemy.EnemyE01(container, 350.0f+container.EnemyReviseX+280.0f, -130.0f, stage, player, Enemy.EnemyE01.Status.Down));
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// E01 横道
		/// </summary>
		private Stage.MissionProcessResult EnemyE01_RifleLineFarDown(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Mirror of EnemyE01_RifleLineFarUp from below: the same X spacing, starting at y 520
			// to 600 and heading Up.
			stage.CreateEnemy(new Enemy.EnemyE01(container, 350.0f+container.EnemyReviseX+0.0f, 520.0f, stage, player, Enemy.EnemyE01.Status.Up));
			stage.CreateEnemy(new Enemy.EnemyE01(container, 350.0f+container.EnemyReviseX+70.0f, 540.0f, stage, player, Enemy.EnemyE01.Status.Up));
			stage.CreateEnemy(new Enemy.EnemyE01(container, 350.0f+container.EnemyReviseX+140.0f, 560.0f, stage, player, Enemy.EnemyE01.Status.Up));
			stage.CreateEnemy(new Enemy.EnemyE01(container, 350.0f+container.EnemyReviseX+210.0f, 580.0f, stage, player, Enemy.EnemyE01.Status.Up));
			stage.CreateEnemy(new Enemy.EnemyE01(container, 350.0f+container.EnemyReviseX+280.0f, 600.0f, stage, player, Enemy.EnemyE01.Status.Up));
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// E01 横道
		/// </summary>
		private Stage.MissionProcessResult EnemyE01_RifleLineNearUp(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Same slanted five as the Far variant but packed tighter: 30 apart on X from 250 to
			// 370, with the same Y steps of 20 from -50 to -130.
			stage.CreateEnemy(new Enemy.EnemyE01(container, 250.0f+container.EnemyReviseX+0.0f, -50.0f, stage, player, Enemy.EnemyE01.Status.Down));
			stage.CreateEnemy(new Enemy.EnemyE01(container, 250.0f+container.EnemyReviseX+30.0f, -70.0f, stage, player, Enemy.EnemyE01.Status.Down));
			stage.CreateEnemy(new Enemy.EnemyE01(container, 250.0f+container.EnemyReviseX+60.0f, -90.0f, stage, player, Enemy.EnemyE01.Status.Down));
			stage.CreateEnemy(new Enemy.EnemyE01(container, 250.0f+container.EnemyReviseX+90.0f, -110.0f, stage, player, Enemy.EnemyE01.Status.Down));
			stage.CreateEnemy(new Enemy.EnemyE01(container, 250.0f+container.EnemyReviseX+120.0f, -130.0f, stage, player, Enemy.EnemyE01.Status.Down));
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// E01 横道
		/// </summary>
		private Stage.MissionProcessResult EnemyE01_RifleLineNearDown(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Below counterpart of EnemyE01_RifleLineNearUp: x 250 to 370, starting at y 520 to
			// 600 and heading Up.
			stage.CreateEnemy(new Enemy.EnemyE01(container, 250.0f+container.EnemyReviseX+0.0f, 520.0f, stage, player, Enemy.EnemyE01.Status.Up));
			stage.CreateEnemy(new Enemy.EnemyE01(container, 250.0f+container.EnemyReviseX+30.0f, 540.0f, stage, player, Enemy.EnemyE01.Status.Up));
			stage.CreateEnemy(new Enemy.EnemyE01(container, 250.0f+container.EnemyReviseX+60.0f, 560.0f, stage, player, Enemy.EnemyE01.Status.Up));
			stage.CreateEnemy(new Enemy.EnemyE01(container, 250.0f+container.EnemyReviseX+90.0f, 580.0f, stage, player, Enemy.EnemyE01.Status.Up));
			stage.CreateEnemy(new Enemy.EnemyE01(container, 250.0f+container.EnemyReviseX+120.0f, 600.0f, stage, player, Enemy.EnemyE01.Status.Up));
			return Stage.MissionProcessResult.Finish;
		}	
		
		/// <summary>
		/// E01 縦道
		/// </summary>
		private Stage.MissionProcessResult EnemyE01_VerticalLine(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Places the same five positions as EnemyE01_5Wing, all in one call: the lead at (800,
			// 240), then pairs at x 1000 and 1200. The farther X values alone delay their arrival,
			// where 5Wing staggers them in time.
			stage.CreateEnemy(new Enemy.EnemyE01(container, 800.0f+container.EnemyReviseX, 240.0f, stage, player));
			stage.CreateEnemy(new Enemy.EnemyE01(container, 1000.0f+container.EnemyReviseX, 160.0f, stage, player));
			stage.CreateEnemy(new Enemy.EnemyE01(container, 1000.0f+container.EnemyReviseX, 320.0f, stage, player));
			stage.CreateEnemy(new Enemy.EnemyE01(container, 1200.0f+container.EnemyReviseX, 80.0f, stage, player));
			stage.CreateEnemy(new Enemy.EnemyE01(container, 1200.0f+container.EnemyReviseX, 400.0f, stage, player));
			return Stage.MissionProcessResult.Finish;
		}	
		
		/// <summary>
		/// E01 2段展開
		/// </summary>
		private Stage.MissionProcessResult EnemyE01_LineUp(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// count sets the end at counter 30 × 3 = 90. Spawns happen on counters 0, 30, 60 and
			// 90, so four enemies appear, not three.
			int count = 3;
			float upY = 100.0f;
			
			if((missionFrameCounter)%30 == 0)	
			{
				stage.CreateEnemy(new Enemy.EnemyE01(container, 800.0f+container.EnemyReviseX, upY, stage, player));
			}
			// The comparison is strict, so counter 90 spawns and finishes in the same call.
			if (missionFrameCounter < 30 * count) return Stage.MissionProcessResult.Contine;
			return Stage.MissionProcessResult.Finish;
		}	
		
		/// <summary>
		/// E01 2段展開
		/// </summary>
		private Stage.MissionProcessResult EnemyE01_LineDown(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Same timing as EnemyE01_LineUp, four spawns on counters 0 to 90, but at y 380. The
			// list runs it right after an EnemyP01One, with no wait between them.
			int count = 3;
			float upY = 380.0f;
			
			if((missionFrameCounter)%30 == 0)	
			{
				stage.CreateEnemy(new Enemy.EnemyE01(container, 800.0f+container.EnemyReviseX, upY, stage, player));
			}
			if (missionFrameCounter < 30 * count) return Stage.MissionProcessResult.Contine;
			return Stage.MissionProcessResult.Finish;
		}	
		
		/// <summary>
		/// E01 2段展開双
		/// </summary>
		private Stage.MissionProcessResult EnemyE01_DoubleLine(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Creates pairs at y 70 and 410 on counters 0, 30, 60 and 90, giving four pairs and
			// eight enemies, and finishes at 90.
			var count = 3;
			if ((missionFrameCounter)%30 == 0)	
			{
				stage.CreateEnemy(new Enemy.EnemyE01(container, 800.0f+container.EnemyReviseX, 70, stage, player));
				stage.CreateEnemy(new Enemy.EnemyE01(container, 800.0f+container.EnemyReviseX, 410, stage, player));
			}
			if (missionFrameCounter < 30 * count) return Stage.MissionProcessResult.Contine;
			return Stage.MissionProcessResult.Finish;
		}	
		
		/// <summary>
		/// P01処理
		/// </summary>
		private Stage.MissionProcessResult EnemyP01One(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// One P01 at the middle height 240. In the list each use is followed straight away by
			// an E01 wave, with no wait between.
			stage.CreateEnemy(new Enemy.EnemyP01(container, 800.0f+container.EnemyReviseX, 240.0f, stage, player));
			return Stage.MissionProcessResult.Finish;
		}	
		
		/// <summary>
		/// P01処理ガード上
		/// </summary>
		private Stage.MissionProcessResult EnemyP01GuardTop(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Two P01 at y 100 and 180. With EnemyP01GuardBottom at 300 and 380, the four are
			// placed symmetrically about y 240.
			stage.CreateEnemy(new Enemy.EnemyP01(container, 800.0f+container.EnemyReviseX, 100.0f, stage, player));
			stage.CreateEnemy(new Enemy.EnemyP01(container, 800.0f+container.EnemyReviseX, 180.0f, stage, player));
			return Stage.MissionProcessResult.Finish;
		}	
		
		/// <summary>
		/// P01処理ガード下
		/// </summary>
		private Stage.MissionProcessResult EnemyP01GuardBottom(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Lower half of the guard formation. The list runs it right after EnemyP01GuardTop and
			// then waits 60 frames.
			stage.CreateEnemy(new Enemy.EnemyP01(container, 800.0f+container.EnemyReviseX, 300.0f, stage, player));
			stage.CreateEnemy(new Enemy.EnemyP01(container, 800.0f+container.EnemyReviseX, 380.0f, stage, player));
			return Stage.MissionProcessResult.Finish;
		}	
		
		
		/// <summary>
		/// P01処理 上下近クロス
		/// </summary>
		private Stage.MissionProcessResult EnemyP01_UpDownNearCross(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{			
			// Three P01 start below at y 480 to 560 heading Up, and three start above at y 0 to
			// -80 heading Down. Each pair shares an X (300, 250, 275) and its start heights add to
			// 480, such as 520 and -40, so the two groups are mirrored about y 240.
			stage.CreateEnemy(new Enemy.EnemyP01(container, 300 + container.EnemyReviseX, 520,  stage, player, Enemy.EnemyP01.Status.Up));
			stage.CreateEnemy(new Enemy.EnemyP01(container, 250 + container.EnemyReviseX, 480, stage, player, Enemy.EnemyP01.Status.Up));
			stage.CreateEnemy(new Enemy.EnemyP01(container, 275 + container.EnemyReviseX, 560,  stage, player, Enemy.EnemyP01.Status.Up));
			
			stage.CreateEnemy(new Enemy.EnemyP01(container, 300 + container.EnemyReviseX, -40,  stage, player, Enemy.EnemyP01.Status.Down));
			stage.CreateEnemy(new Enemy.EnemyP01(container, 250 + container.EnemyReviseX, 0, stage, player, Enemy.EnemyP01.Status.Down));
			stage.CreateEnemy(new Enemy.EnemyP01(container, 275 + container.EnemyReviseX, -80,  stage, player, Enemy.EnemyP01.Status.Down));
			return Stage.MissionProcessResult.Finish;
		}	
		
		/// <summary>
		/// P01処理3発技
		/// </summary>
		private Stage.MissionProcessResult EnemyP01_Triple(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Creates a P01 at (800, 240) on counters 0, 60 and 120, three in total, and finishes
			// at 120.
			if (missionFrameCounter % 60 == 0)
			{
				stage.CreateEnemy(new Enemy.EnemyP01(container, 800.0f+container.EnemyReviseX, 240.0f, stage, player));
			}	
			if (missionFrameCounter < 120) return Stage.MissionProcessResult.Contine;
			return Stage.MissionProcessResult.Finish;
		}	
		
		/// <summary>
		/// P01 ダブル
		/// </summary>
		private Stage.MissionProcessResult EnemyP01Dobuley(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
		{
			// Two P01 at y 140 and 340, both at x 800 and created in the same call.
			stage.CreateEnemy(new Enemy.EnemyP01(container, 800.0f+container.EnemyReviseX, 140.0f, stage, player));
			stage.CreateEnemy(new Enemy.EnemyP01(container, 800.0f+container.EnemyReviseX, 340.0f, stage, player));
			return Stage.MissionProcessResult.Finish;
		}	
		

	}//class
}//namespace

/*
 * Scripts one area as an ordered array of step handlers that all share one signature: each takes a
 * mission frame counter and the scene status, and returns Contine or Finish. The constructor
 * stores the game container, the stage, the stage's view and player, and the scene listener, then
 * builds missionProcessList, whose order is the whole script: setup, timed enemy waves, a
 * background change, a boss, and a scripted exit to the next area. Wait handlers test the counter,
 * the enemy count or the status. Spawn handlers pass new enemies to stage.CreateEnemy, and mission
 * handlers drive music, view changes and player moves. GetRankIndex maps a score to a rank from 1
 * to 7.
 */
using System;
using IrisiumApp.Container;
using IrisiumApp.Enemy;
using IrisiumApp.Player;
using IrisiumApp.Scene;
using IrisiumApp.Stage.View;

namespace IrisiumApp.Stage.Area {
	/// <summary>
	/// Plugs into the stage through IArea. The stage-facing surface is the handler array, the rank
	/// mapping, the start pose and a fixed target time, and all script state lives in the five
	/// references set by the constructor.
	/// </summary>
	public class Area05_Hard : IArea {
		/* インスペクタ */
		private GameContainer container = null;
		/// <summary>
		/// Owns enemies and player control. Every spawn goes through its CreateEnemy, and the
		/// enemy-count waits read its EnemysCount.
		/// </summary>
		private Stage stage = null;
		/// <summary>
		/// Copied from stage.View once in the constructor, so if stage.View is later replaced this
		/// field still points at the old view.
		/// </summary>
		private ViewManager view = null;
		/// <summary>
		/// Copied from stage.Player once in the constructor. The cutscene moves read its X and Y at
		/// the moment each step runs.
		/// </summary>
		private Player.Player player = null;
		/// <summary>
		/// Receives AreaClear and AreaFinish, the only two calls this class makes on it.
		/// </summary>
		private IScenePlayListener scenePlay = null;

		/* State */
		public Stage.MissionProcessHandler[] missionProcessList {
			// Readable by any caller, but the array reference is assigned only in the constructor.
			// Since arrays are mutable, a caller holding it can still overwrite single entries.
			get;
			private set;
		}


		/* Area Property */
		public int ClearTargetTime {
			// Always 300, whatever the state of the area, score or fields.
			get { return 300; }
		}


		/// <summary>
		/// Reads stage.View and stage.Player before anything else, so stage must be non-null here
		/// and already hold its view and player. The handlers later use these cached references
		/// rather than going back through stage.
		/// </summary>
		public Area05_Hard( GameContainer container, Stage stage, IScenePlayListener scenePlay ) {
			this.container = container;
			this.stage = stage;
			this.view = stage.View;
			this.player = stage.Player;
			this.scenePlay = scenePlay;

			// The array order is the area script. It opens with Mission_Reload, the area music and
			// a 150-frame wait made from three sleeps. It then alternates spawn steps with frame
			// or enemy-count waits, and Mission_SkyToSpace sits after the field is cleared midway.
			// After the last waves the music fades, the boss track starts with a missile wall, and
			// EnemyBoss follows once the field is clear. The tail is a scripted exit: clear, a
			// status wait, the lift jump, the launch, a white fade around the earth view, and
			// Mission_Finish. Moving an entry shifts every later step.
			this.missionProcessList = new Stage.MissionProcessHandler[]{

				this.Mission_Reload,
				this.Mission_MusicStart,

				this.MissionSleep_60Frame,

				this.MissionSleep_60Frame,
				this.MissionSleep_30Frame,
				this.EnemyE01_Triangle,

				this.MissionSleep_Enemy0,

				this.EnemyE01_MultiDownFar,
				this.EnemyP04_TripleUp,
				this.MissionSleep_60Frame,

				this.MissionSleep_30Frame,

				this.EnemyP04_TripleDown,

				this.MissionSleep_60Frame,
				this.MissionSleep_30Frame,
				this.EnemyP04_TripleUp,

				this.MissionSleep_60Frame, // ABC
				this.EnemyM01_SingleUpFar,
				this.MissionSleep_Enemy0,
				this.EnemyE03_Double,
				this.MissionSleep_Enemy0,
				this.EnemyE01_UpDownWall,
				this.MissionSleep_Enemy0,
				this.EnemyE01_Triangle,
				this.MissionSleep_60Frame,
				this.EnemyM01_SingleDownFar,
				this.MissionSleep_Enemy0,
				this.EnemyE01_VerticalLine,
				this.MissionSleep_60Frame,
				this.EnemyE03_Double,
				this.MissionSleep_30Frame,
				this.EnemyP05,
				this.MissionSleep_Enemy0,
				this.MissionSleep_30Frame,
				this.MissionSleep_Enemy0,

				this.Mission_SkyToSpace,

				this.EnemyE01_MultiUpFar,
				this.EnemyE01_MultiCross,
				this.MissionSleep_60Frame,

				this.EnemyP04_Double,
				this.MissionSleep_60Frame,

				this.EnemyP04_SingleWidthBarrier,
				this.MissionSleep_60Frame,

				this.MissionSleep_Enemy0,

				this.EnemyE01_DoubleLine,
				this.MissionSleep_60Frame,
				this.EnemyP01Dobuley,
				this.MissionSleep_30Frame,
				this.EnemyE03_SingleUpIn,
				this.MissionSleep_60Frame,
				this.EnemyP04_TripleDown,

				this.MissionSleep_Enemy0, // DEF
				this.EnemyM01_Single,
				this.MissionSleep_60Frame,
				this.EnemyE03_Double,
				this.MissionSleep_Enemy0,
				this.MissionSleep_60Frame,
				this.EnemyP04_FarCross,
				this.MissionSleep_60Frame,
				this.MissionSleep_60Frame,
				this.EnemyP04_FarCross,
				this.MissionSleep_60Frame,
				this.MissionSleep_60Frame,
				this.EnemyE03_TripleCross,
				this.EnemyP05,
				this.MissionSleep_Enemy0,
				
				this.Mission_MusicFadeOut, // LAST

				this.MissionSleep_60Frame,
				this.MissionSleep_60Frame,

				this.Mission_MusicBossStart,
				this.EnemyMissile_BeforeBoss,


				this.MissionSleep_Enemy0,
				this.MissionSleep_60Frame,
				this.EnemyBoss,
				this.MissionSleep_Enemy0,

				this.MissionSleep_60Frame,
				this.MissionSleep_60Frame,

				this.Mission_Clear,
				this.Mission_SleepForClearFinish,
				this.MissionSleep_60Frame,
				this.Mission_LiftJump,
				this.MissionSleep_60Frame,
				this.Mission_Lunch,
				this.MissionSleep_60Frame,
				this.MissionSleep_60Frame,
				this.Mission_LunchOver,
				this.Mission_WhiteIn,
				this.MissionSleep_60Frame,
				this.MissionSleep_60Frame,
				this.MissionSleep_60Frame,
				this.MissionSleep_60Frame,
				this.Mission_EarthIn,
				this.Mission_PlayerNextAreaFlyStatus,
				this.Mission_WhiteOut,
				this.MissionSleep_60Frame,
				this.MissionSleep_60Frame,
				this.MissionSleep_60Frame,
				this.MissionSleep_60Frame,
				this.Mission_PlayerNextAreaVernierNormal,
				this.Mission_MusicFadeOut,
				this.MissionSleep_60Frame,
				this.MissionSleep_60Frame,
				this.MissionSleep_60Frame,
				this.MissionSleep_60Frame,
				this.Mission_Finish,
			};
		}

		/// <summary>
		/// Returns a rank from 7 down to 1 by lowering a threshold until the score meets it. The
		/// thresholds are 60000 for 7, 50000 for 6, then every 5000 below that: 45000 for 5, 40000
		/// for 4, 35000 for 3, 30000 for 2 and 25000 for 1. For example, a score of 42000 fails
		/// 60000, 50000 and 45000 and passes 40000, so the result is 4. Scores below 25000,
		/// including 0, still end at 1.
		/// </summary>
		public int GetRankIndex( int score ) {
			// How far the threshold drops on the next pass. It starts at 10000 and is halved each
			// loop, but the clamp holds it at 5000, so the only 10000 gap is the one between ranks
			// 7 and 6.
			int accele = 10000;
			// Threshold for the top rank. Raising it shifts every lower rank's threshold by the
			// same amount.
			int threashold = 60000;
			int rank = 7;

			// Exits only through the return. The threshold falls by at least 5000 per pass, so a
			// score of 0 stops after thirteen passes, when the threshold reaches 0.
			while( true ) {
				if( score >= threashold )
					return rank;
				// Keeps the rank from going below 1. Once the rank is 1, further passes only lower
				// the threshold until the score meets it.
				if( 1 < rank )
					rank--;
				threashold -= accele;
				// 10000 halves to 5000, then 5000 halves to 2500, which the next line raises back
				// to 5000.
				accele /= 2;
				if( 5000 > accele )
					accele = 5000;
			}
		}


		/// <summary>
		/// Sets the opening pose of the area: the lift start on the view, and the player standing
		/// with verniers closed at (130, 250). Mission_PlayerNextAreaVernierNormal near the end of
		/// the script flies the player back to this same point.
		/// </summary>
		public void Initalize() {
			view.LiftStart();
			player.SetState( PlayerState.Stand );
			player.SetVernierStatus( Vernier.Status.Close );
			player.SetPosition( 130, 250 );
		}



		#region ------------ 【 ミ ッ シ ョ ン 】 ------------
		/***********************************************************************
		* HP回復と武器補充
		*/
		private Stage.MissionProcessResult Mission_Reload( int missionFrameCounter, ScenePlay.Status status ) {
			// HP, weapons and control are all restored within a single call, and the step finishes
			// at once. Control is handed back last, after HP and ammunition are set.
			stage.PlayerHpRecover();
			player.WeaponReload( 1500, 60, 50, 38 );
			stage.PlayerControlIn();
			return Stage.MissionProcessResult.Finish;
		}


		/***********************************************************************
		* 交戦BGM再生
		*/
		private Stage.MissionProcessResult Mission_MusicStart( int missionFrameCounter, ScenePlay.Status status ) {
			// Sets the mode before choosing the track. Mission_MusicBossStart repeats the same
			// pair of calls with the boss track and the same argument 1.
			this.container.Bgm.SetPlayMode( BgmController.PlayMode.Normal, 1 );
			this.container.Bgm.Play( BgmController.MusicType.Area5 );
			return Stage.MissionProcessResult.Finish;

		}

		/***********************************************************************
		* コンボが終わるまで待機
		*/
		private Stage.MissionProcessResult MissionSleep_ComboStop( int missionFrameCounter, ScenePlay.Status status ) {
			// Holds the script while stage.ComboActive is true. If no combo is active on the first
			// call, the step ends immediately.
			if( stage.ComboActive )
				return Stage.MissionProcessResult.Contine;
			else
				return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* ボスBGM再生
		*/
		private Stage.MissionProcessResult Mission_MusicBossStart( int missionFrameCounter, ScenePlay.Status status ) {
			// Replaces the area track with the boss track. In the list it comes after a fade-out
			// and two 60-frame waits, right before the missile wall.
			this.container.Bgm.SetPlayMode( BgmController.PlayMode.Normal, 1 );
			this.container.Bgm.Play( BgmController.MusicType.Boss );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* BGMフェードアウト
		*/
		private Stage.MissionProcessResult Mission_MusicFadeOut( int missionFrameCounter, ScenePlay.Status status ) {
			// Only switches the mode to FadeOut with argument 90 and finishes at once, without
			// waiting for the fade. The script follows it with explicit sleeps: two 60-frame waits
			// before the boss track, and four before Mission_Finish.
			this.container.Bgm.SetPlayMode( BgmController.PlayMode.FadeOut, 90 );
			return Stage.MissionProcessResult.Finish;
		}


		/***********************************************************************
		* クリア
		*/
		private Stage.MissionProcessResult Mission_Clear( int missionFrameCounter, ScenePlay.Status status ) {
			// Tells the scene listener the area is cleared, then takes control away from the
			// player. The cutscene steps that follow therefore set the player's state and moves
			// themselves.
			this.scenePlay.AreaClear();
			stage.PlayerControlOut();
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* ゲームクリアまで待機
		*/
		private Stage.MissionProcessResult Mission_SleepForClearFinish( int missionFrameCounter, ScenePlay.Status status ) {
			// Returns Contine while the status reads Clear and Finish for any other value. It sits
			// right after Mission_Clear, so the lift jump waits until the scene status is no
			// longer Clear.
			if( status == ScenePlay.Status.Clear )
				return Stage.MissionProcessResult.Contine;
			else
				return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* 終了
		*/
		private Stage.MissionProcessResult Mission_Finish( int missionFrameCounter, ScenePlay.Status status ) {
			// Reports the end of the area to the scene listener. It is the last entry of
			// missionProcessList.
			this.scenePlay.AreaFinish();
			return Stage.MissionProcessResult.Finish;
		}


		/***********************************************************************
		* ハイウェイを洞窟へ
		*/
		private Stage.MissionProcessResult Mission_HighwayToCave( int missionFrameCounter, ScenePlay.Status status ) {
			// Starts the view's highway-to-cave transition and finishes at once without waiting
			// for it to end.
			view.HighwayToCave();
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* 地下洞窟にブレーキ
		*/
		private Stage.MissionProcessResult Mission_CaveBrake( int missionFrameCounter, ScenePlay.Status status ) {
			// Changes the view's cave brake and the player's FlyToGrand state in the same step, so
			// both switch on one call.
			view.CaveBreak();
			player.SetState( PlayerState.FlyToGrand );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* 地下洞窟を出る
		*/
		private Stage.MissionProcessResult Mission_CaveAccele( int missionFrameCounter, ScenePlay.Status status ) {
			// Returns the player to Fly with a target flying height of 150 while the view
			// accelerates out of the cave.
			view.CaveAccele();
			player.SetState( PlayerState.Fly );
			player.SetTargetFlyerY( 150 );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* 地下洞窟からエレベータへ
		*/
		private Stage.MissionProcessResult Mission_CaveToLift( int missionFrameCounter, ScenePlay.Status status ) {
			// Starts the view change from cave to lift and finishes at once.
			view.CaveToLift();
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* リフトの床立ち上がり
		*/
		private Stage.MissionProcessResult Mission_LiftStandUp( int missionFrameCounter, ScenePlay.Status status ) {
			// The player state is set before the view's stand-up, so both change within one call.
			player.SetState( PlayerState.LiftStandUp );
			view.LiftStandUp();
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* リフトの上昇開始
		*/
		private Stage.MissionProcessResult Mission_LiftUp( int missionFrameCounter, ScenePlay.Status status ) {
			// Starts the lift's climb on the view and finishes immediately. It does not touch the
			// player.
			view.LiftUp();
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* リフトから宙へジャンプ
		*/
		private Stage.MissionProcessResult Mission_LiftJump( int missionFrameCounter, ScenePlay.Status status ) {
			// The target is relative to the player's position at the moment of this call: a player
			// at (130, 250) would aim for (330, 200). The move uses ToSlow with a final argument
			// of 60, and the vernier switches to BreakVernier.
			player.SetState( PlayerState.SlowDown );
			player.SetVernierStatus( Vernier.Status.BreakVernier );
			player.SetFlyMoveTarget( player.X + 200, player.Y - 50, Player.Player.FlyMoveType.ToSlow, 60 );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* ランチに着陸
		*/
		private Stage.MissionProcessResult Mission_Lunch( int missionFrameCounter, ScenePlay.Status status ) {
			// Switches back to Fly with the Launch vernier and aims 50 along X and 250 along Y
			// from the current position, using ToSlow and 180. From (330, 200) that target is
			// (380, 450).
			player.SetState( PlayerState.Fly );
			player.SetVernierStatus( Vernier.Status.Launch );
			player.SetFlyMoveTarget( player.X + 50, player.Y + 250, Player.Player.FlyMoveType.ToSlow, 180 );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* ランチからの発進
		*/
		private Stage.MissionProcessResult Mission_LunchOver( int missionFrameCounter, ScenePlay.Status status ) {
			// Leaves state and vernier as Mission_Lunch set them and only adds a relative move of
			// +50 X and -100 Y with argument 15. From (380, 450) the target is (430, 350).
			player.SetFlyMoveTarget( player.X + 50, player.Y - 100, Player.Player.FlyMoveType.ToSlow, 15 );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* 空から宇宙へ
		*/
		private Stage.MissionProcessResult Mission_SkyToSpace( int missionFrameCounter, ScenePlay.Status status ) {
			// Changes the view's background midway through the waves. In the list it follows
			// MissionSleep_Enemy0, so it runs only once the field is empty.
			view.SkyToSpace();
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* 白く
		*/
		private Stage.MissionProcessResult Mission_WhiteIn( int missionFrameCounter, ScenePlay.Status status ) {
			// Starts the white fade on the view and finishes without waiting. Four 60-frame sleeps
			// pass before the earth view and the player move, and Mission_WhiteOut comes after
			// them.
			view.WhiteInStart();
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* 白から戻す
		*/
		private Stage.MissionProcessResult Mission_WhiteOut( int missionFrameCounter, ScenePlay.Status status ) {
			// Starts the return from white. Mission_EarthIn and Mission_PlayerNextAreaFlyStatus
			// both run in the steps just before it.
			view.WhiteOutStart();
			return Stage.MissionProcessResult.Finish;
		}


		/***********************************************************************
		* 地球に降りていく
		*/
		private Stage.MissionProcessResult Mission_EarthIn( int missionFrameCounter, ScenePlay.Status status ) {
			// Starts the view's zoom-out toward the earth, then finishes at once.
			view.EarthZoomOut();
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* プレイヤーに次のステージのメインを飛ばさせる
		*/
		private Stage.MissionProcessResult Mission_PlayerNextAreaFlyStatus( int missionFrameCounter, ScenePlay.Status status ) {
			// Uses an absolute target (130, 200) with ToFast and 250, unlike the relative moves of
			// the launch steps. It runs during the white fade, just before Mission_WhiteOut.
			player.SetFlyMoveTarget( 130, 200, Player.Player.FlyMoveType.ToFast, 250 );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* プレイヤーに次のステージの準備を開始させる
		*/
		private Stage.MissionProcessResult Mission_PlayerNextAreaVernierNormal( int missionFrameCounter, ScenePlay.Status status ) {
			// Resets state, vernier and position to their opening values: Fly, the Normal vernier,
			// and a move to (130, 250), the point Initalize uses.
			player.SetState( PlayerState.Fly );
			player.SetVernierStatus( Vernier.Status.Normal );
			player.SetFlyMoveTarget( 130, 250, Player.Player.FlyMoveType.ToFast, 50 );
			return Stage.MissionProcessResult.Finish;
		}

		#endregion ------------------ 【 ミ ッ シ ョ ン 】 ------------



		#region ------------ 【 待 機 】 ------------

		/***********************************************************************
		* 敵機全滅まで待機
		*/
		private Stage.MissionProcessResult MissionSleep_Enemy0( int missionFrameCounter, ScenePlay.Status status ) {
			// Reads the live enemy count on every call and returns Contine while any enemy
			// remains. If none exists when the step starts, it finishes on its first call. Placing
			// it right after a spawn step therefore relies on the new enemies already being
			// counted.
			if( stage.EnemysCount > 0 )
				return Stage.MissionProcessResult.Contine;
			else
				return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* 10フレーム待機
		*/
		private Stage.MissionProcessResult MissionSleep_10Frame( int missionFrameCounter, ScenePlay.Status status ) {
			// Contine for counter values 0 to 9 and Finish from 10 on. The 30, 60 and 150 variants
			// differ only in the bound.
			if( 10 > missionFrameCounter )
				return Stage.MissionProcessResult.Contine;
			else
				return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* 30フレーム待機
		*/
		private Stage.MissionProcessResult MissionSleep_30Frame( int missionFrameCounter, ScenePlay.Status status ) {
			// Finishes once the counter reaches 30. The script pairs it with the 60-frame wait to
			// make gaps of 90 frames.
			if( 30 > missionFrameCounter )
				return Stage.MissionProcessResult.Contine;
			else
				return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* 60フレーム待機
		*/
		private Stage.MissionProcessResult MissionSleep_60Frame( int missionFrameCounter, ScenePlay.Status status ) {
			// Finishes once the counter reaches 60. The script chains it for longer pauses: two of
			// these plus one 30-frame wait precede the first triangle wave.
			if( 60 > missionFrameCounter )
				return Stage.MissionProcessResult.Contine;
			else
				return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* 150フレーム待機
		*/
		private Stage.MissionProcessResult MissionSleep_150Frame( int missionFrameCounter, ScenePlay.Status status ) {
			// Finishes once the counter reaches 150, the same length as the opening wait the
			// script builds from three shorter sleeps.
			if( 150 > missionFrameCounter )
				return Stage.MissionProcessResult.Contine;
			else
				return Stage.MissionProcessResult.Finish;
		}
		#endregion



		#region ------------ 【 出 撃 】 ------------
		/***********************************************************************
		* グランドアウト発射
		*/
		private Stage.MissionProcessResult EnemyE02_GrandOut( int missionFrameCounter, ScenePlay.Status status ) {
			// X is random between 250 and 450, then shifted by EnemyReviseX, and Y is fixed at
			// 450. The whole spawn happens in one call.
			stage.CreateEnemy( new EnemyE02_GrandOut( container, container.Random.Get( 250, 450 ) + container.EnemyReviseX, 450, stage, player ) );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* クリスタルボール
		*/
		private Stage.MissionProcessResult EnemyCristalBall( int missionFrameCounter, ScenePlay.Status status ) {
			// The carrier is created and registered first because the crystal ball takes it as a
			// constructor argument. Both go to the stage as separate enemies.
			EnemyE02_Carry carry = new EnemyE02_Carry( container, stage, player );
			stage.CreateEnemy( carry );
			stage.CreateEnemy( new EnemyCristalBall( container, 800 + container.EnemyReviseX, 0, stage, player, carry ) );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* 戦車出撃
		*/
		private Stage.MissionProcessResult EnemyP03Tank_CaryP01( int missionFrameCounter, ScenePlay.Status status ) {
			// The same pattern as the crystal ball: the P01 carrier is registered first, then the
			// tank that holds a reference to it, at X 865 and Y 410.
			EnemyP01_Carry carry = new EnemyP01_Carry( container, stage, player );
			stage.CreateEnemy( carry );
			stage.CreateEnemy( new EnemyP03_Tank( container, 865 + container.EnemyReviseX, 410, stage, player, carry ) );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* 戦車出撃
		*/
		private Stage.MissionProcessResult EnemyP03NapalmTank_Carrier( int missionFrameCounter, ScenePlay.Status status ) {
			// A single napalm tank at (865, 410). Unlike the P03 tank above, it takes no carrier.
			stage.CreateEnemy( new EnemyP03_Napalm_Tank( container, 865 + container.EnemyReviseX, 410, stage, player ) );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* 戦車出撃
		*/
		private Stage.MissionProcessResult EnemyP03GunTank_Carrier( int missionFrameCounter, ScenePlay.Status status ) {
			// Starts at X 1600, farther out than the 865 of the other tanks, with the same Y of
			// 410.
			stage.CreateEnemy( new EnemyP03_Gun_Tank( container, 1600 + container.EnemyReviseX, 410, stage, player ) );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* 戦車出撃
		*/
		private Stage.MissionProcessResult EnemyP03MissileTank_Carrier( int missionFrameCounter, ScenePlay.Status status ) {
			// A single missile tank at (865, 410) with no carrier.
			stage.CreateEnemy( new EnemyP03_Missile_Tank( container, 865 + container.EnemyReviseX, 410, stage, player ) );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* ミサイル出撃
		*/
		private Stage.MissionProcessResult EnemyM01_Double( int missionFrameCounter, ScenePlay.Status status ) {
			// Two missiles at Y 140 and 340, the rows 100 above and below the centre row 240 that
			// many spawns here reuse.
			stage.CreateEnemy( new EnemyM01( container, 800 + container.EnemyReviseX, 140, stage, player ) );
			stage.CreateEnemy( new EnemyM01( container, 800 + container.EnemyReviseX, 340, stage, player ) );
			return Stage.MissionProcessResult.Finish;
		}


		/***********************************************************************
		* ミサイル出撃
		*/
		private Stage.MissionProcessResult EnemyM01_SingleUpFar( int missionFrameCounter, ScenePlay.Status status ) {
			// Enters with UpIn from Y 500 at X 700.
			stage.CreateEnemy( new EnemyM01( container, 700 + container.EnemyReviseX, 500, stage, player, EnemyM01.Status.UpIn ) );
			return Stage.MissionProcessResult.Finish;
		}


		/***********************************************************************
		* ミサイル出撃
		*/
		private Stage.MissionProcessResult EnemyM01_SingleDownFar( int missionFrameCounter, ScenePlay.Status status ) {
			// The mirror of EnemyM01_SingleUpFar: it enters with DownIn from Y -50.
			stage.CreateEnemy( new EnemyM01( container, 700 + container.EnemyReviseX, -50, stage, player, EnemyM01.Status.DownIn ) );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* ミサイル出撃
		*/
		private Stage.MissionProcessResult EnemyM01_SingleDownNear( int missionFrameCounter, ScenePlay.Status status ) {
			// The same entry as EnemyM01_SingleDownFar, but at X 300.
			stage.CreateEnemy( new EnemyM01( container, 300 + container.EnemyReviseX, -50, stage, player, EnemyM01.Status.DownIn ) );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* ミサイル出撃
		*/
		private Stage.MissionProcessResult EnemyM01_Single( int missionFrameCounter, ScenePlay.Status status ) {
			// A single missile on the centre row 240 with the default status.
			stage.CreateEnemy( new EnemyM01( container, 800 + container.EnemyReviseX, 240, stage, player ) );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* P-02上下
		*/
		private Stage.MissionProcessResult EnemyP02( int missionFrameCounter, ScenePlay.Status status ) {
			// Counter 0 places one Up ship at 140 and one Down ship at 340. Every later multiple
			// of 20 adds four ships spread around those rows.
			if( missionFrameCounter == 0 ) {
				stage.CreateEnemy( new EnemyP02_Up( container, 800 + container.EnemyReviseX, 140, stage, player ) );
				stage.CreateEnemy( new EnemyP02_Down( container, 800 + container.EnemyReviseX, 340, stage, player ) );
			}
			else if( missionFrameCounter % 20 == 0 ) {
				// 20 * missionFrameCounter / 20 is evaluated left to right in integers, so the
				// offset equals the counter. At 20 the Y values are 120, 160, 320 and 360; at 40
				// they are 100, 180, 300 and 380.
				stage.CreateEnemy( new EnemyP02_Up( container, 800 + container.EnemyReviseX, 140 - 20 * missionFrameCounter / 20, stage, player ) );
				stage.CreateEnemy( new EnemyP02_Up( container, 800 + container.EnemyReviseX, 140 + 20 * missionFrameCounter / 20, stage, player ) );
				stage.CreateEnemy( new EnemyP02_Down( container, 800 + container.EnemyReviseX, 340 - 20 * missionFrameCounter / 20, stage, player ) );
				stage.CreateEnemy( new EnemyP02_Down( container, 800 + container.EnemyReviseX, 340 + 20 * missionFrameCounter / 20, stage, player ) );
			}
			// The call where the counter is 60 spawns a wave before returning Finish. Waves
			// therefore land at 0, 20, 40 and 60, giving 2 + 3 × 4 = 14 ships.
			if( 60 > missionFrameCounter )
				return Stage.MissionProcessResult.Contine;
			else
				return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* P-02上だけ
		*/
		private Stage.MissionProcessResult EnemyP02UpLine( int missionFrameCounter, ScenePlay.Status status ) {
			// Spawns at counters 0, 30 and 60, all at (800, 140), giving three ships. The 60 spawn
			// happens on the finishing call.
			if( missionFrameCounter % 30 == 0 ) {
				stage.CreateEnemy( new EnemyP02_Up( container, 800 + container.EnemyReviseX, 140, stage, player ) );
			}
			if( 60 > missionFrameCounter )
				return Stage.MissionProcessResult.Contine;
			else
				return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* P-04単体
		*/
		private Stage.MissionProcessResult EnemyP04_Single( int missionFrameCounter, ScenePlay.Status status ) {
			// A single P04 on the centre row 240, finished in one call.
			stage.CreateEnemy( new EnemyP04( container, 800 + container.EnemyReviseX, 240, stage, player ) );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* P-04単体に障害物
		*/
		private Stage.MissionProcessResult EnemyP04_SingleWidthBarrier( int missionFrameCounter, ScenePlay.Status status ) {
			// The P04 is registered first and then passed to the barrier. The barrier holds that
			// exact instance, so the two must be created as a pair.
			Enemy.Enemy enemy = new EnemyP04( container, 800 + container.EnemyReviseX, 240, stage, player );
			stage.CreateEnemy( enemy );
			stage.CreateEnemy( new EnemyBarrier( container, stage, player, enemy ) );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* P-04二重
		*/
		private Stage.MissionProcessResult EnemyP04_Double( int missionFrameCounter, ScenePlay.Status status ) {
			// Two P04 on rows 140 and 340 in one call.
			stage.CreateEnemy( new EnemyP04( container, 800 + container.EnemyReviseX, 140, stage, player ) );
			stage.CreateEnemy( new EnemyP04( container, 800 + container.EnemyReviseX, 340, stage, player ) );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* P-04の交差
		*/
		private Stage.MissionProcessResult EnemyP04_FarCross( int missionFrameCounter, ScenePlay.Status status ) {
			// Two P04 at X 650, one entering downward from -50 and one upward from 520, so they
			// cross.
			stage.CreateEnemy( new EnemyP04( container, 650 + container.EnemyReviseX, -50, stage, player, EnemyP04.Status.DownIn ) );
			stage.CreateEnemy( new EnemyP04( container, 650 + container.EnemyReviseX, 520, stage, player, EnemyP04.Status.UpIn ) );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* P-04三機
		*/
		private Stage.MissionProcessResult EnemyP04_Triple( int missionFrameCounter, ScenePlay.Status status ) {
			// One ship at counter 0 on row 240, then two at counter 30 on rows 140 and 340. The
			// step returns Finish on the counter-30 call, after those two are spawned.
			if( missionFrameCounter == 0 ) {
				stage.CreateEnemy( new EnemyP04( container, 800 + container.EnemyReviseX, 240, stage, player ) );
			}
			if( missionFrameCounter == 30 ) {
				stage.CreateEnemy( new EnemyP04( container, 800 + container.EnemyReviseX, 140, stage, player ) );
				stage.CreateEnemy( new EnemyP04( container, 800 + container.EnemyReviseX, 340, stage, player ) );
			}
			if( 30 > missionFrameCounter )
				return Stage.MissionProcessResult.Contine;
			else
				return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* P-04三機
		*/
		private Stage.MissionProcessResult EnemyP04_TripleUp( int missionFrameCounter, ScenePlay.Status status ) {
			// X is drawn once and shared, so the three ships stay in formation. Two sit at x and
			// the middle one 50 to the left, spaced 50 apart in Y from 500 to 600.
			float x = container.Random.Get( 600, 700 ) + container.EnemyReviseX;
			stage.CreateEnemy( new EnemyP04( container, x, 500, stage, player, EnemyP04.Status.UpIn ) );
			stage.CreateEnemy( new EnemyP04( container, x - 50, 550, stage, player, EnemyP04.Status.UpIn ) );
			stage.CreateEnemy( new EnemyP04( container, x, 600, stage, player, EnemyP04.Status.UpIn ) );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* P-04三機
		*/
		private Stage.MissionProcessResult EnemyP04_TripleDown( int missionFrameCounter, ScenePlay.Status status ) {
			// Mirrors EnemyP04_TripleUp above the screen, at Y -50, -100 and -150 with DownIn,
			// using the same shared X.
			float x = container.Random.Get( 600, 700 ) + container.EnemyReviseX;
			stage.CreateEnemy( new EnemyP04( container, x, -50, stage, player, EnemyP04.Status.DownIn ) );
			stage.CreateEnemy( new EnemyP04( container, x - 50, -100, stage, player, EnemyP04.Status.DownIn ) );
			stage.CreateEnemy( new EnemyP04( container, x, -150, stage, player, EnemyP04.Status.DownIn ) );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* P-05単体
		*/
		private Stage.MissionProcessResult EnemyP05( int missionFrameCounter, ScenePlay.Status status ) {
			// Also hands the ship the stage's RocketBulletManager, which P05 takes as a
			// constructor argument.
			stage.CreateEnemy( new EnemyP05( container, 800 + container.EnemyReviseX, 240, stage, player, stage.RocketBulletManager ) );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* P-05
		*/
		private Stage.MissionProcessResult EnemyP05_Down_widthBarrier( int missionFrameCounter, ScenePlay.Status status ) {
			// A P05 entering with Status.Down from Y -50 at X 700. It is registered before the
			// barrier that wraps it, as in EnemyP04_SingleWidthBarrier.
			Enemy.Enemy enemy = new EnemyP05( container, 700 + container.EnemyReviseX, -50, stage, player, stage.RocketBulletManager, Enemy.EnemyP05.Status.Down );
			stage.CreateEnemy( enemy );
			stage.CreateEnemy( new EnemyBarrier( container, stage, player, enemy ) );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* P-02下だけ
		*/
		private Stage.MissionProcessResult EnemyP02DownLine( int missionFrameCounter, ScenePlay.Status status ) {
			// Spawns at counters 0, 30 and 60 on row 340, giving three ships. The 60 spawn happens
			// on the finishing call.
			if( missionFrameCounter % 30 == 0 ) {
				stage.CreateEnemy( new EnemyP02_Down( container, 800 + container.EnemyReviseX, 340, stage, player ) );
			}
			if( 60 > missionFrameCounter )
				return Stage.MissionProcessResult.Contine;
			else
				return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* ボスを出す
		* ボス放送あり
		*/
		private Stage.MissionProcessResult EnemyBoss( int missionFrameCounter, ScenePlay.Status status ) {
			// The boss starts at Y -250 and X 700. Its Initalize is called only after CreateEnemy
			// has registered it, and the constructor alone does not call it here.
			EnemyB05 boss = new EnemyB05( container, 700 + container.EnemyReviseX, -250, stage, player );
			stage.CreateEnemy( boss );
			boss.Initalize();
			return Stage.MissionProcessResult.Finish;
		}
		#endregion

		#region ------------ 【 出 撃 】 エネミー ------------
		/***********************************************************************
		* E-01 ---
		*/
		private Stage.MissionProcessResult EnemyE01_5Wing( int missionFrameCounter, ScenePlay.Status status ) {
			// Nothing spawns at counter 0. One ship comes at 30, two at 60 (Y 160 and 320) and two
			// at 90 (Y 80 and 400), five in all from X 1000. The 90 wave spawns on the finishing
			// call.
			if( missionFrameCounter == 30 )
				stage.CreateEnemy( new EnemyE01( container, 1000 + container.EnemyReviseX, 240, stage, player ) );
			if( missionFrameCounter == 60 ) {
				stage.CreateEnemy( new EnemyE01( container, 1000 + container.EnemyReviseX, 160, stage, player ) );
				stage.CreateEnemy( new EnemyE01( container, 1000 + container.EnemyReviseX, 320, stage, player ) );
			}
			if( missionFrameCounter == 90 ) {
				stage.CreateEnemy( new EnemyE01( container, 1000 + container.EnemyReviseX, 80, stage, player ) );
				stage.CreateEnemy( new EnemyE01( container, 1000 + container.EnemyReviseX, 400, stage, player ) );
			}
			if( missionFrameCounter >= 90 )
				return Stage.MissionProcessResult.Finish;
			else
				return Stage.MissionProcessResult.Contine;
		}

		/***********************************************************************
		* E-01 --- 上から下 - 近い
		*/
		private Stage.MissionProcessResult EnemyE01_MultiDownNear( int missionFrameCounter, ScenePlay.Status status ) {
			// One ship every 10 frames from counter 0 through 150, giving 16, each with its own
			// random X between 300 and 600.
			if( missionFrameCounter % 10 == 0 ) {
				stage.CreateEnemy( new EnemyE01( container, container.Random.Get( 300, 600 ) + container.EnemyReviseX, -50, stage, player, EnemyE01.Status.ForwardDown ) );
			}
			if( missionFrameCounter >= 150 )
				return Stage.MissionProcessResult.Finish;
			else
				return Stage.MissionProcessResult.Contine;
		}

		/***********************************************************************
		* E-01 --- 上から下 - 遠い
		*/
		private Stage.MissionProcessResult EnemyE01_MultiDownFar( int missionFrameCounter, ScenePlay.Status status ) {
			// One ship every 10 frames through counter 80, giving nine. Each ship draws a fresh
			// random X between 600 and 800.
			if( missionFrameCounter % 10 == 0 ) {
				stage.CreateEnemy( new EnemyE01( container, container.Random.Get( 600, 800 ) + container.EnemyReviseX, -50, stage, player, EnemyE01.Status.ForwardDown ) );
			}
			if( missionFrameCounter >= 80 )
				return Stage.MissionProcessResult.Finish;
			else
				return Stage.MissionProcessResult.Contine;
		}

		/***********************************************************************
		* E-01 --- 下から上
		*/
		private Stage.MissionProcessResult EnemyE01_MultiUpFar( int missionFrameCounter, ScenePlay.Status status ) {
			// Eleven ships, at counters 0 to 100, rising from Y 500 with ForwardUp.
			if( missionFrameCounter % 10 == 0 ) {
				stage.CreateEnemy( new EnemyE01( container, container.Random.Get( 600, 800 ) + container.EnemyReviseX, 500, stage, player, EnemyE01.Status.ForwardUp ) );
			}
			if( missionFrameCounter >= 100 )
				return Stage.MissionProcessResult.Finish;
			else
				return Stage.MissionProcessResult.Contine;
		}
		/***********************************************************************
		* E-01 --- 上から下と、下から上のクロス
		*/
		private Stage.MissionProcessResult EnemyE01_MultiCross( int missionFrameCounter, ScenePlay.Status status ) {
			// Two independent random X draws per tick, so the pair does not line up. Eleven ticks
			// give 22 ships.
			if( missionFrameCounter % 10 == 0 ) {
				stage.CreateEnemy( new EnemyE01( container, container.Random.Get( 600, 800 ) + container.EnemyReviseX, -50, stage, player, EnemyE01.Status.ForwardDown ) );
				stage.CreateEnemy( new EnemyE01( container, container.Random.Get( 600, 800 ) + container.EnemyReviseX, 500, stage, player, EnemyE01.Status.ForwardUp ) );
			}
			if( missionFrameCounter >= 100 )
				return Stage.MissionProcessResult.Finish;
			else
				return Stage.MissionProcessResult.Contine;
		}

		/***********************************************************************
		* E-01 --- 上から
		*/
		private Stage.MissionProcessResult EnemyE01_LineUp( int missionFrameCounter, ScenePlay.Status status ) {
			// The count sets the end of the step, not the number of ships. Spawns at 0, 10 through
			// 50 make six ships at Y 100.
			int count = 5;
			float yPos = 100;
			if( missionFrameCounter % 10 == 0 ) {
				stage.CreateEnemy( new EnemyE01( container, 800 + container.EnemyReviseX, yPos, stage, player ) );
			}
			// With count 5 the bound is 50, and that call still spawns, which is why six ships
			// appear rather than five.
			if( missionFrameCounter >= 10 * count )
				return Stage.MissionProcessResult.Finish;
			else
				return Stage.MissionProcessResult.Contine;
		}

		/***********************************************************************
		* E-01 --- 下から
		*/
		private Stage.MissionProcessResult EnemyE01_LineDown( int missionFrameCounter, ScenePlay.Status status ) {
			// The same as EnemyE01_LineUp on row 380: six ships.
			int count = 5;
			float yPos = 380;
			if( missionFrameCounter % 10 == 0 ) {
				stage.CreateEnemy( new EnemyE01( container, 800 + container.EnemyReviseX, yPos, stage, player ) );
			}
			if( missionFrameCounter >= 10 * count )
				return Stage.MissionProcessResult.Finish;
			else
				return Stage.MissionProcessResult.Contine;
		}

		/***********************************************************************
		* E-01 --- 二列
		*/
		private Stage.MissionProcessResult EnemyE01_DoubleLine( int missionFrameCounter, ScenePlay.Status status ) {
			// Eleven ticks, at counters 0 through 100, each placing ships on both rows 140 and
			// 340, for 22 ships.
			if( missionFrameCounter % 10 == 0 ) {
				stage.CreateEnemy( new EnemyE01( container, 800 + container.EnemyReviseX, 140, stage, player ) );
				stage.CreateEnemy( new EnemyE01( container, 800 + container.EnemyReviseX, 340, stage, player ) );
			}
			if( missionFrameCounter >= 100 )
				return Stage.MissionProcessResult.Finish;
			else
				return Stage.MissionProcessResult.Contine;
		}


		/***********************************************************************
		* E-01 --- △
		*/
		private Stage.MissionProcessResult EnemyE01_Triangle( int missionFrameCounter, ScenePlay.Status status ) {
			// Two ships at counter 0, then four at each of 15, 30 and 45, giving 14. The 45 wave
			// spawns on the finishing call.
			if( missionFrameCounter == 0 ) {
				stage.CreateEnemy( new EnemyE01( container, 800 + container.EnemyReviseX, 140, stage, player ) );
				stage.CreateEnemy( new EnemyE01( container, 800 + container.EnemyReviseX, 340, stage, player ) );
			}
			else if( missionFrameCounter % 15 == 0 ) {
				// The offset is (30 × counter) / 20 in integers: 22 at 15, 45 at 30 and 67 at 45.
				// At counter 15 the Y values are 118, 162, 318 and 362.
				stage.CreateEnemy( new EnemyE01( container, 800 + container.EnemyReviseX, 140 - 30 * missionFrameCounter / 20, stage, player ) );
				stage.CreateEnemy( new EnemyE01( container, 800 + container.EnemyReviseX, 140 + 30 * missionFrameCounter / 20, stage, player ) );
				stage.CreateEnemy( new EnemyE01( container, 800 + container.EnemyReviseX, 340 - 30 * missionFrameCounter / 20, stage, player ) );
				stage.CreateEnemy( new EnemyE01( container, 800 + container.EnemyReviseX, 340 + 30 * missionFrameCounter / 20, stage, player ) );
			}
			if( missionFrameCounter >= 45 )
				return Stage.MissionProcessResult.Finish;
			else
				return Stage.MissionProcessResult.Contine;
		}


		// E-01
		private Stage.MissionProcessResult EnemyE01_UpDownCross( int missionFrameCounter, ScenePlay.Status status ) {
			// X advances by 4 per frame, so the six pairs at counters 0 to 50 move from 250 to 450
			// for the falling ship and from 300 to 500 for the rising one.
			if( missionFrameCounter % 10 == 0 ) {
				stage.CreateEnemy( new EnemyE01( container, 250 + container.EnemyReviseX + 4 * missionFrameCounter, -50, stage, player, EnemyE01.Status.Down ) );
				stage.CreateEnemy( new EnemyE01( container, 300 + container.EnemyReviseX + 4 * missionFrameCounter, 520, stage, player, EnemyE01.Status.Up ) );
			}
			if( missionFrameCounter >= 50 )
				return Stage.MissionProcessResult.Finish;
			else
				return Stage.MissionProcessResult.Contine;
		}

		/***********************************************************************
		* E-01 --- ||||
		*/
		private Stage.MissionProcessResult EnemyE01_VerticalLine( int missionFrameCounter, ScenePlay.Status status ) {
			// All five ships appear in one call, staggered in X: one at 800 on row 240, two at
			// 1000 (160 and 320) and two at 1200 (80 and 400).
			stage.CreateEnemy( new EnemyE01( container, 800 + container.EnemyReviseX, 240, stage, player ) );
			stage.CreateEnemy( new EnemyE01( container, 1000 + container.EnemyReviseX, 160, stage, player ) );
			stage.CreateEnemy( new EnemyE01( container, 1000 + container.EnemyReviseX, 320, stage, player ) );
			stage.CreateEnemy( new EnemyE01( container, 1200 + container.EnemyReviseX, 80, stage, player ) );
			stage.CreateEnemy( new EnemyE01( container, 1200 + container.EnemyReviseX, 400, stage, player ) );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* E-01 --- 上下からの壁
		*/
		private Stage.MissionProcessResult EnemyE01_UpDownWall( int missionFrameCounter, ScenePlay.Status status ) {
			// The cap is checked before two ships are added, so a count of 7 still lets a pair
			// through. The periodic pairs only spawn while the field holds fewer than 8 enemies.
			if( missionFrameCounter % 15 == 0 && stage.EnemysCount < 8 ) {
				stage.CreateEnemy( new EnemyE01( container, 300 + container.EnemyReviseX, -50, stage, player, EnemyE01.Status.Down ) );
				stage.CreateEnemy( new EnemyE01( container, 650 + container.EnemyReviseX, 520, stage, player, EnemyE01.Status.Up ) );
			}
			// A single E03 joins at counter 100, entering from above at X 750.
			if( missionFrameCounter == 100 ) {
				stage.CreateEnemy( new EnemyE03( container, 750 + container.EnemyReviseX, -50, stage, player, EnemyE03.Status.DownIn ) );
			}
			// At counter 200 an E03 rises from below at X 350 and an M01 enters at (850, 200).
			if( missionFrameCounter == 200 ) {
				stage.CreateEnemy( new EnemyE03( container, 350 + container.EnemyReviseX, 520, stage, player, EnemyE03.Status.UpIn ) );
				stage.CreateEnemy( new EnemyM01( container, 850 + container.EnemyReviseX, 200, stage, player, EnemyM01.Status.In ) );
			}
			// Runs for 500 counts whatever remains alive. The script then waits on
			// MissionSleep_Enemy0.
			if( missionFrameCounter >= 500 )
				return Stage.MissionProcessResult.Finish;
			else
				return Stage.MissionProcessResult.Contine;
		}

		/***********************************************************************
		* P-01一機出撃
		*/
		private Stage.MissionProcessResult EnemyP01One( int missionFrameCounter, ScenePlay.Status status ) {
			// A single P01 on the centre row 240.
			stage.CreateEnemy( new EnemyP01( container, 800 + container.EnemyReviseX, 240, stage, player ) );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* P-01二機出撃
		*/
		private Stage.MissionProcessResult EnemyP01Dobuley( int missionFrameCounter, ScenePlay.Status status ) {
			// Two P01 on rows 140 and 340 in one call.
			stage.CreateEnemy( new EnemyP01( container, 800 + container.EnemyReviseX, 140, stage, player ) );
			stage.CreateEnemy( new EnemyP01( container, 800 + container.EnemyReviseX, 340, stage, player ) );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* E-03を真ん中に一機出す
		*/
		private Stage.MissionProcessResult EnemyE03_Single( int missionFrameCounter, ScenePlay.Status status ) {
			// A single E03 on row 240 with Status.In.
			stage.CreateEnemy( new EnemyE03( container, 800 + container.EnemyReviseX, 240, stage, player, EnemyE03.Status.In ) );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* E-03を二機出す
		*/
		private Stage.MissionProcessResult EnemyE03_Double( int missionFrameCounter, ScenePlay.Status status ) {
			// Two E03 on rows 140 and 340 with Status.In.
			stage.CreateEnemy( new EnemyE03( container, 800 + container.EnemyReviseX, 140, stage, player, EnemyE03.Status.In ) );
			stage.CreateEnemy( new EnemyE03( container, 800 + container.EnemyReviseX, 340, stage, player, EnemyE03.Status.In ) );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* E-03を下のコースに一機出す
		*/
		private Stage.MissionProcessResult EnemyE03_SingleDownCourse( int missionFrameCounter, ScenePlay.Status status ) {
			// A single E03 at (800, 450) with Status.In.
			stage.CreateEnemy( new EnemyE03( container, 800, 450, stage, player, EnemyE03.Status.In ) );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* E-03を下から一機出す
		*/
		private Stage.MissionProcessResult EnemyE03_SingleUpIn( int missionFrameCounter, ScenePlay.Status status ) {
			// Rises from Y 580 with UpIn at X 650.
			stage.CreateEnemy( new EnemyE03( container, 650 + container.EnemyReviseX, 580, stage, player, EnemyE03.Status.UpIn ) );
			return Stage.MissionProcessResult.Finish;
		}
		/***********************************************************************
		* E-03を上から一機出す
		*/
		private Stage.MissionProcessResult EnemyE03_SingleDownIn( int missionFrameCounter, ScenePlay.Status status ) {
			// Drops from Y -100 with DownIn at X 650, mirroring EnemyE03_SingleUpIn.
			stage.CreateEnemy( new EnemyE03( container, 650 + container.EnemyReviseX, -100, stage, player, EnemyE03.Status.DownIn ) );
			return Stage.MissionProcessResult.Finish;
		}

		/***********************************************************************
		* E-03クロス
		*/
		private Stage.MissionProcessResult EnemyE03_TripleCross( int missionFrameCounter, ScenePlay.Status status ) {
			// Fires at counters 0, 120 and 240. Each pair moves 80 left: X is 700, 620 and 540,
			// each with one ship entering from above and one from below, six in all.
			if( missionFrameCounter % 120 == 0 ) {
				stage.CreateEnemy( new EnemyE03( container, 700 + container.EnemyReviseX - 80 * (missionFrameCounter / 120), -100, stage, player, EnemyE03.Status.DownIn ) );
				stage.CreateEnemy( new EnemyE03( container, 700 + container.EnemyReviseX - 80 * (missionFrameCounter / 120), 580, stage, player, EnemyE03.Status.UpIn ) );
			}
			// The 240 pair spawns on the same call that returns Finish.
			if( missionFrameCounter >= 240 )
				return Stage.MissionProcessResult.Finish;
			else
				return Stage.MissionProcessResult.Contine;
		}

		/***********************************************************************
		* E-ボス前 ミサイルを騒音の壁で向かわせる
		*/
		private Stage.MissionProcessResult EnemyMissile_BeforeBoss( int missionFrameCounter, ScenePlay.Status status ) {
			// Every 5 frames from counter 0 through 60, giving 13 missiles, each at a random X
			// between 400 and 800 at Y -30. Every missile gets the same angle, half of pi.
			if( missionFrameCounter % 5 == 0 ) {
				stage.CreateEnemy( new EnemyMissile( container, container.Random.Get( 400, 800 ) + container.EnemyReviseX, -30, 3.1415926f / 2, stage, player, true ) );
			}
			if( missionFrameCounter >= 60 )
				return Stage.MissionProcessResult.Finish;
			else
				return Stage.MissionProcessResult.Contine;
		}
		#endregion
	}
}

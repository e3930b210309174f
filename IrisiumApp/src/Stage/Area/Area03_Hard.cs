/*
 * Scripts one hard-difficulty area of a side-scrolling shooter as an ordered list of mission
 * handlers. Each handler receives a per-mission frame counter and the scene status, and returns
 * Finish or Contine. Spawn handlers build enemies at fixed or random screen points and hand them
 * to the stage, often over several counter values. Sleep handlers keep returning Contine until a
 * frame count passes, the stage has no enemies or the combo ends, so they act as the waits between
 * waves. Music, highway view and player-movement handlers set up the boss fight, the clear and the
 * scripted exit to the next area. GetRankIndex turns a final score into a rank from 1 to 7.
 */
using System;
using IrisiumApp.Container;
using IrisiumApp.Enemy;
using IrisiumApp.Player;
using IrisiumApp.Scene;
using IrisiumApp.Stage;
using IrisiumApp.Stage.View;

namespace IrisiumApp.Stage.Area
{
	/// <summary>
	/// Holds the stage, view, player, container and scene listener given at construction, and works
	/// only through them; it keeps no per-mission state of its own, since every timed handler reads
	/// its timing from missionFrameCounter.
	/// </summary>
	public class Area03_Hard : IArea
	{
		/// <summary>
		/// The script for the area, filled once in the constructor and read-only outside it. Entry
		/// order is the play order: reload and music, then waves separated by sleeps, then the
		/// boss, the clear and the exit sequence, ending with Mission_Finish. Moving an entry also
		/// moves every wait that follows it.
		/// </summary>
		public Stage.MissionProcessHandler[] missionProcessList
		{
			get;
			private set;
		}

		/// <summary>
		/// Fixed at 300 for this area, whatever the score or state.
		/// </summary>
		public int ClearTargetTime
		{
			get { return 300; }
		}

		/// <summary>
		/// Gives access to the BGM controller, the random source used by some spawns and
		/// EnemyReviseX, which is added to the x of every spawned enemy here.
		/// </summary>
		private GameContainer	container;
		private Stage			stage;
		/// <summary>
		/// Cached from stage.View and stage.Player in the constructor, so both are the objects the
		/// stage held when this area was built.
		/// </summary>
		private ViewManager		view;
		private Player.Player	player;
		/// <summary>
		/// Receives AreaClear from Mission_Clear and AreaFinish from Mission_Finish.
		/// </summary>
		private IScenePlayListener scenePlay;

		
		//!! 非常に長いため注意 ###############################################
		public Area03_Hard( GameContainer container, Stage stage, IScenePlayListener scenePlay )
		{
			// The constructor only stores references and builds missionProcessList; the player is
			// not placed and nothing is spawned until Initalize and the handlers run.
			this.container = container;
			this.stage = stage;
			view = stage.View;
			player = stage.Player;
			this.scenePlay = scenePlay;
			
			//============================================
			//ミッション生成
			//============================================
			
			missionProcessList = new Stage.MissionProcessHandler[]{
				Mission_Reload							//0
				,Mission_MusicStart
				
				//======================================
				//通常攻撃パターン
				//======================================
				,MissionSleep_60Frame
				,MissionSleep_60Frame
				,MissionSleep_60Frame
				
				,EnemyE01_DoubleLine
				,MissionSleep_30Frame
				,EnemyP01Dobuley 
				,MissionSleep_60Frame
				,EnemyP03GunTank
				,MissionSleep_30Frame
				,MissionSleep_60Frame
				
				,EnemyE03_Double
				,MissionSleep_Enemy0
				
				,EnemyP01Dobuley
				,MissionSleep_60Frame
				,EnemyE01_5Wing
				,MissionSleep_30Frame
				
				,EnemyE03_Single
				
				,EnemyP03NapalmTank_Carrier
				,MissionSleep_30Frame
				,EnemyP03NapalmTank_Carrier
				,MissionSleep_Enemy0
				,MissionSleep_ComboStop
				
				,EnemyE01Grand_Accele
				,EnemyP03Tank_CaryP01
				,MissionSleep_30Frame
				,EnemyP03Tank_CaryP01
				
				,MissionSleep_30Frame
				,EnemyP03Tank_CaryP01
				,EnemyE01_MultiDown
				,EnemyM01_Single_Top
				,EnemyE01_MultiDown
				,MissionSleep_30Frame
				
				,MissionSleep_30Frame
				,MissionSleep_30Frame
				,EnemyP03MissileTank_Carrier
				,MissionSleep_Enemy0
				,EnemyP03Tank_CaryP01
				
				,MissionSleep_30Frame
				,EnemyP03Tank_CaryP01
				,MissionSleep_30Frame
				,EnemyP03Tank_CaryP01
				,MissionSleep_30Frame
				,EnemyP03MissileTank_Carrier
				,EnemyE03_Single
				,EnemyP03Tank_CaryP01
				
				,MissionSleep_60Frame
				,EnemyP03CanonTank
				,MissionSleep_Enemy0
				
				,MissionSleep_ComboStop
				,MissionSleep_60Frame
				
				,EnemyP03MissileTank_NapalmTrain
				,EnemyE01_5Wing
				,MissionSleep_Enemy0
				,EnemyP03CanonTank
				,EnemyM01_Single_Top
				
				,MissionSleep_30Frame
				
				,MissionSleep_30Frame
				,EnemyP03MissileTank_Carrier
				,MissionSleep_30Frame
				,EnemyP03MissileTank_Carrier
				
				,EnemyE01Grand_RandomJump
				,MissionSleep_Enemy0
				,MissionSleep_ComboStop
				
				,MissionSleep_60Frame
				,EnemyE03_SingleDownIn
				
				,MissionSleep_60Frame
				,EnemyP03GunTank
				,MissionSleep_60Frame
				,EnemyM01_Single_DownIn
				
				
				,MissionSleep_Enemy0
				,EnemyE01Grand_Accele
				,EnemyM01_Single_Top
				,Mission_HighwayLittleDown
				,MissionSleep_60Frame
				
				,MissionSleep_60Frame
				,MissionSleep_60Frame
				
				,EnemyE01_5Wing
				,EnemyP01Dobuley
				,MissionSleep_60Frame
				,EnemyE01_MultiDown
				,MissionSleep_60Frame
				,EnemyE03_Double
				,MissionSleep_60Frame
				,EnemyE01_MultiDown
				,MissionSleep_60Frame
				,EnemyE01_MultiDown
				,MissionSleep_60Frame
				,EnemyM01_Single_Center
				,EnemyE01_MultiDown
				,MissionSleep_Enemy0
				

				,EnemyE03_SingleDownCourse
				,Mission_HighwayToUpForLittleDown
				,EnemyP03NapalmTank_Carrier
				,MissionSleep_30Frame
				,MissionSleep_30Frame
				,EnemyP03NapalmTank_Carrier
				,EnemyE01Grand_Accele
				,EnemyP03GunTank
				,MissionSleep_Enemy0
				,MissionSleep_ComboStop
				
				,MissionSleep_60Frame
				,Mission_MusicFadeOut
				
				,MissionSleep_60Frame
				,MissionSleep_60Frame
				
				,Mission_MusicBossStart 
				
				,EnemyMissile_BeforeBoss
				,MissionSleep_Enemy0
				
				,Mission_HighVernierForBoss
				,MissionSleep_60Frame
				,Mission_HighVernierForBossNormalPossiton
				,EnemyBoss
				,MissionSleep_Enemy0
				,MissionSleep_60Frame
				,MissionSleep_60Frame
				,Mission_Clear 
				,Mission_SleepForClearFinish
				,Mission_MusicFadeOut
				,MissionSleep_60Frame
				
				,Mission_PlayerShortUp
				,MissionSleep_60Frame
				,Mission_PlayerDown
				,Mission_HighwayDropDown
				,MissionSleep_60Frame
				,Mission_HighwayToCave
				,Mission_PlayerVernierReverse
				,MissionSleep_60Frame
				,Mission_PlayerNextAreaDefalutPostion
				,Mission_MusicFadeOut
				,MissionSleep_60Frame
				,Mission_PlayerNextAreaFlyStatus
				,Mission_Finish//終了
			};
		}
		
		
		/// <summary>
		/// Maps a score to a rank by walking a falling threshold. The first threshold is 35000 for
		/// rank 7, then 31000 for rank 6, and from there the gap stays at 2000: 29000 is rank 5,
		/// 27000 rank 4, 25000 rank 3, 23000 rank 2 and 21000 rank 1. Example: 30000 fails 35000
		/// and 31000 and meets 29000, giving 5. Any score below 21000 gives 1.
		/// </summary>
		public int GetRankIndex( int score )
		{
			// The first gap is 4000 and later gaps are 2000, because halving 4000 gives 2000 and
			// every smaller result is clamped back up to 2000.
			int step		= 4000;
			int threshold	= 35000;
			int result = 7;
	
			while ( true )
			{
				// The loop ends only here, so it runs until the threshold has dropped to or below
				// the score.
				if ( threshold <= score )
				{
					return result;
				}
				
				// Result stops at 1, while the threshold goes on falling until it reaches the
				// score; a score of 0 returns 1 once the threshold has gone down to -1000.
				if ( 1 < result ) result--;
				
				threshold -= step;
				
				// Halving then clamping means the step is 2000 from the second pass on.
				step /= 2;
				
				if ( step < 2000 ) step = 2000;
			}
		}


		/// <summary>
		/// Sets the area's starting state: the highway view starts, the player flies with normal
		/// vernier, and the player is placed at 130,250.
		/// </summary>
		public void Initalize()
		{
			view.HighwayStart();

			player.SetState( PlayerState.Fly );
			player.SetVernierStatus( global::IrisiumApp.Player.Vernier.Status.Normal );

			// 130,250 is the point that Mission_HighVernierForBossNormalPossiton and both
			// next-area handlers move the player back to.
			player.SetPosition( 130, 250 );
		}
		
		
		//============================================
		//攻撃パターン
		//============================================
		
		
		private Stage.MissionProcessResult Mission_Reload( int missionFrameCounter, ScenePlay.Status status )
		{
			// Restores HP, refills weapons with fixed counts and returns control to the player,
			// all in one call. It is the first script entry, so the area starts with the player
			// topped up.
			stage.PlayerHpRecover();
			
			//プレイヤーのミサイルとショットのRELOAD
			player.WeaponReload( 1500,65,70,38 );
			
			// Control is given back here and taken away again by Mission_Clear.
			stage.PlayerControlIn();
		
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_MusicStart( int missionFrameCounter, ScenePlay.Status status )
		{
			// Normal play mode with a value of 1 is set before Play, the same order used for the
			// boss music.
			container.Bgm.SetPlayMode( BgmController.PlayMode.Normal, 1 );
			container.Bgm.Play( BgmController.MusicType.Area3 );
		
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_MusicBossStart( int missionFrameCounter, ScenePlay.Status status )
		{
			// Called after a fade-out and two 60-frame waits in the script, so the boss theme
			// takes over from the faded area music.
			container.Bgm.SetPlayMode( BgmController.PlayMode.Normal, 1 );
			container.Bgm.Play( BgmController.MusicType.Boss );	
		
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_MusicFadeOut( int missionFrameCounter, ScenePlay.Status status )
		{
			// A fade over 90 is started and the handler finishes at once without waiting for it;
			// the script adds its own 60-frame sleeps after each of its three uses.
			container.Bgm.SetPlayMode( BgmController.PlayMode.FadeOut, 90 );
		
		
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_Clear( int missionFrameCounter, ScenePlay.Status status )
		{
			//ステージ終了
			scenePlay.AreaClear();
			
			//プレイヤー操作終了
			stage.PlayerControlOut();
		
			// Tells the scene the area is cleared and takes control from the player in one step;
			// Mission_SleepForClearFinish comes right after and waits on the status this call
			// leads to.
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_SleepForClearFinish( int missionFrameCounter, ScenePlay.Status status )
		{
			// Holds the script as long as the scene reports Clear, and finishes once any other
			// status is seen.
			if ( status == ScenePlay.Status.Clear ) return Stage.MissionProcessResult.Contine;
		
		
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_Finish( int missionFrameCounter, ScenePlay.Status status )
		{
			// The last script entry; it hands the end of the area to the scene listener.
			scenePlay.AreaFinish();

			return Stage.MissionProcessResult.Finish;
		}
		
		
		private Stage.MissionProcessResult Mission_HighwayChangeToUp( int missionFrameCounter, ScenePlay.Status status )
		{
			// Single-step view change that finishes on its first call.
			view.HighwayChangeToUp();
		
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_ToNight( int missionFrameCounter, ScenePlay.Status status )
		{
			// Single-step environment change that finishes on its first call.
			view.EnvironmentToNight();
		
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_HighwayDropDown( int missionFrameCounter, ScenePlay.Status status )
		{
			// Used during the exit, after the player has been sent downward by Mission_PlayerDown.
			view.HighwayDropDown();
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_HighwayLittleDown( int missionFrameCounter, ScenePlay.Status status )
		{
			// Lowers the highway during the middle waves; Mission_HighwayToUpForLittleDown later
			// reverses it.
			view.HighwayLittleDown();
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_HighwayToUpForLittleDown( int missionFrameCounter, ScenePlay.Status status )
		{
			// Pairs with Mission_HighwayLittleDown and is placed after the wave that follows it.
			view.HighwayToUpForLittleDown();
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_HighwayToCave( int missionFrameCounter, ScenePlay.Status status )
		{
			// Part of the exit sequence, placed between the highway drop and the player hovering.
			view.HighwayToCave();
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult MissionSleep_Enemy0( int missionFrameCounter, ScenePlay.Status status )
		{
			// Waits until the stage reports no enemies, so the next wave starts only after the
			// current one is destroyed or gone; a count of 0 or less finishes.
			if ( stage.EnemysCount > 0 ) return Stage.MissionProcessResult.Contine;
			
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult MissionSleep_ComboStop( int missionFrameCounter, ScenePlay.Status status )
		{
			// Waits while a combo is active, so a running combo holds the script before the next
			// wave is spawned.
			if ( stage.ComboActive ) return Stage.MissionProcessResult.Contine;
			
			
			return Stage.MissionProcessResult.Finish;			
		}
		
		private Stage.MissionProcessResult MissionSleep_30Frame( int missionFrameCounter, ScenePlay.Status status )
		{
			// Waits until the frame counter reaches 30; if the counter starts at 0 and rises by
			// one, this returns Contine 30 times first.
			if ( missionFrameCounter < 30 ) return Stage.MissionProcessResult.Contine;
			
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult MissionSleep_60Frame( int missionFrameCounter, ScenePlay.Status status )
		{
			// Same wait as the 30-frame sleep, with 60 as the limit; this is the most used wait in
			// the script.
			if ( missionFrameCounter < 60 ) return Stage.MissionProcessResult.Contine;
			
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult MissionSleep_120Frame( int missionFrameCounter, ScenePlay.Status status )
		{
			// Same pattern with a limit of 120.
			if ( missionFrameCounter < 120 ) return Stage.MissionProcessResult.Contine;
			
			
			return Stage.MissionProcessResult.Finish;
		}
		
		
		
		
		
		private Stage.MissionProcessResult Mission_PlayerShortUp( int missionFrameCounter, ScenePlay.Status status )
		{
			// Moves relative to where the player is now: from 130,250 the target is 230,220. The
			// move is slow and uses 100 as its last argument.
			player.SetFlyMoveTarget( player.X +100, player.Y -30, Player.Player.FlyMoveType.ToSlow, 100 );
			player.SetState( PlayerState.SlowDown );
			
			// The state and vernier are changed after the move target is set, in that order.
			player.SetVernierStatus( Player.Vernier.Status.BreakVernier );
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_HighVernierForBoss( int missionFrameCounter, ScenePlay.Status status )
		{
			// Uses ChangeVernierStatus, while the other movement handlers use SetVernierStatus.
			// The player is then sent 80 to the right of where it is at that moment.
			player.ChangeVernierStatus( Player.Vernier.Status.HighVernier );
			// The 60-frame sleep that follows gives this move time before
			// Mission_HighVernierForBossNormalPossiton sends the player back.
			player.SetFlyMoveTarget( player.X+80, player.Y, Player.Player.FlyMoveType.ToSlow, 50 );
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_HighVernierForBossNormalPossiton( int missionFrameCounter, ScenePlay.Status status )
		{
			//通常ポジションに戻す
			player.SetFlyMoveTarget( 130, 250,
										Player.Player.FlyMoveType.ToFast,
										150 );
			
			// Sends the player back to 130,250 with a fast move. Coming just before EnemyBoss,
			// this leaves the player at the start point for the fight.
			return Stage.MissionProcessResult.Finish;
		}		
		
		private Stage.MissionProcessResult Mission_PlayerDown( int missionFrameCounter, ScenePlay.Status status )
		{
			// Relative to where the player is after the short upward move: a player at 230,220 is
			// sent to 180,120.
			player.SetFlyMoveTarget( player.X -50, player.Y -100, Player.Player.FlyMoveType.ToSlow, 120 );
	
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_PlayerVernierReverse( int missionFrameCounter, ScenePlay.Status status )
		{
	
			// Hovering is set before the move to the fixed point 100,300, so the new vernier is in
			// place for that move.
			player.SetVernierStatus( Player.Vernier.Status.Hovering );
			// A fixed target, unlike the relative moves before it, so the exit ends at the same
			// place wherever the player was.
			player.SetFlyMoveTarget( 100, 300, Player.Player.FlyMoveType.ToFast, 60 );
	
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_PlayerNextAreaDefalutPostion( int missionFrameCounter, ScenePlay.Status status )
		{
			// Sets break vernier and the slow-down state and sends the player to 130,250, the
			// point Initalize uses.
			player.SetVernierStatus( Player.Vernier.Status.BreakVernier );
			player.SetState( PlayerState.SlowDown );
			player.SetFlyMoveTarget( 130, 250, Player.Player.FlyMoveType.ToFast, 60 );
		
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_PlayerNextAreaFlyStatus( int missionFrameCounter, ScenePlay.Status status )
		{
			// Puts the player back in the state Initalize sets, normal vernier and Fly at 130,250,
			// just before Mission_Finish.
			player.SetVernierStatus( Player.Vernier.Status.Normal );
			player.SetState( PlayerState.Fly );
			player.SetFlyMoveTarget( 130, 250, Player.Player.FlyMoveType.ToFast, 60 );
	
			return Stage.MissionProcessResult.Finish;
		}		
		
		
		private Stage.MissionProcessResult EnemyP03Tank_CaryP01( int missionFrameCounter, ScenePlay.Status status )
		{
			// The carrier is built and registered first, because the tank created next is given
			// this same object as its carrier.
			global::IrisiumApp.Enemy.EnemyP01_Carry carry = new global::IrisiumApp.Enemy.EnemyP01_Carry( container, stage, player );
			
			stage.CreateEnemy( carry );
			
			// Tanks enter at x 865 plus EnemyReviseX and y 365, the spawn point shared by the
			// other tank handlers.
			global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyP03_Tank( container, 865+ container.EnemyReviseX, 365,
														stage, player, carry );
			
			stage.CreateEnemy( enemy );
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyP01_Guard( int missionFrameCounter, ScenePlay.Status status )
		{
			// Spawns one enemy on counter 0 and a second at 895,335 on counter 30.
			if ( missionFrameCounter == 0 )
			{
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyP01( container, 865+ container.EnemyReviseX, 365, stage, player );
				stage.CreateEnemy( enemy );
			}
			// Counter 30 is both the second spawn and the first value that returns Finish, so the
			// second enemy and the finish happen on the same call.
			if ( missionFrameCounter == 30 )
			{
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyP01( container, 895+ container.EnemyReviseX, 335, stage, player );
				stage.CreateEnemy( enemy );
			}
			// Keeps the handler running until counter 30, so that both spawns take place.
			if ( missionFrameCounter < 30 ) return Stage.MissionProcessResult.Contine;
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyP03NapalmTank_Carrier( int missionFrameCounter, ScenePlay.Status status )
		{
			// One napalm tank at the shared tank spawn point, finishing on the first call; the
			// script sets two of these apart with sleeps.
			global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyP03_Napalm_Tank( container, 865+ container.EnemyReviseX, 365,
														stage, player );			
			
			stage.CreateEnemy( enemy );
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyP03GunTank( int missionFrameCounter, ScenePlay.Status status )
		{
			// One gun tank at the shared tank spawn point, finishing on the first call.
			global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyP03_Gun_Tank( container, 865+ container.EnemyReviseX, 365,
														stage, player );			
			
			stage.CreateEnemy( enemy );
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyP03CanonTank( int missionFrameCounter, ScenePlay.Status status )
		{
			// One cannon tank at the shared tank spawn point, finishing on the first call.
			global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyP03_Canon_Tank( container, 865+ container.EnemyReviseX, 365,
														stage, player );			
			
			stage.CreateEnemy( enemy );
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyP03MissileTank_Carrier( int missionFrameCounter, ScenePlay.Status status )
		{
			// One missile tank at the shared tank spawn point, finishing on the first call, with
			// no carrier passed.
			global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyP03_Missile_Tank( container, 865+ container.EnemyReviseX, 365,
														stage, player );			
			
			stage.CreateEnemy( enemy );
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyM01_Single_Top( int missionFrameCounter, ScenePlay.Status status )
		{
			// One M01 enemy at 800,140, near the top of the spawn column, with the default
			// constructor arguments.
			global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyM01( container, 800+ container.EnemyReviseX, 140,
														stage,
														player);
				
			stage.CreateEnemy( enemy );
		
			return Stage.MissionProcessResult.Finish;
		}
	
		private Stage.MissionProcessResult EnemyM01_Single_Center( int missionFrameCounter, ScenePlay.Status status )
		{
			// Same enemy type as the top variant, entering lower at y 200.
			global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyM01( container, 800+ container.EnemyReviseX, 200,
														stage,
														player);
				
			stage.CreateEnemy( enemy );
		
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyM01_Single_DownIn( int missionFrameCounter, ScenePlay.Status status )
		{
			// Starts at x 300 and y -50, above the top edge, with the DownIn status passed to the
			// constructor.
			global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyM01( container, 300+ container.EnemyReviseX, -50,
														stage,
														player,
														global::IrisiumApp.Enemy.EnemyM01.Status.DownIn
														);
				
			stage.CreateEnemy( enemy );
		
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyM01_Double( int missionFrameCounter, ScenePlay.Status status )
		{
			// Two M01 enemies spawned on the same call, at y 140 and y 340.
			global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyM01( container, 800+ container.EnemyReviseX, 140,
														stage,
														player
														);
				
			stage.CreateEnemy( enemy );
			
			
			enemy = new global::IrisiumApp.Enemy.EnemyM01( container, 800+ container.EnemyReviseX, 340,
					stage,
					player);
				
			stage.CreateEnemy( enemy );
		
			return Stage.MissionProcessResult.Finish;
		}
		private Stage.MissionProcessResult EnemyP02( int missionFrameCounter, ScenePlay.Status status )
		{
			// Counter 0 spawns an Up enemy at y 140 and a Down enemy at y 240.
			if ( missionFrameCounter == 0 )
			{
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyP02_Up( container, 800+ container.EnemyReviseX, 140,
														stage,
														player
														);
				
				stage.CreateEnemy( enemy );
				
				
				enemy = new global::IrisiumApp.Enemy.EnemyP02_Down( container, 800+ container.EnemyReviseX, 240,
														stage,
														player
														);
				
				stage.CreateEnemy( enemy );
			}else if ( missionFrameCounter % 30 == 0 )
			{
				// 20 * missionFrameCounter / 20 is worked left to right in integers and equals the
				// counter, so on counter 30 the pair appears at y 110 and y 270.
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyP02_Up( container, 800+ container.EnemyReviseX, 140 - 20 * missionFrameCounter / 20, stage, player );
				
				stage.CreateEnemy( enemy );
				
				
				enemy = new global::IrisiumApp.Enemy.EnemyP02_Down( container, 800+ container.EnemyReviseX, 240 + 20 * missionFrameCounter / 20, stage, player
														);
				
				stage.CreateEnemy( enemy );
			}
				
			
			
			if ( missionFrameCounter < 30 ) return Stage.MissionProcessResult.Contine;
		
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyP02_Up( int missionFrameCounter, ScenePlay.Status status )
		{
			// Same schedule as EnemyP02, with only the Up enemy: y 140 on counter 0, then 140
			// minus the counter on each later multiple of 30.
			if ( missionFrameCounter == 0 )
			{
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyP02_Up( container, 800+ container.EnemyReviseX, 140,
														stage,
														player
														);
				
				stage.CreateEnemy( enemy );				
			}else if ( missionFrameCounter % 30 == 0 )
			{
				// Only counter 30 reaches this branch before Finish, giving y 110.
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyP02_Up( container, 800+ container.EnemyReviseX, 140 - 20 * missionFrameCounter / 20, stage, player );
				
				stage.CreateEnemy( enemy );
			}
				
			
			
			if ( missionFrameCounter < 30 ) return Stage.MissionProcessResult.Contine;
		
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyP02_Down( int missionFrameCounter, ScenePlay.Status status )
		{
			// Same schedule as EnemyP02, with only the Down enemy: y 240 on counter 0, then 240
			// plus the counter, so 270 on counter 30.
			if ( missionFrameCounter == 0 )
			{
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyP02_Down( container, 800+ container.EnemyReviseX, 240,
														stage,
														player
														);
				
				stage.CreateEnemy( enemy );
			}else if ( missionFrameCounter % 30 == 0 )
			{
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyP02_Down( container, 800+ container.EnemyReviseX, 240 + 20 * missionFrameCounter / 20, stage, player
														);
				
				stage.CreateEnemy( enemy );
			}
				
			
			
			if ( missionFrameCounter < 30 ) return Stage.MissionProcessResult.Contine;
		
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyP02UpLine( int missionFrameCounter, ScenePlay.Status status )
		{
			// Spawns at y 140 on every multiple of 30, including 0, so counters 0, 30 and 60 give
			// three enemies.
			if ( missionFrameCounter % 30 == 0 )
			{
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyP02_Up( container, 800+ container.EnemyReviseX, 140, stage, player );
				
				stage.CreateEnemy( enemy );
			
			}
				
			
			
			// The Finish check comes after the spawn, so the counter-60 enemy is still made.
			if ( missionFrameCounter < 60 ) return Stage.MissionProcessResult.Contine;
		
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyP02DownLine( int missionFrameCounter, ScenePlay.Status status )
		{
			// Same schedule as the upper line, at y 340 with the Down type.
			if ( missionFrameCounter % 30 == 0 )
			{
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyP02_Down( container, 800+ container.EnemyReviseX, 340, stage, player );
				
				stage.CreateEnemy( enemy );
			
			}
				
			
			
			if ( missionFrameCounter < 60 ) return Stage.MissionProcessResult.Contine;
		
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyBoss( int missionFrameCounter, ScenePlay.Status status )
		{
			// The boss is built with the stage's rocket bullet manager as an extra argument,
			// unlike the other spawns.
			global::IrisiumApp.Enemy.EnemyB03 enemy = new global::IrisiumApp.Enemy.EnemyB03( container, 900+ container.EnemyReviseX, 360,
											stage, player,
											stage.RocketBulletManager );
											
			stage.CreateEnemy( enemy );
			
			// Initalize is called only after CreateEnemy has taken the boss; the
			// MissionSleep_Enemy0 that follows in the script holds until the boss is gone.
			enemy.Initalize();
		
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyE01_5Wing( int missionFrameCounter, ScenePlay.Status status )
		{
			
			// Builds a V from right to left: one enemy at 800,200 on counter 20, a pair at 1000
			// with y 140 and 260 on counter 40, and a pair at 1200 with y 80 and 320 on counter
			// 60. Counter 0 spawns nothing.
			if ( missionFrameCounter == 20 )
			{
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyE01( container, 800+ container.EnemyReviseX, 200,
														stage,
														player);
				
				stage.CreateEnemy( enemy );
		
		
	
	
			}else if ( missionFrameCounter == 40 )
			{
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyE01( container, 1000+ container.EnemyReviseX, 140,
														stage,
														player);
				
				stage.CreateEnemy( enemy );
		
				enemy = new global::IrisiumApp.Enemy.EnemyE01( container, 1000+ container.EnemyReviseX, 260,
														stage,
														player);
				
				stage.CreateEnemy( enemy );
		
			}else if ( missionFrameCounter == 60 )
			{
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyE01( container, 1200+ container.EnemyReviseX, 80,
														stage,
														player);
				
				stage.CreateEnemy( enemy );
		
				enemy = new global::IrisiumApp.Enemy.EnemyE01( container, 1200+ container.EnemyReviseX, 320,
														stage,
														player);
				
				stage.CreateEnemy( enemy );
			}		

			
			// Runs until counter 60, whose pair is spawned on the same call that returns Finish.
			if ( missionFrameCounter < 60 ) return Stage.MissionProcessResult.Contine;
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyE01_MultiDown( int missionFrameCounter, ScenePlay.Status status )
		{
			// Spawns on every multiple of 10 from 0 to 100, which gives eleven enemies when each
			// counter value is seen.
			if ( missionFrameCounter % 10 == 0 )
			{
				// x is taken from container.Random between 500 and 700 and y is -50, above the top
				// edge, with the ForwardDown status, so each drop enters at a different column.
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyE01( container, container.Random.Get( 500, 700 ), -50,
														stage,
														player,
														global::IrisiumApp.Enemy.EnemyE01.Status.ForwardDown);
				
				stage.CreateEnemy( enemy );
		
		
	
	
			}
	
	
			
			// Finishes at counter 100, after the last drop has been spawned.
			if ( missionFrameCounter < 100 ) return Stage.MissionProcessResult.Contine;
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyE01_LineCenter( int missionFrameCounter, ScenePlay.Status status )
		{
			// loopNum and enemyY fix a single line at y 240.
			int loopNum = 3;
			float	enemyY = 240;
			
			if ( missionFrameCounter % 10 == 0 )
			{
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyE01( container, 800+ container.EnemyReviseX, enemyY,
														stage,
														player);
				stage.CreateEnemy( enemy );
		
			}
	
	
			
			// The limit is 10 times loopNum, 30, and spawns happen on 0, 10, 20 and 30, so four
			// enemies come out although loopNum is 3.
			if ( missionFrameCounter < 10 * loopNum ) return Stage.MissionProcessResult.Contine;
			
			return Stage.MissionProcessResult.Finish;
		}	
		
		private Stage.MissionProcessResult EnemyE01_DoubleLine( int missionFrameCounter, ScenePlay.Status status )
		{
			// With loopNum 5 the limit is 50, so pairs spawn on counters 0 through 50 in steps of
			// 10: six pairs, twelve enemies, at y 80 and y 280.
			int loopNum = 5;
			
			if ( missionFrameCounter % 10 == 0 )
			{
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyE01( container, 800+ container.EnemyReviseX, 80,
														stage,
														player);
				stage.CreateEnemy( enemy );
		
		
				enemy = new global::IrisiumApp.Enemy.EnemyE01( container, 800+ container.EnemyReviseX, 280,
														stage,
														player);
				stage.CreateEnemy( enemy );
	
			}
	
	
			
			// The limit check follows the spawn, which is why counter 50 still gives a pair.
			if ( missionFrameCounter < 10 * loopNum ) return Stage.MissionProcessResult.Contine;
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyE01_LineUp( int missionFrameCounter, ScenePlay.Status status )
		{
			// Same pattern as the center line at y 100 with loopNum 5: spawns on 0 through 50, six
			// enemies.
			int loopNum = 5;
			float	enemyY = 100;
			
			if ( missionFrameCounter % 10 == 0 )
			{
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyE01( container, 800+ container.EnemyReviseX, enemyY,
														stage,
														player);
				stage.CreateEnemy( enemy );
		
			}
	
	
			
			if ( missionFrameCounter < 10 * loopNum ) return Stage.MissionProcessResult.Contine;
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyE01_LineDown( int missionFrameCounter, ScenePlay.Status status )
		{
			// Steps of 5 rather than 10 at y 360; with loopNum 5 the limit is 25, giving spawns on
			// 0, 5, 10, 15, 20 and 25.
			int loopNum = 5;
			float	enemyY = 360;
			
			if ( missionFrameCounter % 5 == 0 )
			{
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyE01( container, 800+ container.EnemyReviseX, enemyY,
														stage,
														player);
				stage.CreateEnemy( enemy );
		
			}
	
	
			
			// The limit uses the same 5 as the spawn step, so changing one without the other
			// changes the count.
			if ( missionFrameCounter < 5 * loopNum ) return Stage.MissionProcessResult.Contine;
			
			return Stage.MissionProcessResult.Finish;
		}	
		
		private Stage.MissionProcessResult EnemyE01Grand_Accele( int missionFrameCounter, ScenePlay.Status status )
		{	
			// Ground enemies at 850,340 on every multiple of 10 up to 50, six in all, with the
			// default status.
			if ( missionFrameCounter % 10 == 0 )
			{
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyE01_Grand( container, 850+ container.EnemyReviseX, 340,
														stage,
														player);
				stage.CreateEnemy( enemy );
			}
	
	
			
			if ( missionFrameCounter < 50 ) return Stage.MissionProcessResult.Contine;
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyE01Grand_RandomJump( int missionFrameCounter, ScenePlay.Status status )
		{	
			if ( missionFrameCounter % 10 == 0 )
			{
				// Same schedule and spawn point as EnemyE01Grand_Accele, with the
				// Accele_RandomJump status passed in.
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyE01_Grand( container, 850+ container.EnemyReviseX, 340,
														stage,
														player,
														global::IrisiumApp.Enemy.EnemyE01_Grand.Status.Accele_RandomJump );
				stage.CreateEnemy( enemy );
			}
			
			if ( missionFrameCounter < 50 ) return Stage.MissionProcessResult.Contine;
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyE03_Single( int missionFrameCounter, ScenePlay.Status status )
		{
			// One E03 enemy at y 200 with the In status, finishing on the first call.
			global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyE03( container, 800+ container.EnemyReviseX, 200,
													stage, player,
													global::IrisiumApp.Enemy.EnemyE03.Status.In
													);
				
				stage.CreateEnemy( enemy );		

			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyE03_Double( int missionFrameCounter, ScenePlay.Status status )
		{
			// Two E03 enemies at y 140 and y 340 from the same x, both with the In status and made
			// on one call.
			global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyE03( container, 800+ container.EnemyReviseX, 140,
													stage, player,
													global::IrisiumApp.Enemy.EnemyE03.Status.In );
				
				stage.CreateEnemy( enemy );		
			
				enemy = new global::IrisiumApp.Enemy.EnemyE03( container, 800+ container.EnemyReviseX, 340,
													stage, player,
													global::IrisiumApp.Enemy.EnemyE03.Status.In);
				
				stage.CreateEnemy( enemy );		
			
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyE03_SingleDownCourse( int missionFrameCounter, ScenePlay.Status status )
		{
			// Like EnemyE03_Single, with y 450, lower than the other In spawns.
			global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyE03( container, 800+ container.EnemyReviseX, 450,
													stage, player,
													global::IrisiumApp.Enemy.EnemyE03.Status.In
													);
				
				stage.CreateEnemy( enemy );		

			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyE03_SingleUpIn( int missionFrameCounter, ScenePlay.Status status )
		{
			// Starts at x 650 and y 580, below the other spawn points, with the UpIn status.
			global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyE03( container, 650+ container.EnemyReviseX, 580,
													stage, player,
													global::IrisiumApp.Enemy.EnemyE03.Status.UpIn
													);
				
				stage.CreateEnemy( enemy );		

			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyE03_SingleDownIn( int missionFrameCounter, ScenePlay.Status status )
		{
			// Starts at x 650 and y -100, above the top edge, with the DownIn status.
			global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyE03( container, 650+ container.EnemyReviseX, -100,
													stage, player,
													global::IrisiumApp.Enemy.EnemyE03.Status.DownIn
													);
				
				stage.CreateEnemy( enemy );		

			return Stage.MissionProcessResult.Finish;
		}		
		
		private Stage.MissionProcessResult EnemyP01One( int missionFrameCounter, ScenePlay.Status status )
		{
			
				// One P01 enemy at 800,200, finishing on the first call.
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyP01( container, 800+ container.EnemyReviseX, 200,
														stage,
														player);
				
				stage.CreateEnemy( enemy );
		
		
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyP01Dobuley( int missionFrameCounter, ScenePlay.Status status )
		{
			
				// Two P01 enemies at y 100 and y 300 on one call.
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyP01( container, 800+ container.EnemyReviseX, 100,
														stage,
														player);
				
				stage.CreateEnemy( enemy );
		
		
				enemy = new global::IrisiumApp.Enemy.EnemyP01( container, 800+ container.EnemyReviseX, 300,
														stage,
														player);
				
				stage.CreateEnemy( enemy );		
		
		
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyP01_5Wing( int missionFrameCounter, ScenePlay.Status status )
		{
			
			// The same V as EnemyE01_5Wing with P01 enemies and a slower beat: one at 800,200 on
			// counter 30, a pair at 1000 on 60 and a pair at 1200 on 90.
			if ( missionFrameCounter == 30 )
			{
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyP01( container, 800+ container.EnemyReviseX, 200,
														stage,
														player);
				
				stage.CreateEnemy( enemy );
		
		
	
	
			}else if ( missionFrameCounter == 60 )
			{
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyP01( container, 1000+ container.EnemyReviseX, 140,
														stage,
														player);
				
				stage.CreateEnemy( enemy );
		
				enemy = new global::IrisiumApp.Enemy.EnemyP01( container, 1000+ container.EnemyReviseX, 260,
														stage,
														player);
				
				stage.CreateEnemy( enemy );
		
			}else if ( missionFrameCounter == 90 )
			{
				global::IrisiumApp.Enemy.Enemy enemy = new global::IrisiumApp.Enemy.EnemyP01( container, 1200+ container.EnemyReviseX, 80,
														stage,
														player);
				
				stage.CreateEnemy( enemy );
		
				enemy = new global::IrisiumApp.Enemy.EnemyP01( container, 1200+ container.EnemyReviseX, 320,
														stage,
														player);
				
				stage.CreateEnemy( enemy );
			}
	
			
			// Finishes at counter 90, on the same call as the last pair.
			if ( missionFrameCounter < 90 ) return Stage.MissionProcessResult.Contine;
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyP03MissileTank_NapalmTrain( int missionFrameCounter, ScenePlay.Status status )
		{
			
			// Spawns on counters 0, 25, 50, 75 and 100 at 860,410, lower than the other tank
			// handlers.
			if ( missionFrameCounter % 25 == 0 )
			{
				// The last slot, counter 100, always gives a missile tank, ahead of the even and
				// odd test below.
				if ( missionFrameCounter == 100 )
				{
					stage.CreateEnemy( new global::IrisiumApp.Enemy.EnemyP03_Missile_Tank( container, 860+container.EnemyReviseX, 410, stage, player ));
				}else if ( missionFrameCounter/25 % 2 == 0 )
				{
					stage.CreateEnemy( new global::IrisiumApp.Enemy.EnemyP03_Napalm_Tank( container, 860+container.EnemyReviseX, 410, stage, player ));
				}else{
					// Odd slots, counters 25 and 75, give plain tanks with null as the carrier;
					// even slots, 0 and 50, give napalm tanks.
					stage.CreateEnemy( new global::IrisiumApp.Enemy.EnemyP03_Tank( container, 860+container.EnemyReviseX, 410, stage, player, null ));
				}
			}
	
			if ( missionFrameCounter < 100 ) return Stage.MissionProcessResult.Contine;
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyMissile_BeforeBoss( int missionFrameCounter, ScenePlay.Status status )
		{
			// Fires a missile enemy on every multiple of 5 up to 60, thirteen in all, just before
			// the boss entry.
			if ( missionFrameCounter % 5 == 0 )
			{
				// y is 200 plus a random value between -100 and 100, and the fourth argument is
				// about minus pi.
				Enemy.Enemy enemy = new EnemyMissile( container, 860+container.EnemyReviseX, container.Random.Get( -100, 100 ) + 200, -3.1415926f, stage, player, true );

				stage.CreateEnemy( enemy );
			}
			// The check follows the spawn, so counter 60 still fires before Finish.
			if ( missionFrameCounter < 60 )
			{
				return Stage.MissionProcessResult.Contine;
			}
			
			return Stage.MissionProcessResult.Finish;			
		}
	}
}

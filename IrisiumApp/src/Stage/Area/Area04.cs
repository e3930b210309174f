/*
 * Defines one stage area as a scripted sequence of step handlers that the stage reads through
 * missionProcessList. Each handler takes the caller's frame counter and the scene status and
 * returns Finish or Contine. Some handlers act once: they start music, reload the player, spawn
 * enemies, or drive camera and player states for the boss and the lift exit. Others spawn over
 * several counter values. Wait handlers return Contine until a frame count is reached, all enemies
 * are gone, the combo ends, or the scene leaves Clear status. GetRankIndex maps a final score to a
 * rank.
 */
using System;
using Sce.PlayStation.Core;

using IrisiumApp.Container;
using IrisiumApp.Scene;
using IrisiumApp.Stage.View;
using IrisiumApp.Player;
using IrisiumApp.Enemy;
using MissionProcessHandler = IrisiumApp.Stage.Stage.MissionProcessHandler;
using MissionProcessResult = IrisiumApp.Stage.Stage.MissionProcessResult;

namespace IrisiumApp.Stage.Area
{
	/// <summary>
	/// Keeps the stage, its view and player, and the scene listener so the handlers can act on them
	/// without being passed anything beyond the counter and status.
	/// </summary>
	public class Area04 : IArea
	{
		private GameContainer container;
		private Stage stage;
		/// <summary>
		/// view and player are read from the stage once, in the constructor, so these fields keep
		/// the objects the stage returned at that moment.
		/// </summary>
		private ViewManager view;
		private Player.Player player;
		private IScenePlayListener scenePlay;
		
		/// <summary>
		/// Filled once in the constructor and only readable from outside; the array order is the
		/// order in which the steps are meant to run.
		/// </summary>
		public MissionProcessHandler[] missionProcessList { get; private set; }
		
		
		/// <summary>
		/// A fixed 300 for this area; nothing in this class reads it.
		/// </summary>
		public int ClearTargetTime { get { return 300; } }
		
		
		public Area04( GameContainer container, Stage stage, IScenePlayListener scenePlay )
		{
			this.container = container;
			this.stage = stage;
			this.view = stage.View;
			this.player = stage.Player;
			this.scenePlay = scenePlay;
			
			
			missionProcessList = new Stage.MissionProcessHandler[]
			{
			/* 000*/	Mission_MusicStart,
			/* 001*/	Mission_Reload,
			/* 002*/	MissionSleep_60Frame,
			/* 003*/	MissionSleep_60Frame,
			/* 004*/	MissionSleep_60Frame,
						EnemyP01One,
			/* 006*/	MissionSleep_60Frame,
			/* 007*/	MissionSleep_60Frame,
						EnemyE01_Triangle,
			/* 009*/	MissionSleep_60Frame,
						EnemyE03_Double,
						EnemyE02_GrandOutNear,
			/* 012*/	MissionSleep_60Frame,
						EnemyE02_GrandOutNear,
			/* 014*/	MissionSleep_60Frame,
						EnemyE02_GrandOutNear,
						EnemyM01_Single_Center,
			/* 017*/	MissionSleep_Enemy0,
						EnemyP03GunTank,
			/* 019*/	MissionSleep_60Frame,
						EnemyP03GunTank,
			/* 021*/	MissionSleep_60Frame,
						EnemyP03GunTank,
						EnemyCristalBall,
			/* 024*/	MissionSleep_30Frame,
						EnemyCristalBall,
			/* 026*/	MissionSleep_30Frame,
						EnemyP03MissileTank_Carrier,
			/* 028*/	MissionSleep_30Frame,
						EnemyCristalBall,
			/* 030*/	MissionSleep_30Frame,
						EnemyE03_Double,
			/* 032*/	MissionSleep_Enemy0,
			/* 033*/	MissionSleep_ComboStop,
			/* 034*/	MissionSleep_60Frame,
			/* 035*/	EnemyP03MissileTank_NapalmTrain,
						EnemyM01_Single_Center,
			/* 037*/	MissionSleep_Enemy0,
			/* 038*/	MissionSleep_ComboStop,
			/* 039*/	MissionSleep_60Frame,
						EnemyE01_MultiDownNear,
						EnemyE02_GrandOutNear,
			/* 042*/	EnemyE01_MultiDownNear,
						EnemyE02_GrandOutNear,
						EnemyE01_MultiDownFar,
						EnemyCristalBall,
			/* 046*/	EnemyE02_GrandOutNear,
						EnemyE01_MultiDownFar,
						EnemyCristalBall,
			/* 049*/	EnemyE02_GrandOutNear,
						EnemyE03_TripleDownIn,
			/* 051*/	MissionSleep_Enemy0,
			/* 052*/	MissionSleep_ComboStop,
			/* 053*/	MissionSleep_60Frame,
			/* 054*/	MissionSleep_120Frame,
						EnemyP06,
			/* 056*/	MissionSleep_60Frame,
			/* 057*/	MissionSleep_Enemy0,
						EnemyE01_LineDown,
						EnemyE01_LineUp,
						EnemyE01Grand_Accele,
						EnemyE01Grand_RandomJump,
						EnemyM01_Down,
						EnemyCristalBall,
			/* 064*/	MissionSleep_30Frame,
						EnemyCristalBall,
			/* 066*/	MissionSleep_30Frame,
						EnemyCristalBall,
			/* 068*/	MissionSleep_30Frame,
						EnemyCristalBall,
						EnemyE02_GrandOutNear,
			/* 071*/	MissionSleep_30Frame,
						EnemyCristalBall,
						EnemyE02_GrandOutNear,
			/* 074*/	MissionSleep_20Frame,
						EnemyE02_GrandOutNear,
			/* 076*/	MissionSleep_20Frame,
						EnemyE02_GrandOutNear,
			/* 078*/	MissionSleep_20Frame,
			/* 079*/	MissionSleep_Enemy0,
			/* 080*/	MissionSleep_ComboStop,
			/* 081*/	MissionSleep_60Frame,
						Mission_MusicFadeOut,
			/* 083*/	MissionSleep_60Frame,
			/* 084*/	MissionSleep_60Frame,
						Mission_MusicBossStart,
						EnemyBoss,
			/* 087*/	MissionSleep_60Frame,
			/* 088*/	MissionSleep_60Frame,
						Mission_FlyToGrand,
			/* 090*/	MissionSleep_Enemy0,
			/* 091*/	MissionSleep_60Frame,
			/* 092*/	MissionSleep_60Frame,
						Mission_Clear,
			/* 094*/	Mission_SleepForClearFinish,
			/* 095*/	MissionSleep_60Frame,
						Mission_CaveToLift,
			/* 097*/	MissionSleep_60Frame,
						Mission_CaveToLiftSpeedDown,
			/* 099*/	MissionSleep_60Frame,
						Mission_CaveToLiftStop,
			/* 101*/	MissionSleep_60Frame,
						Mission_LiftStandUp,
			/* 103*/	MissionSleep_60Frame,
						Mission_LiftUp,
			/* 105*/	MissionSleep_30Frame,
						Mission_CaveOutShadowStart,
			/* 107*/	MissionSleep_30Frame,
						Mission_CaveOutShadowDown,
						Mission_MusicFadeOut,
			/* 110*/	MissionSleep_120Frame,
						Mission_Finish,
			};
		}
		
		
		/// <summary>
		/// Walks score thresholds downward from 35000 until one is at or below the score. The rank
		/// drops by one per step and never goes below 1. The gap starts at 5000 and is then held at
		/// 3000, so the thresholds are 35000→7, 30000→6, 27000→5, 24000→4, 21000→3 and 18000→2,
		/// with anything lower giving 1. For example, a score of 28000 fails 35000 and 30000,
		/// passes 27000 and returns 5.
		/// </summary>
		public int GetRankIndex( int score )
		{
			int borderWidth = 5000;
			int borderStart = 35000;
			int rankIndex = 7;
			while( true )
			{
				// The loop only ends here, so the threshold keeps moving down until it reaches the
				// score, even after the rank has hit 1.
				if ( borderStart <= score ) break;
				// Clamps the rank at 1, so scores far below 18000 still return 1 instead of zero
				// or a negative rank.
				if ( rankIndex > 1 ) rankIndex--;
				borderStart -= borderWidth;
				// Halving 5000 gives 2500, which the next line raises to 3000. Every later gap is
				// therefore 3000.
				borderWidth /= 2;
				if ( borderWidth < 3000 ) borderWidth = 3000;
			}
			return rankIndex;
		}
		
		
		/// <summary>
		/// Starts the cave view and puts the player in flying state at 130, 250 with the normal
		/// vernier. This sets the scene before the first mission step runs.
		/// </summary>
		public void Initalize()
		{
			view.CaveStart();
			player.SetState( PlayerState.Fly );
			player.SetVernierStatus( Vernier.Status.Normal );
			player.SetPosition( 130, 250 );
		}
		
		
		/// <summary>
		/// Restores HP, reloads weapons with these fixed arguments, then hands control to the
		/// player. It is the second entry in the list, right after the music starts, so control
		/// arrives before the first wait.
		/// </summary>
		private MissionProcessResult Mission_Reload( int missionFrameCounter, ScenePlay.Status status )
		{
			stage.PlayerHpRecover();
			player.WeaponReload( 1500, 60, 60, 38 );
			
			stage.PlayerControlIn();
			return MissionProcessResult.Finish;
		}
		
		
		/// <summary>
		/// Plays the area track in normal mode and finishes in one call.
		/// </summary>
		private MissionProcessResult Mission_MusicStart( int missionFrameCounter, ScenePlay.Status status )
		{
			container.Bgm.SetPlayMode( BgmController.PlayMode.Normal, 1 );
			container.Bgm.Play( BgmController.MusicType.Area4 );
			return MissionProcessResult.Finish;
		}
		/// <summary>
		/// Switches to the boss track. In the list it comes after the fade-out and two 60-frame
		/// waits, so the area music has faded before it starts.
		/// </summary>
		private MissionProcessResult Mission_MusicBossStart( int missionFrameCounter, ScenePlay.Status status )
		{
			container.Bgm.SetPlayMode( BgmController.PlayMode.Normal, 1 );
			container.Bgm.Play( BgmController.MusicType.Boss );
			return MissionProcessResult.Finish;
		}
		/// <summary>
		/// Only sets a fade-out mode with 90 as its parameter and does not stop the music directly.
		/// The list uses it before the boss and again during the exit cutscene.
		/// </summary>
		private MissionProcessResult Mission_MusicFadeOut( int missionFrameCounter, ScenePlay.Status status )
		{
			container.Bgm.SetPlayMode( BgmController.PlayMode.FadeOut, 90 );
			return MissionProcessResult.Finish;
		}
		
		
		/// <summary>
		/// Reports the clear to the scene listener and takes control away from the player. The
		/// following Mission_SleepForClearFinish then waits on the resulting scene status.
		/// </summary>
		private MissionProcessResult Mission_Clear( int missionFrameCounter, ScenePlay.Status status )
		{
			scenePlay.AreaClear();
			stage.PlayerControlOut();
			return MissionProcessResult.Finish;
		}
		/// <summary>
		/// Returns Contine for as long as the scene status is Clear. The lift cutscene after it
		/// therefore cannot begin until the scene moves out of Clear.
		/// </summary>
		private MissionProcessResult Mission_SleepForClearFinish( int missionFrameCounter, ScenePlay.Status status )
		{
			if ( status == ScenePlay.Status.Clear ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}
		/// <summary>
		/// The last entry in the list; it tells the scene listener the area is over.
		/// </summary>
		private MissionProcessResult Mission_Finish( int missionFrameCounter, ScenePlay.Status status )
		{
			scenePlay.AreaFinish();
			return MissionProcessResult.Finish;
		}
		
		
		private MissionProcessResult Mission_CaveStart( int missionFrameCounter, ScenePlay.Status status )
		{
			view.CaveStart();
			return MissionProcessResult.Finish;
		}
		/// <summary>
		/// Breaks the cave view and sends the player toward the ground with the break vernier. It
		/// follows the boss spawn and precedes a MissionSleep_Enemy0, so the boss fight plays out
		/// in this state.
		/// </summary>
		private MissionProcessResult Mission_FlyToGrand( int missionFrameCounter, ScenePlay.Status status )
		{
			view.CaveBreak();
			player.SetState( PlayerState.FlyToGrand );
			player.ChangeVernierStatus( Vernier.Status.BreakVernier );
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult Mission_CaveAccele( int missionFrameCounter, ScenePlay.Status status )
		{
			view.CaveAccele();
			player.SetState( PlayerState.Fly );
			player.SetTargetFlyerY( 150 );
			return MissionProcessResult.Finish;
		}
		/// <summary>
		/// The first of the exit steps. The list runs CaveToLift, SpeedDown, Stop, LiftStandUp and
		/// LiftUp with waits between them. Each step changes both the player state and the vernier,
		/// so their order moves the player from high-speed flight to slowing, then standing, then
		/// riding the lift.
		/// </summary>
		private MissionProcessResult Mission_CaveToLift( int missionFrameCounter, ScenePlay.Status status )
		{
			view.CaveToLift();
			player.SetState( PlayerState.Fly );
			player.ChangeVernierStatus( Vernier.Status.HighVernier );
			return MissionProcessResult.Finish;
		}
		/// <summary>
		/// Slows the player and switches to the break vernier; the view is left as CaveToLift set
		/// it.
		/// </summary>
		private MissionProcessResult Mission_CaveToLiftSpeedDown( int missionFrameCounter, ScenePlay.Status status )
		{
			player.SetState( PlayerState.SlowDown );
			player.ChangeVernierStatus( Vernier.Status.BreakVernier );
			return MissionProcessResult.Finish;
		}
		/// <summary>
		/// Stands the player and closes the vernier, ready for the lift.
		/// </summary>
		private MissionProcessResult Mission_CaveToLiftStop( int missionFrameCounter, ScenePlay.Status status )
		{
			player.SetState( PlayerState.Stand );
			player.ChangeVernierStatus( Vernier.Status.Close );
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult Mission_LiftStandUp( int missionFrameCounter, ScenePlay.Status status )
		{
			// Clears the environment's ground object before the player and view switch to the lift
			// stand-up animation.
			view.Environment.Grand = null;
			player.SetState( PlayerState.LiftStandUp );
			view.LiftStandUp();
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult Mission_LiftUp( int missionFrameCounter, ScenePlay.Status status )
		{
			view.LiftUp();
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult Mission_CaveOutShadowStart( int missionFrameCounter, ScenePlay.Status status )
		{
			// Starts the cave-exit shadow. Mission_CaveOutShadowDown runs 30 frames later in the
			// list, together with the final music fade.
			view.CaveOutShadowStart();
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult Mission_CaveOutShadowDown( int missionFrameCounter, ScenePlay.Status status )
		{
			view.CaveOutShadowDown();
			return MissionProcessResult.Finish;
		}
		
		
		/// <summary>
		/// Holds the sequence while the stage reports any live enemy, so spawns that return Finish
		/// at once are still waited for here.
		/// </summary>
		private MissionProcessResult MissionSleep_Enemy0( int missionFrameCounter, ScenePlay.Status status )
		{
			if ( stage.EnemysCount > 0 ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}
		/// <summary>
		/// Holds while the stage's combo is active. In the list it always follows an enemy-count
		/// wait, so a wave counts as finished only when both conditions clear.
		/// </summary>
		private MissionProcessResult MissionSleep_ComboStop( int missionFrameCounter, ScenePlay.Status status )
		{
			if ( stage.ComboActive ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}
		/// <summary>
		/// Each MissionSleep_NFrame handler returns Contine until the supplied counter reaches N.
		/// The counter is used as given, so the wait length depends on how the caller advances it.
		/// </summary>
		private MissionProcessResult MissionSleep_10Frame( int missionFrameCounter, ScenePlay.Status status )
		{
			if ( missionFrameCounter < 10 ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult MissionSleep_20Frame( int missionFrameCounter, ScenePlay.Status status )
		{
			if ( missionFrameCounter < 20 ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult MissionSleep_30Frame( int missionFrameCounter, ScenePlay.Status status )
		{
			if ( missionFrameCounter < 30 ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult MissionSleep_60Frame( int missionFrameCounter, ScenePlay.Status status )
		{
			if ( missionFrameCounter < 60 ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult MissionSleep_120Frame( int missionFrameCounter, ScenePlay.Status status )
		{
			if ( missionFrameCounter < 120 ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}
		
		
		/// <summary>
		/// Spawns one ground-emerging enemy at a random x from container.Random.Get(250, 450) and y
		/// 450. Unlike most spawners, it adds no EnemyReviseX.
		/// </summary>
		private MissionProcessResult EnemyE02_GrandOutNear( int missionFrameCounter, ScenePlay.Status status )
		{
			stage.CreateEnemy( new EnemyE02_GrandOut( container, container.Random.Get( 250, 450 ), 450, stage, player ) );
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult EnemyE02_GrandOutFar( int missionFrameCounter, ScenePlay.Status status )
		{
			stage.CreateEnemy( new EnemyE02_GrandOut( container, container.Random.Get( 450, 650 ), 450, stage, player ) );
			return MissionProcessResult.Finish;
		}
		/// <summary>
		/// The P06 is created first so the barrier spawned after it can be given a reference to it.
		/// Both are registered with the stage.
		/// </summary>
		private MissionProcessResult EnemyP06( int missionFrameCounter, ScenePlay.Status status )
		{
			Enemy.Enemy enemy = new EnemyP06( container, 700 + container.EnemyReviseX, -50, stage, player );
			stage.CreateEnemy( enemy );
			stage.CreateEnemy( new EnemyBarrier( container, stage, player, enemy ) );
			return MissionProcessResult.Finish;
		}
		/// <summary>
		/// A carrier enemy is created and registered, then passed to the crystal ball, which
		/// appears above the screen at y -100 and a random x from 500 to 800. Each call adds two
		/// enemies to the stage count.
		/// </summary>
		private MissionProcessResult EnemyCristalBall( int missionFrameCounter, ScenePlay.Status status )
		{
			EnemyE02_Carry carry = new EnemyE02_Carry( container, stage, player );
			stage.CreateEnemy( carry );
			stage.CreateEnemy( new EnemyCristalBall( container, container.Random.Get( 500, 800 ), -100, stage, player, carry ) );
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult EnemyP03Tank_CaryP01( int missionFrameCounter, ScenePlay.Status status )
		{
			EnemyP01_Carry carry = new EnemyP01_Carry( container, stage, player );
			stage.CreateEnemy( carry );
			stage.CreateEnemy( new EnemyP03_Tank( container, 865 + container.EnemyReviseX, 410, stage, player, carry ) );
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult EnemyP01_DownNear( int missionFrameCounter, ScenePlay.Status status )
		{
			stage.CreateEnemy( new EnemyP01( container, 300 + container.EnemyReviseX, -40, stage, player, EnemyP01.Status.Down ) );
			stage.CreateEnemy( new EnemyP01( container, 250 + container.EnemyReviseX, 0, stage, player, EnemyP01.Status.Down ) );
			stage.CreateEnemy( new EnemyP01( container, 275 + container.EnemyReviseX, -80, stage, player, EnemyP01.Status.Down ) );
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult EnemyP03NapalmTank( int missionFrameCounter, ScenePlay.Status status )
		{
			stage.CreateEnemy( new EnemyP03_Napalm_Tank( container, 830, 410, stage, player ) );
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult EnemyP03GunTank( int missionFrameCounter, ScenePlay.Status status )
		{
			stage.CreateEnemy( new EnemyP03_Gun_Tank( container, 830 + container.EnemyReviseX, 410, stage, player ) );
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult EnemyP03CanonTank( int missionFrameCounter, ScenePlay.Status status )
		{
			stage.CreateEnemy( new EnemyP03_Canon_Tank( container, 830 + container.EnemyReviseX, 410, stage, player ) );
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult EnemyP03MissileTank_Carrier( int missionFrameCounter, ScenePlay.Status status )
		{
			stage.CreateEnemy( new EnemyP03_Missile_Tank( container, 830 + container.EnemyReviseX, 410, stage, player ) );
			return MissionProcessResult.Finish;
		}
		/// <summary>
		/// Runs until the counter reaches 450 and spawns three kinds of enemy on separate
		/// schedules. It occupies the list alone between a 60-frame wait and the centre M01.
		/// </summary>
		private MissionProcessResult EnemyP03MissileTank_NapalmTrain( int missionFrameCounter, ScenePlay.Status status )
		{
			// At every multiple of 45, tanks alternate on the quotient's parity. Counters 0, 90,
			// 180 and so on give napalm tanks, and 45, 135 and so on give plain tanks with no
			// carrier. At 450 the quotient is 10, so a last napalm tank spawns before Finish.
			if ( missionFrameCounter % 45 == 0 )
			{
				if ( missionFrameCounter / 45 % 2 == 0 )
					stage.CreateEnemy( new EnemyP03_Napalm_Tank( container, 860 + container.EnemyReviseX, 410, stage, player ) );
				else
					stage.CreateEnemy( new EnemyP03_Tank( container, 860 + container.EnemyReviseX, 410, stage, player, null ) );
			}
			// A single column of three E01 at y 140, 240 and 340 appears once, at counter 20.
			if ( missionFrameCounter == 20 )
			{
				stage.CreateEnemy( new EnemyE01( container, 800 + container.EnemyReviseX, 140, stage, player ) );
				stage.CreateEnemy( new EnemyE01( container, 800 + container.EnemyReviseX, 240, stage, player ) );
				stage.CreateEnemy( new EnemyE01( container, 800 + container.EnemyReviseX, 340, stage, player ) );
			}
			// One P01 appears at 120, 240 and 360. The check for greater than 0 excludes counter
			// 0, and the check for below 450 excludes 480 and beyond.
			if ( missionFrameCounter > 0 && missionFrameCounter % 120 == 0 && missionFrameCounter < 450 )
			{
				stage.CreateEnemy( new EnemyP01( container, 800 + container.EnemyReviseX, 240, stage, player ) );
			}
			// The counter checks above run before this test, so at 450 the spawns for that value
			// still happen on the final call.
			if ( missionFrameCounter < 450 ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}
		
		
		private MissionProcessResult EnemyM01( int missionFrameCounter, ScenePlay.Status status )
		{
			stage.CreateEnemy( new EnemyM01( container, 800 + container.EnemyReviseX, 140, stage, player ) );
			stage.CreateEnemy( new EnemyM01( container, 800 + container.EnemyReviseX, 340, stage, player ) );
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult EnemyM01_Single_Center( int missionFrameCounter, ScenePlay.Status status )
		{
			stage.CreateEnemy( new EnemyM01( container, 800 + container.EnemyReviseX, 240, stage, player ) );
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult EnemyM01_Down( int missionFrameCounter, ScenePlay.Status status )
		{
			stage.CreateEnemy( new EnemyM01( container, 800 + container.EnemyReviseX, 340, stage, player ) );
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult EnemyP02( int missionFrameCounter, ScenePlay.Status status )
		{
			if ( missionFrameCounter == 0 )
			{
				stage.CreateEnemy( new EnemyP02_Up( container, 800 + container.EnemyReviseX, 140, stage, player ) );
				stage.CreateEnemy( new EnemyP02_Down( container, 800 + container.EnemyReviseX, 340, stage, player ) );
			}
			else if ( missionFrameCounter % 20 == 0 )
			{
				stage.CreateEnemy( new EnemyP02_Up( container, 800 + container.EnemyReviseX, 140 - 20 * missionFrameCounter / 20, stage, player ) );
				stage.CreateEnemy( new EnemyP02_Down( container, 800 + container.EnemyReviseX, 340 + 20 * missionFrameCounter / 20, stage, player ) );
			}
			if ( missionFrameCounter < 40 ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult EnemyP02UpLine( int missionFrameCounter, ScenePlay.Status status )
		{
			if ( missionFrameCounter % 30 == 0 )
			{
				stage.CreateEnemy( new EnemyP02_Up( container, 800, 140, stage, player ) );
			}
			if ( missionFrameCounter < 60 ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult EnemyP02DownLine( int missionFrameCounter, ScenePlay.Status status )
		{
			if ( missionFrameCounter % 30 == 0 )
			{
				stage.CreateEnemy( new EnemyP02_Down( container, 800 + container.EnemyReviseX, 340, stage, player ) );
			}
			if ( missionFrameCounter < 60 ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}
		
		
		/// <summary>
		/// Spawns the boss far to the right at 1550 plus EnemyReviseX, passing the stage's rocket
		/// bullet manager. Initalize is called only after the boss has been registered with the
		/// stage.
		/// </summary>
		private MissionProcessResult EnemyBoss( int missionFrameCounter, ScenePlay.Status status )
		{
			EnemyB04 enemy = new EnemyB04( container, 1550 + container.EnemyReviseX, 435, stage, player, stage.RocketBulletManager );
			stage.CreateEnemy( enemy );
			enemy.Initalize();
			return MissionProcessResult.Finish;
		}
		
		
		private MissionProcessResult EnemyE01_5Wing( int missionFrameCounter, ScenePlay.Status status )
		{
			if ( missionFrameCounter == 30 ) stage.CreateEnemy( new EnemyE01( container, 800 + container.EnemyReviseX, 240, stage, player ) );
			if ( missionFrameCounter == 60 )
			{
				stage.CreateEnemy( new EnemyE01( container, 1000 + container.EnemyReviseX, 160, stage, player ) );
				stage.CreateEnemy( new EnemyE01( container, 1000 + container.EnemyReviseX, 320, stage, player ) );
			}
			if ( missionFrameCounter == 90 )
			{
				stage.CreateEnemy( new EnemyE01( container, 1200 + container.EnemyReviseX, 80, stage, player ) );
				stage.CreateEnemy( new EnemyE01( container, 1200 + container.EnemyReviseX, 400, stage, player ) );
			}
			if ( missionFrameCounter < 90 ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}
		/// <summary>
		/// With count 3, the handler finishes at 90. Because the spawn check runs first, counters
		/// 0, 30, 60 and 90 each add one E01 at y 100, four in all; LineDown does the same at y
		/// 380.
		/// </summary>
		private MissionProcessResult EnemyE01_LineUp( int missionFrameCounter, ScenePlay.Status status )
		{
			int count = 3;
			float y = 100;
			if ( missionFrameCounter % 30 == 0 )
			{
				stage.CreateEnemy( new EnemyE01( container, 800 + container.EnemyReviseX, y, stage, player ) );
			}
			if ( missionFrameCounter < 30 * count ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult EnemyE01_LineDown( int missionFrameCounter, ScenePlay.Status status )
		{
			int count = 3;
			float y = 380;
			if ( missionFrameCounter % 30 == 0 )
			{
				stage.CreateEnemy( new EnemyE01( container, 800 + container.EnemyReviseX, y, stage, player ) );
			}
			if ( missionFrameCounter < 30 * count ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}
		/// <summary>
		/// Counter 0 places two E01 at y 140 and 340. At each multiple of 20, 20 * c / 20 equals c,
		/// so four more spread outward from both points. Counter 20 gives 120, 160, 320 and 360,
		/// and counter 60 gives 80, 200, 280 and 400. The total is 14 enemies.
		/// </summary>
		private MissionProcessResult EnemyE01_Triangle( int missionFrameCounter, ScenePlay.Status status )
		{
			if ( missionFrameCounter == 0 )
			{
				stage.CreateEnemy( new EnemyE01( container, 800 + container.EnemyReviseX, 140, stage, player ) );
				stage.CreateEnemy( new EnemyE01( container, 800 + container.EnemyReviseX, 340, stage, player ) );
			}
			else if ( missionFrameCounter % 20 == 0 )
			{
				stage.CreateEnemy( new EnemyE01( container, 800 + container.EnemyReviseX, 140 - 20 * missionFrameCounter / 20, stage, player ) );
				stage.CreateEnemy( new EnemyE01( container, 800 + container.EnemyReviseX, 140 + 20 * missionFrameCounter / 20, stage, player ) );
				stage.CreateEnemy( new EnemyE01( container, 800 + container.EnemyReviseX, 340 - 20 * missionFrameCounter / 20, stage, player ) );
				stage.CreateEnemy( new EnemyE01( container, 800 + container.EnemyReviseX, 340 + 20 * missionFrameCounter / 20, stage, player ) );
			}
			if ( missionFrameCounter < 60 ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}
		/// <summary>
		/// Every 15 counts, one E01 drops from y -50 at a random x between 300 and 600 in
		/// forward-down mode. Counters 0 through 90 give seven enemies. MultiDownFar uses x from
		/// 600 to 800 instead.
		/// </summary>
		private MissionProcessResult EnemyE01_MultiDownNear( int missionFrameCounter, ScenePlay.Status status )
		{
			if ( missionFrameCounter % 15 == 0 )
			{
				stage.CreateEnemy( new EnemyE01( container, container.Random.Get( 300, 600 ), -50, stage, player, EnemyE01.Status.ForwardDown ) );
			}
			if ( missionFrameCounter < 90 ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult EnemyE01_MultiDownFar( int missionFrameCounter, ScenePlay.Status status )
		{
			if ( missionFrameCounter % 15 == 0 )
			{
				stage.CreateEnemy( new EnemyE01( container, container.Random.Get( 600, 800 ), -50, stage, player, EnemyE01.Status.ForwardDown ) );
			}
			if ( missionFrameCounter < 90 ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}
		/// <summary>
		/// One ground E01 appears at 850, 340 for each multiple of 10 up to 50, six in all.
		/// RandomJump is identical except that it passes the Accele_RandomJump status.
		/// </summary>
		private MissionProcessResult EnemyE01Grand_Accele( int missionFrameCounter, ScenePlay.Status status )
		{
			if ( missionFrameCounter % 10 == 0 )
			{
				stage.CreateEnemy( new EnemyE01_Grand( container, 850 + container.EnemyReviseX, 340, stage, player ) );
			}
			if ( missionFrameCounter < 50 ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult EnemyE01Grand_RandomJump( int missionFrameCounter, ScenePlay.Status status )
		{
			if ( missionFrameCounter % 10 == 0 )
			{
				stage.CreateEnemy( new EnemyE01_Grand( container, 850 + container.EnemyReviseX, 340, stage, player, EnemyE01_Grand.Status.Accele_RandomJump ) );
			}
			if ( missionFrameCounter < 50 ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}
		/// <summary>
		/// A single P01 at mid-height. It is the first enemy in the list, after three 60-frame
		/// waits.
		/// </summary>
		private MissionProcessResult EnemyP01One( int missionFrameCounter, ScenePlay.Status status )
		{
			stage.CreateEnemy( new EnemyP01( container, 800 + container.EnemyReviseX, 240, stage, player ) );
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult EnemyP01Dobuley( int missionFrameCounter, ScenePlay.Status status )
		{
			stage.CreateEnemy( new EnemyP01( container, 800 + container.EnemyReviseX, 140, stage, player ) );
			stage.CreateEnemy( new EnemyP01( container, 800 + container.EnemyReviseX, 340, stage, player ) );
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult EnemyE03_Single( int missionFrameCounter, ScenePlay.Status status )
		{
			stage.CreateEnemy( new EnemyE03( container, 800 + container.EnemyReviseX, 240, stage, player, EnemyE03.Status.In ) );
			return MissionProcessResult.Finish;
		}
		/// <summary>
		/// Two E03 enter at y 140 and 340 in In mode. They are used twice in the list, once beside
		/// the opening spawns and once after the last crystal ball.
		/// </summary>
		private MissionProcessResult EnemyE03_Double( int missionFrameCounter, ScenePlay.Status status )
		{
			stage.CreateEnemy( new EnemyE03( container, 800 + container.EnemyReviseX, 140, stage, player, EnemyE03.Status.In ) );
			stage.CreateEnemy( new EnemyE03( container, 800 + container.EnemyReviseX, 340, stage, player, EnemyE03.Status.In ) );
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult EnemyE03_SingleDownCourse( int missionFrameCounter, ScenePlay.Status status )
		{
			stage.CreateEnemy( new EnemyE03( container, 800 + container.EnemyReviseX, 450, stage, player, EnemyE03.Status.In ) );
			return MissionProcessResult.Finish;
		}
		private MissionProcessResult EnemyE03_SingleDownIn( int missionFrameCounter, ScenePlay.Status status )
		{
			stage.CreateEnemy( new EnemyE03( container, 650 + container.EnemyReviseX, -100, stage, player, EnemyE03.Status.DownIn ) );
			return MissionProcessResult.Finish;
		}
		/// <summary>
		/// Counters 0, 60 and 120 each drop one E03 from y -100. Its x is 350 plus 170 for each
		/// step, giving 350, 520 and 690 plus EnemyReviseX. Finish comes at 120, after the third
		/// spawn.
		/// </summary>
		private MissionProcessResult EnemyE03_TripleDownIn( int missionFrameCounter, ScenePlay.Status status )
		{
			if ( missionFrameCounter % 60 == 0 )
			{
				stage.CreateEnemy( new EnemyE03( container, 350 + container.EnemyReviseX + (170 * (missionFrameCounter / 60)), -100, stage, player, EnemyE03.Status.DownIn ) );
			}
			if ( missionFrameCounter < 120 ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}
	}
}

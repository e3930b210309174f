/*
 * Plays the hard version of the second area as a scripted series of mission handlers. The
 * constructor fills missionProcessList in play order: refill and music, enemy waves mixed with
 * waits, lighting changes, a boss, then clear handling and a return to the start point. Every
 * handler takes a frame counter and the scene status and returns Contine or Finish. One-shot
 * handlers act and return Finish at once, while waits and staggered spawns return Contine until a
 * counter limit or an empty enemy count is reached. All handlers share the container, stage, view,
 * player and listener stored by the constructor, and GetRankIndex turns a score into a rank.
 */
using IrisiumApp.Container;
using IrisiumApp.Player;
using IrisiumApp.Scene;
using IrisiumApp.Enemy;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core;
using MissionProcessHandler = IrisiumApp.Stage.Stage.MissionProcessHandler;
using MissionProcessResult = IrisiumApp.Stage.Stage.MissionProcessResult;

namespace IrisiumApp.Stage.Area
{
    /// <summary>
    /// Keeps no index or timer of its own: progress through the mission list and the frame counter
    /// handed to each handler come from whatever walks missionProcessList.
    /// </summary>
    public class Area02_Hard : IArea
    {
		/// <summary>
		/// Source of the music controller and of EnemyReviseX, which every spawn handler adds to
		/// its x coordinate.
		/// </summary>
		GameContainer container;
		Stage stage;
		/// <summary>
		/// Taken from stage.View in the constructor; the handlers use it for the sky, lighting,
		/// cloud and highway changes.
		/// </summary>
		View.ViewManager view;
		Player.Player player;
		/// <summary>
		/// Receives AreaClear from Mission_Clear and AreaFinish from Mission_Finish.
		/// </summary>
		IScenePlayListener scenePlay;

        /// <summary>
        /// Handlers in the order they are meant to run; only the constructor sets it, because the
        /// setter is private.
        /// </summary>
        public Stage.MissionProcessHandler[] missionProcessList { get; private set; }
		/// <summary>
		/// Fixed at 4 * 60 = 240; the unit is not set in this class.
		/// </summary>
		public int ClearTargetTime { get { return 4 * 60; } }

        /// <summary>
        /// Counts down from rank 7 with a falling score threshold and returns the first rank whose
        /// threshold the score meets. Trace: the thresholds come out as 25000 for 7, 21000 for 6,
        /// 19000 for 5, 17000 for 4, 15000 for 3, 13000 for 2 and 11000 for 1. A score of 18000
        /// fails 25000, 21000 and 19000 and returns 4 at 17000. For any score of zero or more, the
        /// result is between 1 and 7.
        /// </summary>
        public int GetRankIndex(int score)
        {
            int scoreOffset = 4000;
            int targetScrore = 25000;
            int rankIndex = 7;

            while (true)
            {
                if (score >= targetScrore) return rankIndex;

                // Rank 1 is the floor. Below 11000 the loop keeps lowering the threshold by 2000
                // while the rank stays 1, so a score of 0 returns 1 once the threshold reaches
                // -1000.
                if (rankIndex > 1) rankIndex--;
                targetScrore -= scoreOffset; //基本のスコアを下げる
                scoreOffset /= 2;	//下げ幅を縮め、getRankIndex()の最低値を下げる

                // The offset halves from 4000 to 2000 after the first step, and this clamp keeps
                // it at 2000 from then on. That is why only the first drop is 4000.
                if (scoreOffset < 2000) scoreOffset = 2000;
            }
        }

        /// <summary>
        /// Stores the shared references, then builds the mission list. The list entries are method
        /// groups bound to this instance, so they act on the fields set just above.
        /// </summary>
        public Area02_Hard(GameContainer container, Stage stage, IScenePlayListener scenePlay)
        {
            this.container = container;
            this.stage = stage;
            // View and player are read from the stage once here; the handlers use these copies of
            // the references rather than asking the stage again.
            this.view = stage.View;
            this.player = stage.Player;
            this.scenePlay = scenePlay;

            // Order matters: every sleep entry delays the next spawn, and MissionSleep_Enemy0
            // holds the script until the previous waves are gone. The list ends with clear, the
            // wait on the clear status, the pre-departure moves, the fade-out and the return to
            // the start point, then Mission_Finish last.
            this.missionProcessList = new MissionProcessHandler[]{

				Mission_Reload,					// 残弾リロード
				Mission_MusicStart,				// BGM開始
				MissionSleep_60Frame,
				
				Mission_ToEvening,				// 夕焼け

				EnemyP01One,					//敵太陽
				EnemyE01_DoubleLine,			//敵列車
				MissionSleep_60Frame,
				EnemyM01_Top, 					//敵中2
				MissionSleep_Enemy0,			
				MissionSleep_60Frame,
				EnemyE03_SingleDownCourse,		//敵8
				MissionSleep_60Frame,
				EnemyE01_RifleLineFarUp,		//敵ライン1
				MissionSleep_Enemy0,			
				EnemyM01_Center, 				//敵中1
				MissionSleep_30Frame,
				EnemyE01_RifleLineFarDown,		//敵ライン2
				MissionSleep_Enemy0,			
				EnemyE03_Double,				//敵9
				MissionSleep_Enemy0,			
				EnemyP02_DoubleLine,			//敵太陽二列
				MissionSleep_30Frame,			
				MissionSleep_Enemy0,			
				MissionSleep_Enemy0,			
				Mission_SeaAndCoundDown,		//空下がる
				EnemyP01One,					//敵太陽
				EnemyE01_LineDown,				//敵列車
				EnemyP01One,					//敵太陽
				EnemyE01_LineUp,				//敵列車
				EnemyE03_Single,				//敵単チェイサー
				MissionSleep_Enemy0,			
				MissionSleep_60Frame,			
				EnemyP01Dobuley,				//敵太陽
				EnemyE01_DoubleLine,			//敵列車
				MissionSleep_Enemy0,			
				MissionSleep_30Frame,			
				EnemyE03_SingleDownIn,			//敵10
				MissionSleep_120Frame,			
				EnemyE03_SingleUpIn,			//敵11
				MissionSleep_120Frame,			
				EnemyM01_Double,				//敵中2
				MissionSleep_Enemy0,		
				
				Mission_ToNight,				// 夜に
				
				EnemyE01_RifleLineFarDown,		//敵ライン2
				MissionSleep_30Frame,			
				EnemyE01_RifleLineNearUp,		//敵ライン3
				MissionSleep_30Frame,			
				EnemyE01_RifleLineNearDown,		//敵ライン4
				MissionSleep_30Frame,			
				EnemyE01_RifleLineFarUp,		//敵ライン1
				MissionSleep_Enemy0,			
				EnemyE03_SingleUpIn,			//敵10
				EnemyE03_SingleDownIn,			//敵11
				MissionSleep_60Frame,					
				EnemyE01_VerticalLine,			//敵クロス風
				MissionSleep_30Frame,			
				MissionSleep_60Frame,			
				EnemyE03_Single,				//敵単チェイサー
				MissionSleep_Enemy0,			
				EnemyE03_SingleUpCourse,		//敵9
				EnemyE03_SingleDownCourse,		//敵8
				MissionSleep_Enemy0,			
				EnemyP01GuardTop,				//敵太陽2
				EnemyP01GuardBottom,			//敵太陽2
				MissionSleep_60Frame,			
				EnemyE03_Double,				//敵9
				MissionSleep_Enemy0,			
				EnemyE01_DoubleLine,			//敵列車
				MissionSleep_60Frame,			
				EnemyP01_UpDownNearCross,		//敵太陽クロス
				MissionSleep_60Frame,			
				EnemyE03_Double,				//敵9
				MissionSleep_60Frame,			
				EnemyM01_Double_MiddleRenge,	//敵中2
				MissionSleep_Enemy0,			

				Mission_MusicFadeOut,			// BGMフェードアウト
				MissionSleep_60Frame,
				MissionSleep_60Frame,
				Mission_MusicBossStart,			// BGM開始
				MissionSleep_60Frame,
				MissionSleep_60Frame,

				EnemyB02,						//敵ボス
				MissionSleep_Enemy0,		
				MissionSleep_60Frame,			
				MissionSleep_60Frame,			

				Mission_Clear,					// クリアフラグon
				Mission_SleepForClearFinish,	// クリア時間の待機
				MissionSleep_60Frame,			
				Mission_HighVernierForNextStage,// 出撃準備!
				MissionSleep_60Frame,			
				Mission_HighwayChangeToUp,		// 出撃準備!
				MissionSleep_60Frame,
				Mission_MusicFadeOut,			// BGMフェードアウト
				MissionSleep_60Frame,
				MissionSleep_60Frame,
				Mission_PlayerToDefaultPoint,	// プレイヤー戦闘開始点へ移動
				Mission_Finish,					// エリア終了
			};
        }

		/// <summary>
		/// Puts the player at (130, 250) with normal verniers. Mission_PlayerToDefaultPoint flies
		/// the player back to this same point at the end of the area.
		/// </summary>
		public void Initalize()
		{
			view.SkyRunStart();
			player.SetVernierStatus( Player.Vernier.Status.Normal );
			player.SetPosition( 130, 250 );
		}

		#region [Mission]

		// 全弾のリロード
		MissionProcessResult Mission_Reload(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Sets every weapon's ammunition to fixed amounts: 1200 machine-gun rounds, 50 shotgun
			// shells, 50 rifle rounds and 34 rockets.
			player.WeaponReload( machinegunBulletCount: 1200, shotgunBulletCount: 50, rifleBulletCount: 50, rocketBulletCount: 34 );
			stage.PlayerHpRecover();
			// Control is given back only after ammunition and HP are restored, all in the same
			// call.
			stage.PlayerControlIn();
			return MissionProcessResult.Finish;
		}

		// BGM再生開始
		MissionProcessResult Mission_MusicStart(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Normal play mode with the value 1 is set before the area track starts.
			container.Bgm.SetPlayMode( BgmController.PlayMode.Normal, 1 );
			container.Bgm.Play( BgmController.MusicType.Area2 );
			return MissionProcessResult.Finish;
		}

		// BGM再生開始
		MissionProcessResult Mission_MusicBossStart(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Same mode setup as Mission_MusicStart, but starts the boss track; the list runs this
			// after a fade-out and two 60-frame waits.
			container.Bgm.SetPlayMode( BgmController.PlayMode.Normal, 1 );
			container.Bgm.Play( BgmController.MusicType.Boss );
			return MissionProcessResult.Finish;
		}

		// BGM暗転
		MissionProcessResult Mission_MusicFadeOut(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// The fade-out takes the value 90. The list follows it with waits, so the next track
			// does not start at once.
			container.Bgm.SetPlayMode( BgmController.PlayMode.FadeOut, 90 );
			return MissionProcessResult.Finish;
		}

		// ゲームシーンクリアフラグon
		MissionProcessResult Mission_Clear(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Raises the clear flag and takes control from the player.
			// Mission_SleepForClearFinish, next in the list, then holds until the scene leaves the
			// Clear status.
			scenePlay.AreaClear();
			stage.PlayerControlOut();
			return MissionProcessResult.Finish;
		}

		// ゲームシーンクリア終了
		MissionProcessResult Mission_SleepForClearFinish(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Keeps returning Contine for as long as the scene reports Clear; any other status
			// ends the wait.
			if(status == Scene.ScenePlay.Status.Clear) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}

		// エリア終了処理
		MissionProcessResult Mission_Finish(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Tells the scene that the area is over. It comes last in the list, after the player
			// has been sent back to the start point.
			scenePlay.AreaFinish();
			return MissionProcessResult.Finish;
		}

		// 昼方向へshaderを変更
		MissionProcessResult Mission_ChangeToSky(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			view.CloudChangeToSky();
			return MissionProcessResult.Finish;
		}

		// 下の道路が上昇
		MissionProcessResult Mission_HighwayChangeToUp(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Starts the highway rise and, in the same call, moves the player 60 down in y over a
			// frame value of 60, slowing on arrival.
			view.HighwayChangeToUp();
			player.SetFlyMoveTarget( x: player.X, y: player.Y + 60, type: Player.Player.FlyMoveType.ToSlow, frame: 1 * 60 );
			return MissionProcessResult.Finish;
		}

		// エリアシェーダーを夕焼けへ
		MissionProcessResult Mission_ToEvening(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			view.EnvironmentToEvening();
			return MissionProcessResult.Finish;
		}

		// 雲と下の道路が下がる
		MissionProcessResult Mission_SeaAndCoundDown(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			view.NightCloudAndSeaDown();
			return MissionProcessResult.Finish;
		}

		// ボス前の装備変更
		MissionProcessResult Mission_HighVernierForNextStage(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Switches to high verniers and moves the player 80 to the right over 50 frames. In
			// the list this comes right after the clear wait, before the highway rise.
			player.ChangeVernierStatus( Vernier.Status.HighVernier );
			player.SetFlyMoveTarget( x: player.X + 80, y: player.Y, type: Player.Player.FlyMoveType.ToSlow, frame: 50 );
			
			return MissionProcessResult.Finish;
		}

		// プレイヤーをゲームスタート地点へ
		MissionProcessResult Mission_PlayerToDefaultPoint(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Returns the verniers to normal and flies the player to (130, 250), the point
			// Initalize used, over 150 frames with the fast move type.
			player.ChangeVernierStatus( Vernier.Status.Normal );
			player.SetFlyMoveTarget( x: 130, y: 250, type: Player.Player.FlyMoveType.ToFast, frame: 150 );
			return MissionProcessResult.Finish;
		}

		// プレイヤー上昇
		MissionProcessResult Mission_PlayerShortUp(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Moves the player 50 right and 50 down in y from the current position over 60 frames.
			player.SetFlyMoveTarget( x: player.X + 50, y: player.Y + 50, type: Player.Player.FlyMoveType.ToSlow, frame: 1 * 60 );
			return MissionProcessResult.Finish;
		}

		// プレイヤー下降
		MissionProcessResult Mission_PlayerDown(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Sets break verniers, then moves the player 80 right and 80 down in y over 120
			// frames.
			player.SetVernierStatus( Vernier.Status.BreakVernier );
			player.SetFlyMoveTarget( x: player.X + 80, y: player.Y + 80, type: Player.Player.FlyMoveType.ToSlow, frame: 2 * 60 );
			return MissionProcessResult.Finish;
		}

		// エリアシェーダーを夜へ
		MissionProcessResult Mission_ToNight(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			view.EnvironmentToNight();
			return MissionProcessResult.Finish;
		}

		// 残り敵数待機
		MissionProcessResult MissionSleep_Enemy0(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Holds the script while any enemy is still counted by the stage, so the next wave
			// starts only after the field is empty. If the count is already zero, it ends on the
			// first call.
			if(stage.EnemysCount > 0) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}

		// 30待機
		MissionProcessResult MissionSleep_30Frame(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Returns Contine for counter values 0 to 29 and Finish once the counter reaches 30.
			if( missionFrameCounter < ( 30 ) ) return MissionProcessResult.Contine;
			else return MissionProcessResult.Finish;
		}

		// 60待機
		MissionProcessResult MissionSleep_60Frame(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Same pattern as the 30-frame wait with a limit of 60. The list often chains two of
			// these for a longer pause.
			if( missionFrameCounter < ( 60 ) ) return MissionProcessResult.Contine;
			else return MissionProcessResult.Finish;
		}

		// 120待機
		MissionProcessResult MissionSleep_120Frame(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Finishes once the counter reaches 120.
			if( missionFrameCounter < 120 ) return MissionProcessResult.Contine;
			else return MissionProcessResult.Finish;
		}

		// コンボが終わるまで待機
		MissionProcessResult MissionSleep_ComboStop(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Waits while the stage reports an active combo.
			if( stage.ComboActive == true ) return MissionProcessResult.Contine;
			else return MissionProcessResult.Finish;
		}
		
		// MIDDLE2体
		MissionProcessResult EnemyM01_Double(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Spawns a pair at the upper and lower lanes, y 140 and 340, both at x 800 plus the
			// offset.
			stage.CreateEnemy( new EnemyM01( container, 800 + container.EnemyReviseX, 140, stage, player ) );
			stage.CreateEnemy( new EnemyM01( container, 800 + container.EnemyReviseX, 340, stage, player ) );
			return MissionProcessResult.Finish;
		}
		
		// MIDDLE2体
		MissionProcessResult EnemyM01_Double_MiddleRenge(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Unlike the other M01 spawns, these start at x 400 from beyond the top edge (y -50,
			// DownIn) and the bottom edge (y 520, UpIn) rather than from the right.
			stage.CreateEnemy( new EnemyM01( container, 400 + container.EnemyReviseX, -50, stage, player, EnemyM01.Status.DownIn ) );
			stage.CreateEnemy( new EnemyM01( container, 400 + container.EnemyReviseX, 520, stage, player, EnemyM01.Status.UpIn ) );
			return MissionProcessResult.Finish;
		}

		// MIDDLEトップ
		MissionProcessResult EnemyM01_Top(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Single M01 in the upper lane at y 140; EnemyM01_Center and EnemyM01_Bottom use 240
			// and 340.
			stage.CreateEnemy( new EnemyM01( container, 800 + container.EnemyReviseX, 140, stage, player ) );
			return MissionProcessResult.Finish;
		}

		// MIDDLEセンター
		MissionProcessResult EnemyM01_Center(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			stage.CreateEnemy( new EnemyM01( container, 800 + container.EnemyReviseX, 240, stage, player ) );
			return MissionProcessResult.Finish;
		}
		
		// MIDDLEボトム
		MissionProcessResult EnemyM01_Bottom(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			stage.CreateEnemy( new EnemyM01( container, 800 + container.EnemyReviseX, 340, stage, player ) );
			return MissionProcessResult.Finish;
		}
		
		// E03単チェイサー
		MissionProcessResult EnemyE03_Single(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Single E03 entering from the right at mid-height, y 240, with the In status.
			stage.CreateEnemy( new EnemyE03( container, x: 800 + container.EnemyReviseX, y: 240, listener: stage, player: player, startStatus: EnemyE03.Status.In ) );
			return MissionProcessResult.Finish;
		}
		
		// E03チェイサー
		MissionProcessResult EnemyE03_Double(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Two E03 at y 140 and 340, created in the same call so they enter side by side.
			stage.CreateEnemy( new EnemyE03( container, x: 800 + container.EnemyReviseX, y: 140, listener: stage, player: player, startStatus: EnemyE03.Status.In ) );
			stage.CreateEnemy( new EnemyE03( container, x: 800 + container.EnemyReviseX, y: 340, listener: stage, player: player, startStatus: EnemyE03.Status.In ) );
			return MissionProcessResult.Finish;
		}
		
		// E03チェスコース1
		MissionProcessResult EnemyE03_SingleUpCourse(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// E03 entering near the top at y 45; EnemyE03_SingleDownCourse uses y 435 near the
			// bottom.
			stage.CreateEnemy( new EnemyE03( container, x: 800 + container.EnemyReviseX, y: 45, listener: stage, player: player, startStatus: EnemyE03.Status.In ) );
			return MissionProcessResult.Finish;
		}
		
		// E03チェスコース2
		MissionProcessResult EnemyE03_SingleDownCourse(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			stage.CreateEnemy( new EnemyE03( container, x: 800 + container.EnemyReviseX, y: 435, listener: stage, player: player, startStatus: EnemyE03.Status.In ) );
			return MissionProcessResult.Finish;
		}
		
		// E03チェスドップインu
		MissionProcessResult EnemyE03_SingleUpIn(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Starts below the screen at y 580 and x 650 with UpIn. EnemyE03_SingleDownIn mirrors
			// it from y -100 with DownIn.
			stage.CreateEnemy( new EnemyE03( container, x: 650 + container.EnemyReviseX, y: 580, listener: stage, player: player, startStatus: EnemyE03.Status.UpIn ) );
			return MissionProcessResult.Finish;
		}
		
		// E03チェスドップインd
		MissionProcessResult EnemyE03_SingleDownIn(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			stage.CreateEnemy( new EnemyE03( container, x: 650 + container.EnemyReviseX, y: -100, listener: stage, player: player, startStatus: EnemyE03.Status.DownIn ) );
			return MissionProcessResult.Finish;
		}
		
		// 太陽2体
		MissionProcessResult EnemyP02(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// At counter 0 it spawns one Up and one Down unit at y 140 and 340. At every later
			// multiple of 20 it spawns four units spread by the counter value, because 20 * c / 20
			// equals c. At counter 20 the y values are 120, 160, 320 and 360; at 60 they are 80,
			// 200, 280 and 400.
			if(missionFrameCounter == 0) 
			{
				stage.CreateEnemy( new EnemyP02_Up(container, 800 + container.EnemyReviseX, 140, stage, player) );
				stage.CreateEnemy( new EnemyP02_Down(container, 800 + container.EnemyReviseX, 340, stage, player) );
			}
			else if(missionFrameCounter % 20 == 0)
			{
				stage.CreateEnemy( new EnemyP02_Up( container, 800 + container.EnemyReviseX, 140 - ( 20 * missionFrameCounter / 20 ), stage, player ) );
				stage.CreateEnemy( new EnemyP02_Up( container, 800 + container.EnemyReviseX, 140 + ( 20 * missionFrameCounter / 20 ), stage, player ) );
				stage.CreateEnemy( new EnemyP02_Down( container, 800 + container.EnemyReviseX, 340 - ( 20 * missionFrameCounter / 20 ), stage, player ) );
				stage.CreateEnemy( new EnemyP02_Down( container, 800 + container.EnemyReviseX, 340 + ( 20 * missionFrameCounter / 20 ), stage, player ) );
			}

			// Finishes at counter 60, after the spawn at 60 has already run in the same call.
			if( missionFrameCounter < ( 60 ) ) return MissionProcessResult.Contine;
			else return MissionProcessResult.Finish;
		}
		
		// 太陽2体
		MissionProcessResult EnemyP02UpLine(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Spawns one Up unit at y 140 on each counter value that is a multiple of 20. With the
			// Finish at 60, a counter running from 0 gives four spawns, at 0, 20, 40 and 60.
			if(missionFrameCounter % 20 == 0)
			{
				stage.CreateEnemy( new EnemyP02_Up(container, 800 + container.EnemyReviseX, 140, stage, player) );
			}

			if( missionFrameCounter < ( 60 ) ) return MissionProcessResult.Contine;
			else return MissionProcessResult.Finish;
		}
		
		// 太陽2体
		MissionProcessResult EnemyP02DownLine(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Mirror of EnemyP02UpLine using Down units at y 340.
			if(missionFrameCounter % 20 == 0)
			{
				stage.CreateEnemy( new EnemyP02_Down(container, 800 + container.EnemyReviseX, 340, stage, player) );
			}

			if( missionFrameCounter < ( 60 ) ) return MissionProcessResult.Contine;
			else return MissionProcessResult.Finish;
		}

		// 太陽2列
		MissionProcessResult EnemyP02_DoubleLine(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Spawns an Up and Down pair at y 140 and 340 on every multiple of 20. A counter
			// running 0 to 60 yields four pairs, eight enemies in all.
			if(missionFrameCounter % 20 == 0)
			{
				stage.CreateEnemy( new EnemyP02_Up(container, 800 + container.EnemyReviseX, 140, stage, player) );
				stage.CreateEnemy( new EnemyP02_Down(container, 800 + container.EnemyReviseX, 340, stage, player) );
			}

			if( missionFrameCounter < ( 60 ) ) return MissionProcessResult.Contine;
			else return MissionProcessResult.Finish;
		}
		
		// ボス
		MissionProcessResult EnemyB02(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// The boss starts further right, at x 900, and Initalize is called only after the
			// stage has registered it.
			EnemyB02 enemy = new EnemyB02(container, 900 + container.EnemyReviseX, 240, this.stage, player );
			stage.CreateEnemy(enemy);
			enemy.Initalize();
			
			return MissionProcessResult.Finish;
		}

		// 波状
		MissionProcessResult EnemyE01_5Wing(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Builds a five-unit arrow over three counter steps: one at y 240 and x 800 at 30, two
			// at 160/320 and x 1000 at 60, and two at 80/400 and x 1200 at 90. It finishes on the
			// call at 90, after that spawn.
			if( missionFrameCounter == 30 ) stage.CreateEnemy( new EnemyE01( container, x: 800 + container.EnemyReviseX, y: 240, listener: stage, player: player ) );

			if( missionFrameCounter == 60 )
			{
				stage.CreateEnemy( new EnemyE01( container, x: 1000 + container.EnemyReviseX, y: 160, listener: stage, player: player ) );
				stage.CreateEnemy( new EnemyE01( container, x: 1000 + container.EnemyReviseX, y: 320, listener: stage, player: player ) );
			}

			if( missionFrameCounter == 90 )
			{
				stage.CreateEnemy( new EnemyE01( container, x: 1200 + container.EnemyReviseX, y: 80, listener: stage, player: player ) );
				stage.CreateEnemy( new EnemyE01( container, x: 1200 + container.EnemyReviseX, y: 400, listener: stage, player: player ) );
			}

			if( missionFrameCounter < 90 ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}

		// 波状クロス
		MissionProcessResult EnemyE01_UpDownCross(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Every 30 counts it spawns a falling unit from y -50 and a rising unit from y 520.
			// Both shift right by twice the counter, so at 150 the x values are 550 and 600 plus
			// the offset, and six pairs are spawned in all.
			if( missionFrameCounter % 30 == 0 )
			{
				stage.CreateEnemy( new EnemyE01( container, x: 250 + container.EnemyReviseX + ( 2 * missionFrameCounter ), y: -50, listener: stage, player: player, startStatus: EnemyE01.Status.Down ) );
				stage.CreateEnemy( new EnemyE01( container, x: 300 + container.EnemyReviseX + ( 2 * missionFrameCounter ), y: 520, listener: stage, player: player, startStatus: EnemyE01.Status.Up ) );

			}
			if( missionFrameCounter < 150 ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}
		
		// E01平行
		MissionProcessResult EnemyE01_RifleLineFarUp(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Five units in a slanted line falling from above: each step adds 70 to x and takes 20
			// from y, giving x 350 to 630 and y -50 to -130.
			stage.CreateEnemy( new EnemyE01( container, x: 350 + container.EnemyReviseX + ( 0 * 70 ), y: -50 - ( 0 * 20 ), listener: stage, player: player, startStatus: EnemyE01.Status.Down ) );
			stage.CreateEnemy( new EnemyE01( container, x: 350 + container.EnemyReviseX + ( 1 * 70 ), y: -50 - ( 1 * 20 ), listener: stage, player: player, startStatus: EnemyE01.Status.Down ) );
			stage.CreateEnemy( new EnemyE01( container, x: 350 + container.EnemyReviseX + ( 2 * 70 ), y: -50 - ( 2 * 20 ), listener: stage, player: player, startStatus: EnemyE01.Status.Down ) );
			stage.CreateEnemy( new EnemyE01( container, x: 350 + container.EnemyReviseX + ( 3 * 70 ), y: -50 - ( 3 * 20 ), listener: stage, player: player, startStatus: EnemyE01.Status.Down ) );
			stage.CreateEnemy( new EnemyE01( container, x: 350 + container.EnemyReviseX + ( 4 * 70 ), y: -50 - ( 4 * 20 ), listener: stage, player: player, startStatus: EnemyE01.Status.Down ) );
			return MissionProcessResult.Finish;
		}

		// E01平行
		MissionProcessResult EnemyE01_RifleLineFarDown(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Mirror of the line above, rising from below: x 350 to 630 and y 520 to 600, every
			// unit with the Up status.
			stage.CreateEnemy( new EnemyE01( container, x: 350 + container.EnemyReviseX + ( 0 * 70 ), y: 520 + ( 0 * 20 ), listener: stage, player: player, startStatus: EnemyE01.Status.Up ) );
			stage.CreateEnemy( new EnemyE01( container, x: 350 + container.EnemyReviseX + ( 1 * 70 ), y: 520 + ( 1 * 20 ), listener: stage, player: player, startStatus: EnemyE01.Status.Up ) );
			stage.CreateEnemy( new EnemyE01( container, x: 350 + container.EnemyReviseX + ( 2 * 70 ), y: 520 + ( 2 * 20 ), listener: stage, player: player, startStatus: EnemyE01.Status.Up ) );
			stage.CreateEnemy( new EnemyE01( container, x: 350 + container.EnemyReviseX + ( 3 * 70 ), y: 520 + ( 3 * 20 ), listener: stage, player: player, startStatus: EnemyE01.Status.Up ) );
			stage.CreateEnemy( new EnemyE01( container, x: 350 + container.EnemyReviseX + ( 4 * 70 ), y: 520 + ( 4 * 20 ), listener: stage, player: player, startStatus: EnemyE01.Status.Up ) );
			return MissionProcessResult.Finish;
		}
		
		// E01平行
		MissionProcessResult EnemyE01_RifleLineNearUp(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Tighter version of the far line: x steps of 30 from 250 to 370, with the same y
			// staggering of 20 from -50.
			stage.CreateEnemy( new EnemyE01( container, x: 250 + container.EnemyReviseX + ( 0 * 30 ), y: -50 - ( 0 * 20 ), listener: stage, player: player, startStatus: EnemyE01.Status.Down ) );
			stage.CreateEnemy( new EnemyE01( container, x: 250 + container.EnemyReviseX + ( 1 * 30 ), y: -50 - ( 1 * 20 ), listener: stage, player: player, startStatus: EnemyE01.Status.Down ) );
			stage.CreateEnemy( new EnemyE01( container, x: 250 + container.EnemyReviseX + ( 2 * 30 ), y: -50 - ( 2 * 20 ), listener: stage, player: player, startStatus: EnemyE01.Status.Down ) );
			stage.CreateEnemy( new EnemyE01( container, x: 250 + container.EnemyReviseX + ( 3 * 30 ), y: -50 - ( 3 * 20 ), listener: stage, player: player, startStatus: EnemyE01.Status.Down ) );
			stage.CreateEnemy( new EnemyE01( container, x: 250 + container.EnemyReviseX + ( 4 * 30 ), y: -50 - ( 4 * 20 ), listener: stage, player: player, startStatus: EnemyE01.Status.Down ) );
			return MissionProcessResult.Finish;
		}

		// E01平行
		MissionProcessResult EnemyE01_RifleLineNearDown(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Tight rising line from below: x 250 to 370 and y 520 to 600.
			stage.CreateEnemy( new EnemyE01( container, x: 250 + container.EnemyReviseX + ( 0 * 30 ), y: 520 + ( 0 * 20 ), listener: stage, player: player, startStatus: EnemyE01.Status.Up ) );
			stage.CreateEnemy( new EnemyE01( container, x: 250 + container.EnemyReviseX + ( 1 * 30 ), y: 520 + ( 1 * 20 ), listener: stage, player: player, startStatus: EnemyE01.Status.Up ) );
			stage.CreateEnemy( new EnemyE01( container, x: 250 + container.EnemyReviseX + ( 2 * 30 ), y: 520 + ( 2 * 20 ), listener: stage, player: player, startStatus: EnemyE01.Status.Up ) );
			stage.CreateEnemy( new EnemyE01( container, x: 250 + container.EnemyReviseX + ( 3 * 30 ), y: 520 + ( 3 * 20 ), listener: stage, player: player, startStatus: EnemyE01.Status.Up ) );
			stage.CreateEnemy( new EnemyE01( container, x: 250 + container.EnemyReviseX + ( 4 * 30 ), y: 520 + ( 4 * 20 ), listener: stage, player: player, startStatus: EnemyE01.Status.Up ) );
			return MissionProcessResult.Finish;
		}

		// E01クロス
		MissionProcessResult EnemyE01_VerticalLine(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Spawns all at once the same five positions that EnemyE01_5Wing staggers over time,
			// so the arrow arrives as one formation.
			stage.CreateEnemy( new EnemyE01( container, x: 800 + container.EnemyReviseX, y: 240, listener: stage, player: player ) );
			stage.CreateEnemy( new EnemyE01( container, x: 1000 + container.EnemyReviseX, y: 160, listener: stage, player: player ) );
			stage.CreateEnemy( new EnemyE01( container, x: 1000 + container.EnemyReviseX, y: 320, listener: stage, player: player ) );
			stage.CreateEnemy( new EnemyE01( container, x: 1200 + container.EnemyReviseX, y: 80, listener: stage, player: player ) );
			stage.CreateEnemy( new EnemyE01( container, x: 1200 + container.EnemyReviseX, y: 400, listener: stage, player: player ) );
			return MissionProcessResult.Finish;
		}

		// E01一列上
		MissionProcessResult EnemyE01_LineUp(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			int enemyMaxCount = 6;
			float y = 100;

			// Spawns at y 100 on every multiple of 10. Because Finish comes only when the counter
			// reaches 60, a counter starting at 0 spawns seven units, at 0, 10 and so on up to 60.
			if( missionFrameCounter % 10 == 0 )
			{
				stage.CreateEnemy( new EnemyE01( container, x: 800 + container.EnemyReviseX, y: y, listener: stage, player: player ) );
			}

			if( missionFrameCounter < 10 * enemyMaxCount ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}

		// E01一列下
		MissionProcessResult EnemyE01_LineDown(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Same timing as EnemyE01_LineUp, but in the lower lane at y 380.
			int enemyMaxCount = 6;
			float y = 380;

			if( missionFrameCounter % 10 == 0 )
			{
				stage.CreateEnemy( new EnemyE01( container, x: 800 + container.EnemyReviseX, y: y, listener: stage, player: player ) );
			}

			if( missionFrameCounter < 10 * enemyMaxCount ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}

		// E01ダブル
		MissionProcessResult EnemyE01_DoubleLine(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			int enemyMaxCount = 6;

			// Two lanes at once, y 70 and 410, with the same multiple-of-10 timing and the same
			// end at 60.
			if( missionFrameCounter % 10 == 0 )
			{
				stage.CreateEnemy( new EnemyE01( container, x: 800 + container.EnemyReviseX, y: 70, listener: stage, player: player ) );
				stage.CreateEnemy( new EnemyE01( container, x: 800 + container.EnemyReviseX, y: 410, listener: stage, player: player ) );
			}

			if( missionFrameCounter < 10 * enemyMaxCount ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}
		
		// 太陽
		MissionProcessResult EnemyP01One(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Single unit at the centre, y 240, created and finished in one call.
			stage.CreateEnemy( new EnemyP01( container, x: 800 + container.EnemyReviseX, y: 240, listener: stage, player: player ) );

			return MissionProcessResult.Finish;
		}

		// 太陽ガード上
		MissionProcessResult EnemyP01GuardTop(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Two units stacked at y 100 and 180 in the upper half; EnemyP01GuardBottom adds the
			// lower pair at 300 and 380. The list calls both handlers back to back.
			stage.CreateEnemy( new EnemyP01( container, x: 800 + container.EnemyReviseX, y: 100, listener: stage, player: player ) );
			stage.CreateEnemy( new EnemyP01( container, x: 800 + container.EnemyReviseX, y: 180, listener: stage, player: player ) );

			return MissionProcessResult.Finish;
		}
		
		// 太陽ガード下
		MissionProcessResult EnemyP01GuardBottom(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			stage.CreateEnemy( new EnemyP01( container, x: 800 + container.EnemyReviseX, y: 300, listener: stage, player: player ) );
			stage.CreateEnemy( new EnemyP01( container, x: 800 + container.EnemyReviseX, y: 380, listener: stage, player: player ) );

			return MissionProcessResult.Finish;
		}

		// 太陽クロス風
		MissionProcessResult EnemyP01_UpDownNearCross(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Three units rise from below (y 480 to 560) and three fall from above (y -80 to 0),
			// using the same x values 250, 275 and 300. The two groups pass each other near x 250
			// to 300.
			stage.CreateEnemy( new EnemyP01( container, x: 300 + container.EnemyReviseX, y: 520, listener: stage, player: player, startStatus: EnemyP01.Status.Up ) );
			stage.CreateEnemy( new EnemyP01( container, x: 250 + container.EnemyReviseX, y: 480, listener: stage, player: player, startStatus: EnemyP01.Status.Up ) );
			stage.CreateEnemy( new EnemyP01( container, x: 275 + container.EnemyReviseX, y: 560, listener: stage, player: player, startStatus: EnemyP01.Status.Up ) );
			stage.CreateEnemy( new EnemyP01( container, x: 300 + container.EnemyReviseX, y: -40, listener: stage, player: player, startStatus: EnemyP01.Status.Down ) );
			stage.CreateEnemy( new EnemyP01( container, x: 250 + container.EnemyReviseX, y: 0, listener: stage, player: player, startStatus: EnemyP01.Status.Down ) );
			stage.CreateEnemy( new EnemyP01( container, x: 275 + container.EnemyReviseX, y: -80, listener: stage, player: player, startStatus: EnemyP01.Status.Down ) );

			return MissionProcessResult.Finish;
		}

		// 太陽トリプル
		MissionProcessResult EnemyP01_Triple(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// One centre unit on each multiple of 60. Finishing at 120 gives three units, at 0, 60
			// and 120, if the counter starts at 0.
			if( missionFrameCounter % 60 == 0 )
			{
				stage.CreateEnemy( new EnemyP01( container, x: 800 + container.EnemyReviseX, y: 240, listener: stage, player: player ) );
			}

			if( missionFrameCounter < 120 ) return MissionProcessResult.Contine;
			return MissionProcessResult.Finish;
		}

		// 太陽ダブル
		MissionProcessResult EnemyP01Dobuley(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Two units at y 140 and 340, the same lanes as EnemyM01_Double and EnemyE03_Double.
			stage.CreateEnemy( new EnemyP01( container, x: 800 + container.EnemyReviseX, y: 140, listener: stage, player: player ) );
			stage.CreateEnemy( new EnemyP01( container, x: 800 + container.EnemyReviseX, y: 340, listener: stage, player: player ) );

			return MissionProcessResult.Finish;
		}
		#endregion
	}
}

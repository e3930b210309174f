/*
 * Scripts one game area as an ordered list of step handlers, built once in the constructor and
 * exposed through missionProcessList. Every handler takes the same missionFrameCounter and scene
 * status and returns Finish or Contine. Spawner handlers register enemies with stage.CreateEnemy,
 * mostly at an x shifted by container.EnemyReviseX. Waiting handlers keep returning Contine until
 * a frame threshold, an empty enemy count or a change of status. Scene handlers drive the view,
 * the music controller and the player's flight. The class keeps no timing state of its own, so
 * every multi-frame pattern depends only on the counter it is given; GetRankIndex separately turns
 * a score into a rank from 1 to 7.
 */
using Sce.PlayStation.Core;
using System;

namespace IrisiumApp.Stage.Area
{
    /// <summary>
    /// Area05「宇宙戦争」
    /// </summary>
    public class Area05 : IArea
    {
        #region フィールド
        /// <summary>
        /// Shared game services: the music controller, the random source and the EnemyReviseX
        /// offset that most spawn positions add to x.
        /// </summary>
        private IrisiumApp.Container.GameContainer container;
        /// <summary>
        /// Stage that receives every spawned enemy and provides enemy count, combo state, HP
        /// recovery and control hand-over.
        /// </summary>
        private Stage stage;
        /// <summary>
        /// Read from stage.View once in the constructor, so it keeps the view object the stage held
        /// at that moment.
        /// </summary>
        private IrisiumApp.Stage.View.ViewManager view;
        /// <summary>
        /// Read from stage.Player once in the constructor; the flight handlers compute their
        /// targets from this object's current X and Y.
        /// </summary>
        private IrisiumApp.Player.Player player;
        /// <summary>
        /// Receives the AreaClear and AreaFinish notifications from Mission_Clear and
        /// Mission_Finish.
        /// </summary>
        private IrisiumApp.Scene.IScenePlayListener scenePlay;
        #endregion

        #region プロパティ
        /// <summary>
        /// Only the constructor sets it; the order of entries is the order of the area script.
        /// </summary>
        public Stage.MissionProcessHandler[] missionProcessList { get; private set; }
        /// <summary>
        /// A constant that does not depend on any state of the area.
        /// </summary>
        public int ClearTargetTime { get { return 300; } } // 5分
        #endregion

        #region コンストラクタ
        /// <summary>
        /// Each handler in the list is a method group bound to this instance, so the fields set
        /// above must be assigned before any handler runs.
        /// </summary>
        public Area05(IrisiumApp.Container.GameContainer container, Stage stage, IrisiumApp.Scene.IScenePlayListener scenePlay)
        {
            this.container = container;
            this.stage = stage;
            // view and player are cached from the stage here rather than passed in, so Area05 and
            // Stage work with the same view and player.
            this.view = stage.View;
            this.player = stage.Player;
            this.scenePlay = scenePlay;

            // The script opens with a reload and the area music, runs the first waves, switches
            // the view with Mission_SkyToSpace, runs the second waves, swaps to boss music, and
            // waits for the boss's enemies to be gone. Clear, the lift jump and launch, the white
            // fade around the earth zoom, a final fade-out and Mission_Finish follow. The same
            // handler may appear many times; runs of MissionSleep_60Frame add up pauses, and
            // MissionSleep_Enemy0 blocks until the stage reports no enemies.
            this.missionProcessList = new Stage.MissionProcessHandler[]
            {
                Mission_Reload,
                Mission_MusicStart,
                MissionSleep_60Frame,
                MissionSleep_60Frame,
                MissionSleep_30Frame,
                EnemyE01_MultiDownFar,
                EnemyP04_TripleUp,
                MissionSleep_60Frame,
                MissionSleep_60Frame,
                EnemyM01_SingleUpFar,
                MissionSleep_Enemy0,
                EnemyE03_Double,
                MissionSleep_Enemy0, // E03Crossを捨て身してる間に痺れ切らせて中距離から撃ってきそうなので、先に他の敵を処理させる
                MissionSleep_Enemy0,
                EnemyE01_Triangle,
                MissionSleep_60Frame,
                EnemyM01_SingleDownFar,
                MissionSleep_Enemy0,
                EnemyE01_VerticalLine,
                MissionSleep_60Frame,
                EnemyE03_Double,
                MissionSleep_30Frame,
                EnemyP05,
                MissionSleep_Enemy0, // 雑魚全滅を待つ
                MissionSleep_30Frame,
                MissionSleep_Enemy0, // マジックミサイルが捨て身してるように見えることがあるので、全滅を待つ
                Mission_SkyToSpace,
                EnemyE01_MultiUpFar,
                EnemyE01_MultiCross,
                MissionSleep_60Frame,
                EnemyP04_Double,
                MissionSleep_60Frame,
                EnemyP04_SingleWidthBarrier,
                MissionSleep_60Frame, // ダブルバリアはタイミングに注意
                MissionSleep_Enemy0,
                EnemyE01_DoubleLine,
                MissionSleep_60Frame,
                EnemyP01Dobuley,
                MissionSleep_30Frame,
                EnemyE03_SingleUpIn,
                MissionSleep_60Frame,
                EnemyP04_TripleDown,
                MissionSleep_Enemy0, // 滝つぼだとわかりにくいので、完全に消えてから
                EnemyM01_Single,
                MissionSleep_60Frame,
                EnemyE03_Double,
                MissionSleep_Enemy0,
                MissionSleep_60Frame,
                EnemyP04_FarCross,
                MissionSleep_60Frame,
                MissionSleep_60Frame,
                EnemyP04_FarCross,
                MissionSleep_60Frame,
                MissionSleep_60Frame,
                EnemyE03_TripleCross,
                MissionSleep_Enemy0, // E03が邪魔して、ボス戦でバレットがうまく使えなくなるので、Clearしてから
                Mission_MusicFadeOut,
                MissionSleep_60Frame,
                MissionSleep_60Frame,
                Mission_MusicBossStart,
                MissionSleep_60Frame,
                EnemyBoss,
				MissionSleep_Enemy0,
				MissionSleep_60Frame,
				MissionSleep_60Frame, // ブレイズ弾が前半シーンへ漏れないように
                Mission_Clear,
                Mission_SleepForClearFinish,
                MissionSleep_60Frame,
                Mission_LiftJump,
                MissionSleep_60Frame,
                Mission_Lunch,
                MissionSleep_60Frame,
                MissionSleep_60Frame,
                Mission_LunchOver,
                Mission_WhiteIn,
                MissionSleep_60Frame, // View WhiteEffect
                MissionSleep_60Frame, // View WhiteEffect
                MissionSleep_60Frame, // View WhiteEffect
                MissionSleep_60Frame, // View WhiteEffect
                Mission_EarthIn,
                Mission_PlayerNextAreaFlyStatus,
                Mission_WhiteOut,
                MissionSleep_60Frame, // View WhiteEffect
                MissionSleep_60Frame, // View WhiteEffect
                MissionSleep_60Frame, // View WhiteEffect
                MissionSleep_60Frame, // View WhiteEffect
                Mission_PlayerNextAreaVernierNormal,
                Mission_MusicFadeOut,
                MissionSleep_60Frame,
                MissionSleep_60Frame, // ゼッテーフェードアウトしてるよね
                MissionSleep_60Frame,
                MissionSleep_60Frame,
                Mission_Finish,
            };
        }
		#endregion

		#region ランクインデックス取得
		/// <summary>
		/// Maps a score to a rank index in the range 1 to 7. A score of 50000 or more returns 7
		/// straight away.
		/// </summary>
		public int GetRankIndex(int score)
		{
			// Thresholds start at 50000 and fall by 10000, then by 5000 each step, because diff is
			// halved and then held at a floor of 5000.
			int diff =	10000;
			int limit =	50000;
			int result = 7;

			// Trace: 50000 or more gives 7, 40000 gives 6, 35000 gives 5, 30000 gives 4, 25000
			// gives 3, 20000 gives 2; a score of 37000 fails 50000 and 40000 and returns 5 at
			// 35000.
			while (true)
			{
				// The comparison runs before any decrement, so a score exactly equal to a
				// threshold gets that threshold's rank.
				if (limit <= score)
				{
					return result;
				}

				// Once result reaches 1 it stays there while limit keeps falling, so every score
				// under 20000 returns 1.
				if (result > 1)
				{
					result--;
				}
				
				limit -= diff;
				// The first halving turns 10000 into 5000; the next gives 2500, which the floor
				// below raises back to 5000.
				diff /= 2;

				if (diff < 5000)
				{
					diff = 5000;
				}
			}
		}
		#endregion

		#region ミッション

		/// <summary>
		/// Sets the starting pose: lift view, a standing player with a closed vernier at (130,
		/// 250); Mission_PlayerNextAreaVernierNormal later flies the player back to that same
		/// point.
		/// </summary>
		public void Initalize()
        {
            view.LiftStart();
            player.SetState(IrisiumApp.Player.PlayerState.Stand);
            player.SetVernierStatus(IrisiumApp.Player.Vernier.Status.Close);
            player.SetPosition(130, 250);
        }

        /// <summary>
        /// First step of the script: restores HP, refills weapons with the given values and hands
        /// control to the player, all in one call that finishes at once.
        /// </summary>
        private Stage.MissionProcessResult Mission_Reload(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            stage.PlayerHpRecover();
            player.WeaponReload(1500, 60, 50, 38);
            stage.PlayerControlIn();
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult Mission_MusicStart(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // The play mode is set before Play so the new track starts in Normal mode;
            // Mission_MusicBossStart uses the same pair of calls.
            container.Bgm.SetPlayMode(IrisiumApp.Container.BgmController.PlayMode.Normal, 1);
            container.Bgm.Play(IrisiumApp.Container.BgmController.MusicType.Area5);
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// コンボがなくなるまで待つ
        /// </summary>
        /// <remarks>
        /// 			List all of the points:
        /// 			 1. if combo active
        /// 			   1. return Contine
        /// 			 2. else
        /// 			   1. return Finish
        /// </remarks>
        private Stage.MissionProcessResult MissionSleep_ComboStop(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Waits on stage.ComboActive rather than on the frame counter, so the wait has no
            // fixed length.
            if (stage.ComboActive) return Stage.MissionProcessResult.Contine; else return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult Mission_MusicBossStart(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Runs after Mission_MusicFadeOut and two 60-frame sleeps in the script, so the boss
            // track follows the fade of the area track.
            container.Bgm.SetPlayMode(IrisiumApp.Container.BgmController.PlayMode.Normal, 1);
            container.Bgm.Play(IrisiumApp.Container.BgmController.MusicType.Boss);
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult Mission_MusicFadeOut(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Only sets the mode and does not wait; the script follows each use with
            // MissionSleep_60Frame steps so the fade has time to run.
            container.Bgm.SetPlayMode(IrisiumApp.Container.BgmController.PlayMode.FadeOut, 90);
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// Notifies the scene first, then takes control from the player, so the jump and launch
        /// steps that follow are not disturbed by input.
        /// </summary>
        private Stage.MissionProcessResult Mission_Clear(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            scenePlay.AreaClear();
            stage.PlayerControlOut();
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult Mission_SleepForClearFinish(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Placed right after Mission_Clear; it holds the script while status equals Clear and
            // lets it go on once the scene reports any other status.
            if (status == IrisiumApp.Scene.ScenePlay.Status.Clear) return Stage.MissionProcessResult.Contine; else return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult Mission_Finish(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Last step of the list; it notifies the scene and finishes at once.
            scenePlay.AreaFinish();
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult Mission_HighwayToCave(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Each of these view steps makes one call and finishes at once; any animation they
            // start runs on without a wait here.
            view.HighwayToCave();
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult Mission_CaveBrake(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            view.CaveBreak();
            // Pairs the view's cave-brake change with the FlyToGrand player state in a single
            // step.
            player.SetState(IrisiumApp.Player.PlayerState.FlyToGrand);
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult Mission_CaveAccele(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            view.CaveAccele();
            player.SetState(IrisiumApp.Player.PlayerState.Fly);
            // Switches the player back to flight and sets a target Y of 150 alongside the view's
            // acceleration.
            player.SetTargetFlyerY(150);
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult Mission_CaveToLift(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            view.CaveToLift();
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult Mission_LiftStandUp(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // The player's state is set before the view's stand-up change, in the same step.
            player.SetState(IrisiumApp.Player.PlayerState.LiftStandUp);
            view.LiftStandUp();
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult Mission_LiftUp(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            view.LiftUp();
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult Mission_LiftJump(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            player.SetState(IrisiumApp.Player.PlayerState.SlowDown);
            player.SetVernierStatus(IrisiumApp.Player.Vernier.Status.BreakVernier);
            // The target is relative to where the player is now; from (130, 250) it would be (330,
            // 200), reached with ToSlow over the value 60.
            player.SetFlyMoveTarget(player.X + 200, player.Y - 50, IrisiumApp.Player.Player.FlyMoveType.ToSlow, 60);
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult Mission_Lunch(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            player.SetState(IrisiumApp.Player.PlayerState.Fly);
            player.SetVernierStatus(IrisiumApp.Player.Vernier.Status.Launch);
            // Also relative: adds 50 to X and 250 to Y from the current position, with Launch
            // vernier and the value 180.
            player.SetFlyMoveTarget(player.X + 50, player.Y + 250, IrisiumApp.Player.Player.FlyMoveType.ToSlow, 180);
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult Mission_LunchOver(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // In the script this follows Mission_Lunch after two MissionSleep_60Frame steps,
            // replacing the launch target with one 50 along X and 100 back on Y from wherever the
            // player then is.
            player.SetFlyMoveTarget(player.X + 50, player.Y - 100, IrisiumApp.Player.Player.FlyMoveType.ToSlow, 15);
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult Mission_SkyToSpace(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Marks the switch between the two halves of the area's waves; it runs only after
            // MissionSleep_Enemy0 has seen the first half's enemies gone.
            view.SkyToSpace();
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult Mission_WhiteIn(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Starts the white effect; the four MissionSleep_60Frame steps after it in the script
            // give it time before Mission_EarthIn.
            view.WhiteInStart();
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult Mission_WhiteOut(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            view.WhiteOutStart();
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult Mission_EarthIn(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Runs while the screen is white, between Mission_WhiteIn and Mission_WhiteOut.
            view.EarthZoomOut();
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult Mission_PlayerNextAreaFlyStatus(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Uses absolute coordinates, so the player moves to (130, 200) no matter where the
            // launch left them.
            player.SetFlyMoveTarget(130f, 200f, IrisiumApp.Player.Player.FlyMoveType.ToFast, 250);
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult Mission_PlayerNextAreaVernierNormal(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            player.SetState(IrisiumApp.Player.PlayerState.Fly);
            player.SetVernierStatus(IrisiumApp.Player.Vernier.Status.Normal);
            // Restores flight state and normal vernier and brings the player to (130, 250), the
            // position Initalize starts from.
            player.SetFlyMoveTarget(130f, 250f, IrisiumApp.Player.Player.FlyMoveType.ToFast, 50);
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult MissionSleep_Enemy0(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Any positive count keeps the script waiting; it goes on as soon as stage.EnemysCount
            // is zero or below, and finishes on its first call if no enemies exist.
            if (stage.EnemysCount > 0) return Stage.MissionProcessResult.Contine; else return Stage.MissionProcessResult.Finish;
        }

        /// <remarks>
        /// List all of the points:
        /// 1. if missionFrameCounter
        /// 　1. less than 10
        /// 	1. return Contine
        /// 2. otherwise
        /// 	1. return Finish
        /// </remarks>
        private Stage.MissionProcessResult MissionSleep_10Frame(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // A counter of 10 or more finishes the step at once.
            if (missionFrameCounter < 10) return Stage.MissionProcessResult.Contine; else return Stage.MissionProcessResult.Finish;
        }

        /// <remarks>
        /// List all of the points:
        /// 1. if missionFrameCounter
        /// 　1. less than 30
        /// 	1. return Contine
        /// 2. otherwise
        /// 	1. return Finish
        /// </remarks>
        private Stage.MissionProcessResult MissionSleep_30Frame(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Used in the script between spawns to space them by the 30 threshold.
            if (missionFrameCounter < 30) return Stage.MissionProcessResult.Contine; else return Stage.MissionProcessResult.Finish;
        }

        /// <remarks>
        /// List all of the points:
        /// 1. if missionFrameCounter
        /// 　1. less than 60
        /// 	1. return Contine
        /// 2. otherwise
        /// 	1. return Finish
        /// </remarks>
        private Stage.MissionProcessResult MissionSleep_60Frame(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // The most common step in the script; several in a row add their thresholds, so four
            // of them wait through 240 counts in all.
            if (missionFrameCounter < 60) return Stage.MissionProcessResult.Contine; else return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult MissionSleep_150Frame(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Same pattern with a threshold of 150.
            if (missionFrameCounter < 150) return Stage.MissionProcessResult.Contine; else return Stage.MissionProcessResult.Finish;
        }
        #endregion

        #region エネミー
        private Stage.MissionProcessResult EnemyE02_GrandOut(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // The x comes straight from container.Random.Get(250, 450) with no EnemyReviseX added,
            // unlike most spawners in this class.
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE02_GrandOut(container, container.Random.Get(250, 450), 450, stage, player));
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult EnemyCristalBall(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            IrisiumApp.Enemy.EnemyE02_Carry carry;
            // The carrier is built and registered first because the crystal ball's constructor
            // takes it as an argument.
            carry = new IrisiumApp.Enemy.EnemyE02_Carry(container, stage, player);
            stage.CreateEnemy(carry);
            // Both enemies go to the stage separately, so each counts for MissionSleep_Enemy0 in
            // its own right.
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyCristalBall(container, 800 + container.EnemyReviseX, 0, stage, player, carry));
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult EnemyP03Tank_CaryP01(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            IrisiumApp.Enemy.EnemyP01_Carry carry;
            carry = new IrisiumApp.Enemy.EnemyP01_Carry(container, stage, player);
            stage.CreateEnemy(carry);
            // Same carrier-first order as EnemyCristalBall: the tank receives the carrier it is
            // linked to.
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP03_Tank(container, 865 + container.EnemyReviseX, 410, stage, player, carry));
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult EnemyP03NapalmTank_Carrier(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // The tank variants share y 410; the napalm and missile tanks start at x 865 and the
            // gun tank further out at 1600, each plus EnemyReviseX.
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP03_Napalm_Tank(container, 865 + container.EnemyReviseX, 410, stage, player));
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult EnemyP03GunTank_Carrier(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP03_Gun_Tank(container, 1600 + container.EnemyReviseX, 410, stage, player));
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult EnemyP03MissileTank_Carrier(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP03_Missile_Tank(container, 865 + container.EnemyReviseX, 410, stage, player));
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// UpIn,DownIn埋め込み
        /// </summary>
        private Stage.MissionProcessResult EnemyM01_Double(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Two M01 at the shared upper and lower lanes, y 140 and 340, which many pair spawners
            // in this class use.
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyM01(container, 800 + container.EnemyReviseX, 140, stage, player));
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyM01(container, 800 + container.EnemyReviseX, 340, stage, player));
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// UpIn埋め込み
        /// </summary>
        private Stage.MissionProcessResult EnemyM01_SingleUpFar(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Enters with UpIn from y 500 at x 700; EnemyM01_SingleDownFar mirrors it from y -50
            // with DownIn.
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyM01(container, 700 + container.EnemyReviseX, 500, stage, player, IrisiumApp.Enemy.EnemyM01.Status.UpIn));
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// DownIn埋め込み
        /// </summary>
        private Stage.MissionProcessResult EnemyM01_SingleDownFar(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyM01(container, 700 + container.EnemyReviseX, -50, stage, player, IrisiumApp.Enemy.EnemyM01.Status.DownIn));
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// DownIn埋め込み
        /// </summary>
        private Stage.MissionProcessResult EnemyM01_SingleDownNear(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Like EnemyM01_SingleDownFar but at x 300 instead of 700.
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyM01(container, 300 + container.EnemyReviseX, -50, stage, player, IrisiumApp.Enemy.EnemyM01.Status.DownIn));
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult EnemyM01_Single(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // A single M01 on the middle lane, y 240.
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyM01(container, 800 + container.EnemyReviseX, 240, stage, player));
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// Up,Down埋め込み
        /// </summary>
        private Stage.MissionProcessResult EnemyP02(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Counter 0 spawns one Up and one Down enemy on the two lanes; later multiples of 20
            // add spreading pairs around each lane.
            if (missionFrameCounter == 0)
            {
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP02_Up(container, 800 + container.EnemyReviseX, 140, stage, player));
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP02_Down(container, 800 + container.EnemyReviseX, 340, stage, player));
            }
            else if (missionFrameCounter % 20 == 0)
            {
                // 20 * missionFrameCounter / 20 is evaluated left to right and equals
                // missionFrameCounter, so at 40 the Up enemies sit at 100 and 180 and the Down
                // enemies at 300 and 380.
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP02_Up(container, 800 + container.EnemyReviseX, 140 - 20 * missionFrameCounter / 20, stage, player));
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP02_Up(container, 800 + container.EnemyReviseX, 140 + 20 * missionFrameCounter / 20, stage, player));
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP02_Down(container, 800 + container.EnemyReviseX, 340 - 20 * missionFrameCounter / 20, stage, player));
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP02_Down(container, 800 + container.EnemyReviseX, 340 + 20 * missionFrameCounter / 20, stage, player));
            }

            // The counter value 60 both spawns the last group of four and returns Finish; if
            // called at 0, 20, 40 and 60 the pattern spawns 14 enemies.
            if (missionFrameCounter < 60) return Stage.MissionProcessResult.Contine; else return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// Up埋め込み
        /// </summary>
        private Stage.MissionProcessResult EnemyP02UpLine(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Spawns at counter 0, 30 and 60, three enemies on the upper lane.
            if (missionFrameCounter % 30 == 0)
            {
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP02_Up(container, 800 + container.EnemyReviseX, 140, stage, player));
            }

            // 60 is a multiple of 30, so the finishing call still spawns.
            if (missionFrameCounter < 60) return Stage.MissionProcessResult.Contine; else return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// UpIn,DownIn埋め込み
        /// </summary>
        private Stage.MissionProcessResult EnemyP04_Single(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // One P04 on the middle lane, y 240.
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP04(container, 800 + container.EnemyReviseX, 240, stage, player));
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// UpIn,DownIn埋め込み
        /// </summary>
        private Stage.MissionProcessResult EnemyP04_SingleWidthBarrier(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            IrisiumApp.Enemy.Enemy p04;
            // The enemy is kept in a local so the barrier can be built around it after it is
            // registered.
            p04 = new IrisiumApp.Enemy.EnemyP04(container, 800 + container.EnemyReviseX, 240, stage, player);
            stage.CreateEnemy(p04);
            // The barrier is a separate enemy linked to p04, so MissionSleep_Enemy0 after this
            // step also waits for it.
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyBarrier(container, stage, player, p04));
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// UpIn,DownIn埋め込み
        /// </summary>
        private Stage.MissionProcessResult EnemyP04_Double(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Two P04 on the upper and lower lanes at the same x.
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP04(container, 800 + container.EnemyReviseX, 140, stage, player));
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP04(container, 800 + container.EnemyReviseX, 340, stage, player));
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// UpIn,DownIn埋め込み
        /// </summary>
        private Stage.MissionProcessResult EnemyP04_FarCross(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Two P04 at x 650, one entering with DownIn from y -50 and one with UpIn from y 520;
            // the script spawns this pattern twice in a row.
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP04(container, 650 + container.EnemyReviseX, -50, stage, player, IrisiumApp.Enemy.EnemyP04.Status.DownIn));
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP04(container, 650 + container.EnemyReviseX, 520, stage, player, IrisiumApp.Enemy.EnemyP04.Status.UpIn));
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// UpIn,DownIn埋め込み
        /// </summary>
        private Stage.MissionProcessResult EnemyP04_Triple(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Counter 0 spawns the middle enemy; counter 30 spawns the upper and lower pair.
            if (missionFrameCounter == 0)
            {
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP04(container, 800 + container.EnemyReviseX, 240, stage, player));
            }
            else if (missionFrameCounter == 30)
            {
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP04(container, 800 + container.EnemyReviseX, 140, stage, player));
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP04(container, 800 + container.EnemyReviseX, 340, stage, player));
            }

            // The step finishes on the same call that spawns the pair at 30.
            if (missionFrameCounter < 30) return Stage.MissionProcessResult.Contine; else return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// UpIn埋め込み
        /// </summary>
        private Stage.MissionProcessResult EnemyP04_TripleUp(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            float x;
            // One random x is drawn and shared by all three enemies so the group keeps its shape.
            x = container.Random.Get(600, 700);
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP04(container, x + container.EnemyReviseX, 500, stage, player, IrisiumApp.Enemy.EnemyP04.Status.UpIn));
            // The middle enemy is 50 further left and 50 further out than the first; with x = 650
            // the group stands at 650, 600 and 650 plus EnemyReviseX, at y 500, 550 and 600.
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP04(container, x - 50 + container.EnemyReviseX, 550, stage, player, IrisiumApp.Enemy.EnemyP04.Status.UpIn));
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP04(container, x + container.EnemyReviseX, 600, stage, player, IrisiumApp.Enemy.EnemyP04.Status.UpIn));
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// DownIn埋め込み
        /// </summary>
        private Stage.MissionProcessResult EnemyP04_TripleDown(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            float x;
            // Mirror of EnemyP04_TripleUp: the same shared random x, with y -50, -100 and -150 and
            // DownIn.
            x = container.Random.Get(600, 700);
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP04(container, x + container.EnemyReviseX, -50, stage, player, IrisiumApp.Enemy.EnemyP04.Status.DownIn));
            // Again the middle enemy is offset 50 to the left of the other two.
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP04(container, x - 50 + container.EnemyReviseX, -100, stage, player, IrisiumApp.Enemy.EnemyP04.Status.DownIn));
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP04(container, x + container.EnemyReviseX, -150, stage, player, IrisiumApp.Enemy.EnemyP04.Status.DownIn));
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult EnemyP05(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // P05 receives stage.RocketBulletManager in its constructor, unlike the other spawners
            // here.
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP05(container, 800 + container.EnemyReviseX, 240, stage, player, stage.RocketBulletManager));
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult EnemyP05_Down_widthBarrier(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            IrisiumApp.Enemy.Enemy p05;
            // Same order as the P04 barrier spawn: the enemy is built and registered, then passed
            // to its barrier.
            p05 = new IrisiumApp.Enemy.EnemyP05(container, 700 + container.EnemyReviseX, -50, stage, player, stage.RocketBulletManager, IrisiumApp.Enemy.EnemyP05.Status.Down);
            stage.CreateEnemy(p05);
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyBarrier(container, stage, player, p05));
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// Down埋め込み
        /// </summary>
        private Stage.MissionProcessResult EnemyP02DownLine(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Lower-lane mirror of EnemyP02UpLine: spawns at 0, 30 and 60 at y 340.
            if (missionFrameCounter % 30 == 0)
            {
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP02_Down(container, 800 + container.EnemyReviseX, 340, stage, player));
            }

            if (missionFrameCounter < 60) return Stage.MissionProcessResult.Contine; else return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// UpOut,DownOut埋め込み
        /// </summary>
        private Stage.MissionProcessResult EnemyBoss(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            IrisiumApp.Enemy.EnemyB05 enemy;
            // The typed local is kept because Initalize is called on it as an EnemyB05 after it is
            // registered.
            enemy = new IrisiumApp.Enemy.EnemyB05(container, 700 + container.EnemyReviseX, -250, stage, player);
            stage.CreateEnemy(enemy);
            // Called after CreateEnemy, so the boss is already registered with the stage when it
            // initializes.
            enemy.Initalize();
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult EnemyE01_5Wing(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Timed version of EnemyE01_VerticalLine: the same five positions, spawned in groups
            // of one, two and two at counter 30, 60 and 90.
            if (missionFrameCounter == 30) stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, 800 + container.EnemyReviseX, 240, stage, player));
            if (missionFrameCounter == 60)
            {
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, 1000 + container.EnemyReviseX, 160, stage, player));
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, 1000 + container.EnemyReviseX, 320, stage, player));
            }
            if (missionFrameCounter == 90)
            {
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, 1200 + container.EnemyReviseX, 80, stage, player));
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, 1200 + container.EnemyReviseX, 400, stage, player));
            }

            // The call at 90 spawns the last pair and finishes; nothing spawns at counter 0.
            if (missionFrameCounter < 90) return Stage.MissionProcessResult.Contine; else return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult EnemyE01_MultiDownNear(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            if (missionFrameCounter % 15 == 0)
            {
                // Every 15 counts one enemy drops from y -50 at a random x from Get(300, 600),
                // with no EnemyReviseX added.
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, container.Random.Get(300, 600), -50, stage, player, IrisiumApp.Enemy.EnemyE01.Status.ForwardDown));
            }

            if (missionFrameCounter < 150) return Stage.MissionProcessResult.Contine; else return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult EnemyE01_MultiDownFar(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            if (missionFrameCounter % 15 == 0)
            {
                // Same rhythm as EnemyE01_MultiDownNear but with x from Get(600, 800) plus
                // EnemyReviseX; if called at each multiple of 15 up to 150 it spawns 11 enemies.
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, container.Random.Get(600, 800) + container.EnemyReviseX, -50, stage, player, IrisiumApp.Enemy.EnemyE01.Status.ForwardDown));
            }

            if (missionFrameCounter < 150) return Stage.MissionProcessResult.Contine; else return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult EnemyE01_MultiUpFar(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            if (missionFrameCounter % 15 == 0)
            {
                // Rising version of EnemyE01_MultiDownFar, entering from y 500 with ForwardUp.
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, container.Random.Get(600, 800) + container.EnemyReviseX, 500, stage, player, IrisiumApp.Enemy.EnemyE01.Status.ForwardUp));
            }

            if (missionFrameCounter < 150) return Stage.MissionProcessResult.Contine; else return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult EnemyE01_MultiCross(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            if (missionFrameCounter % 15 == 0)
            {
                // Each tick draws two separate random x values, one for the falling enemy and one
                // for the rising one, so the pair is not aligned.
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, container.Random.Get(600, 800) + container.EnemyReviseX, -50, stage, player, IrisiumApp.Enemy.EnemyE01.Status.ForwardDown));
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, container.Random.Get(600, 800) + container.EnemyReviseX, 500, stage, player, IrisiumApp.Enemy.EnemyE01.Status.ForwardUp));
            }

            if (missionFrameCounter < 150) return Stage.MissionProcessResult.Contine; else return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// Up埋め込み
        /// </summary>
        private Stage.MissionProcessResult EnemyE01_LineUp(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // lineCount only sets the finishing limit, 30 * 3 = 90, and y fixes the lane at 100.
            int lineCount = 3;
            float y = 100;
            if (missionFrameCounter % 30 == 0)
            {
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, 800 + container.EnemyReviseX, y, stage, player));
            }

            // Because 90 is itself a multiple of 30, calls at 0, 30, 60 and 90 spawn four enemies
            // before Finish.
            if (missionFrameCounter < 30 * lineCount) return Stage.MissionProcessResult.Contine; else return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// Down埋め込み
        /// </summary>
        private Stage.MissionProcessResult EnemyE01_LineDown(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            int lineCount = 3;
            // Same as EnemyE01_LineUp but on a lane at y 380.
            float y = 380;
            if (missionFrameCounter % 30 == 0)
            {
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, 800 + container.EnemyReviseX, y, stage, player));
            }

            if (missionFrameCounter < 30 * lineCount) return Stage.MissionProcessResult.Contine; else return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// Up,Down埋め込み
        /// </summary>
        private Stage.MissionProcessResult EnemyE01_DoubleLine(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Pairs on both lanes at every multiple of 30.
            if (missionFrameCounter % 30 == 0)
            {
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, 800 + container.EnemyReviseX, 140, stage, player));
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, 800 + container.EnemyReviseX, 340, stage, player));
            }

            // With the limit at 120, calls at 0, 30, 60, 90 and 120 spawn five pairs.
            if (missionFrameCounter < 120) return Stage.MissionProcessResult.Contine; else return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult EnemyE01_Triangle(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Same shape as EnemyP02 but with E01 enemies: two at counter 0, then four at each
            // later multiple of 20.
            if (missionFrameCounter == 0)
            {
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, 800 + container.EnemyReviseX, 140, stage, player));
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, 800 + container.EnemyReviseX, 340, stage, player));
            }
            else if (missionFrameCounter % 20 == 0)
            {
                // The offset equals missionFrameCounter, so at 60 the enemies sit at 80, 200, 280
                // and 400.
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, 800 + container.EnemyReviseX, 140 - 20 * missionFrameCounter / 20, stage, player));
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, 800 + container.EnemyReviseX, 140 + 20 * missionFrameCounter / 20, stage, player));
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, 800 + container.EnemyReviseX, 340 - 20 * missionFrameCounter / 20, stage, player));
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, 800 + container.EnemyReviseX, 340 + 20 * missionFrameCounter / 20, stage, player));
            }

            if (missionFrameCounter < 60) return Stage.MissionProcessResult.Contine; else return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult EnemyE01_UpDownCross(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            if (missionFrameCounter % 20 == 0)
            {
                // x moves 4 per count, so at counter 40 the falling enemy starts at 410 and the
                // rising one at 460, plus EnemyReviseX; the rising one is always 50 further out.
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, 250 + container.EnemyReviseX + 4 * missionFrameCounter, -50, stage, player, IrisiumApp.Enemy.EnemyE01.Status.Down));
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, 300 + container.EnemyReviseX + 4 * missionFrameCounter, 520, stage, player, IrisiumApp.Enemy.EnemyE01.Status.Up));
            }

            // Multiples of 20 from 0 to 100 give six pairs, the last at x 650 and 700.
            if (missionFrameCounter < 100) return Stage.MissionProcessResult.Contine; else return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult EnemyE01_VerticalLine(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // All five spawn at once; their differing x values, 800, 1000 and 1200, spread their
            // arrival.
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, 800 + container.EnemyReviseX, 240, stage, player));
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, 1000 + container.EnemyReviseX, 160, stage, player));
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, 1000 + container.EnemyReviseX, 320, stage, player));
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, 1200 + container.EnemyReviseX, 80, stage, player));
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE01(container, 1200 + container.EnemyReviseX, 400, stage, player));

            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult EnemyP01One(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // One P01 on the middle lane.
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP01(container, 800 + container.EnemyReviseX, 240, stage, player));
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult EnemyP01Dobuley(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Two P01 on the upper and lower lanes at the same x.
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP01(container, 800 + container.EnemyReviseX, 140, stage, player));
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyP01(container, 800 + container.EnemyReviseX, 340, stage, player));
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult EnemyE03_Single(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // E03 here take an explicit entry status; In is used for the lane spawns.
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE03(container, 800 + container.EnemyReviseX, 240, stage, player, IrisiumApp.Enemy.EnemyE03.Status.In));
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult EnemyE03_Double(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Two E03 on the upper and lower lanes; the script uses this pattern three times.
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE03(container, 800 + container.EnemyReviseX, 140, stage, player, IrisiumApp.Enemy.EnemyE03.Status.In));
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE03(container, 800 + container.EnemyReviseX, 340, stage, player, IrisiumApp.Enemy.EnemyE03.Status.In));
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// Down埋め込み
        /// </summary>
        private Stage.MissionProcessResult EnemyE03_SingleDownCourse(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // One E03 at y 450 with the In status.
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE03(container, 800 + container.EnemyReviseX, 450, stage, player, IrisiumApp.Enemy.EnemyE03.Status.In));
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// UpIn埋め込み
        /// </summary>
        private Stage.MissionProcessResult EnemyE03_SingleUpIn(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Enters with UpIn from y 580 at x 650; EnemyE03_SingleDownIn mirrors it from y -100.
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE03(container, 650 + container.EnemyReviseX, 580, stage, player, IrisiumApp.Enemy.EnemyE03.Status.UpIn));
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// DownIn埋め込み
        /// </summary>
        private Stage.MissionProcessResult EnemyE03_SingleDownIn(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE03(container, 650 + container.EnemyReviseX, -100, stage, player, IrisiumApp.Enemy.EnemyE03.Status.DownIn));
            return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult EnemyE03_TripleCross(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            if (missionFrameCounter % 120 == 0)
            {
                // Every 120 counts a falling and a rising E03 spawn together, each pair 80 closer
                // than the last: x 700, 620 and 540 at counter 0, 120 and 240.
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE03(container, 700 + container.EnemyReviseX - 80 * (missionFrameCounter / 120), -100, stage, player, IrisiumApp.Enemy.EnemyE03.Status.DownIn));
                stage.CreateEnemy(new IrisiumApp.Enemy.EnemyE03(container, 700 + container.EnemyReviseX - 80 * (missionFrameCounter / 120), 580, stage, player, IrisiumApp.Enemy.EnemyE03.Status.UpIn));
            }

            // The third pair spawns on the same call that finishes at 240; the script then waits
            // with MissionSleep_Enemy0 before the boss music.
            if (missionFrameCounter < 240) return Stage.MissionProcessResult.Contine; else return Stage.MissionProcessResult.Finish;
        }
        #endregion
    }
}

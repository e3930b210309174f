/*
 * Scripts the hard-difficulty cave area as an ordered list of mission handlers built in the
 * constructor. The list covers music and weapon setup, timed enemy waves, a boss, the clear, and a
 * lift-out sequence that ends with scenePlay.AreaFinish. Every handler takes a frame counter and
 * the play status and returns Contine to be called again or Finish. The sleep and wave handlers
 * compare that counter with thresholds, so they are written for a counter that counts up from zero
 * within the current step. The handlers share the container, stage, view, player and scenePlay
 * references captured in the constructor, and Initalize puts the player in flight inside the cave,
 * while GetRankIndex maps a score to a rank index.
 */
using System;
using IrisiumApp.Container;
using Sce.PlayStation.Core.Imaging;
using IrisiumApp.Player;
using IrisiumApp.Player.Weapon;
using IrisiumApp.Stage.View;
using IrisiumApp.Enemy;
using IrisiumApp.Scene;
using MissionProcessHandler = IrisiumApp.Stage.Stage.MissionProcessHandler;
using MissionProcessResult = IrisiumApp.Stage.Stage.MissionProcessResult;

namespace IrisiumApp.Stage.Area
{
    /// <summary>
    /// 洞窟地獄（難易度：ハード）
    /// </summary>
    public class Area04_Hard : IArea
    {
        /// <summary>
        /// ゲームコンテナ
        /// </summary>
        private GameContainer container;

        /// <summary>
        /// ステージ
        /// </summary>
        private Stage stage;

        /// <summary>
        /// 表示制御
        /// </summary>
        private ViewManager view;

        /// <summary>
        /// プレイヤー
        /// </summary>
        private Player.Player player;

        /// <summary>
        /// シーンコントローラー
        /// </summary>
        private IScenePlayListener scenePlay;

        /// <summary>
        /// ミッション定義配列
        /// </summary>
        public MissionProcessHandler[] missionProcessList { get; private set; }

        /// <summary>
        /// ランクインデックス取得
        /// </summary>
        public int GetRankIndex(int score)
        {
            // 検索ランクデータ（基本5000ずつランク幅を減らす）
            int loopRankPoint = 5000;
            // 基準値（基本35000固定）
            int criterionPoint = 35000;
            // ランクインデックス（Rからスタート）
            int loopRank = 7;

            // The loop ends only by returning: after the first pass the threshold drops by 3000
            // each time, so it falls to or below any ordinary score. Worked thresholds: 35000
            // gives 7, 30000 gives 6, 27000 gives 5, 24000 gives 4, 21000 gives 3, 18000 gives 2
            // and 15000 gives 1, so a score of 25000 fails 35000, 30000 and 27000 and returns 4 at
            // 24000.
            while (true)
            {
                if (criterionPoint <= score)
                {
                    return loopRank;
                }

                // ランクをひとつ下げる
                if (loopRank > 1)
                {
                    // The rank floors at 1, so any score below 15000 keeps returning 1 once the
                    // still-dropping threshold passes it, for example 12000 on the next pass.
                    loopRank--;
                }

                // 項目追加
                criterionPoint -= loopRankPoint;

                // 検索ランクデータ半減
                loopRankPoint /= 2;

                // 検索ランクデータ3000以下になったら固定
                if (loopRankPoint < 3000)
                {
                    // Halving matters only for the first step: 5000 becomes 2500 and is raised to
                    // 3000, and every later 3000 halves to 1500 and is raised back to 3000, so all
                    // steps after the first are 3000 wide.
                    loopRankPoint = 3000;
                }
            }
        }

        /// <summary>
        /// クリア目標時間(Sec)
        /// </summary>
        public int ClearTargetTime
        {
            // Returns a constant 300; nothing in this class changes it.
            get { return 300; }
        }

        /// <summary>
        /// Area04_Hardインスタンス生成
        /// </summary>
        /// <param name="container"></param>
        public Area04_Hard(GameContainer container, Stage stage, IScenePlayListener scenePlay)
        {
            this.container = container;
            this.stage = stage;
            // View and player are read from the stage once here, and every handler below uses
            // these stored references rather than reading stage.View or stage.Player again.
            this.view = stage.View;
            this.player = stage.Player;
            this.scenePlay = scenePlay;

            // Entries are listed in play order. The sleep entries between spawn handlers space out
            // the waves, and a MissionSleep_Enemy0 followed by MissionSleep_ComboStop marks points
            // where the script waits for the stage to hold no enemies and then for no combo to be
            // active before the next group.
            missionProcessList = new MissionProcessHandler[] {
                // スタート
                Mission_MusicStart,
                Mission_Reload,
                MissionSleep_60Frame,
                MissionSleep_60Frame,
                MissionSleep_60Frame,
                // 0. スクランブル開始
                EnemyP01One,
                MissionSleep_60Frame,
                // 1. スクランブル開始
                EnemyE01_Triangle,
                MissionSleep_60Frame,
                // 2. スクランブル開始
                EnemyE03_Double,
                // 3. 小型フライヤー、返し１、返し２
                EnemyE02_GrandOutNear,
                MissionSleep_60Frame,
                EnemyE02_GrandOutNear,
                MissionSleep_60Frame,
                EnemyE02_GrandOutNear,
                // 4. 気球大型
                EnemyM01_Single_Center,
                MissionSleep_Enemy0,
                // 5. 戦車砲台×２
                EnemyP03GunTank,
                MissionSleep_60Frame,
                EnemyP03GunTank,
                MissionSleep_60Frame,
                EnemyP03GunTank,
                // 6. クリスタルボール、支援小型フライヤー
                EnemyCristalBall,
                MissionSleep_30Frame,
                EnemyCristalBall,
                MissionSleep_30Frame,
                // 7. 戦車ミサイル運搬フライヤー
                EnemyP03MissileTank_Carrier,
                MissionSleep_30Frame,
                // 8. クリスタルボール下側、ダブル
                EnemyCristalBall,
                MissionSleep_30Frame,
                EnemyE03_Double,
                MissionSleep_Enemy0,
                MissionSleep_ComboStop,
                // 9. 戦車ミサイル、ナパームトレイン
                EnemyP03MissileTank_NapalmTrain,
                // 10. 気球大型
                EnemyM01_Single_Center,
                MissionSleep_Enemy0,
                MissionSleep_ComboStop,
                // 11. 上下小型フライヤー、返し１、クリスタルボール、返し２、下上小型フライヤー、返し３、クリスタルボール、返し１、下方向、クリスタルボール、返し２、三角下方向
                EnemyE01_MultiDownNear,
                EnemyCristalBall,
                EnemyE02_GrandOutNear,
                EnemyCristalBall,
                EnemyE01_MultiDownNear,
                EnemyCristalBall,
                EnemyE02_GrandOutNear,
                EnemyE01_MultiDownFar,
                EnemyCristalBall,
                EnemyE02_GrandOutNear,
                EnemyE01_MultiDownFar,
                EnemyCristalBall,
                EnemyE02_GrandOutNear,
                // 12.飛行機大型（上）
                EnemyE03_TripleDownIn,
                MissionSleep_Enemy0,
                MissionSleep_ComboStop,
                // 13. 戦闘機
                MissionSleep_120Frame,
                // 14. 大型フライヤー
                EnemyP06,
                MissionSleep_60Frame,
                MissionSleep_Enemy0,
                // 15. クリスタルボール、左上上下、三角
                EnemyCristalBall,
                EnemyE01_LineDown,
                EnemyCristalBall,
                EnemyE01_LineUp,
                EnemyE01Grand_Accele,
                EnemyE01Grand_RandomJump,
                // 16. 気球大
                EnemyM01_Down,
                // 17. クリスタルボール、返し１、４
                EnemyCristalBall,
                MissionSleep_30Frame,
                EnemyCristalBall,
                MissionSleep_30Frame,
                EnemyCristalBall,
                MissionSleep_30Frame,
                EnemyCristalBall,
                EnemyE02_GrandOutNear,
                MissionSleep_30Frame,
                EnemyCristalBall,
                EnemyE02_GrandOutNear,
                // 18. 底返し＋２
                MissionSleep_20Frame,
                EnemyE02_GrandOutNear,
                MissionSleep_20Frame,
                EnemyE02_GrandOutNear,
                MissionSleep_20Frame,
                MissionSleep_Enemy0,
                MissionSleep_ComboStop,
                // 19. BGM FadeOut
                Mission_MusicFadeOut,
                MissionSleep_60Frame,
                MissionSleep_60Frame,
                // 20. ボス発生
                Mission_MusicBossStart,
                EnemyBoss,
                MissionSleep_60Frame,
                MissionSleep_60Frame,
                // 21. プレイヤーグランド行きにする
                Mission_FlyToGrand,
                MissionSleep_Enemy0,
                MissionSleep_60Frame,
                MissionSleep_60Frame,
                // 22. 全滅
                Mission_Clear,
                Mission_SleepForClearFinish,
                // 23. エリア外出処理
                MissionSleep_60Frame,
                Mission_CaveToLift,
                MissionSleep_60Frame,
                Mission_CaveToLiftSpeedDown,
                MissionSleep_60Frame,
                Mission_CaveToLiftStop,
                MissionSleep_60Frame,
                Mission_LiftStandUp,
                MissionSleep_60Frame,
                Mission_LiftUp,
                MissionSleep_30Frame,
                Mission_CaveOutShadowStart,
                MissionSleep_30Frame,
                Mission_CaveOutShadowDown,
                Mission_MusicFadeOut,
                MissionSleep_120Frame,

                // 24. 終了
                Mission_Finish
            };
        }

        /// <summary>
        /// 初期処理
        /// </summary>
        public void Initalize()
        {
            // Sets up the cave view and puts the player in the Fly state at (130, 250) with normal
            // verniers; the exit steps near the end of the list later change this state and the
            // verniers in a fixed order.
            view.CaveStart();
            player.SetState(Player.PlayerState.Fly);
            player.SetVernierStatus(Vernier.Status.Normal);
            player.SetPosition(130.0f, 250.0f);
        }

        /// <summary>
        /// リロード処理
        /// </summary>
        private MissionProcessResult Mission_Reload(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // HP is restored and weapons reloaded before stage.PlayerControlIn, so control is
            // handed over only after both are set; the script runs this right after the area music
            // starts.
            stage.PlayerHpRecover();
            player.WeaponReload(1500, 60, 60, 38);
            stage.PlayerControlIn();
            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// ゲーム用音楽開始
        /// </summary>
        private MissionProcessResult Mission_MusicStart(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // The play mode is set before Play, with the same Normal mode and value 1 that
            // Mission_MusicBossStart uses, so the area track and the boss track start the same
            // way.
            container.Bgm.SetPlayMode(BgmController.PlayMode.Normal, 1);
            container.Bgm.Play(BgmController.MusicType.Area4);

            return MissionProcessResult.Finish;
        }


        /// <summary>
        /// ボス用音楽開始
        /// </summary>
        private MissionProcessResult Mission_MusicBossStart(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // Same play mode and value as Mission_MusicStart but with the Boss track; the script
            // runs it after a fade-out and two 60-frame waits, right before EnemyBoss.
            container.Bgm.SetPlayMode(BgmController.PlayMode.Normal, 1);
            container.Bgm.Play(BgmController.MusicType.Boss);

            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// 音楽FadeOut
        /// </summary>
        private MissionProcessResult Mission_MusicFadeOut(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // Only the play mode changes here and no track is chosen, so whatever is playing fades
            // with the argument 90. The script calls this before the boss track and again during
            // the lift-out, before Mission_Finish.
            container.Bgm.SetPlayMode(BgmController.PlayMode.FadeOut, 90);
            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// クリア
        /// </summary>
        private MissionProcessResult Mission_Clear(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // Notifies the scene that the area is cleared and takes control away from the player;
            // the next entry, Mission_SleepForClearFinish, then holds while the status is Clear.
            scenePlay.AreaClear();
            stage.PlayerControlOut();
            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// クリア完了待ち
        /// </summary>
        private MissionProcessResult Mission_SleepForClearFinish(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // Holds the script while the scene status is Clear and lets it go on as soon as the
            // status is anything else; if the status is not Clear on the first call, this step
            // ends at once.
            if (status == Scene.ScenePlay.Status.Clear)
            {
                return MissionProcessResult.Contine;
            }

            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// 終了
        /// </summary>
        private MissionProcessResult Mission_Finish(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // Last entry in the list: tells the scene listener the area has finished, after the
            // lift-out, shadow and fade-out steps before it.
            scenePlay.AreaFinish();
            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// 洞窟開始処理
        /// </summary>
        private MissionProcessResult Mission_CaveStart(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            view.CaveStart();
            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// プレイヤーグランド進行
        /// </summary>
        private MissionProcessResult Mission_FlyToGrand(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // Breaks the cave view and sends the player toward the ground with braking verniers.
            // In the script this comes after the boss spawn and is followed by
            // MissionSleep_Enemy0, so the wait for an empty stage happens in this state.
            view.CaveBreak();
            player.SetState(PlayerState.FlyToGrand);
            player.ChangeVernierStatus(Vernier.Status.BreakVernier);
            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// 洞窟加速開始処理
        /// </summary>
        private MissionProcessResult Mission_CaveAccele(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            view.CaveAccele();
            
            player.SetState(Player.PlayerState.Fly);
            player.SetTargetFlyerY(150.0f);

            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// 洞窟終了、リフトアップ開始処理
        /// </summary>
        private MissionProcessResult Mission_CaveToLift(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // 洞窟からリフトのView処理を開始
            view.CaveToLift();
            
            // プレイヤー移動開始
            player.SetState(Player.PlayerState.Fly);
            // First of the exit steps: the view switches to the lift transition while the player
            // flies with high verniers. The following steps slow, stop and stand the player in
            // that order, each separated by a 60-frame sleep.
            player.ChangeVernierStatus(Vernier.Status.HighVernier);
            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// 洞窟終了、リフト手前減速処理
        /// </summary>
        private MissionProcessResult Mission_CaveToLiftSpeedDown(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // プレイヤー減速
            player.SetState(Player.PlayerState.SlowDown);
            // Braking verniers with the SlowDown state follow the high-vernier flight set by
            // Mission_CaveToLift.
            player.ChangeVernierStatus(Vernier.Status.BreakVernier);
            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// 洞窟終了、リフト手前停止処理
        /// </summary>
        private MissionProcessResult Mission_CaveToLiftStop(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // プレイヤー停止
            player.SetState(Player.PlayerState.Stand);
            // Standing with closed verniers is the state the player holds until
            // Mission_LiftStandUp switches it to LiftStandUp.
            player.ChangeVernierStatus(Vernier.Status.Close);
            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// リフト起立処理
        /// </summary>
        private MissionProcessResult Mission_LiftStandUp(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // The view environment's ground reference is set to null before the player state and
            // the view switch to the lift stand-up.
            view.Environment.Grand = null;

            player.SetState(Player.PlayerState.LiftStandUp);
            view.LiftStandUp();
            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// エリア終了時リフトアップ開始処理
        /// </summary>
        private MissionProcessResult Mission_LiftUp(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // Starts the lift rising; the script waits 30 frames after this before the cave-out
            // shadow starts.
            view.LiftUp();
            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// エリア終了時洞窟影開始処理
        /// </summary>
        private MissionProcessResult Mission_CaveOutShadowStart(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // Shadow start and shadow down are separate steps with a 30-frame sleep between them.
            view.CaveOutShadowStart();
            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// エリア終了時洞窟影下降処理
        /// </summary>
        private MissionProcessResult Mission_CaveOutShadowDown(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // The shadow-down step is followed directly by a music fade-out and a 120-frame wait
            // before Mission_Finish.
            view.CaveOutShadowDown();
            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// 敵破壊待ちスリープ
        /// </summary>
        private MissionProcessResult MissionSleep_Enemy0(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // Returns Contine for as long as the stage reports any enemy, whatever the frame
            // counter, so this wait has no time limit; enemies that stay alive keep the script on
            // this step.
            if (stage.EnemysCount > 0)
            {
                return MissionProcessResult.Contine;
            }

            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// コンボ終了待ちスリープ
        /// </summary>
        private MissionProcessResult MissionSleep_ComboStop(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // Also untimed: holds while stage.ComboActive is true. In the list it always comes
            // right after MissionSleep_Enemy0, so the combo is checked only once no enemies
            // remain.
            if (stage.ComboActive)
            {
                return MissionProcessResult.Contine;
            }

            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// １０フレームスリープ
        /// </summary>
        private MissionProcessResult MissionSleep_10Frame(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            if (missionFrameCounter < 10)
            {
                return MissionProcessResult.Contine;
            }

            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// ２０フレームスリープ
        /// </summary>
        private MissionProcessResult MissionSleep_20Frame(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // Counter values 0 to 19 continue and 20 finishes; section 18 alternates these waits
            // with single E02 spawns.
            if (missionFrameCounter < 20)
            {
                return MissionProcessResult.Contine;
            }

            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// ３０フレームスリープ
        /// </summary>
        private MissionProcessResult MissionSleep_30Frame(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // Same pattern with a limit of 30: counter values 0 to 29 continue and 30 finishes.
            // The crystal ball groups are spaced with this wait.
            if (missionFrameCounter < 30)
            {
                return MissionProcessResult.Contine;
            }

            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// ６０フレームスリープ
        /// </summary>
        private MissionProcessResult MissionSleep_60Frame(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // Counter values 0 to 59 return Contine and 60 returns Finish, so with a counter
            // starting at 0 and rising by one per call this handler is called 61 times. It is the
            // main spacer in the script, used in runs of two or three for longer pauses.
            if (missionFrameCounter < 60)
            {
                return MissionProcessResult.Contine;
            }

            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// １２０フレームスリープ
        /// </summary>
        private MissionProcessResult MissionSleep_120Frame(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // Limit 120: values 0 to 119 continue. The script uses it for section 13 and for the
            // final pause after the last fade-out.
            if (missionFrameCounter < 120)
            {
                return MissionProcessResult.Contine;
            }

            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// E02返し右端
        /// </summary>
        private MissionProcessResult EnemyE02_GrandOutNear(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // X comes from container.Random.Get(250, 450) without the EnemyReviseX offset that
            // many other spawns add, and Y is fixed at 450. Each call adds one E02 and finishes at
            // once.
            stage.CreateEnemy(new EnemyE02_GrandOut(container, container.Random.Get(250, 450), 450.0f, stage, player));
            
            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// E02返し左端
        /// </summary>
        private MissionProcessResult EnemyE02_GrandOutFar(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            stage.CreateEnemy(new EnemyE02_GrandOut(container, container.Random.Get(450, 650), 450.0f, stage, player));
            
            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// P06出現
        /// </summary>
        private MissionProcessResult EnemyP06(int missionFrameCounter, Scene.ScenePlay.Status status)
        {            
            // The P06 is created first and kept in a local because the barrier created next is
            // given this instance. P06 starts at X 700 plus EnemyReviseX and Y -50.
            Enemy.Enemy enemy = new EnemyP06(container, 700.0f + container.EnemyReviseX, -50.0f, stage, player);
            stage.CreateEnemy(enemy);
            stage.CreateEnemy(new EnemyBarrier(container, stage, player, enemy));
            
            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// クリスタルボール左側
        /// </summary>
        private MissionProcessResult EnemyCristalBall(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // The carrier is built and registered before the crystal ball because the ball's
            // constructor takes it. The ball's X comes from container.Random.Get(500, 800) with no
            // EnemyReviseX offset, and Y is -100.
            EnemyE02_Carry enemy = new EnemyE02_Carry(container, stage, player);
            stage.CreateEnemy(enemy);
            stage.CreateEnemy(new EnemyCristalBall(container, container.Random.Get(500, 800), -100.0f, stage, player, enemy));
            
            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// 戦車下方向＋Ｐ１登場
        /// </summary>
        private MissionProcessResult EnemyP03Tank_CaryP01(int missionFrameCounter, Scene.ScenePlay.Status status)
        {            
            EnemyP01_Carry enemy = new EnemyP01_Carry(container, stage, player);
            stage.CreateEnemy(enemy);
            stage.CreateEnemy(new EnemyP03_Tank(container, 865.0f + container.EnemyReviseX, +410.0f, stage, player, enemy));
            
            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// Ｐ０１上方向　近い場所登場
        /// </summary>
        private MissionProcessResult EnemyP01_DownNear(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            stage.CreateEnemy(
                new EnemyP01(
                    container, 
                    300.0f + container.EnemyReviseX, -40.0f, stage, player, 
                    EnemyP01.Status.Down));
            
            stage.CreateEnemy(
                new EnemyP01(
                    container, 
                    250.0f + container.EnemyReviseX, 0.0f, stage, player, 
                    EnemyP01.Status.Down));

            stage.CreateEnemy(
                new EnemyP01(
                    container, 
                    275.0f + container.EnemyReviseX, -80.0f, stage, player, 
                    EnemyP01.Status.Down));
            
            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// 戦車下方向
        /// </summary>
        private MissionProcessResult EnemyP03NapalmTank(int missionFrameCounter, Scene.ScenePlay.Status status)
        {            
            stage.CreateEnemy(
                new EnemyP03_Napalm_Tank(
                    container, 
                    830.0f + container.EnemyReviseX, 
                    410.0f, 
                    stage, player));
            
            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// 戦車下方向
        /// </summary>
        private MissionProcessResult EnemyP03GunTank(int missionFrameCounter, Scene.ScenePlay.Status status)
        {            
            // Spawns one gun tank at X 830 plus EnemyReviseX and Y 410; section 5 calls this three
            // times with 60-frame sleeps between.
            stage.CreateEnemy(
                new EnemyP03_Gun_Tank(
                    container, 
                    830.0f + container.EnemyReviseX, 
                    410.0f, 
                    stage, player));
            
            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// 戦車下方向
        /// </summary>
        private MissionProcessResult EnemyP03CanonTank(int missionFrameCounter, Scene.ScenePlay.Status status)
        {            
            stage.CreateEnemy(
                new EnemyP03_Canon_Tank(
                    container, 
                    830.0f + container.EnemyReviseX, 
                    410.0f, 
                    stage, player));
            
            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// 戦車直下方向
        /// </summary>
        private MissionProcessResult EnemyP03MissileTank_Carrier(int missionFrameCounter, Scene.ScenePlay.Status status)
        {            
            // Adds a single missile tank at the same point as the gun tank, X 830 plus
            // EnemyReviseX and Y 410, and finishes in the same call.
            stage.CreateEnemy(
                new EnemyP03_Missile_Tank(
                    container, 
                    830.0f + container.EnemyReviseX, 
                    410.0f, 
                    stage, player));
            
            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// ナパームトレイン
        /// </summary>
        private MissionProcessResult EnemyP03MissileTank_NapalmTrain(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // Runs over many frames: a tank appears every 25 frames, alternating by the quotient
            // counter / 25, so frame 0 gives a napalm tank, 25 a plain tank, 50 a napalm tank, and
            // so on. If the counter steps by one up to 450, that is 10 napalm tanks and 9 plain
            // tanks, because frame 450 also passes this test before the step finishes.
            if (missionFrameCounter % (5 * 5) == 0)
            {
                if (missionFrameCounter / (5 * 5) % 2 == 0)
                {
                    stage.CreateEnemy(
                        new EnemyP03_Napalm_Tank(
                            container, 
                            860.0f + container.EnemyReviseX, 
                            410.0f, 
                            stage, player));
                }
                else
                {
                    // Odd multiples of 25 give a plain EnemyP03_Tank at the same X 860 plus
                    // EnemyReviseX and Y 410, passing null as its last argument.
                    stage.CreateEnemy(
                        new EnemyP03_Tank(
                            container, 
                            860.0f + container.EnemyReviseX, 
                            410.0f, 
                            stage, player, null));
                }
            }
            
            // A single column of three E01 at Y 140, 240 and 340 enters once, at frame 20, between
            // the first two tanks.
            if (missionFrameCounter == 20)
            {
                stage.CreateEnemy(
                    new EnemyE01(
                        container, 
                        800.0f + container.EnemyReviseX, 140.0f, stage, player));
                
                stage.CreateEnemy(
                    new EnemyE01(
                        container, 
                        800.0f + container.EnemyReviseX, 240.0f, stage, player));

                stage.CreateEnemy(
                    new EnemyE01(
                        container, 
                        800.0f + container.EnemyReviseX, 340.0f, stage, player));
            }
            
            // The counter > 0 check skips frame 0, so P01 appear at frames 120, 240 and 360; the
            // next multiple, 480, is past the 450 limit.
            if (missionFrameCounter > 0
                && missionFrameCounter % 120 == 0
                && missionFrameCounter < (5 * 90))
            {
                stage.CreateEnemy(
                    new EnemyP01(
                        container, 
                        800.0f + container.EnemyReviseX, 100.0f, stage, player));
            }
            
            // The step lasts until frame 450, which is 5 * 90, and returns Finish on the first
            // call at or after it.
            if (missionFrameCounter < (5 * 90))
            {
                return MissionProcessResult.Contine;
            }

            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// Ｍ０１二体
        /// </summary>
        private MissionProcessResult EnemyM01(int missionFrameCounter, Scene.ScenePlay.Status status)
        {            
            stage.CreateEnemy(
                new EnemyM01(
                    container, 
                    800.0f + container.EnemyReviseX, 140.0f, stage, player));
            stage.CreateEnemy(
                new EnemyM01(
                    container, 
                    800.0f + container.EnemyReviseX, 340.0f, stage, player));

            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// Ｍ０１単体上昇
        /// </summary>
        private MissionProcessResult EnemyM01_Single_Center(int missionFrameCounter, Scene.ScenePlay.Status status)
        {            
            // One M01 at Y 240, between the 140 and 340 rows used by paired spawns; sections 4 and
            // 10 follow it with MissionSleep_Enemy0.
            stage.CreateEnemy(
                new EnemyM01(
                    container, 
                    800.0f + container.EnemyReviseX, 240.0f, stage, player));

            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// Ｍ０１単体下降
        /// </summary>
        private MissionProcessResult EnemyM01_Down(int missionFrameCounter, Scene.ScenePlay.Status status)
        {            
            // Same M01 spawn at Y 340, the lower of the paired rows. Section 16 is followed
            // directly by the crystal ball spawns of section 17, with no enemy or combo wait.
            stage.CreateEnemy(
                new EnemyM01(
                    container, 
                    800.0f + container.EnemyReviseX, 340.0f, stage, player));

            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// Ｐ０２登場
        /// </summary>
        private MissionProcessResult EnemyP02(int missionFrameCounter, Scene.ScenePlay.Status status)
        {            
            if (missionFrameCounter == 0)
            {
                stage.CreateEnemy(new EnemyP02_Up(container, 800.0f + container.EnemyReviseX, 140.0f, stage, player));
                stage.CreateEnemy(new EnemyP02_Down(container, 800.0f + container.EnemyReviseX, 340.0f, stage, player));
            }
            else if (missionFrameCounter % 20 == 0)
            {
                stage.CreateEnemy(new EnemyP02_Up(container, 800.0f + container.EnemyReviseX, 140 - (20 * missionFrameCounter / 20), stage, player));
                stage.CreateEnemy(new EnemyP02_Down(container, 800.0f + container.EnemyReviseX, 340 + (20 * missionFrameCounter / 20), stage, player));
            }
            
            if (missionFrameCounter < 40)
            {
                return MissionProcessResult.Contine;
            }

            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// Ｐ２ライン上から
        /// </summary>
        private MissionProcessResult EnemyP02UpLine(int missionFrameCounter, Scene.ScenePlay.Status status)
        {            
            if (missionFrameCounter % 30 == 0)
            {
                stage.CreateEnemy(new EnemyP02_Up(container,
                     800.0f + container.EnemyReviseX, 140.0f, stage, player));
            }
            
            if (missionFrameCounter < 60)
            {
                return MissionProcessResult.Contine;
            }

            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// Ｐ２ライン下から
        /// </summary>
        private MissionProcessResult EnemyP02DownLine(int missionFrameCounter, Scene.ScenePlay.Status status)
        {            
            if (missionFrameCounter % 30 == 0)
            {
                stage.CreateEnemy(new EnemyP02_Down(container,
                     800.0f + container.EnemyReviseX, 340.0f, stage, player));
            }
            
            if (missionFrameCounter < 60)
            {
                return MissionProcessResult.Contine;
            }

            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// ボス登場
        /// </summary>
        private MissionProcessResult EnemyBoss(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // The boss spawns far right at X 1550 plus EnemyReviseX and Y 435 and is given the
            // stage's RocketBulletManager. It is handed to the stage before its Initalize is
            // called, and the music has already been switched by Mission_MusicBossStart.
            EnemyB04 chief = new EnemyB04(container, 1550.0f + container.EnemyReviseX, 435.0f, stage, player, this.stage.RocketBulletManager);
            stage.CreateEnemy(chief);
            chief.Initalize();
            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// 縦５機
        /// </summary>
        private MissionProcessResult EnemyE01_5Wing(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            if (missionFrameCounter == (3 * 10))
            {
                stage.CreateEnemy(new EnemyE01(container,
                                               800.0f + container.EnemyReviseX, 240.0f, stage, player));
            }
            
            if (missionFrameCounter == (3 * 10 * 2))
            {
                stage.CreateEnemy(new EnemyE01(container,
                                               1000.0f + container.EnemyReviseX, 160.0f, stage, player));
                stage.CreateEnemy(new EnemyE01(container,
                                               1000.0f + container.EnemyReviseX, 320.0f, stage, player));
            }
            
            if (missionFrameCounter == (3 * 10 * 3))
            {
                stage.CreateEnemy(new EnemyE01(container,
                                               1200.0f + container.EnemyReviseX, 80.0f, stage, player));
                stage.CreateEnemy(new EnemyE01(container,
                                               1200.0f + container.EnemyReviseX, 400.0f, stage, player));
            }
            
            if (missionFrameCounter < (3 * 10 * 3))
            {
                return MissionProcessResult.Contine;
            }

            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// 一直線上っていく
        /// </summary>
        private MissionProcessResult EnemyE01_LineUp(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            int count = 5;
            float startY = 100.0f;
            
            // A new E01 every 10 frames at the fixed row Y 100. With the < 10 * count check the
            // last spawn is at frame 50, so count = 5 yields six spawns, at frames 0, 10, 20, 30,
            // 40 and 50.
            if (missionFrameCounter % 10 == 0)
            {
                stage.CreateEnemy(new EnemyE01(container,
                                               800.0f + container.EnemyReviseX, startY, stage, player));
            }

            if (missionFrameCounter < (10 * count))
            {
                return MissionProcessResult.Contine;
            }

            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// 一直線下りてくる
        /// </summary>
        private MissionProcessResult EnemyE01_LineDown(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            int count = 5;
            float startY = 380.0f;
            
            // Same timing as EnemyE01_LineUp but at Y 380: six E01 at frames 0 through 50 in steps
            // of 10.
            if (missionFrameCounter % 10 == 0)
            {
                stage.CreateEnemy(new EnemyE01(container,
                                               800.0f + container.EnemyReviseX, startY, stage, player));
            }

            if (missionFrameCounter < (10 * count))
            {
                return MissionProcessResult.Contine;
            }

            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// 三角５機
        /// </summary>
        private MissionProcessResult EnemyE01_Triangle(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // Frame 0 places the two apex E01 at Y 140 and 340. On later multiples of 15 each apex
            // gets a pair spread by the counter itself, since 20 * c / 20 equals c: frame 15 gives
            // 125, 155, 325 and 355, frame 30 gives 110, 170, 310 and 370, and frame 45 gives 95,
            // 185, 295 and 385.
            if (missionFrameCounter == 0)
            {
                stage.CreateEnemy(new EnemyE01(container,
                                               800.0f + container.EnemyReviseX, 140.0f, stage, player));
                stage.CreateEnemy(new EnemyE01(container,
                                               800.0f + container.EnemyReviseX, 340.0f, stage, player));
            }
            else
            {
                if (missionFrameCounter % 15 == 0)
                {
                    stage.CreateEnemy(new EnemyE01(container,
                                                   800.0f + container.EnemyReviseX, (140 - (20 * missionFrameCounter / 20)), stage, player));
                    stage.CreateEnemy(new EnemyE01(container,
                                                   800.0f + container.EnemyReviseX, (140 + (20 * missionFrameCounter / 20)), stage, player));
                    stage.CreateEnemy(new EnemyE01(container,
                                                   800.0f + container.EnemyReviseX, (340 - (20 * missionFrameCounter / 20)), stage, player));
                    stage.CreateEnemy(new EnemyE01(container,
                                                   800.0f + container.EnemyReviseX, (340 + (20 * missionFrameCounter / 20)), stage, player));
                }
            }
            
            // Frame 45 still spawns before this returns Finish, so when the counter steps by one
            // the full pattern is 2 + 3 * 4 = 14 E01.
            if (missionFrameCounter < (3 * 15))
            {
                return MissionProcessResult.Contine;
            }

            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// Ｅ０１の下方向（近い場所）
        /// </summary>
        private MissionProcessResult EnemyE01_MultiDownNear(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // Every 10 frames one E01 enters from Y -50 with the ForwardDown status, its X from
            // container.Random.Get(300, 600) without EnemyReviseX. Finishing at frame 90 gives ten
            // spawns, at frames 0 to 90.
            if (missionFrameCounter % 10 == 0)
            {
                stage.CreateEnemy(
                    new EnemyE01(
                        container, 
                        container.Random.Get(300, 600), -50.0f, stage, player, 
                        EnemyE01.Status.ForwardDown));
            }
            
            if (missionFrameCounter < (9 * 10))
            {
                return MissionProcessResult.Contine;
            }

            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// Ｅ０１の下方向（遠い場所）
        /// </summary>
        private MissionProcessResult EnemyE01_MultiDownFar(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // Same as EnemyE01_MultiDownNear but with X from container.Random.Get(600, 800);
            // section 11 uses both, alternating with crystal balls and E02 spawns.
            if (missionFrameCounter % 10 == 0)
            {
                stage.CreateEnemy(
                    new EnemyE01(
                        container, 
                        container.Random.Get(600, 800), -50.0f, stage, player, 
                        EnemyE01.Status.ForwardDown));
            }
            
            if (missionFrameCounter < (9 * 10))
            {
                return MissionProcessResult.Contine;
            }

            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// Spawns an EnemyE01_Grand at X 850 plus EnemyReviseX and Y 340 every 10 frames with the
        /// default status; the &lt; 5 * 10 check means frames 0, 10, 20, 30, 40 and 50 each add
        /// one, six in all.
        /// </summary>
        private MissionProcessResult EnemyE01Grand_Accele(int missionFrameCounter, Scene.ScenePlay.Status status)
        {            
            if (missionFrameCounter % 10 == 0)
            {                
                stage.CreateEnemy(new EnemyE01_Grand(container,
                                               850.0f + container.EnemyReviseX, 340.0f, stage, player));
            }
            
            if (missionFrameCounter < (5 * 10))
            {
                return MissionProcessResult.Contine;
            }

            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// Ｅ０１　Ｇｒａｎｄ　３機（ランダムジャンプクリエイト）
        /// </summary>
        private MissionProcessResult EnemyE01Grand_RandomJump(int missionFrameCounter, Scene.ScenePlay.Status status)
        {            
            // Same timing and spawn point as EnemyE01Grand_Accele, but each E01_Grand gets the
            // Accele_RandomJump status; section 15 lists the two right after each other.
            if (missionFrameCounter % 10 == 0)
            {                
                stage.CreateEnemy(new EnemyE01_Grand(container,
                                               850.0f + container.EnemyReviseX, 340.0f, stage, player, 
                                                     EnemyE01_Grand.Status.Accele_RandomJump));
            }
            
            if (missionFrameCounter < (5 * 10))
            {
                return MissionProcessResult.Contine;
            }

            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// Ｐ０１一体出現
        /// </summary>
        private MissionProcessResult EnemyP01One(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // Single P01 at X 800 plus EnemyReviseX and Y 240; it is the first enemy of the area,
            // in section 0.
            stage.CreateEnemy(new EnemyP01(container,
                                           800.0f + container.EnemyReviseX, 240.0f, stage, player));

            return MissionProcessResult.Finish;
        }

        /// <summary>
        /// Ｐ０１二体出現
        /// </summary>
        private MissionProcessResult EnemyP01Dobuley(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            stage.CreateEnemy(new EnemyP01(container,
                                           800.0f + container.EnemyReviseX, 140.0f, stage, player));
            stage.CreateEnemy(new EnemyP01(container,
                                           800.0f + container.EnemyReviseX, 340.0f, stage, player));

            return MissionProcessResult.Finish;
        }
                
        /// <summary>
        /// Ｅ０３一体出現
        /// </summary>
        private MissionProcessResult EnemyE03_Single(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            stage.CreateEnemy(new EnemyE03(container,
                                           800.0f + container.EnemyReviseX, 240.0f, stage, player, EnemyE03.Status.In));
            
            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// Ｅ０３二体出現
        /// </summary>
        private MissionProcessResult EnemyE03_Double(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            // Two E03 with the In status at Y 140 and 340, the paired rows; used in section 2 and
            // again in section 8 before an enemy and combo wait.
            stage.CreateEnemy(new EnemyE03(container,
                                           800.0f + container.EnemyReviseX, 140.0f, stage, player, EnemyE03.Status.In));
            stage.CreateEnemy(new EnemyE03(container,
                                           800.0f + container.EnemyReviseX, 340.0f, stage, player, EnemyE03.Status.In));
            
            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// Ｅ０３一体出現
        /// </summary>
        private MissionProcessResult EnemyE03_SingleDownCourse(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            stage.CreateEnemy(new EnemyE03(container,
                                           800.0f + container.EnemyReviseX, 450.0f, stage, player, EnemyE03.Status.In));
            
            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// Ｅ０３一体出現
        /// </summary>
        private MissionProcessResult EnemyE03_SingleDownIn(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            stage.CreateEnemy(
                new EnemyE03(
                    container,
                    650.0f + container.EnemyReviseX, -100.0f, stage, player, EnemyE03.Status.DownIn));
            
            return MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// Ｅ０３連続出現３機（下方向）
        /// </summary>
        private MissionProcessResult EnemyE03_TripleDownIn(int missionFrameCounter, Scene.ScenePlay.Status status)
        {            
            // One E03 with the DownIn status every 60 frames from Y -100. X moves right by 170 per
            // spawn through the integer quotient counter / 60, so frames 0, 60 and 120 give X
            // offsets of 350, 520 and 690 before EnemyReviseX is added.
            if (missionFrameCounter % 60 == 0)
            {                
                stage.CreateEnemy(
                    new EnemyE03(
                        container,
                        350.0f + container.EnemyReviseX + (170 * (missionFrameCounter / 60)), -100.0f, 
                        stage, player, EnemyE03.Status.DownIn));
            }
            
            // Frame 120 creates the third E03 and then returns Finish, so the step ends with three
            // created; section 12 follows it with MissionSleep_Enemy0.
            if (missionFrameCounter < (60 * 2))
            {
                return MissionProcessResult.Contine;
            }

            return MissionProcessResult.Finish;
        }
    }
}

/*
 * Runs the sixth area as a timeline of mission handlers. The constructor fills missionProcessList
 * with delegates in play order. Each handler takes a mission frame counter and the scene status
 * and returns Finish or Contine. Most handlers act once and return Finish at once. The
 * MissionSleep handlers return Contine until a frame count or an empty enemy count is reached, and
 * the spawn handlers create enemies on chosen counter values. The boss part relies on the public
 * callbacks at the end: CastBoss stores the boss and PlayerBlownAway raises a flag, and the list
 * waits on both before any handler that uses boss.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;

using IrisiumApp.Container;
using IrisiumApp.Player;
using IrisiumApp.Stage.View;
using IrisiumApp.Scene;

using IrisiumApp.Enemy;
using IrisiumApp.Effect;

namespace IrisiumApp.Stage.Area
{
    /// <summary>
    /// Besides the timeline, the class keeps the references it was built with and a little boss and
    /// ending state that later handlers read. Every handler is a private instance method, so the
    /// delegates in missionProcessList stay bound to this object.
    /// </summary>
    public class Area06 : IArea, IArea6Listener
    {
        /// <summary>
        /// イベントリスト
        /// </summary>
        public Stage.MissionProcessHandler[] missionProcessList { get; private set; }

        /// <summary>
        /// Shared game services: Bgm for music, Random for spawn positions, and EnemyReviseX, the x
        /// offset added to most spawn positions in this file.
        /// </summary>
        private GameContainer container;
        /// <summary>
        /// Target of every CreateEnemy and CreateEffect call, source of EnemysCount for
        /// MissionSleep_Enemy0, and owner of player control and HP recovery.
        /// </summary>
        private Stage stage;

        /// <summary>
        /// ステージビュー
        /// </summary>
        private ViewManager view;

        /// <summary>
        /// プレイヤー
        /// </summary>
        private Player.Player player;

        /// <summary>
        /// シーンプレイリスナー
        /// </summary>
        private IScenePlayListener scenePlay;

        /// <summary>
        /// Endingテキスト
        /// </summary>
        private EndlingText endingTitle;
        /// <summary>
        /// Endingテキスト
        /// </summary>
        private EndlingText endingSpecalThanks;
        /// <summary>
        /// Endingテキスト
        /// </summary>
        private EndlingText endingMusic;
        /// <summary>
        /// Endingテキスト
        /// </summary>
        private EndlingText endingFont;
        /// <summary>
        /// Endingテキスト
        /// </summary>
        private EndlingText endingTestAdvice;
        /// <summary>
        /// Endingテキスト
        /// </summary>
        private EndlingText endingIris;

        /// <summary>
        /// ボス戦
        /// </summary>
        private EnemyB06 boss;
        /// <summary>
        /// Set only by PlayerBlownAway and cleared only in the constructor.
        /// Mission_SleepForPlayerBlownDown holds the timeline until it turns true, so the
        /// blown-down scene cannot start before that callback.
        /// </summary>
        private bool isPlayerBlownAway;

        /// <summary>
        /// クリアターゲットフレーム
        /// </summary>
        public int ClearTargetTime
        {
            // The value is fixed and does not depend on any state of the area.
            get
            {
                // 60 * 7 = 420 frames. The list's own comments pair 60 frames with 1.0s, so this
                // is seven seconds.
                return 60 * 7;
            }
        }

        /// <summary>
        /// Rank
        /// </summary>
        /// <param name="score"></param>
        /// <returns></returns>
        public int GetRankIndex(int score)
        {
            // gap is how far the threshold drops per step. It halves each step but is held at 5000
            // from the second step on.
            int gap = 10000;
            // th is the score needed for the current index, starting at 50000 for the top rank.
            int th = 50000;
            // 7 is the best result, and the loop never lets it fall below 1.
            int index = 7;
            while (true)
            {
                // Stops at the first threshold the score reaches. Trace: a score of 37000 fails
                // 50000 and 40000, meets 35000, and returns 5.
                if (th <= score)
                    break;

                // Index is floored at 1, so every score below 20000 returns 1. The loop still
                // runs, lowering th by 5000 each pass until th is at or below the score.
                if (1 < index)
                    --index;

                // The thresholds tested in turn are 50000, 40000, 35000, 30000, 25000, 20000, then
                // on down in steps of 5000.
                th -= gap;

                // After the first step, 10000 >> 1 is 5000. On later steps 5000 >> 1 is 2500,
                // which the clamp below lifts back to 5000, so every step after the first is 5000.
                gap >>= 1;
                if (gap < 5000)
                    gap = 5000;
            }

            // Result: 50000 and up gives 7, 40000 gives 6, 35000 gives 5, 30000 gives 4, 25000
            // gives 3, 20000 gives 2, and anything less gives 1.
            return index;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="container"></param>
        public Area06(GameContainer container, Stage stage, IScenePlayListener scenePlay)
        {
            // The stage must already hold its View and Player here, because both are read once and
            // kept in fields.
            this.container = container;
            this.stage = stage;
            // These are reference copies taken now. If the stage later swaps its view or player,
            // this area keeps using the ones read here.
            this.view = stage.View;
            this.player = stage.Player;
            // scenePlay receives AreaClear from Mission_Clear and AreaFinish from Mission_Finish.
            this.scenePlay = scenePlay;

            // Each ending text slot stays null until its _Start handler runs. Every _End handler
            // calls End on its slot without a null check, so the list must keep each _Start ahead
            // of its _End.
            endingTitle = null;
            endingSpecalThanks = null;
            endingMusic = null;
            endingFont = null;
            endingIris = null;
            endingTestAdvice = null;

            // boss stays null until CastBoss or EnemyBossTest sets it. The three Mission_BossEvent
            // handlers dereference it, which is why Mission_SleepForCastBoss sits ahead of them in
            // the list.
            boss = null;
            // Starts false so that Mission_SleepForPlayerBlownDown waits for PlayerBlownAway.
            isPlayerBlownAway = false;

            // Each name becomes a delegate bound to this instance, and the array order is the play
            // order. A name that appears more than once, such as EnemyP04_TripleUp, runs its code
            // again each time, drawing a new random x. The boss block needs EnemyStation, then the
            // waits for the boss and the blown-down flag, before any boss call. The list ends with
            // a 150-frame sleep and Mission_Finish.
            missionProcessList = new Stage.MissionProcessHandler[]
			{
                /* <<Event>> */
                /*   0-1 */ Mission_MusicStart,
                /*   1-3 */ Mission_Reload,

                MissionSleep_60Frame, //wait1.0s

                /*   2-3 */ MissionSleep_60Frame, //wait1.0s


                /*   5-  */ Mission_MeteoritesStart, //隕石EF

                /*   8-16 */ EnemyE01_5Wing,         //E01 (5)
                MissionSleep_30Frame,               //wait0.5s        

                /*  16-17 */ EnemyP01One,            //P01(1)
                MissionSleep_Enemy0,                 //wait:0

                MissionSleep_60Frame,           //wait1.0s

                /*  18-20 */ EnemyE01_LineDown,      //E01(3)
                EnemyP02_UpLine,                //P02(1)
                MissionSleep_Enemy0,                 //wait:0

                /*  20-24 */ EnemyE01_LineUp,        //E01(3)
                EnemyP02_DownLine,              //P02(1)
                MissionSleep_30Frame,           //wait0.5s

                /*  24-25 */ EnemyP01Dobuley,        //P01(2)
                MissionSleep_Enemy0,           //wait:0
                Mission_SkyDisable,              //空EF2
                
                /*  26-36 */ EnemyP04_TripleUp,      //P04(3)
                MissionSleep_60Frame,           //wait1.0s

                /*  37-47 */ EnemyP04_TripleDown,    //P04(3)
                MissionSleep_Enemy0,                 //wait:0

                /*  48-57 */ EnemyP01_5Wing,         //P01(5)
                EnemyM01_Single,                 //M01(1)
                MissionSleep_30Frame,                //wait0.5s

                /*  74-ボス(60) */ EnemyE03_SingleDownIn,    //E03(1)
                EnemyE03_SingleUpIn,             //E03(1)

                MissionSleep_Enemy0,                 //wait:0

                /*  58-ボス(60) */ EnemyP06_Triple,          //P06(3)

                MissionSleep_Enemy0,                 //wait:0
                MissionSleep_30Frame,                //wait0.5s

                /*  61 */ EnemyP04_Double,           //P04(2)
                MissionSleep_30Frame,                //wait0.5s

                /*  63-ボス(60) */ EnemyP05_Down_widthBarrier,//P05(1)(w)

                MissionSleep_60Frame,            //wait1.0s

                /*  76-ボス(60) */ EnemyP04_TripleUp,        //P04(3)
                MissionSleep_90Frame,            //wait1.5s
                /*  64 */ EnemyP04_TripleDown,       //P04(3)
                MissionSleep_Enemy0,               //wait:0

                MissionSleep_30Frame,            //wait:0.5s
                MissionSleep_Enemy0,

                //ボス戦
                EnemyStation,           //敵ステーション

                
                Mission_SleepForCastBoss,       
                Mission_SleepForPlayerBlownDown,
                Mission_PlayerBlownDown,

                Mission_MusicFadeOut,
                Mission_BossEventToRight,
                MissionSleep_60Frame,
                MissionSleep_60Frame,
                MissionSleep_60Frame,
                MissionSleep_60Frame,
                Mission_BossEventRound2In,

                Mission_MusicLastBossStart,

                MissionSleep_60Frame,
                MissionSleep_60Frame,

                Mission_PlayerBerserker,        //プレイヤー狂化！
                
                MissionSleep_60Frame,
                MissionSleep_60Frame,
                Mission_BossEventRound2Start,
                MissionSleep_Enemy0,

                Mission_EarthEndingIn,
                MissionSleep_Enemy0,
                Mission_MusicFadeOut,
                Mission_WhiteIn,

                MissionSleep_60Frame,
                MissionSleep_60Frame,

                MissionSleep_60Frame,
                Mission_WhiteOut,
                
                MissionSleep_60Frame,
                MissionSleep_60Frame,                
                
                Mission_Clear,

                Mission_SleepForClearFinish,

                Mission_MusicEndingStart,
                Mission_EarthZoomIn,
                MissionSleep_60Frame,
                MissionSleep_60Frame,

                Mission_WhiteIn,
                MissionSleep_150Frame,
                Mission_SkyEndingStart,
                Mission_WhiteOut,
                MissionSleep_60Frame,

                Mission_EndingTitle_Start,
                MissionSleep_120Frame,
                MissionSleep_120Frame,
                Mission_EndingTitle_End,

                Mission_DropDownPlayerWeapon_Rocket,
                MissionSleep_120Frame,
                Mission_DropDownPlayerWeapon_Rifle,
                MissionSleep_120Frame,
                Mission_DropDownPlayerWeapon_ShotGun,
                MissionSleep_120Frame,
                Mission_DropDownPlayerWeapon_MachineGun,
                Mission_PlayerDownStart,
                
                Mission_EndingSpecialThanks_Start,
                Mission_EndingMusic_Start,
                MissionSleep_120Frame,
                MissionSleep_120Frame,
                MissionSleep_120Frame,
                Mission_EndingMusic_End,
                Mission_EndingFont_Start,
                MissionSleep_120Frame,
                MissionSleep_120Frame,
                MissionSleep_120Frame,
                Mission_EndingFont_End,
                Mission_EndingTestAdvice_Start,
                MissionSleep_120Frame,
                MissionSleep_120Frame,
                MissionSleep_120Frame,
                Mission_EndingTestAdvice_End,
                Mission_EndingSpecialThanks_End,


                Mission_EndingIris_Start,
                Mission_Ending_SeaUp,
                MissionSleep_120Frame,
                MissionSleep_120Frame,
                MissionSleep_120Frame,   
                MissionSleep_120Frame,
                MissionSleep_120Frame,
                MissionSleep_120Frame,
                Mission_EndingIris_End,

                MissionSleep_150Frame,
                Mission_Finish,
			};
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initalize()
        {
            // Turns the earth view on. Later missions change it: Mission_MeteoritesStart moves it
            // out with EarthDownOut, and Mission_SkyEndingStart disables it.
            view.EarthActive();
        }
        /// <summary>
        /// Mission:ファイターリロード
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult Mission_Reload(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // This is the second entry, right after the music starts. HP is restored, the weapons
            // are reloaded and control is handed to the player in one call, and then Finish lets
            // the list move on.
            stage.PlayerHpRecover();
            // The first argument evaluates to 200 * 14 = 2800.
            player.WeaponReload(200 * 14, 120, 98, 86);
            // Paired with PlayerControlOut in Mission_Clear, which takes control away again before
            // the ending.
            stage.PlayerControlIn();           

            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// Mission:ボス配置を待つ
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult Mission_SleepForCastBoss(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Polls on every call. boss is set only by CastBoss or EnemyBossTest, so after
            // EnemyStation the list stalls here until one of them has run.
            if(boss == null)
                return Stage.MissionProcessResult.Contine;

            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:プレイヤー脱落を待つ
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult Mission_SleepForPlayerBlownDown(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Same polling pattern as the boss wait. Because it follows that wait in the list,
            // this check starts only once a boss exists.
            if(false == isPlayerBlownAway)
                return Stage.MissionProcessResult.Contine;

            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:プレイヤー脱落
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult Mission_PlayerBlownDown(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Runs once the flag is up. The player switches to the blown-down state and the meteor
            // view moves off to the right in the same call.
            player.SetState(PlayerState.BrownDown);
            view.MeteoritesToOverRight();

            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// Mission:ボス視点：右からスタート
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult Mission_BossEventToRight(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // boss is non-null here only because Mission_SleepForCastBoss comes earlier in the
            // list. Moving this entry ahead of that wait would dereference null.
            boss.EventToRight();
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:ボス視点：２ラウント開始
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult Mission_BossEventRound2In(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Four 60-frame sleeps separate this from Mission_BossEventToRight, so the second
            // round comes in about four seconds later.
            boss.EventToRound2In();
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:ボス視点：２ラウント開始
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult Mission_BossEventRound2Start(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Follows the last-boss music and the berserk player setup. The MissionSleep_Enemy0
            // after it holds the list until EnemysCount is 0.
            boss.EventToRound2Start();
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// Mission:プレイヤー狂化
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult Mission_PlayerBerserker(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Three player changes in one call: full berserker mode, the LastSceneDown state, and
            // a fast fly move to (130, 350) with 90 as the final argument.
            player.SetBerserkerMode(Player.Player.BerserkerMode.Full);
            player.SetState(PlayerState.LastSceneDown);
            player.SetFlyMoveTarget(130, 350, Player.Player.FlyMoveType.ToFast, 90);

            // The meteor view is sent upward here, where Mission_PlayerBlownDown had sent it to
            // the right.
            view.MeteoritesToUp();

            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// Mission:音楽
        /// </summary>
        private Stage.MissionProcessResult Mission_MusicStart(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // The mode is set before Play. Every music start here uses Normal with 1, while the
            // fade-outs use FadeOut with 90.
            container.Bgm.SetPlayMode(BgmController.PlayMode.Normal, 1);
            container.Bgm.Play(BgmController.MusicType.Area6);

            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:音楽
        /// </summary>
        private Stage.MissionProcessResult Mission_MusicBossStart(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Same as Mission_MusicStart but with the Boss track, which is the same pair of calls
            // CastBoss makes.
            container.Bgm.SetPlayMode(BgmController.PlayMode.Normal, 1);
            container.Bgm.Play(BgmController.MusicType.Boss);

            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:音楽
        /// </summary>
        private Stage.MissionProcessResult Mission_MusicLastBossStart(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Starts after Mission_BossEventRound2In and two sleeps before the berserker scene.
            container.Bgm.SetPlayMode(BgmController.PlayMode.Normal, 1);
            container.Bgm.Play(BgmController.MusicType.LastBoss);

            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:音楽
        /// </summary>
        private Stage.MissionProcessResult Mission_MusicEndingStart(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Starts as soon as Mission_SleepForClearFinish lets the list through, just ahead of
            // the earth zoom.
            container.Bgm.SetPlayMode(BgmController.PlayMode.Normal, 1);
            container.Bgm.Play(BgmController.MusicType.Ending);

            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:音楽
        /// </summary>
        private Stage.MissionProcessResult Mission_MusicFadeOut(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Only changes the play mode and names no track, so whatever is playing fades. The
            // list uses it before the boss moves right and again before the white-in after the
            // final fight.
            container.Bgm.SetPlayMode(BgmController.PlayMode.FadeOut, 90);

            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:クリア
        /// </summary>
        private Stage.MissionProcessResult Mission_Clear(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // AreaClear goes to the scene first, then control is taken from the player. The next
            // entry waits on the scene status.
            scenePlay.AreaClear();
            stage.PlayerControlOut();            
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:クリアした？
        /// </summary>
        private Stage.MissionProcessResult Mission_SleepForClearFinish(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Returns Contine while the status is Clear and Finish for any other status. If the
            // status is not Clear on the first call, the ending begins at once.
            if(status == ScenePlay.Status.Clear)
                return Stage.MissionProcessResult.Contine;

            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:終了
        /// </summary>
        private Stage.MissionProcessResult Mission_Finish(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // The last entry in the list. It reports the finish to the scene and returns Finish
            // like any other handler.
            scenePlay.AreaFinish();
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// Mission:隕石スタート
        /// </summary>
        private Stage.MissionProcessResult Mission_MeteoritesStart(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // The earth leaves and the meteor field begins in the same call, right before the
            // first enemy wave.
            view.EarthDownOut();
            view.MeteoritesStart();
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// Mission:空無効
        /// </summary>
        private Stage.MissionProcessResult Mission_SkyDisable(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Turns the sky view off after the double P01 wave is cleared. The ending later calls
            // SkyEnding on the view.
            view.SkyDisable();
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:Endingタイトル
        /// </summary>
        private Stage.MissionProcessResult Mission_EndingTitle_Start(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Each ending text gets its own last argument: 0 here, then 1, 2, 3, 4 and 7 for the
            // later texts. This is the only text built with 400 and 200 as its floats.
            endingTitle = new EndlingText(container, 400.0f, 200.0f, 0);
            // The reference is kept so that Mission_EndingTitle_End, two 120-frame sleeps later,
            // ends this same effect.
            stage.CreateEffect(endingTitle);

            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:Endingタイトル
        /// </summary>
        private Stage.MissionProcessResult Mission_EndingTitle_End(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Requires Mission_EndingTitle_Start to have run; until then endingTitle is null.
            endingTitle.End();
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:EndingSpecialThanks
        /// </summary>
        private Stage.MissionProcessResult Mission_EndingSpecialThanks_Start(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // This text opens before the music, font and test-advice texts. It stays up until
            // Mission_EndingSpecialThanks_End, which follows all three in the list.
            endingSpecalThanks = new EndlingText(container, 600.0f, 300.0f, 1);
            stage.CreateEffect(endingSpecalThanks);
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:EndingSpecialThanks
        /// </summary>
        private Stage.MissionProcessResult Mission_EndingSpecialThanks_End(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Closed last in its group, right after Mission_EndingTestAdvice_End.
            endingSpecalThanks.End();
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:Endingタイトル
        /// </summary>
        private Stage.MissionProcessResult Mission_EndingMusic_Start(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Held for three 120-frame sleeps alongside the special thanks text.
            endingMusic = new EndlingText(container, 600.0f, 400.0f, 2);
            stage.CreateEffect(endingMusic);

            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:Endingタイトル
        /// </summary>
        private Stage.MissionProcessResult Mission_EndingMusic_End(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Ends before the font text starts, so the music, font and test-advice texts never
            // overlap one another.
            endingMusic.End();
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:Endingタイトル
        /// </summary>
        private Stage.MissionProcessResult Mission_EndingFont_Start(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Uses the same floats as the music text, which has already been ended at this point.
            endingFont = new EndlingText(container, 600.0f, 400.0f, 3);
            stage.CreateEffect(endingFont);

            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:Endingタイトル
        /// </summary>
        private Stage.MissionProcessResult Mission_EndingFont_End(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Ended right before the test-advice text starts.
            endingFont.End();
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:Endingタイトル
        /// </summary>
        private Stage.MissionProcessResult Mission_EndingTestAdvice_Start(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // The third and last text inside the special thanks span, again held for three
            // 120-frame sleeps.
            endingTestAdvice = new EndlingText(container, 600.0f, 400.0f, 4);
            stage.CreateEffect(endingTestAdvice);

            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:Endingタイトル
        /// </summary>
        private Stage.MissionProcessResult Mission_EndingTestAdvice_End(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Followed directly by the end of the special thanks text.
            endingTestAdvice.End();
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:Endingタイトル
        /// </summary>
        private Stage.MissionProcessResult Mission_EndingIris_Start(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Starts together with the sea rise and stays for six 120-frame sleeps, the longest
            // hold of any text.
            endingIris = new EndlingText(container, 600.0f, 400.0f, 7);
            stage.CreateEffect(endingIris);

            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:Endingタイトル
        /// </summary>
        private Stage.MissionProcessResult Mission_EndingIris_End(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // After this the list sleeps 150 frames and then calls Mission_Finish.
            endingIris.End();

            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:背景海バブルアップ
        /// </summary>
        private Stage.MissionProcessResult Mission_Ending_SeaUp(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Runs as the very next entry after Mission_EndingIris_Start, with no sleep between
            // them.
            view.EndingSeaUp();
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:武器パーツドロップ
        /// </summary>
        private Stage.MissionProcessResult Mission_DropDownPlayerWeapon_MachineGun(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // The four drop handlers differ only in the last argument: 3 for rocket, 2 for rifle,
            // 1 for shotgun and 0 here. The list runs them in that order, 120 frames apart.
            stage.CreateEffect(new DropDownPlayerWeapon(container, stage, 0));
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:武器パーツドロップ
        /// </summary>
        private Stage.MissionProcessResult Mission_DropDownPlayerWeapon_ShotGun(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // The third drop, 120 frames after the rifle.
            stage.CreateEffect(new DropDownPlayerWeapon(container, stage, 1));
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:武器パーツドロップ
        /// </summary>
        private Stage.MissionProcessResult Mission_DropDownPlayerWeapon_Rifle(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // The second drop, 120 frames after the rocket.
            stage.CreateEffect(new DropDownPlayerWeapon(container, stage, 2));
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:武器パーツドロップ
        /// </summary>
        private Stage.MissionProcessResult Mission_DropDownPlayerWeapon_Rocket(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // The first drop, placed directly after the ending title ends.
            stage.CreateEffect(new DropDownPlayerWeapon(container, stage, 3));
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:プレイヤー起動
        /// </summary>
        private Stage.MissionProcessResult Mission_PlayerDownStart(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Comes right after the machine gun drop, with no sleep between them.
            view.EndingPlayerStart();
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:プレイヤーズームアウト
        /// </summary>
        private Stage.MissionProcessResult Mission_PlayerZoomOut(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Only the view changes here; no stage or player state is touched.
            view.EndingPlayerZoomOut();
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:地球ズームイン
        /// </summary>
        private Stage.MissionProcessResult Mission_EarthZoomIn(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Runs just after the ending music starts and is followed by two 60-frame sleeps
            // before the white-in.
            view.EarthZoomIn();
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:地球Ending飛び降り
        /// </summary>
        private Stage.MissionProcessResult Mission_EarthEndingIn(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Runs after the round-two fight. The MissionSleep_Enemy0 after it waits for
            // EnemysCount to reach 0 before the music fades.
            view.EarthEndingIn();
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:白フェードイン
        /// </summary>
        private Stage.MissionProcessResult Mission_WhiteIn(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Starts the white fade. Both uses in the list are followed by sleeps before
            // Mission_WhiteOut.
            view.WhiteInStart();
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:白フェードアウト
        /// </summary>
        private Stage.MissionProcessResult Mission_WhiteOut(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Besides the fade, this also disables the player and ends the meteors, and it does so
            // on both of its calls in the list.
            view.WhiteOutStart();

            player.SetState(PlayerState.Disable);
            view.MeteoritesEnd();
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:地球
        /// </summary>
        private Stage.MissionProcessResult Mission_Earth(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Makes the same view call as Initalize, but as a mission step.
            view.EarthActive();
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// Mission:空エンディングドーン
        /// </summary>
        private Stage.MissionProcessResult Mission_SkyEndingStart(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // The earth is turned off and the sky ending started in one step, between a white-in
            // and its white-out.
            view.EarthDisable();
            view.SkyEnding();
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:洞窟出口の影スタート
        /// </summary>
        private Stage.MissionProcessResult Mission_CaveOutShadowStart(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            view.CaveOutShadowStart();
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Mission:洞窟出口の影ダウン
        /// </summary>
        private Stage.MissionProcessResult Mission_CaveOutShadowDown(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            view.CaveOutShadowDown();
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Sleep:敵コールカウンタ0
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult MissionSleep_Enemy0(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Waits on the live enemy count rather than on frames, so this pause lasts as long as
            // the wave stays on the stage. A count of 0 or less ends it.
            if (stage.EnemysCount > 0)
                return Stage.MissionProcessResult.Contine;

            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// The frame sleeps share one shape: Contine while missionFrameCounter is below N, and
        /// Finish once it reaches N. They end only if the caller raises the counter between calls.
        /// Going by the list's pairing of 60 frames with one second, 10 frames is about a sixth of
        /// a second.
        /// </summary>
        private Stage.MissionProcessResult MissionSleep_10Frame(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            if (missionFrameCounter < 10)
                return Stage.MissionProcessResult.Contine;

            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// 30 frames, marked in the list as 0.5s.
        /// </summary>
        private Stage.MissionProcessResult MissionSleep_30Frame(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            if (missionFrameCounter < 30)
                return Stage.MissionProcessResult.Contine;

            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// The most used pause in the list. Runs of two to four of them give multi-second waits
        /// around the boss and the fades.
        /// </summary>
        private Stage.MissionProcessResult MissionSleep_60Frame(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            if (missionFrameCounter < 60)
                return Stage.MissionProcessResult.Contine;

            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Used once, between the two P04 triple waves before the station.
        /// </summary>
        private Stage.MissionProcessResult MissionSleep_90Frame(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            if (missionFrameCounter < 90)
                return Stage.MissionProcessResult.Contine;

            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Used in runs during the ending, holding each text for two, three or six steps of 120
        /// frames.
        /// </summary>
        private Stage.MissionProcessResult MissionSleep_120Frame(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            if (missionFrameCounter < 120)
                return Stage.MissionProcessResult.Contine;

            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// Used after the white-in before the sky ending, and again before Mission_Finish.
        /// </summary>
        private Stage.MissionProcessResult MissionSleep_150Frame(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            if (missionFrameCounter < 150)
                return Stage.MissionProcessResult.Contine;

            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// E02 GrandOut
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyE02_GrandOut(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // x is Random.Get(250, 450) plus EnemyReviseX, and y is fixed at 450. After new, the
            // name refers to the enemy type, not to this method.
            stage.CreateEnemy(new EnemyE02_GrandOut(container, container.Random.Get(250, 450) + container.EnemyReviseX, 450.0f, stage, player));

            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// CristalBall
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyCristalBall(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // The carrier is created and registered first, then passed to the ball, so the ball is
            // built with a link to an enemy already on the stage.
            EnemyE02_Carry carryer = new EnemyE02_Carry(container, stage, player);
            stage.CreateEnemy(carryer);
            stage.CreateEnemy(new EnemyCristalBall(container, 800.0f + container.EnemyReviseX, 000.0f, stage, player, carryer));
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// P03Tank, P01Carry
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyP03Tank_CaryP01(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Same carrier-first order as EnemyCristalBall: the P01 carrier is registered, then
            // the tank is created with it.
            EnemyP01_Carry carryer = new EnemyP01_Carry(container, stage, player);
            stage.CreateEnemy(carryer);
            stage.CreateEnemy(new EnemyP03_Tank(container, 865.0f + container.EnemyReviseX, 410f, stage, player, carryer));
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// P03NapalmTank
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyP03NapalmTank_Carrier(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Spawns the tank by itself at x 865 plus EnemyReviseX, y 410.
            stage.CreateEnemy(new EnemyP03_Napalm_Tank(container, 865.0f + container.EnemyReviseX, 410f, stage, player));
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// P03GunTank
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyP03GunTank_Carrier(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Same as the other P03 tanks but starts at x 1600, further right than the 865 they
            // use.
            stage.CreateEnemy(new EnemyP03_Gun_Tank(container, 1600.0f + container.EnemyReviseX, 410f, stage, player));
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// P03MissileTank
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyP03MissileTank_Carrier(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Uses the same spawn point as the napalm tank.
            stage.CreateEnemy(new EnemyP03_Missile_Tank(container, 865.0f + container.EnemyReviseX, 410f, stage, player));
            return Stage.MissionProcessResult.Finish;
        }
        
        /// <summary>
        /// M01ｳｨﾝｸﾞ(2)
        /// </summary>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyM01(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Two M01 on rows 140 and 340, the same pair of rows used by the double spawns
            // elsewhere in this file.
            stage.CreateEnemy(new EnemyM01(container, 800.0f + container.EnemyReviseX, 140.0f, stage, player));
            stage.CreateEnemy(new EnemyM01(container, 800.0f + container.EnemyReviseX, 340.0f, stage, player));
            return Stage.MissionProcessResult.Finish;
        }
        private Stage.MissionProcessResult EnemyM01_Single(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // A single M01 on the middle row, y 240. This is the variant the list uses.
            stage.CreateEnemy(new EnemyM01(container, 800.0f + container.EnemyReviseX, 240.0f, stage, player));
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// P02ｳｨﾝｸﾞ(2)
        /// </summary>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyP02(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // The first call spawns one P02_Up on row 140 and one P02_Down on row 340.
            if(0==missionFrameCounter)
            {
                stage.CreateEnemy(new EnemyP02_Up(container, 800.0f + container.EnemyReviseX, 140.0f, stage, player));
                stage.CreateEnemy(new EnemyP02_Down(container, 800.0f + container.EnemyReviseX, 340.0f, stage, player));
            }
            else if(0 == missionFrameCounter%20)
            {   //時間差で背後からも出てくるぜ！
                // The multiply runs before the divide, so 20*missionFrameCounter/20 equals
                // missionFrameCounter. At counter 20 the Up pair sits at 120 and 160 and the Down
                // pair at 320 and 360; at 40 they spread to plus or minus 40.
                stage.CreateEnemy(new EnemyP02_Up(container, 800.0f + container.EnemyReviseX, 140- 20*missionFrameCounter/20, stage, player));
                stage.CreateEnemy(new EnemyP02_Up(container, 800.0f + container.EnemyReviseX, 140+ 20*missionFrameCounter/20, stage, player));
                stage.CreateEnemy(new EnemyP02_Down(container, 800.0f + container.EnemyReviseX, 340- 20*missionFrameCounter/20, stage, player));
                stage.CreateEnemy(new EnemyP02_Down(container, 800.0f + container.EnemyReviseX, 340+ 20*missionFrameCounter/20, stage, player));
            }

            // The spawn check runs before this test, so counter 60 still creates a last group of
            // four, at plus or minus 60, before Finish.
            if(60 <= missionFrameCounter)
                return Stage.MissionProcessResult.Finish;

            return Stage.MissionProcessResult.Contine;
        }
        private Stage.MissionProcessResult EnemyP02_UpLine(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Spawns one P02_Up on row 140 at counters 0, 30 and 60, as the counter reaches each
            // of those values.
            if(0 == missionFrameCounter%30)
            {   
                stage.CreateEnemy(new EnemyP02_Up(container, 800.0f + container.EnemyReviseX, 140.0f, stage, player));
            }
            // This check comes after the spawn, so the enemy for counter 60 is created before
            // Finish.
            if(60 <= missionFrameCounter)
                return Stage.MissionProcessResult.Finish;

            return Stage.MissionProcessResult.Contine;
        }
        private Stage.MissionProcessResult EnemyP02_DownLine(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Mirror of EnemyP02_UpLine, on row 340 with P02_Down.
            if(0 == missionFrameCounter%30)
            {   
                stage.CreateEnemy(new EnemyP02_Down(container, 800.0f + container.EnemyReviseX, 340.0f, stage, player));
            }
            if(60 <= missionFrameCounter)
                return Stage.MissionProcessResult.Finish;

            return Stage.MissionProcessResult.Contine;
        }
        /// <summary>
        /// ぶっそうが：ボスEnemy
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyBossTest(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Builds the boss directly instead of through the station. The null and zero arguments
            // are passed as given, and this area is passed in as the last argument.
            var enemy = new EnemyB06(container, null, 0.0f, 0.0f, stage, player, this);
            stage.CreateEnemy(enemy);

            // Initalize and CastFromStation are called only after CreateEnemy has registered the
            // boss.
            enemy.Initalize();
            enemy.CastFromStation();
            // Setting boss here lets Mission_SleepForCastBoss pass on its next call without
            // CastBoss ever being called.
            boss = enemy;

            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// E01 Five wing
        /// </summary>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyE01_5Wing(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Five E01 in three groups: one at counter 30, two at 60 and two at 90. Later groups
            // start further right (800, 1000, 1200 plus EnemyReviseX) and spread wider in y.
            if(30 == missionFrameCounter)
                stage.CreateEnemy(new EnemyE01(container, 800.0f + container.EnemyReviseX, 240.0f, stage, player));
            if(60 == missionFrameCounter)
            {
                stage.CreateEnemy(new EnemyE01(container, 1000.0f + container.EnemyReviseX, 160.0f, stage, player));
                stage.CreateEnemy(new EnemyE01(container, 1000.0f + container.EnemyReviseX, 320.0f, stage, player));
            }
            if(90 == missionFrameCounter)
            {
                stage.CreateEnemy(new EnemyE01(container, 1200.0f + container.EnemyReviseX, 080.0f, stage, player));
                stage.CreateEnemy(new EnemyE01(container, 1200.0f + container.EnemyReviseX, 400.0f, stage, player));
            }
            // Counter 90 spawns its pair before this test returns Finish.
            if(90 <= missionFrameCounter)
                return Stage.MissionProcessResult.Finish;

            return Stage.MissionProcessResult.Contine;
        }
        /// <summary>
        /// E01 Line Up
        /// </summary>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyE01_LineUp(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // max sets the finish point at 30 * 3 = 90. Because the spawn check runs first,
            // enemies appear at every multiple of 30 up to and including 90: at 0, 30, 60 and 90.
            int max = 3;
            // The top row; EnemyE01_LineDown uses 380.
            float posY = 100.0f;
            if(0 == missionFrameCounter%30)
            {
                stage.CreateEnemy(new EnemyE01(container, 800.0f + container.EnemyReviseX, posY, stage, player));
            }
            if(30*max <= missionFrameCounter)
                return Stage.MissionProcessResult.Finish;

            return Stage.MissionProcessResult.Contine;
        }
        /// <summary>
        /// E01 Line Down
        /// </summary>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyE01_LineDown(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Same timing as EnemyE01_LineUp; only posY differs.
            int max = 3;
            float posY = 380.0f;
            if(0 == missionFrameCounter%30)
            {
                stage.CreateEnemy(new EnemyE01(container, 800.0f + container.EnemyReviseX, posY, stage, player));
            }
            if(30*max <= missionFrameCounter)
                return Stage.MissionProcessResult.Finish;

            return Stage.MissionProcessResult.Contine;
        }
        /// <summary>
        /// E03 Single
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyE03_Single(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // One E03 on the middle row with Status.In.
            stage.CreateEnemy(new EnemyE03(container, 800.0f + container.EnemyReviseX, 240.0f, stage, player,
                EnemyE03.Status.In));
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// E03 Double
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyE03_Double(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Two E03 on rows 140 and 340, both with Status.In.
            stage.CreateEnemy(new EnemyE03(container, 800.0f + container.EnemyReviseX, 140.0f, stage, player, 
                EnemyE03.Status.In));
            stage.CreateEnemy(new EnemyE03(container, 800.0f + container.EnemyReviseX, 340.0f, stage, player, 
                EnemyE03.Status.In));

            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// E03 Single
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyE03_SingleDownCourse(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Status.In, but on the low row, y 450.
            stage.CreateEnemy(new EnemyE03(container, 800.0f + container.EnemyReviseX, 450.0f, stage, player,
                EnemyE03.Status.In));
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// E03 Single
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyE03_SingleUpIn(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Starts at y 580, below the other spawn rows, with UpIn. x is 700 plus EnemyReviseX
            // rather than 800.
            stage.CreateEnemy(new EnemyE03(container, 700.0f + container.EnemyReviseX, 580.0f, stage, player,
                EnemyE03.Status.UpIn));
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// E03 Single
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyE03_SingleDownIn(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Mirror of EnemyE03_SingleUpIn, starting from y -100 with DownIn. The list runs this
            // one first and the Up one as the next entry.
            stage.CreateEnemy(new EnemyE03(container, 700.0f + container.EnemyReviseX, -100.0f, stage, player,
                EnemyE03.Status.DownIn));
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// P01one
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyP01One(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // One P01 on the middle row.
            stage.CreateEnemy(new EnemyP01(container, 800.0f + container.EnemyReviseX, 240.0f, stage, player));
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// P01 Five wing
        /// </summary>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyP01_5Wing(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Same three-group timing and positions as EnemyE01_5Wing, but with P01.
            if(30 == missionFrameCounter)
                stage.CreateEnemy(new EnemyP01(container, 800.0f + container.EnemyReviseX, 240.0f, stage, player));
            if(60 == missionFrameCounter)
            {
                stage.CreateEnemy(new EnemyP01(container, 1000.0f + container.EnemyReviseX, 160.0f, stage, player));
                stage.CreateEnemy(new EnemyP01(container, 1000.0f + container.EnemyReviseX, 320.0f, stage, player));
            }
            if(90 == missionFrameCounter)
            {
                stage.CreateEnemy(new EnemyP01(container, 1200.0f + container.EnemyReviseX, 080.0f, stage, player));
                stage.CreateEnemy(new EnemyP01(container, 1200.0f + container.EnemyReviseX, 400.0f, stage, player));
            }
            if(90 <= missionFrameCounter)
                return Stage.MissionProcessResult.Finish;

            return Stage.MissionProcessResult.Contine;
        }
        /// <summary>
        /// P01Doble
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyP01Dobuley(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Two P01 on rows 140 and 340 in a single call.
            stage.CreateEnemy(new EnemyP01(container, 800.0f + container.EnemyReviseX, 140.0f, stage, player));
            stage.CreateEnemy(new EnemyP01(container, 800.0f + container.EnemyReviseX, 340.0f, stage, player));
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// P04 Double
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyP04_Double(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Unlike most spawns here, x is a fixed 800 with no EnemyReviseX added.
            stage.CreateEnemy(new EnemyP04(container, 800.0f, 140.0f, stage, player));
            stage.CreateEnemy(new EnemyP04(container, 800.0f, 340.0f, stage, player));        
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// P04 Triple
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyP04_Triple(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // One P04 in the middle at counter 0 and a pair at counter 30, then Finish at 30.
            if(0 == missionFrameCounter)
            {
                stage.CreateEnemy(new EnemyP04(container, 800.0f + container.EnemyReviseX, 240.0f, stage, player));
            }
            if(30 == missionFrameCounter)
            {
                stage.CreateEnemy(new EnemyP04(container, 800.0f + container.EnemyReviseX, 140.0f, stage, player));
                stage.CreateEnemy(new EnemyP04(container, 800.0f + container.EnemyReviseX, 340.0f, stage, player));
            }

            if(30 <= missionFrameCounter)
                return Stage.MissionProcessResult.Finish;

            return Stage.MissionProcessResult.Contine;
        }
        /// <summary>
        /// P04 TripleUp
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyP04_TripleUp(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // One random x is drawn per call and shared by all three, so they come in a column
            // with the middle one 50 to the left. Each use in the list draws a new x.
            float posX = container.Random.Get(600, 700) + container.EnemyReviseX;

            // At y 500, 550 and 600 they start below the other spawn rows and move in with UpIn.
            stage.CreateEnemy(new EnemyP04(container, posX, 500.0f, stage, player, 
                EnemyP04.Status.UpIn));
            stage.CreateEnemy(new EnemyP04(container, posX - 50.0f, 550.0f, stage, player,
                EnemyP04.Status.UpIn));
            stage.CreateEnemy(new EnemyP04(container, posX, 600.0f, stage, player, 
                EnemyP04.Status.UpIn));
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// P04 TripleDown
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyP04_TripleDown(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // The mirror of EnemyP04_TripleUp above the rows, at y -50, -100 and -150 with DownIn.
            float posX = container.Random.Get(600, 700) + container.EnemyReviseX;

            stage.CreateEnemy(new EnemyP04(container, posX, -050.0f, stage, player, 
                EnemyP04.Status.DownIn));
            stage.CreateEnemy(new EnemyP04(container, posX - 50.0f, -100.0f, stage, player, 
                EnemyP04.Status.DownIn));
            stage.CreateEnemy(new EnemyP04(container, posX, -150.0f, stage, player, 
                EnemyP04.Status.DownIn));
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// P06 Single
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyP06_Single(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {            
            // Fixed x of 825 with no EnemyReviseX.
            stage.CreateEnemy(new EnemyP06(container, 825.0f, 240.0f, stage, player));
            return Stage.MissionProcessResult.Finish;            
        }

        /// <summary>
        /// P06 Triple
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyP06_Triple(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // The first P06 is registered, then a barrier that is given this P06. The barrier
            // needs the P06 reference, so it is created after the P06.
            if(0 == missionFrameCounter)
            {
                var p06 = new EnemyP06(container, 800.0f + container.EnemyReviseX, 240.0f, stage, player);
                stage.CreateEnemy(p06);
                stage.CreateEnemy(new EnemyBarrier(container, stage, player, p06));
            }
            // Two more P06 on rows 140 and 340, without barriers.
            if(30 == missionFrameCounter)
            {
                stage.CreateEnemy(new EnemyP06(container, 800.0f + container.EnemyReviseX, 140.0f, stage, player));
                stage.CreateEnemy(new EnemyP06(container, 800.0f + container.EnemyReviseX, 340.0f, stage, player));
            }

            if(30 <= missionFrameCounter)
                return Stage.MissionProcessResult.Finish;

            return Stage.MissionProcessResult.Contine;
        }
        /// <summary>
        /// P05
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyP05(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // P05 also receives the stage's RocketBulletManager.
            stage.CreateEnemy(new EnemyP05(container, 800.0f + container.EnemyReviseX, 240.0f, stage, player,
                stage.RocketBulletManager));
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// P05 Down Barrier
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyP05_Down_widthBarrier(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Enters from y -50 with the Down status and the stage's rocket bullet manager.
            var p05 = new EnemyP05(container, 700.0f + container.EnemyReviseX, -050.0f, stage, player,
                stage.RocketBulletManager, IrisiumApp.Enemy.EnemyP05.Status.Down);
            stage.CreateEnemy(p05);
            // A barrier linked to this P05, created after it, as in EnemyP06_Triple.
            stage.CreateEnemy(new EnemyBarrier(container, stage, player, p05));
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// Meteorite_Up
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyMeteorite_Up(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // x 850 plus EnemyReviseX on row 100, with null as the last argument.
            stage.CreateEnemy(new EnemyMeteorite(container, 850.0f + container.EnemyReviseX, 100.0f, stage, player, null));
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// Meteorite_Down
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyMeteorite_Down(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // Same as EnemyMeteorite_Up but on row 380.
            stage.CreateEnemy(new EnemyMeteorite(container, 850.0f + container.EnemyReviseX, 380.0f, stage, player, null));
            return Stage.MissionProcessResult.Finish;
        }
        /// <summary>
        /// ステーション
        /// </summary>
        /// <param name="missionFrameCounter"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private Stage.MissionProcessResult EnemyStation(int missionFrameCounter, IrisiumApp.Scene.ScenePlay.Status status)
        {
            // The area itself is passed in, the same way EnemyBossTest passes it to the boss.
            EnemyStation station = new EnemyStation(container, stage, player, this);
            stage.CreateEnemy(station);
            // Initalize runs after CreateEnemy, in the same order as in EnemyBossTest.
            station.Initalize();

            // Returns at once. The boss wait that follows in the list does the waiting.
            return Stage.MissionProcessResult.Finish;
        }

        /// <summary>
        /// ボスが来る直前。音楽停める
        /// </summary>
        public void BossReady()
        {
            // The same fade as Mission_MusicFadeOut, but started by a caller rather than by the
            // list.
            container.Bgm.SetPlayMode(BgmController.PlayMode.FadeOut, 90);
        }
        /// <summary>
        /// ボスを配置
        /// </summary>
        /// <param name="boss"></param>
        public void CastBoss(EnemyB06 boss)
        {
            // Storing the boss releases Mission_SleepForCastBoss on its next call.
            this.boss = boss;

            // Boss music starts in Normal mode, replacing any fade that BossReady began.
            container.Bgm.SetPlayMode(BgmController.PlayMode.Normal, 1);
            container.Bgm.Play(BgmController.MusicType.Boss);
        }
        /// <summary>
        /// プレイヤー脱落
        /// </summary>
        public void PlayerBlownAway()
        {
            // Releases Mission_SleepForPlayerBlownDown. Nothing in this file sets the flag back to
            // false.
            isPlayerBlownAway = true;
        }
    }
}

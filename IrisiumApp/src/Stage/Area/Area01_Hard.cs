/*
 * Scripts one hard-difficulty stage area as an ordered list of mission handlers, built in the
 * constructor and exposed through missionProcessList. Each handler takes a per-step frame counter
 * and the play status, and returns Contine to keep waiting or Finish to end its step. The script
 * reloads and positions the player, then sends enemy waves separated by timed pauses or by waiting
 * until no enemies remain. It then switches to boss music, spawns the boss, reports the clear and
 * finishes the area. Spawning handlers create enemies through the shared stage, with the cached
 * player and container passed into each one. GetRankIndex separately maps a final score to a rank
 * from 7 down to 1.
 */
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Audio;

using IrisiumApp.Container;
using IrisiumApp.Stage;
using IrisiumApp.Stage.View;
using IrisiumApp.Player;

using IrisiumApp.Enemy;

namespace IrisiumApp.Stage.Area
{
	public class Area01_Hard : IArea
    {
        /// <summary>
        /// References taken from the constructor's arguments and from stage. The view and player
        /// are read once there, so later handlers use the objects the stage held at construction
        /// time.
        /// </summary>
        private GameContainer container;
		private Stage stage;
		private ViewManager view;
		private Player.Player player;
		private Scene.IScenePlayListener scenePlay;
		
		private float playerX;
		private float playerY;
		
		public Stage.MissionProcessHandler[] missionProcessList { get; private set; }
        public int ClearTargetTime { get { return 180; } }
		
		public Area01_Hard(GameContainer container, Stage stage, Scene.IScenePlayListener scenePlay)
		{
            this.container = container;
			this.stage = stage;
			this.view = stage.View;
			this.player = stage.Player;
			this.scenePlay = scenePlay;
			
			// The script runs in phases: reload and music, a move to the default point, the enemy
			// waves, a music fade and boss music, the boss fight, the clear, and a final fade.
			// MissionSleep_Enemy0 steps hold the script until the stage has no live enemies.
			// Reordering entries changes both the timing and the difficulty of the area.
			missionProcessList = new Stage.MissionProcessHandler[]
			{
				Mission_Reload,
				Mission_MusicStart,
				MissionSleep_60Frame,
				Mission_PlayerToDefaultPoint,
				
				MissionSleep_60Frame,
				MissionSleep_60Frame,
				
				EnemyE01_5Wing,
				MissionSleep_30Frame,
				EnemyP01One,
				MissionSleep_Enemy0,
				EnemyE01_LineDown,
				EnemyP02_UpLine,
				MissionSleep_Enemy0,
				EnemyE01_LineUp,
				EnemyP02DownLine,
				MissionSleep_30Frame,
				EnemyP01Dobuley,
				MissionSleep_Enemy0,
				EnemyE01_LineUp,
				EnemyE01_LineDown,
				EnemyM01_Up,
				MissionSleep_30Frame,
				EnemyE01_LineDown,
				MissionSleep_Enemy0,
				MissionSleep_30Frame,
				EnemyP02_6DoubleLing,
				MissionSleep_30Frame,
				EnemyE03_Single,
				MissionSleep_Enemy0,
				EnemyE01_5Wing,
				MissionSleep_30Frame,
				EnemyP02_UpLine,
				MissionSleep_30Frame,
				EnemyP02_DownWing,
				MissionSleep_Enemy0,
				EnemyP01Dobuley,
				MissionSleep_30Frame,
				EnemyE03_Single,
				MissionSleep_30Frame,
				EnemyE03_SingleUpIn,
				EnemyE03_SingleDownIn,
				MissionSleep_Enemy0,
				EnemyP02_UpWing,
				EnemyP02_DownWing,
				EnemyM01_Dobule,
				MissionSleep_30Frame,
				EnemyE01_5Wing,
				MissionSleep_30Frame,
				EnemyE01_5Wing,
				MissionSleep_30Frame,
				EnemyE01_5Wing,
				MissionSleep_Enemy0,
				
				Mission_MusicFadeOut,
				MissionSleep_60Frame,
				MissionSleep_60Frame,
				Mission_MusicBossStart,
				MissionSleep_60Frame,
				MissionSleep_60Frame,
				
				EnemyB01,
				MissionSleep_Enemy0,
				MissionSleep_60Frame,
				MissionSleep_60Frame,
				
				Mission_Clear,
				Mission_SleepForClearFinish,
				
				Mission_MusicFadeOut,
				MissionSleep_60Frame,
				Mission_Finish,
			};
        }

        /// <summary>
        /// Walks score thresholds downward from rank 7, lowering the rank by one per threshold
        /// until rank 1. The first gap is 6000 and every later gap is 3000, because halving 6000
        /// gives 3000 and the floor keeps it there. This gives thresholds of 25000, 19000, 16000,
        /// 13000, 10000, 7000 and 4000 for ranks 7 to 1. Example: 17000 fails 25000 and 19000 and
        /// passes 16000, so it returns 5. Score 0 keeps rank 1 while the base drops to 1000 and
        /// then to -2000, so it returns 1.
        /// </summary>
        public int GetRankIndex(int score)
        {
            int scoreInternal = 6000;
            int scoreBase = 25000;
            int rank = 7;
            while (true)
            {
                if (scoreBase <= score) return rank;
                if (1 < rank) rank--;
                scoreBase -= scoreInternal;
                scoreInternal /= 2;
                if (scoreInternal < 3000) scoreInternal = 3000;
            }
        }
		
		/// <summary>
		/// Sets the opening state before the script starts. The player is placed at (-50, 500) with
		/// a slow fly-in toward (230, 350) over 90, with high vernier. Mission_PlayerToDefaultPoint
		/// later retargets the player to (130, 250).
		/// </summary>
		public void Initalize()
		{
			view.SkyRunStart();
			
			player.SetPosition(-50f, 500f);
			player.SetFlyMoveTarget(230f, 350f, Player.Player.FlyMoveType.ToSlow, 90);
			player.SetVernierStatus(Player.Vernier.Status.HighVernier);
			
			playerX = -100f;
			playerY = 600f;
		}
		
		private Stage.MissionProcessResult Mission_Reload(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Restores weapons and HP, then gives the player control. As the first entry, it runs
			// before any music or enemies.
			player.WeaponReload(1000, 50, 32, 32);
			stage.PlayerHpRecover();
			stage.PlayerControlIn();
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_MusicStart(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			container.Bgm.SetPlayMode(BgmController.PlayMode.Normal, 1);
			container.Bgm.Play(BgmController.MusicType.Area1);
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_MusicBossStart(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			container.Bgm.SetPlayMode(BgmController.PlayMode.Normal, 1);
			container.Bgm.Play(BgmController.MusicType.Boss);
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_MusicFadeOut(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Only starts a fade over 90 and finishes at once. The sleep steps that follow it in
			// the list are what give the fade time to play.
			container.Bgm.SetPlayMode(BgmController.PlayMode.FadeOut, 90);
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_Clear(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Reports the clear to the scene and takes control away from the player. The next step
			// then waits on the scene status.
			scenePlay.AreaClear();
			stage.PlayerControlOut();
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_SleepForClearFinish(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
            // Holds the script while the scene reports Clear, and moves on as soon as any other
            // status is passed in.
            if (status == Scene.ScenePlay.Status.Clear) return Stage.MissionProcessResult.Contine;
			else return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_Finish(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			scenePlay.AreaFinish();
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_ChangeToSky(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			view.CloudChangeToSky();
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_ToEvening(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			view.EnvironmentToEvening();
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_ToNight(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			view.EnvironmentToNight();
			
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_PlayerSlowDown(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Sets slow-down state and switches the vernier to break mode in the same step.
			player.SetState(PlayerState.SlowDown);
			player.ChangeVernierStatus(Player.Vernier.Status.BreakVernier);
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_PlayerVernierNormal(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			player.ChangeVernierStatus(Player.Vernier.Status.Normal);
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult Mission_PlayerToDefaultPoint(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			player.ChangeVernierStatus(Player.Vernier.Status.Normal);
			player.SetFlyMoveTarget(130f, 250f, Player.Player.FlyMoveType.ToFast, 90);
			
			return Stage.MissionProcessResult.Finish;
		}
		
		/// <summary>
		/// Waits on the stage's live enemy count rather than on time, so the script pauses as long
		/// as any enemy survives.
		/// </summary>
		private Stage.MissionProcessResult MissionSleep_Enemy0(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			if(stage.EnemysCount > 0) return Stage.MissionProcessResult.Contine;
			else return Stage.MissionProcessResult.Finish;
		}
		
        /// <summary>
        /// Returns Contine while the counter is below 30. If the counter runs 0, 1, 2 and so on,
        /// the step finishes on the call with 30. The 60, 90, 120 and 150 variants below follow the
        /// same rule.
        /// </summary>
        private Stage.MissionProcessResult MissionSleep_30Frame(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            if (missionFrameCounter < 30) return Stage.MissionProcessResult.Contine;
            else return Stage.MissionProcessResult.Finish;
        }

        private Stage.MissionProcessResult MissionSleep_60Frame(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            if (missionFrameCounter < 60) return Stage.MissionProcessResult.Contine;
            else return Stage.MissionProcessResult.Finish;
        }
		
		private Stage.MissionProcessResult MissionSleep_90Frame(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            if (missionFrameCounter < 90) return Stage.MissionProcessResult.Contine;
            else return Stage.MissionProcessResult.Finish;
        }
		
		private Stage.MissionProcessResult MissionSleep_120Frame(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            if (missionFrameCounter < 120) return Stage.MissionProcessResult.Contine;
            else return Stage.MissionProcessResult.Finish;
        }
		
		private Stage.MissionProcessResult MissionSleep_150Frame(int missionFrameCounter, Scene.ScenePlay.Status status)
        {
            if (missionFrameCounter < 150) return Stage.MissionProcessResult.Contine;
            else return Stage.MissionProcessResult.Finish;
        }
		
		private Stage.MissionProcessResult EnemyM01_Up(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Every spawn x adds container.EnemyReviseX to the base position, so that one offset
			// shifts all spawn points together.
			stage.CreateEnemy(new Enemy.EnemyM01(container, 800f + container.EnemyReviseX, 140f, stage, player));
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyM01_Down(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			stage.CreateEnemy(new Enemy.EnemyM01(container, 800f + container.EnemyReviseX, 340f, stage, player));
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyM01_Dobule(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			stage.CreateEnemy(new Enemy.EnemyM01(container, 800f + container.EnemyReviseX, 140f, stage, player));
			stage.CreateEnemy(new Enemy.EnemyM01(container, 800f + container.EnemyReviseX, 340f, stage, player));
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyP02_6DoubleLing(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Spawns an upper and a lower enemy on counters 0, 20, 40, 60 and 80. The spawn runs
			// before the end check, so counter 80 both spawns and finishes, giving five pairs and
			// ten enemies.
			if (missionFrameCounter % 20 == 0)
			{
				stage.CreateEnemy(new Enemy.EnemyP02_Up(container, 800f + container.EnemyReviseX, 100f, stage, player));
				stage.CreateEnemy(new Enemy.EnemyP02_Down(container, 800f + container.EnemyReviseX, 300f, stage, player));
			}
			
			if (missionFrameCounter < 80) return Stage.MissionProcessResult.Contine;
			else return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyP02_UpWing(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Builds a slanted column: 140 at counter 0, then 140 + 20 × (counter / 20). This
			// gives 160, 180, 200 and 220 at counters 20, 40, 60 and 80. The counter-0 branch
			// yields the same 140 the formula would.
			if (missionFrameCounter == 0)
			{
                stage.CreateEnemy(new Enemy.EnemyP02_Up(container, 800f + container.EnemyReviseX, 140f, stage, player));
			}
			else if (missionFrameCounter % 20 == 0)
			{
				stage.CreateEnemy(new Enemy.EnemyP02_Up(container, 800f + container.EnemyReviseX, 140 + 20 * (missionFrameCounter / 20), stage, player));
			}
			
			if (missionFrameCounter < 80) return Stage.MissionProcessResult.Contine;
			else return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyP02_DownWing(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			if (missionFrameCounter == 0)
			{
				stage.CreateEnemy(new Enemy.EnemyP02_Down(container, 800f + container.EnemyReviseX, 340f, stage, player));
			}
			else if (missionFrameCounter % 20 == 0)
			{
				// Mirrors the upper wing downward: 340 at counter 0, then 320, 300, 280 and 260 at
				// counters 20 to 80.
				stage.CreateEnemy(new Enemy.EnemyP02_Down(container, 800f + container.EnemyReviseX, 340 - 20 * (missionFrameCounter / 20), stage, player));
			}
			
			
			if (missionFrameCounter < 80) return Stage.MissionProcessResult.Contine;
			else return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyP02_UpLine(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Spawns at y 140 on counters 0, 20, 40 and 60, which is four enemies, because the
			// step finishes at 60 after that counter's spawn.
			if (missionFrameCounter % 20 == 0)
			{
				stage.CreateEnemy(new Enemy.EnemyP02_Up(container, 800f + container.EnemyReviseX, 140f, stage, player));
			}
			
			if (missionFrameCounter < 60) return Stage.MissionProcessResult.Contine;
			else return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyP02DownLine(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Same pattern as EnemyP02_UpLine at y 340: four spawns on counters 0 to 60.
			if (missionFrameCounter % 20 == 0)
			{
				stage.CreateEnemy(new Enemy.EnemyP02_Down(container, 800f + container.EnemyReviseX, 340f, stage, player));
			}
			
			if (missionFrameCounter < 60) return Stage.MissionProcessResult.Contine;
			else return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyB01(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// The boss is handed to the stage first, and its Initalize is called after that. Other
			// spawns skip the Initalize call.
			var enemy = new Enemy.EnemyB01(container, 800f + container.EnemyReviseX, 240f, stage, player);
			stage.CreateEnemy(enemy);
			enemy.Initalize();
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyE03_Single(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			stage.CreateEnemy(new Enemy.EnemyE03(container, 800f + container.EnemyReviseX, 240f, stage, player, EnemyE03.Status.In));
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyE03_SingleUpIn(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Starts at x 650 and y 580 with UpIn, unlike the single E03, which starts at 800 and
			// 240 with In.
			stage.CreateEnemy(new Enemy.EnemyE03(container, 650f + container.EnemyReviseX, 580f, stage, player, EnemyE03.Status.UpIn));
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyE03_SingleDownIn(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Starts at x 650 and y -100 with DownIn, paired in the script with the UpIn spawn in
			// the same run of steps.
			stage.CreateEnemy(new Enemy.EnemyE03(container, 650f + container.EnemyReviseX, -100f, stage, player, EnemyE03.Status.DownIn));
			return Stage.MissionProcessResult.Finish;
		}
		
		
		private Stage.MissionProcessResult EnemyE01_5Wing(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Spawns a five-enemy arrowhead: one at 240 on counter 5, a pair at 160 and 320 on
			// counter 10, and a pair at 80 and 400 on counter 15. Each spawn needs its exact
			// counter value. Counter 15 spawns and finishes in the same call.
			if (missionFrameCounter == 5) stage.CreateEnemy(new Enemy.EnemyE01(container, 800f + container.EnemyReviseX, 240f, stage, player));
			
			if (missionFrameCounter == 10)
			{
				stage.CreateEnemy(new Enemy.EnemyE01(container, 800f + container.EnemyReviseX, 160f, stage, player));
				stage.CreateEnemy(new Enemy.EnemyE01(container, 800f + container.EnemyReviseX, 320f, stage, player));
			}
			
			if (missionFrameCounter == 15)
			{
				stage.CreateEnemy(new Enemy.EnemyE01(container, 800f + container.EnemyReviseX, 80f, stage, player));
				stage.CreateEnemy(new Enemy.EnemyE01(container, 800f + container.EnemyReviseX, 400f, stage, player));
			}
			
			
			if (missionFrameCounter < 15) return Stage.MissionProcessResult.Contine;
			else return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyE01_LineUp(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			int maxCount  = 5;
			float y = 130;
			// Spawns at fixed y 130 whenever the counter is a multiple of 10. The end check uses
			// 10 × maxCount = 50 and runs after the spawn, so counters 0, 10, 20, 30, 40 and 50
			// give six enemies.
			if (missionFrameCounter % 10 == 0)
			{
				stage.CreateEnemy(new Enemy.EnemyE01(container, 800f + container.EnemyReviseX, y, stage, player));
			}
			
			if (missionFrameCounter < 10 * maxCount) return Stage.MissionProcessResult.Contine;
			else return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyE01_LineDown(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			int maxCount  = 5;
			float y = 350;
			// Same timing as EnemyE01_LineUp, but the row is at y 350: six spawns on counters 0 to
			// 50.
			if (missionFrameCounter % 10 == 0)
			{
				stage.CreateEnemy(new Enemy.EnemyE01(container, 800f + container.EnemyReviseX, y, stage, player));
			}
			
			if (missionFrameCounter < 10 * maxCount) return Stage.MissionProcessResult.Contine;
			else return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyP01One(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			stage.CreateEnemy(new Enemy.EnemyP01(container, 800f + container.EnemyReviseX, 240f, stage, player));
			return Stage.MissionProcessResult.Finish;
		}
		
		private Stage.MissionProcessResult EnemyP01Dobuley(int missionFrameCounter, Scene.ScenePlay.Status status)
		{
			// Spawns two enemies at y 140 and y 340 in a single call, and finishes at once.
			stage.CreateEnemy(new Enemy.EnemyP01(container, 800f + container.EnemyReviseX, 140f, stage, player));
            stage.CreateEnemy(new Enemy.EnemyP01(container, 800f + container.EnemyReviseX, 340f, stage, player));
			return Stage.MissionProcessResult.Finish;
		}
    }
}

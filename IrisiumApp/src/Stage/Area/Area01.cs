/*
 * Scripts the first area as an ordered table of step handlers, exposed through missionProcessList.
 * Each handler is written to be polled with its step's frame counter and the scene status. It
 * returns Contine to stay on the step or Finish to end it. The table sets the order of the area:
 * reload and music, the player's fly-in, then enemy waves split by fixed-frame waits or waits
 * until the stage has no enemies, then boss music, the boss, and the clear and finish calls to the
 * scene listener. Initalize sets the opening view and player flight. GetRankIndex maps a score to
 * a rank from 1 to 7.
 */
using IrisiumApp.Container;
using IrisiumApp.Enemy;
using IrisiumApp.Player;
using IrisiumApp.Scene;
using IrisiumApp.Stage.View;

namespace IrisiumApp.Stage.Area
{
	public class Area01 : IArea
	{
		private GameContainer container;
		private Stage stage;
		private ViewManager view;
		private Player.Player player;
		private IScenePlayListener scenePlay;
		private float playerX;
		private float playerY;
		/// <summary>
		/// Filled once in the constructor; the order of its entries is the order of the area's
		/// events, so moving an entry moves that event in the script.
		/// </summary>
		private Stage.MissionProcessHandler[] missionProcesses;

		public Stage.MissionProcessHandler[] missionProcessList
		{
			get
			{
				return missionProcesses;
			}
			private set
			{
				missionProcesses = value;
			}
		}


		/// <summary>
		/// Fixed at 180 for this area; the getter does no calculation.
		/// </summary>
		public int ClearTargetTime
		{
			get
			{
				{
					return 180;
				}
			}
		}


		public Area01(GameContainer container, Stage stage, IScenePlayListener scenePlay)
		{
			{
				{
					this.container = container;
					this.stage = stage;
					// View and player are cached from the stage once, so the stage must already
					// hold them when the area is built.
					view = stage.View;
					player = stage.Player;
					this.scenePlay = scenePlay;
					// Waves mostly follow the pattern spawn, MissionSleep_Enemy0,
					// MissionSleep_60Frame, so the next wave waits for the field to empty and then
					// a pause. Mission_MusicFadeOut appears twice: before the boss music, and
					// after the clear wait. Mission_Clear must stay ahead of
					// Mission_SleepForClearFinish, which waits on the status that the clear call
					// leads to.
					missionProcessList = new Stage.MissionProcessHandler[]{ new Stage.MissionProcessHandler(Mission_Reload), new Stage.MissionProcessHandler(Mission_MusicStart), new Stage.MissionProcessHandler(MissionSleep_60Frame), new Stage.MissionProcessHandler(Mission_PlayerToDefaultPoint), new Stage.MissionProcessHandler(EnemyE01_5Wing), new Stage.MissionProcessHandler(MissionSleep_60Frame), new Stage.MissionProcessHandler(EnemyP01One), new Stage.MissionProcessHandler(MissionSleep_Enemy0), new Stage.MissionProcessHandler(MissionSleep_60Frame), new Stage.MissionProcessHandler(EnemyE01_LineDown), new Stage.MissionProcessHandler(EnemyP02_UpLine), new Stage.MissionProcessHandler(MissionSleep_Enemy0), new Stage.MissionProcessHandler(MissionSleep_60Frame), new Stage.MissionProcessHandler(EnemyE01_LineUp), new Stage.MissionProcessHandler(EnemyP02DownLine), new Stage.MissionProcessHandler(MissionSleep_60Frame), new Stage.MissionProcessHandler(EnemyP01Dobuley), new Stage.MissionProcessHandler(MissionSleep_Enemy0), new Stage.MissionProcessHandler(MissionSleep_60Frame), new Stage.MissionProcessHandler(EnemyE01_LineUp), new Stage.MissionProcessHandler(EnemyE01_LineDown), new Stage.MissionProcessHandler(MissionSleep_30Frame), new Stage.MissionProcessHandler(EnemyM01_Up), new Stage.MissionProcessHandler(EnemyE01_LineDown), new Stage.MissionProcessHandler(MissionSleep_Enemy0), new Stage.MissionProcessHandler(MissionSleep_60Frame), new Stage.MissionProcessHandler(EnemyP02_6DoubleLing), new Stage.MissionProcessHandler(MissionSleep_30Frame), new Stage.MissionProcessHandler(EnemyE03_Single), new Stage.MissionProcessHandler(MissionSleep_Enemy0), new Stage.MissionProcessHandler(MissionSleep_60Frame), new Stage.MissionProcessHandler(EnemyE01_5Wing), new Stage.MissionProcessHandler(MissionSleep_30Frame), new Stage.MissionProcessHandler(EnemyP02_UpLine), new Stage.MissionProcessHandler(MissionSleep_30Frame), new Stage.MissionProcessHandler(EnemyP02_DownWing), new Stage.MissionProcessHandler(MissionSleep_Enemy0), new Stage.MissionProcessHandler(MissionSleep_60Frame), new Stage.MissionProcessHandler(EnemyP01Dobuley), new Stage.MissionProcessHandler(MissionSleep_30Frame), new Stage.MissionProcessHandler(EnemyE03_SingleUpIn), new Stage.MissionProcessHandler(EnemyE03_SingleDownIn), new Stage.MissionProcessHandler(MissionSleep_Enemy0), new Stage.MissionProcessHandler(MissionSleep_60Frame), new Stage.MissionProcessHandler(EnemyP02_UpWing), new Stage.MissionProcessHandler(MissionSleep_30Frame), new Stage.MissionProcessHandler(EnemyP02_DownWing), new Stage.MissionProcessHandler(MissionSleep_Enemy0), new Stage.MissionProcessHandler(MissionSleep_60Frame), new Stage.MissionProcessHandler(EnemyM01_Dobule), new Stage.MissionProcessHandler(MissionSleep_30Frame), new Stage.MissionProcessHandler(EnemyE01_5Wing), new Stage.MissionProcessHandler(MissionSleep_Enemy0), new Stage.MissionProcessHandler(Mission_MusicFadeOut), new Stage.MissionProcessHandler(MissionSleep_60Frame), new Stage.MissionProcessHandler(MissionSleep_60Frame), new Stage.MissionProcessHandler(Mission_MusicBossStart), new Stage.MissionProcessHandler(MissionSleep_60Frame), new Stage.MissionProcessHandler(MissionSleep_60Frame), new Stage.MissionProcessHandler(EnemyB01), new Stage.MissionProcessHandler(MissionSleep_Enemy0), new Stage.MissionProcessHandler(MissionSleep_60Frame), new Stage.MissionProcessHandler(MissionSleep_60Frame), new Stage.MissionProcessHandler(Mission_Clear), new Stage.MissionProcessHandler(Mission_SleepForClearFinish), new Stage.MissionProcessHandler(Mission_MusicFadeOut), new Stage.MissionProcessHandler(MissionSleep_60Frame), new Stage.MissionProcessHandler(Mission_Finish) };
				}
			}
		}


		/// <summary>
		/// Walks down from rank 7 until the current threshold is at or below the score. For
		/// example, a score of 15000 fails 26000, 20000 and 17000 and passes 14000, so it returns
		/// 4.
		/// </summary>
		public int GetRankIndex(int score)
		{
			{
				{
					int step = 6000;
					int threshold = 26000;
					int rank = 7;
					// Each failed pass lowers the rank by one and the threshold by the current
					// step. The step halves from 6000 to 3000 and is then held at 3000, which
					// gives cutoffs of 26000, 20000, 17000, 14000, 11000 and 8000 for ranks 7 down
					// to 2.
					while(true)
					{
						if(threshold <= score)
						break;
						// Rank stops at 1, but the threshold keeps falling by 3000 until it
						// reaches the score, so any score below 8000 returns 1.
						if(rank > 1)
						rank--;
						threshold -= step;
						step /= 2;
						if(step < 3000)
						step = 3000;
					}
					return rank;
				}
			}
		}


		/// <summary>
		/// Starts the player at (-50, 500), at negative x, and sends it toward (230, 350) with a
		/// slowing move, duration argument 90 and high vernier. The first steps of the table then
		/// reload it, and Mission_PlayerToDefaultPoint gives it a new target.
		/// </summary>
		public void Initalize()
		{
			{
				{
					view.SkyRunStart();
					player.SetPosition(-50f, 500f);
					player.SetFlyMoveTarget(230f, 350f, Player.Player.FlyMoveType.ToSlow, 90);
					player.SetVernierStatus(Vernier.Status.HighVernier);
					playerX = -100f;
					playerY = 600f;
				}
			}
		}


		/// <summary>
		/// First step in the table: it reloads weapons, restores HP and hands control to the player
		/// in a single call.
		/// </summary>
		private Stage.MissionProcessResult Mission_Reload(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					player.WeaponReload(1000, 60, 36, 32);
					stage.PlayerHpRecover();
					stage.PlayerControlIn();
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult Mission_MusicStart(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					// The mode is set to Normal before Play; both music-start steps reset it the
					// same way before choosing a track.
					container.Bgm.SetPlayMode(BgmController.PlayMode.Normal, 1);
					container.Bgm.Play(BgmController.MusicType.Area1);
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult Mission_MusicBossStart(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					// In the table this follows Mission_MusicFadeOut and two 60-frame waits, so
					// the fade has time to run before the mode is put back to Normal.
					container.Bgm.SetPlayMode(BgmController.PlayMode.Normal, 1);
					container.Bgm.Play(BgmController.MusicType.Boss);
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult Mission_MusicFadeOut(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					// Only switches the play mode, with argument 90, and finishes at once; the
					// waits after it in the table are what give the fade time.
					container.Bgm.SetPlayMode(BgmController.PlayMode.FadeOut, 90);
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult Mission_Clear(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					// Tells the scene the area is cleared and takes control away from the player,
					// both in one call.
					scenePlay.AreaClear();
					stage.PlayerControlOut();
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult Mission_SleepForClearFinish(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					// Holds while the scene status is Clear. Any other status ends the step, which
					// lets the final fade and Mission_Finish run.
					if(status == ScenePlay.Status.Clear)
					return Stage.MissionProcessResult.Contine;
					else
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult Mission_Finish(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					// Last entry in the table; it hands the end of the area to the scene listener.
					scenePlay.AreaFinish();
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		/// <summary>
		/// One-shot view change that finishes on its first call, like the other environment steps
		/// below.
		/// </summary>
		private Stage.MissionProcessResult Mission_ChangeToSky(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					view.CloudChangeToSky();
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult Mission_ToEvening(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					view.EnvironmentToEvening();
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult Mission_ToNight(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					view.EnvironmentToNight();
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult Mission_PlayerSlowDown(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					// Sets the slow-down state and the break vernier together, as one step.
					player.SetState(PlayerState.SlowDown);
					player.ChangeVernierStatus(Vernier.Status.BreakVernier);
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult Mission_PlayerVernierNormal(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					player.ChangeVernierStatus(Vernier.Status.Normal);
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult Mission_PlayerToDefaultPoint(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					// Returns the vernier to Normal, which undoes the HighVernier set in
					// Initalize. It then retargets the player to (130, 250) with a fast move.
					player.ChangeVernierStatus(Vernier.Status.Normal);
					player.SetFlyMoveTarget(130f, 250f, Player.Player.FlyMoveType.ToFast, 90);
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult MissionSleep_Enemy0(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					// Waits on the stage's live enemy count rather than on frames, so how long the
					// step lasts depends on how fast the player clears the wave.
					if(stage.EnemysCount > 0)
					return Stage.MissionProcessResult.Contine;
					else
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult MissionSleep_30Frame(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					// Frame waits end on the first call with the counter at or above the limit,
					// here 30; the longer waits differ only in the limit.
					if(missionFrameCounter < 30)
					return Stage.MissionProcessResult.Contine;
					else
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult MissionSleep_60Frame(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					if(missionFrameCounter < 60)
					return Stage.MissionProcessResult.Contine;
					else
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult MissionSleep_90Frame(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					if(missionFrameCounter < 90)
					return Stage.MissionProcessResult.Contine;
					else
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult MissionSleep_120Frame(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					if(missionFrameCounter < 120)
					return Stage.MissionProcessResult.Contine;
					else
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult MissionSleep_150Frame(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					if(missionFrameCounter < 150)
					return Stage.MissionProcessResult.Contine;
					else
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult EnemyM01_Up(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					// Right-edge spawns add container.EnemyReviseX to an x of 800 or more, so that
					// offset shifts every such spawn sideways.
					stage.CreateEnemy(new EnemyM01(container, 800f + container.EnemyReviseX, 140f, stage, player));
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult EnemyM01_Down(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					stage.CreateEnemy(new EnemyM01(container, 800f + container.EnemyReviseX, 340f, stage, player));
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult EnemyM01_Dobule(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					// Spawns two at once at the same x, one at y 140 and one at y 340.
					stage.CreateEnemy(new EnemyM01(container, 800f + container.EnemyReviseX, 140f, stage, player));
					stage.CreateEnemy(new EnemyM01(container, 800f + container.EnemyReviseX, 340f, stage, player));
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult EnemyP02_6DoubleLing(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					// At counter 0, 40 and 80 it spawns an up/down pair at y 100 and y 300. The
					// pass at 80 spawns and then finishes, so the step yields six enemies.
					if(missionFrameCounter % 40 == 0)
					{
						stage.CreateEnemy(new EnemyP02_Up(container, 800f + container.EnemyReviseX, 100f, stage, player));
						stage.CreateEnemy(new EnemyP02_Down(container, 800f + container.EnemyReviseX, 300f, stage, player));
					}
					if(missionFrameCounter >= 80)
					return Stage.MissionProcessResult.Finish;
					else
					return Stage.MissionProcessResult.Contine;
				}
			}
		}


		private Stage.MissionProcessResult EnemyP02_UpWing(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					// Frame 0 spawns at y 140. Later multiples of 20 use 140 + 20 * counter / 20
					// in integer math, which equals 140 + counter. Counter 20, 40 and 60 therefore
					// give y 160, 180 and 200, for four enemies in total.
					if(missionFrameCounter == 0)
					{
						stage.CreateEnemy(new EnemyP02_Up(container, 800f + container.EnemyReviseX, 140f, stage, player));
					}
					else
					{
						if(missionFrameCounter % 20 == 0)
						{
							stage.CreateEnemy(new EnemyP02_Up(container, 800f + container.EnemyReviseX, 140 + 20 * missionFrameCounter / 20, stage, player));
						}
					}
					if(missionFrameCounter >= 60)
					return Stage.MissionProcessResult.Finish;
					else
					return Stage.MissionProcessResult.Contine;
				}
			}
		}


		private Stage.MissionProcessResult EnemyP02_DownWing(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					if(missionFrameCounter == 0)
					{
						stage.CreateEnemy(new EnemyP02_Down(container, 800f + container.EnemyReviseX, 340f, stage, player));
					}
					else
					{
						if(missionFrameCounter % 20 == 0)
						{
							// Mirrors the up wing from y 340. The integer math gives 340 -
							// counter, so counter 20, 40 and 60 give y 320, 300 and 280.
							stage.CreateEnemy(new EnemyP02_Down(container, 800f + container.EnemyReviseX, 340 - 20 * missionFrameCounter / 20, stage, player));
						}
					}
					if(missionFrameCounter >= 60)
					return Stage.MissionProcessResult.Finish;
					else
					return Stage.MissionProcessResult.Contine;
				}
			}
		}


		private Stage.MissionProcessResult EnemyP02_UpLine(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					// Spawns at counter 0, 30 and 60, all at y 140; the pass at 60 spawns and then
					// finishes.
					if(missionFrameCounter % 30 == 0)
					{
						stage.CreateEnemy(new EnemyP02_Up(container, 800f + container.EnemyReviseX, 140f, stage, player));
					}
					if(missionFrameCounter >= 60)
					return Stage.MissionProcessResult.Finish;
					else
					return Stage.MissionProcessResult.Contine;
				}
			}
		}


		private Stage.MissionProcessResult EnemyP02DownLine(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					// Same timing as EnemyP02_UpLine, but at y 340.
					if(missionFrameCounter % 30 == 0)
					{
						stage.CreateEnemy(new EnemyP02_Down(container, 800f + container.EnemyReviseX, 340f, stage, player));
					}
					if(missionFrameCounter >= 60)
					return Stage.MissionProcessResult.Finish;
					else
					return Stage.MissionProcessResult.Contine;
				}
			}
		}


		private Stage.MissionProcessResult EnemyB01(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					// The boss is handed to the stage before its Initalize call runs.
					EnemyB01 boss = new EnemyB01(container, 800f + container.EnemyReviseX, 240f, stage, player);
					stage.CreateEnemy(boss);
					boss.Initalize();
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult EnemyE03_Single(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					stage.CreateEnemy(new EnemyE03(container, 800f + container.EnemyReviseX, 240f, stage, player, EnemyE03.Status.In));
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult EnemyE03_SingleUpIn(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					// Uses a fixed x of 650 without EnemyReviseX and enters with the UpIn status
					// from y 580. EnemyE03_SingleDownIn starts from y -100 with the DownIn status.
					stage.CreateEnemy(new EnemyE03(container, 650f, 580f, stage, player, EnemyE03.Status.UpIn));
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult EnemyE03_SingleDownIn(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					stage.CreateEnemy(new EnemyE03(container, 650f + container.EnemyReviseX, -100f, stage, player, EnemyE03.Status.DownIn));
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult EnemyE01_5Wing(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					// Builds a five-enemy V. At counter 30 one spawns at (800, 240). At 60 two
					// spawn at x 1000, y 160 and 320. At 90 two spawn at x 1200, y 80 and 400, and
					// the step finishes. Counters below 30 spawn nothing.
					if(missionFrameCounter == 30)
					stage.CreateEnemy(new EnemyE01(container, 800f + container.EnemyReviseX, 240f, stage, player));
					if(missionFrameCounter == 60)
					{
						stage.CreateEnemy(new EnemyE01(container, 1000f + container.EnemyReviseX, 160f, stage, player));
						stage.CreateEnemy(new EnemyE01(container, 1000f + container.EnemyReviseX, 320f, stage, player));
					}
					if(missionFrameCounter == 90)
					{
						stage.CreateEnemy(new EnemyE01(container, 1200f + container.EnemyReviseX, 80f, stage, player));
						stage.CreateEnemy(new EnemyE01(container, 1200f + container.EnemyReviseX, 400f, stage, player));
					}
					if(missionFrameCounter >= 90)
					return Stage.MissionProcessResult.Finish;
					else
					return Stage.MissionProcessResult.Contine;
				}
			}
		}


		private Stage.MissionProcessResult EnemyE01_LineUp(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					int count = 3;
					float posY = 100f;
					// Spawns at counter 0, 30, 60 and 90, all at y 100. The check against 30 *
					// count ends the step on the pass at 90, after that spawn.
					if(missionFrameCounter % 30 == 0)
					{
						stage.CreateEnemy(new EnemyE01(container, 800f + container.EnemyReviseX, posY, stage, player));
					}
					if(missionFrameCounter >= 30 * count)
					return Stage.MissionProcessResult.Finish;
					else
					return Stage.MissionProcessResult.Contine;
				}
			}
		}


		private Stage.MissionProcessResult EnemyE01_LineDown(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					int count = 3;
					float posY = 380f;
					// Same timing as EnemyE01_LineUp, but at y 380.
					if(missionFrameCounter % 30 == 0)
					{
						stage.CreateEnemy(new EnemyE01(container, 800f + container.EnemyReviseX, posY, stage, player));
					}
					if(missionFrameCounter >= 30 * count)
					return Stage.MissionProcessResult.Finish;
					else
					return Stage.MissionProcessResult.Contine;
				}
			}
		}


		private Stage.MissionProcessResult EnemyP01One(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					stage.CreateEnemy(new EnemyP01(container, 800f + container.EnemyReviseX, 240f, stage, player));
					return Stage.MissionProcessResult.Finish;
				}
			}
		}


		private Stage.MissionProcessResult EnemyP01Dobuley(int missionFrameCounter, ScenePlay.Status status)
		{
			{
				{
					// A pair at the same x, at y 140 and y 340.
					stage.CreateEnemy(new EnemyP01(container, 800f + container.EnemyReviseX, 140f, stage, player));
					stage.CreateEnemy(new EnemyP01(container, 800f + container.EnemyReviseX, 340f, stage, player));
					return Stage.MissionProcessResult.Finish;
				}
			}
		}
	}
}

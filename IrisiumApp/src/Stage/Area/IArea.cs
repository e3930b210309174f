/*
 * An area exposes initialization, its mission handler list, a clear target time and a lookup from
 * score to rank index. IArea6Listener receives CastBoss, PlayerBlownAway and BossReady events.
 */
using MissionProcessHandler = IrisiumApp.Stage.Stage.MissionProcessHandler;

namespace IrisiumApp.Stage.Area
{
	public interface IArea
	{
		void Initalize();

		MissionProcessHandler[] missionProcessList{ get; }
		
		int ClearTargetTime{ get; }

		int GetRankIndex( int score );
	}
	
	public interface IArea6Listener
	{
		void CastBoss( Enemy.EnemyB06 boss );
		
		void PlayerBlownAway();
		
		void BossReady();
	}
}

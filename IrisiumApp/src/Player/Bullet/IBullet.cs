/*
 * Player bullet contract: read-only X, Y and Rotate, Finish, and IsHitGrand against the stage
 * environment.
 */
using IrisiumApp.Stage;

namespace IrisiumApp.Player.Bullet
{
	public interface IBullet
	{
		float X{ get; }
		
		float Y{ get; }
		
		float Rotate{ get; }
		
		void Finish();
		
		bool IsHitGrand( StageEnvironment Environment );
	}
}

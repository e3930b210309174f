/*
 * Play-scene callbacks: area clear, area finish, and two game-over causes.
 */
namespace IrisiumApp.Scene
{
	public interface IScenePlayListener
	{
		void AreaClear();
		
		void AreaFinish();
		
		void GameOverForShildBreak();
		
		void GameOverForNoAmmo();
	}
}

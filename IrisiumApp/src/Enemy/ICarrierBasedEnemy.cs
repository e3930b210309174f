/*
 * Contract for a carrier-based enemy: position and rotation updates, CastOff,
 * DestroyForBaseBreaked and Unload.
 */
namespace IrisiumApp.Enemy
{
	public interface ICarrierBasedEnemy
	{
		void UpdatePosition( float x, float y, float rotate );

		void CastOff();
		
		void DestroyForBaseBreaked();

		void Unload();
	}
}

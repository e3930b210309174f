/*
 * Lets a weapon push its bullet count, bullet-number status and button status to its weapon
 * button.
 */
namespace IrisiumApp.Player.Weapon.Button {
public interface IWeaponButtonChange
{
	void ChangeBulletCount( int bulletCount );
	
	void SetBulletNumberStatus( ButtonBulletNumber.Status status );
	
	void SetStatus( Button.Status status );
}
} // namespace IrisiumApp.Player.Weapon.Button

/*
 * Weapon plate fixed to sprite slot 3, otherwise identical to Button.
 */
using IrisiumApp.Container;

namespace IrisiumApp.Player.Weapon.Button
{
	public class ButtonLuncher : Button
	{
		public ButtonLuncher(GameContainer container, IWeapon weapon, IWeapoinListener player, int y) : base(container, weapon, player, 3, y)
		{
		}
	}
}

/*
 * Weapon plate fixed to sprite slot 0, otherwise identical to Button.
 */
using IrisiumApp.Container;

namespace IrisiumApp.Player.Weapon.Button
{
	public class ButtonMacinegun : Button
	{
		public ButtonMacinegun(GameContainer container, IWeapon weapon, IWeapoinListener player, int y) : base(container, weapon, player, 0, y)
		{
		}
	}
}

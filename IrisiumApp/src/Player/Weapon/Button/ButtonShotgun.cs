/*
 * Shotgun select button, passing fixed number 1 and its y position to the Button base constructor.
 */
using IrisiumApp.Container;

namespace IrisiumApp.Player.Weapon.Button
{
    public class ButtonShotgun : Button
    {
        //コンストラクタ
        //========================================
        public ButtonShotgun(GameContainer container, IWeapon weapon, IWeapoinListener player, int y) : base(container, weapon, player, 1, y)
        {
        }
    }
}

/*
 * Rocket select button, passing fixed number 3 and its y position to the Button base constructor.
 */
using IrisiumApp.Container;

namespace IrisiumApp.Player.Weapon.Button
{
    public class ButtonRocket : Button
    {
        //コンストラクタ
        //========================================
        public ButtonRocket(GameContainer container, IWeapon weapon, IWeapoinListener player, int y) : base(container, weapon, player, 3, y)
        {
        }
    }
}

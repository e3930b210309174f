/*
 * Rifle select button, passing fixed number 2 and its y position to the Button base constructor.
 */
using IrisiumApp.Container;

namespace IrisiumApp.Player.Weapon.Button
{
    public class ButtonRifle : Button
    {
        //コンストラクタ
        //========================================
        public ButtonRifle(GameContainer container, IWeapon weapon, IWeapoinListener player, int y) : base(container, weapon, player, 2, y)
        {
        }
    }
}

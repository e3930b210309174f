/*
 * Builds the four weapon-select buttons and keeps one of them selected. It forwards the per-frame
 * update, draw, damage, reload and status calls to every button. A selection can change in three
 * ways: a touch in a strip at the left of the image, the pad's Up and Down buttons, or four fixed
 * pad buttons. Each of these goes through ChangeWeaponForSelectedButton, which unselects the
 * previous button and starts a short delay that blocks touch-down changes.
 */
using System;
using System.Collections.Generic;
using Irisium;

namespace IrisiumApp.Player.Weapon.Button
{
    public class ButtonManager
    {
        //メンバ
        //========================================
        private IrisiumApp.Container.GameContainer container;
        /// <summary>
        /// Ordered machinegun, shotgun, rifle, rocket. The pad's Up and Down step through this
        /// order by index.
        /// </summary>
        private List<Button> buttons;
        /// <summary>
        /// Always one of the entries in buttons, so the IndexOf calls in Update find it.
        /// </summary>
        private Button lastSelectedButton;
        /// <summary>
        /// Counts down after each selection change; touch Down events are ignored until it
        /// finishes.
        /// </summary>
        private LimitCounter downChangeDelayCounter;
        /// <summary>
        /// Reused buffer that every touch point is converted into, so no ImagePoint is created per
        /// touch.
        /// </summary>
        private ImagePoint imagePoint;

        private Player player;

        //コンストラクタ
        //========================================
        public ButtonManager(IrisiumApp.Container.GameContainer container, Player player)
        {
            this.container = container;
            this.buttons = new List<Button>();
            this.player = player;
            this.downChangeDelayCounter = new LimitCounter();

            // Vertical spacing: the four buttons get y 450, 360, 270 and 180, from machinegun to
            // rocket.
            int x = 90;
            this.buttons.Add(new ButtonMacinegun(this.container, player.Weapons[Player.WEAPON_ID_MACHINEGUN], player, 450));
            this.buttons.Add(new ButtonShotgun(this.container, player.Weapons[Player.WEAPON_ID_SHOTGUN], player, 450 - x));
            this.buttons.Add(new ButtonRifle(this.container, player.Weapons[Player.WEAPON_ID_RIFLE], player, 450 - x * 2));
            this.buttons.Add(new ButtonRocket(this.container, player.Weapons[Player.WEAPON_ID_ROCKET_LUNCHER], player, 450 - x * 3));

            // The machinegun button starts selected, so lastSelectedButton is set before any
            // change tries to unselect it.
            this.lastSelectedButton = this.buttons[0];
            this.lastSelectedButton.SelectWeapon();

            this.imagePoint = new ImagePoint();
        }

        //メソッド
        //========================================
        public void Unload()
        {
            foreach (Button button in this.buttons)
            {
                button.Unload();
            }
        }

        public void ChangeWeaponForSelectedButton(Button button)
        {
            // Choosing the already-selected button skips UnselectWeapon but still calls
            // SelectWeapon and restarts the delay.
            if (this.lastSelectedButton != button) this.lastSelectedButton.UnselectWeapon();
            button.SelectWeapon();
            this.lastSelectedButton = button;

            //ボタンからボタンで切り替わらないように調整
            this.downChangeDelayCounter.Start(7);
        }

        public void Update(int frame)
        {
            //更新
            foreach (Button button in this.buttons)
            {
                button.Update(frame);
            }

            // Ticked before the touch checks, so a delay started later in this Update first counts
            // down in the next one.
            this.downChangeDelayCounter.Update();

            //選択できるボタンを選択
            foreach (PointStatus point in this.container.Screen.TouchPanel.Points)
            {
                this.container.Window.ConvertScreenPointToImagePoint(point, this.imagePoint);
                // Only touches left of image X 150 count. A Down is accepted only after the delay
                // has finished, while an Up is always accepted. So a Down right after a change is
                // ignored, but lifting the touch still selects the button under it.
                if (this.imagePoint.X < 150f
                    && (point.Status == PointControlStatus.Down && this.downChangeDelayCounter.IsFinish || point.Status == PointControlStatus.Up))
                {
                    foreach (Button button in this.buttons)
                    {
                        // If one point hits several buttons, each hit is applied in list order, so
                        // the last matching button ends up selected.
                        if (button.SelectCheck(this.imagePoint))
                        {
                            this.ChangeWeaponForSelectedButton(button);
                        }
                    }
                }
            }

            //ゲームパット
            if (this.container.Screen.Buttons.Get(ButtonType.Up).IsPush)
            {
                // Up moves to the next entry and stops at index 3, and Down moves back and stops
                // at 0, so neither wraps around.
                int index = this.buttons.IndexOf(this.lastSelectedButton);
                if (index < 3) this.ChangeWeaponForSelectedButton(this.buttons[index + 1]);
            }
            if (this.container.Screen.Buttons.Get(ButtonType.Down).IsPush)
            {
                int index = this.buttons.IndexOf(this.lastSelectedButton);
                if (index > 0) this.ChangeWeaponForSelectedButton(this.buttons[index - 1]);
            }

            //デバッグ
            ButtonStatus buttonStatus = null;
            // Each ButtonStatus is null-checked before use. Start, Select, L1 and L2 jump straight
            // to buttons 0, 1, 2 and 3.
            buttonStatus = this.container.Screen.Buttons.Get(ButtonType.Start);
            if (buttonStatus != null && buttonStatus.IsPush)
            {
                this.ChangeWeaponForSelectedButton(this.buttons[0]);
            }
            buttonStatus = this.container.Screen.Buttons.Get(ButtonType.Select);
            if (buttonStatus != null && buttonStatus.IsPush)
            {
                this.ChangeWeaponForSelectedButton(this.buttons[1]);
            }
            buttonStatus = this.container.Screen.Buttons.Get(ButtonType.ButtonL1);
            if (buttonStatus != null && buttonStatus.IsPush)
            {
                this.ChangeWeaponForSelectedButton(this.buttons[2]);
            }
            buttonStatus = this.container.Screen.Buttons.Get(ButtonType.ButtonL2);
            if (buttonStatus != null && buttonStatus.IsPush)
            {
                this.ChangeWeaponForSelectedButton(this.buttons[3]);
            }
        }

        public void DrawBack(int frame)
        {
            foreach (Button button in this.buttons)
            {
                button.DrawBack(frame);
            }
        }

        public void Draw(int frame)
        {
            foreach (Button button in this.buttons)
            {
                button.Draw(frame);
            }
        }

        public void Damage()
        {
            foreach (Button button in this.buttons)
            {
                button.Damage();
            }
        }

        /// <summary>
        /// Every button's bullet count is set to RecoverBlink, not only the selected button's.
        /// </summary>
        public void Reloaded()
        {
            foreach (Button button in this.buttons)
            {
                button.SetBulletNumberStatus(ButtonBulletNumber.Status.RecoverBlink);
            }
        }

        /// <summary>
        /// Applies the same status to every button at once.
        /// </summary>
        public void SetStatus(Button.Status status)
        {
            foreach (Button button in this.buttons)
            {
                button.SetStatus(status);
            }
        }
    }
}

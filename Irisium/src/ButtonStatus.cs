/*
 * Tracks one button's press state across frames as a five-state cycle. UpdateStatus feeds in the
 * raw down flag, and Refresh moves the short-lived states along, so IsPush and IsUp are each true
 * only from the UpdateStatus that sets them until the next Refresh. For a press held over several
 * frames and then released, the sequence is None, Push, Down (after Refresh), Down, Up, Released
 * (after Refresh), and None (after Refresh).
 */
using System;

namespace Irisium
{
    public class ButtonStatus
    {
        private ButtonType type;
        public ButtonType Type { get { return type; } private set { type = value; } }

        private ButtonControlStatus status;
        public ButtonControlStatus Status { get { return status; } set { status = value; } }

        public ButtonStatus(ButtonType type)
        {
            Type = type;
            Status = ButtonControlStatus.None;
        }

        public bool IsPush
        {
            get
            {
                return Status == ButtonControlStatus.Push;
            }
        }

        public bool IsDown
        {
            get 
            { 
                return Status == ButtonControlStatus.Push || Status == ButtonControlStatus.Down;
            }
        }

        public bool IsUp
        {
            get 
            {
                return Status == ButtonControlStatus.Up;
            }
        }

        public void UpdateStatus(bool isDown)
        {
            if (isDown)
            {
                // A down flag while in Down or Up changes nothing, so a press seen before Refresh
                // has moved Up on to Released is not reported as a new Push.
                if (Status == ButtonControlStatus.None || Status == ButtonControlStatus.Push || Status == ButtonControlStatus.Released)
                    Status = ButtonControlStatus.Push;
            }else
            {
                // None and Released ignore a not-down flag and leave the decay to Refresh.
                if (Status == ButtonControlStatus.Down || Status == ButtonControlStatus.Push)
                    Status = ButtonControlStatus.Up;
            }
        }

        public void Refresh()
        {
            // Each call moves at most one step; None and Down are stable.
            switch (Status)
            {
                case ButtonControlStatus.None:
                    break;

                case ButtonControlStatus.Push:
                    Status = ButtonControlStatus.Down;
                    break;

                case ButtonControlStatus.Down:
                    break;

                case ButtonControlStatus.Up:
                    Status = ButtonControlStatus.Released;
                    break;

                case ButtonControlStatus.Released:
                    Status = ButtonControlStatus.None;
                    break;
            }
        }
    }
}

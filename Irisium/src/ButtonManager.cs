/*
 * Each Update reads gamepad 0 and copies its four stick values. It then tests the pad's button
 * bitmask and feeds a pressed or released flag into each mapped ButtonStatus. Refresh then
 * advances every ButtonStatus once the frame's input has been read, so a frame is Update, consume,
 * then Refresh. Get and Buttons hand out the same ButtonStatus objects that Update changes, so a
 * reference held by a caller keeps showing the latest state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;

namespace Irisium
{
    /// <summary>
    /// Polls gamepad 0 and keeps one ButtonStatus per ButtonType plus the analog stick values.
    /// </summary>
    public class ButtonManager
    {
        private LogManager log;

        /// <summary>
        /// This is one list created in the constructor and never replaced. Buttons returns this
        /// list itself, so anything a caller adds or removes changes what Get finds and what
        /// Refresh walks.
        /// </summary>
        private List<ButtonStatus> buttons;
        public List<ButtonStatus> Buttons { get { return buttons; } private set { buttons = value; } }

        /// <summary>
        /// These hold the values from the most recent Update. Before the first Update they are the
        /// float default of 0.
        /// </summary>
        private float analogLeftX;
        private float analogLeftY;
        private float analogRightX;
        private float analogRightY;

        public float AnalogLeftX { get { return analogLeftX; } private set { analogLeftX = value; } }
        public float AnalogLeftY { get { return analogLeftY; } private set { analogLeftY = value; } }

        public float AnalogRightX { get { return analogRightX; } private set { analogRightX = value; } }
        public float AnalogRightY { get { return analogRightY; } private set { analogRightY = value; } }

        /// <summary>
        /// The log argument is kept, but this class writes nothing to it. The list gets 17 entries,
        /// in the order Get searches them.
        /// </summary>
        public ButtonManager(LogManager log)
        {
            this.log = log;
            Buttons = new List<ButtonStatus>();
            // Each ButtonType is added once; Get returns the first match, so a duplicate would
            // never be updated.
            Buttons.Add(new ButtonStatus(ButtonType.Up));
            Buttons.Add(new ButtonStatus(ButtonType.Down));
            Buttons.Add(new ButtonStatus(ButtonType.Left));
            Buttons.Add(new ButtonStatus(ButtonType.Right));
            Buttons.Add(new ButtonStatus(ButtonType.Select));
            Buttons.Add(new ButtonStatus(ButtonType.Start));
            Buttons.Add(new ButtonStatus(ButtonType.Escape));
            Buttons.Add(new ButtonStatus(ButtonType.Home));
            Buttons.Add(new ButtonStatus(ButtonType.Back));
            Buttons.Add(new ButtonStatus(ButtonType.Button1));
            Buttons.Add(new ButtonStatus(ButtonType.Button2));
            Buttons.Add(new ButtonStatus(ButtonType.Button3));
            Buttons.Add(new ButtonStatus(ButtonType.Button4));
            Buttons.Add(new ButtonStatus(ButtonType.ButtonL1));
            Buttons.Add(new ButtonStatus(ButtonType.ButtonL2));
            Buttons.Add(new ButtonStatus(ButtonType.ButtonR1));
            Buttons.Add(new ButtonStatus(ButtonType.ButtonR2));
        }

        /// <summary>
        /// This is a linear scan of at most 17 entries, and the first match wins. It returns the
        /// stored instance, not a copy, so the result can be cached across frames.
        /// </summary>
        public ButtonStatus Get(ButtonType type)
        {
            foreach(ButtonStatus status in Buttons)
            {
                if (status.Type == type)
                {
                    return status;
                }
            }
            // Types not in the list return null, and calling UpdateStatus on that would throw.
            return null;
        }

        /// <summary>
        /// Each of the 12 mapped buttons gets exactly one UpdateStatus call per Update, with true
        /// or false. A button is therefore told when it was released as well as when it was
        /// pressed. Nothing is updated unless this runs, so skipping a frame freezes every state.
        /// </summary>
        public void Update()
        {
            // Read fresh every Update; the stick values are copied as they come from the pad.
            GamePadData data = GamePad.GetData(0);
            AnalogLeftX = data.AnalogLeftX;
            AnalogLeftY = data.AnalogLeftY;
            AnalogRightX = data.AnalogRightX;
            AnalogRightY = data.AnalogRightY;

            // This is a bitmask test against the pad's combined flags. For example, if
            // data.Buttons holds Up and Circle together, masking with Up is nonzero and Up is
            // reported pressed. Masking with Down gives 0, so Down is reported released.
            if ((data.Buttons & GamePadButtons.Up) != 0)
            {
                Get(ButtonType.Up).UpdateStatus(true);
            }else
            {
                Get(ButtonType.Up).UpdateStatus(false);
            }

            if ((data.Buttons & GamePadButtons.Down) != 0)
            {
                Get(ButtonType.Down).UpdateStatus(true);
            } else
            {
                Get(ButtonType.Down).UpdateStatus(false);
            }

            if ((data.Buttons & GamePadButtons.Left) != 0)
            {
                Get(ButtonType.Left).UpdateStatus(true);
            } else
            {
                Get(ButtonType.Left).UpdateStatus(false);
            }

            if ((data.Buttons & GamePadButtons.Right) != 0)
            {
                Get(ButtonType.Right).UpdateStatus(true);
            } else
            {
                Get(ButtonType.Right).UpdateStatus(false);
            }

            // Select and Start are matched by name. Unlike the face buttons, their GamePadButtons
            // flag and ButtonType have the same name.
            if ((data.Buttons & GamePadButtons.Select) != 0)
            {
                Get(ButtonType.Select).UpdateStatus(true);
            }else
            {
                Get(ButtonType.Select).UpdateStatus(false);
            }

            if ((data.Buttons & GamePadButtons.Start) != 0)
            {
                Get(ButtonType.Start).UpdateStatus(true);
            }else
            {
                Get(ButtonType.Start).UpdateStatus(false);
            }

            // Circle, Cross, Triangle and Square map to Button1 through Button4 in that order.
            if ((data.Buttons & GamePadButtons.Circle) != 0)
            {
                Get(ButtonType.Button1).UpdateStatus(true);
            }else
            {
                Get(ButtonType.Button1).UpdateStatus(false);
            }

            if ((data.Buttons & GamePadButtons.Cross) != 0)
            {
                Get(ButtonType.Button2).UpdateStatus(true);
            }else
            {
                Get(ButtonType.Button2).UpdateStatus(false);
            }

            if ((data.Buttons & GamePadButtons.Triangle) != 0)
            {
                Get(ButtonType.Button3).UpdateStatus(true);
            }else
            {
                Get(ButtonType.Button3).UpdateStatus(false);
            }

            if ((data.Buttons & GamePadButtons.Square) != 0)
            {
                Get(ButtonType.Button4).UpdateStatus(true);
            }else
            {
                Get(ButtonType.Button4).UpdateStatus(false);
            }

            // L and R drive L1 and R1 only; L2, R2, Escape, Home and Back are never updated here
            // and stay None.
            if ((data.Buttons & GamePadButtons.L) != 0)
            {
                Get(ButtonType.ButtonL1).UpdateStatus(true);
            }else
            {
                Get(ButtonType.ButtonL1).UpdateStatus(false);
            }

            if ((data.Buttons & GamePadButtons.R) != 0)
            {
                Get(ButtonType.ButtonR1).UpdateStatus(true);
            }else
            {
                Get(ButtonType.ButtonR1).UpdateStatus(false);
            }
        }

        /// <summary>
        /// Run after the frame's input is consumed, so Push turns into Down and Up into Released.
        /// </summary>
        public void Refresh()
        {
            // The loop covers all 17 entries, including those Update never feeds. It runs in list
            // order, and no entry depends on another.
            foreach (ButtonStatus status in Buttons)
            {
                status.Refresh();
            }
        }
    }
}

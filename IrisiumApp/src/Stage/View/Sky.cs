/*
 * Paints a vertical sky gradient whose top and bottom colors are each held in three per-channel
 * ChangeValue objects. SetStatus jumps the six values to a preset palette with Set, while
 * ChangeStatus passes the same presets to Change together with a frame count. Update advances all
 * six values and copies them to the image corners: the top pair from the top values, the bottom
 * pair from the bottom values. A new palette therefore reaches the screen only after the next
 * Update. While the status is Disible, Update and Draw both return early, so the colors stay
 * frozen.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using IrisiumApp.Container;
using Irisium;

namespace IrisiumApp.Stage.View
{
    public class Sky
    {
        public enum Status
        {
            Disible,
            Daytime,
            Evening,
            Evening2,
            Night,
            ToCave,
            Space,
        }

        GameContainer container;
        Image image;
        Status status;
        /// <summary>
        /// Top color channels; both top corners read them, which keeps the gradient purely
        /// vertical.
        /// </summary>
        ChangeValue TopRedColor;
        ChangeValue TopGreenColor;
        ChangeValue TopBlueColor;
        /// <summary>
        /// Bottom color channels, shared by both bottom corners.
        /// </summary>
        ChangeValue BottomRedColor;
        ChangeValue BottomGreenColor;
        ChangeValue BottomBlueColor;

        float y;

        public Sky(GameContainer container)
        {
            this.container = container;
            this.image = new Image(this.container.Screen, container.Resouce.StageSky, (this.GetType().Name + "_image"));
            this.TopRedColor = new ChangeValue();
            this.TopGreenColor = new ChangeValue();
            this.TopBlueColor = new ChangeValue();
            this.BottomRedColor = new ChangeValue();
            this.BottomGreenColor = new ChangeValue();
            this.BottomBlueColor = new ChangeValue();

            // Disible has no case in SetStatus, so the six values keep whatever a new ChangeValue
            // starts with.
            this.SetStatus(Status.Disible);
            y = 0;
        }

        public void Unload()
        {
            this.image.Unload();
        }

        public void Update(int frame)
        {
            if (this.status == Status.Disible) return;

            // Each value is advanced before it is read, so the corner colors below reflect this
            // frame's progress.
            this.TopRedColor.Update();
            this.TopGreenColor.Update();
            this.TopBlueColor.Update();
            this.BottomRedColor.Update();
            this.BottomGreenColor.Update();
            this.BottomBlueColor.Update();

            // Values are truncated to int for the color channels.
            this.image.Color.TopLeft.Red     = (int)this.TopRedColor.Value;
            this.image.Color.TopLeft.Green   = (int)this.TopGreenColor.Value;
            this.image.Color.TopLeft.Blue    = (int)this.TopBlueColor.Value;
            this.image.Color.TopRight.Red    = (int)this.TopRedColor.Value;
            this.image.Color.TopRight.Green  = (int)this.TopGreenColor.Value;
            this.image.Color.TopRight.Blue   = (int)this.TopBlueColor.Value;
            this.image.Color.BottomLeft.Red    = (int)this.BottomRedColor.Value;
            this.image.Color.BottomLeft.Green  = (int)this.BottomGreenColor.Value;
            this.image.Color.BottomLeft.Blue   = (int)this.BottomBlueColor.Value;
            this.image.Color.BottomRight.Red   = (int)this.BottomRedColor.Value;
            this.image.Color.BottomRight.Green = (int)this.BottomGreenColor.Value;
            this.image.Color.BottomRight.Blue  = (int)this.BottomBlueColor.Value;
        }
        
        public void SetStatus(Status status)
        {
            this.status = status;

            // Only Daytime, Evening, Night and Space have presets here; any other status changes
            // only the field and keeps the current colors.
            switch (this.status)
            {
                // Daytime: a deep blue top (0, 0, 200) over a pale blue bottom (100, 100, 255).
                case Status.Daytime:
                    this.y = 0;
                    this.TopRedColor.Set(0);
                    this.TopGreenColor.Set(0);
                    this.TopBlueColor.Set(200);
                    this.BottomRedColor.Set(100);
                    this.BottomGreenColor.Set(100);
                    this.BottomBlueColor.Set(255);
                    break;

                // Evening: a dark blue top (0, 0, 150) over an orange bottom (255, 70, 0).
                case Status.Evening:
                    this.y = 0;
                    this.TopRedColor.Set(0);
                    this.TopGreenColor.Set(0);
                    this.TopBlueColor.Set(150);
                    this.BottomRedColor.Set(255);
                    this.BottomGreenColor.Set(70);
                    this.BottomBlueColor.Set(0);
                    break;

                // Night: a dark blue top (0, 0, 100) over a darker bottom (0, 0, 50).
                case Status.Night:
                    this.y = 0;
                    this.TopRedColor.Set(0);
                    this.TopGreenColor.Set(0);
                    this.TopBlueColor.Set(100);
                    this.BottomRedColor.Set(0);
                    this.BottomGreenColor.Set(0);
                    this.BottomBlueColor.Set(50);
                    break;

                // Space: a black top over a blue bottom (0, 100, 255).
                case Status.Space:
                    this.y = 0;
                    this.TopRedColor.Set(0);
                    this.TopGreenColor.Set(0);
                    this.TopBlueColor.Set(0);
                    this.BottomRedColor.Set(0);
                    this.BottomGreenColor.Set(100);
                    this.BottomBlueColor.Set(255);
                    break;
            }
        }

        /// <summary>
        /// Uses the same palettes as SetStatus, but each channel gets Change with the caller's
        /// frame count, for example 900 for evening in ViewManager. The status is replaced at once
        /// even while the colors are still moving.
        /// </summary>
        public void ChangeStatus(Status status, int frame)
        {
            this.status = status;

            switch (this.status)
            {
                case Status.Daytime:
                    this.y = 0;
                    this.TopRedColor.Change(0, frame);
                    this.TopGreenColor.Change(0, frame);
                    this.TopBlueColor.Change(200, frame);
                    this.BottomRedColor.Change(100, frame);
                    this.BottomGreenColor.Change(100, frame);
                    this.BottomBlueColor.Change(255, frame);
                    break;

                case Status.Evening:
                    this.y = 0;
                    this.TopRedColor.Change(0, frame);
                    this.TopGreenColor.Change(0, frame);
                    this.TopBlueColor.Change(150, frame);
                    this.BottomRedColor.Change(255, frame);
                    this.BottomGreenColor.Change(70, frame);
                    this.BottomBlueColor.Change(0, frame);
                    break;

                case Status.Night:
                    this.y = 0;
                    this.TopRedColor.Change(0, frame);
                    this.TopGreenColor.Change(0, frame);
                    this.TopBlueColor.Change(100, frame);
                    this.BottomRedColor.Change(0, frame);
                    this.BottomGreenColor.Change(0, frame);
                    this.BottomBlueColor.Change(50, frame);
                    break;

                // ToCave exists only here: all six channels head to 0, giving black at top and
                // bottom.
                case Status.ToCave:
                    this.y = 0;
                    this.TopRedColor.Change(0, frame);
                    this.TopGreenColor.Change(0, frame);
                    this.TopBlueColor.Change(0, frame);
                    this.BottomRedColor.Change(0, frame);
                    this.BottomGreenColor.Change(0, frame);
                    this.BottomBlueColor.Change(0, frame);
                    break;

                // Same target as the Space preset in SetStatus.
                case Status.Space:
                    this.y = 0;
                    this.TopRedColor.Change(0, frame);
                    this.TopGreenColor.Change(0, frame);
                    this.TopBlueColor.Change(0, frame);
                    this.BottomRedColor.Change(0, frame);
                    this.BottomGreenColor.Change(100, frame);
                    this.BottomBlueColor.Change(255, frame);
                    break;
            }
        }

        /// <summary>
        /// Drawn with no coordinates, unlike the other layers.
        /// </summary>
        public void Draw()
        {
            if (this.status == Status.Disible) return;
            this.image.Draw();
        }
    }
}

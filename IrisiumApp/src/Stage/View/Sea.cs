/*
 * Moves a horizontally stretched sea strip up and down and tints it by the stage light. SetStatus
 * places it: Active and Down at y 380, EndingUp at the bottom of the window. In Down, Update sinks
 * it 0.1 pixels per frame until it passes the window height and disables. In EndingUp, Update
 * raises it until it is above 380 and then snaps it back to Active.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using IrisiumApp.Container;
using Irisium;

namespace IrisiumApp.Stage.View
{
    public class Sea
    {
        public enum Status
        {
            Disable,
            Active,
            Down,
            EndingUp,
        }

        GameContainer container;
        Image image;
        Status status;
        
        float y;

        public Sea(GameContainer container)
        {
            this.container = container;
            this.image = new Image(this.container.Screen, this.container.Resouce.StageSea, (this.GetType().Name + "_image"));
            // Only X is stretched; the height stays at the source size.
            this.image.Scale.X = 1.7f;
            this.status = Status.Disable;
        }

        public void Unload()
        {
            this.image.Unload();
        }

        public void Update(int frame)
        {
            if (this.status == Status.Disable) return;

            switch (this.status)
            {
                case Status.Down:
                    // At 0.1 per frame, every 100 pixels takes 1000 frames.
                    this.y += 0.1f;
                    if (this.y > this.container.WindowHeight)
                    {
                        // Assigned directly rather than through SetStatus, so y is left where it
                        // stopped.
                        this.status = Status.Disable;
                    }
                    break;

                case Status.EndingUp:
                    this.y -= 0.1f;
                    // Once y drops below 380, SetStatus(Active) snaps it back to exactly 380.
                    if (this.y < 380)
                    {
                        this.SetStatus(Status.Active);
                    }
                    break;
            }

        }

        public void Draw(int frame, StageEnvironment environment)
        {
            if (this.status == Status.Disable) return;

            // Each light value multiplies 255, so a light of 0.7 gives a channel of 178.
            this.image.Color.Red   = (int)(255 * environment.RedLight.Value);
            this.image.Color.Green = (int)(255 * environment.GreenLight.Value);
            this.image.Color.Blue  = (int)(255 * environment.BlueLight.Value);
            this.image.Draw(0.0f, this.y);
        }

        public void SetStatus(Status status)
        {
            this.status = status;
            switch (this.status)
            {
                case Status.Active:
                    this.y = 380;
                    break;

                case Status.Down:
                    this.y = 380;
                    break;

                case Status.EndingUp:
                    this.y = container.WindowHeight;
                    break;
            }
        }
    }
}

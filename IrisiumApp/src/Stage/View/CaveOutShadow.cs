/*
 * Draws a full-width shadow image that sweeps down the screen while brightening, or up while
 * darkening, and then disables itself. SetStatus places it and sets its starting brightness.
 * Update moves it and clamps brightness to the range 0 to 255 each frame. Draw tints the image
 * grey by that value at x 0.
 */
namespace IrisiumApp.Stage.View
{
    public class CaveOutShadow
    {
        public enum Status {
            Disable,
            Active,
            Down,
            Up,
        }
        
        private Container.GameContainer container = null;
        private Irisium.Image image = null;
        private float y;
        private Status status;
        private int colorStrong;

        public CaveOutShadow(Container.GameContainer container)
        {
            this.container = container;
            image = new Irisium.Image(container.Screen, container.Resouce.StageCaveOutShadow, this.GetType().Name + "_image");
            image.Scale.X = 2.5f;
            image.Scale.Y = 2.5f;

            this.status = Status.Disable;
            this.y = 0;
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
                // Down starts at -500, and brightness reaches 255 after 26 frames while y keeps
                // climbing 20 px per frame. It disables once y passes the window height, which
                // takes 56 frames for a 600 px window.
                case Status.Down :
                    this.y += 20f;
                    this.colorStrong +=10;
                    if (colorStrong > 255) colorStrong = 255;
                    if(this.y > this.container.WindowHeight) this.status = Status.Disable;
                    break;
                case Status.Up :
                    // Up runs twice as fast from the bottom edge: brightness drops from 255 to 0
                    // in exactly 17 frames, and the shadow disables once y falls below -500.
                    this.y -= 40f;
                    this.colorStrong -= 15;
                    if (colorStrong < 0) colorStrong = 0;
                    if (this.y < -500f) this.status = Status.Disable;
                    break;
            }
        }

        public void Draw(int frame, StageEnvironment environment)
        {
            if (this.status == Status.Disable) return;
            this.image.Color.Red = this.colorStrong;
            this.image.Color.Green = this.colorStrong;
            this.image.Color.Blue = this.colorStrong;
            this.image.Draw(0, this.y);
        }

        public void SetStatus(Status status)
        {
            this.status = status;

            switch (this.status)
            {
                // Active places the shadow above the screen at brightness 0; Update has no case
                // for Active, so the shadow stays there unchanged.
                case Status.Active :
                    this.y = -500;
                    this.colorStrong = 0;
                break;
                case Status.Down:
                    this.y = -500;
                    this.colorStrong = 0;
                break;
                case Status.Up:
                    this.y = this.container.WindowHeight;
                    this.colorStrong = 255;
                break;
            }
        }
    }
}

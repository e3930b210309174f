/*
 * Draws a two-layer scrolling cave scene, a back wall and a floor, that rises into view, sinks
 * away, and scrolls left with the stage speed. SetStatus sets the start values for a state, and
 * Update moves between states each frame without going back through SetStatus. Both Draw methods
 * read the shared y, colorStrong and scroll offsets. GrandY reports a floor line that follows the
 * cave's vertical position.
 */
namespace IrisiumApp.Stage.View
{
    public class Cave : IGrand
    {
        public enum Status
        {
            Disable,
            InUp,
            OutDown,
            Brake,
            Stop,
            Accele,
            Active,
            ToLift,
        }

        private Container.GameContainer container = null;
        private Irisium.Image imageBack = null;
        private Irisium.Image imageFloor = null;
        private Status status;

        private float backX;
        private float floorX;
        private float y;
        private float colorStrong;
        private Irisium.LimitCounter statusCounter;
        private static float RengeForLift = 1000f;
        private float lastRengeForLift;

        public Cave(Container.GameContainer container)
        {
            this.container = container;
            imageBack = new Irisium.Image(this.container.Screen, container.Resouce.StageCaveBack, this.GetType().Name + "_imageBack");
            imageBack.Scale.X = 1f;
            imageBack.Scale.Y = 1f;
            imageFloor = new Irisium.Image(this.container.Screen, container.Resouce.StageCaveFloor, this.GetType().Name + "_imageFloor");
            imageFloor.Scale.X = 2f;
            imageFloor.Scale.Y = 1f;

            SetStatus(Status.Disable);

            this.backX = 0;
            this.floorX = 0;
            this.y = 0;
            this.colorStrong = 1f;
            this.lastRengeForLift = 0;
            statusCounter = new Irisium.LimitCounter();
        }

        public void Unload()
        {
            this.imageBack.Unload();
            this.imageFloor.Unload();
        }

        public void Update(int frame, StageEnvironment environment)
        {
            // The counter ticks before the switch, so it advances even while Disabled; Disable
            // then returns before the scroll offsets move, so they stay frozen.
            statusCounter.Update();

            switch (this.status)
            {
                case Status.Disable: return;
                case Status.InUp:
                    y -= 10f;
                    if (y < 0)
                    {
                        y = 0;
                        // The state is set directly rather than through SetStatus, so backX and
                        // colorStrong keep their current values and the fade carries on in Active.
                        this.status = Status.Active;
                    }
                    // The fade is slower than the rise: starting from 0 at 0.003 per frame it
                    // needs about 334 frames to reach 1, so the cave usually reaches Active still
                    // partly dark, and Active finishes the fade at 0.004 per frame.
                    if (colorStrong < 1) colorStrong += 0.003f;
                    break;
                case Status.OutDown:
                    y += 10f;
                    // OutDown starts from whatever y the cave already had, because SetStatus sets
                    // nothing for it.
                    if (y > this.container.WindowHeight) this.status = Status.Disable;
                    break;
                case Status.Active:
                    if (colorStrong < 1) colorStrong += 0.004f;
                    break;
                case Status.Brake:
                    if(statusCounter.IsFinish) this.status = Status.Stop;
                    break;
                case Status.Stop:
                    break;
                case Status.Accele:
                    if(statusCounter.IsFinish) this.status = Status.Active;
                    break;
                case Status.ToLift:
                    break;
            }

            // The floor scrolls twice as fast as the back wall, giving parallax; for example,
            // SpeedX 20 moves backX by 2 and floorX by 4 per frame.
            backX -= environment.SpeedX / 10f;
            floorX -= environment.SpeedX / 5f;

            // Each offset is pulled back by one wrap width once it passes it, so backX -97 becomes
            // -1; a single add is enough only while one frame's step is smaller than the wrap
            // width.
            if (backX < -96) backX += 96;
            if (floorX < -164) floorX += 164;
        }

        public void SetStatus(Status status)
        {
            this.status = status;
            switch (this.status)
            {
                case Status.Disable:
                    break;
                case Status.InUp:
                    // InUp starts one window height below the screen and fully dark, and Update
                    // raises it 10 px per frame until y reaches 0.
                    this.y = this.container.WindowHeight;
                    this.backX = 0;
                    this.colorStrong = 0f;
                    break;
                case Status.Active:
                    this.y = 0;
                    this.backX = 0;
                    this.colorStrong = 1f;
                    break;
                case Status.Brake:
                    statusCounter.Start(150);
                    break;
                case Status.Accele:
                    statusCounter.Start(150);
                    break;
                case Status.ToLift:
                    this.lastRengeForLift = Cave.RengeForLift;
                    statusCounter.Start(90);
                    break;
            }
        }

        public void DrawForeView()
        {
            if (this.status == Status.Disable) return;

            imageFloor.Color.Red = (int)(colorStrong * 255);
            imageFloor.Color.Green = (int)(colorStrong * 255);
            imageFloor.Color.Blue = (int)(colorStrong * 255);
            imageFloor.Draw(floorX, y + 425f);
        }

        public void DrawBackView()
        {
            if (this.status == Status.Disable) return;

            imageBack.Color.Red = (int)(colorStrong * 255);
            imageBack.Color.Green = (int)(colorStrong * 255);
            imageBack.Color.Blue = (int)(colorStrong * 255);
            imageBack.Draw(backX, y);
        }

        public float GrandY
        {
            get { return this.y + 440f; }
        }
    }
}

/*
 * One title-menu entry: a 512×64 cell of a shared text sheet that waits, grows in from its screen
 * side, flickers while active, blinks once chosen and shrinks away. Start begins the chain. Update
 * advances the shared counter and moves Wait to In to Active, and Out to Disable. PushCheck turns
 * a touch on the text into Selected. The SceneResult passed in is only stored and exposed for the
 * caller.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Irisium;

namespace IrisiumApp.TitleObject
{
    public class MenuItem
    {
        public enum Side
        {
            Left,
            Right,
        }

        public enum Status
        {
            Disable,
            Wait,
            In,
            Active,
            Selected,
            Out,
        }

        protected IrisiumApp.Container.GameContainer container;

        protected Image image;

        private int waitCount;

        private Side side;

        public Status status;

        private LimitCounter statusCounter;

        private float x;
        private float y;

        public IrisiumApp.Scene.SceneResult SceneResult { get; private set; }

        /// <summary>
        /// frameIndex picks the sheet cell, y the row, side the screen edge, and wait the delay in
        /// counter steps before the entry starts to appear.
        /// </summary>
        public MenuItem( IrisiumApp.Container.GameContainer container, int frameIndex, float y, Side side, int wait, IrisiumApp.Scene.SceneResult sceneResult )
        {
            this.container = container;

            this.side = side;
            this.waitCount = wait;

            this.SceneResult = sceneResult;

            this.image = new Image( this.container.Screen, this.container.Resouce.TitleMenuText, this.GetType().Name + "_image" );
            this.image.Frame.Width = 512;
            this.image.Frame.Height = 64;
            this.image.Frame.Index = frameIndex;
            this.image.Hotspot.Y = 32;
            // The anchor lies 50 px beyond the text's outer edge: -50 on the left, and 562 = 512 +
            // 50 on the right, where it is placed at WindowWidth + 20.
            if( side == Side.Left )
            {
                this.image.Hotspot.X = -50;
                this.x = -50;
            }
            else
            {
                this.image.Hotspot.X = 562;
                this.x = this.container.WindowWidth + 20;
            }
            this.y = y;

            this.statusCounter = new LimitCounter();
        }

        public void Unload()
        {
            this.image.Unload();
        }

        public void SetStatus( Status status )
        {
            // An entry already Selected ignores Out, so the chosen item keeps blinking while the
            // others are sent away.
            if ( status == Status.Out && this.status == Status.Selected ) return;

            this.status = status;

            switch( this.status )
            {
                // Wait lasts waitCount steps and In and Out 10 each. Active, Selected and Disable
                // start no counter and end only through a new SetStatus.
                case Status.Wait:
                    this.statusCounter.Start( this.waitCount );
                    break;
                case Status.In:
                    this.statusCounter.Start( 10 );
                    break;
                case Status.Out:
                    this.statusCounter.Start( 10 );
                    break;
            }
        }

        public void Start()
        {
            this.SetStatus( Status.Wait );
        }

        public void Update( int frame )
        {
            // The counter is advanced in every state, including Disable.
            this.statusCounter.Update();

            switch( this.status )
            {
                case Status.Wait:
                    if( this.statusCounter.IsFinish ) this.SetStatus( Status.In );
                    break;
                case Status.In:
                    if( this.statusCounter.IsFinish ) this.SetStatus( Status.Active );
                    break;
                case Status.Out:
                    if( this.statusCounter.IsFinish ) this.SetStatus( Status.Disable );
                    break;
            }
        }

        public void Draw( int frame )
        {
            if( this.status == Status.Disable ) return;

            switch( this.status )
            {
                case Status.In:
                    // Alpha and horizontal scale share one curve. Ratio 1 gives 0 and 0, Ratio 0.5
                    // gives alpha 127 and scale 0.5, and Ratio 0 gives 255 and 1, which matches
                    // Active.
                    this.image.Color.Alpha = (int)( 255 * ( 1.0f - this.statusCounter.Ratio ) );
                    this.image.Scale.X = 1.0f - this.statusCounter.Ratio;
                    this.image.Draw( this.x , this.y );
                    break;
                case Status.Out:
                    // Mirror of In: at Ratio 1 the entry is drawn at full size and opacity, at
                    // Ratio 0 it is invisible with zero width.
                    this.image.Color.Alpha = (int)( 255 * this.statusCounter.Ratio );
                    this.image.Scale.X = this.statusCounter.Ratio;
                    this.image.Draw( this.x , this.y );
                    break;
                case Status.Active:
                    int topAlpha = 255;
                    int bottomAlpha = 255;

                    // A random dip per edge: when Get(0, 20) returns 0, that edge's alpha drops to
                    // Get(200, 240), so the top and bottom flicker independently.
                    if( this.container.Random.Get( 0 , 20 ) == 0 ) topAlpha = this.container.Random.Get( 200 , 240 );
                    if( this.container.Random.Get( 0 , 20 ) == 0 ) bottomAlpha = this.container.Random.Get( 200 , 240 );
                    this.image.Color.TopLeft.Alpha     = topAlpha;
                    this.image.Color.TopRight.Alpha    = topAlpha;
                    this.image.Color.BottomLeft.Alpha  = bottomAlpha;
                    this.image.Color.BottomRight.Alpha = bottomAlpha;

                    this.image.Scale.X = 1.0f;

                    this.image.Draw( this.x , this.y );
                    break;
                case Status.Selected:
                    // Drawn only on odd frames, which makes the chosen entry blink.
                    if( frame % 2 == 0 ) return;

                    this.image.Color.Alpha = 255;
                    this.image.Scale.X = 1.0f;

                    this.image.Draw( this.x , this.y );
                    break;
            }
        }

        /// <summary>
        /// Hit-tests the touch point against the text image. A hit marks the entry Selected,
        /// whatever its current state, and reports true.
        /// </summary>
        public bool PushCheck( IPointStatus point )
        {
            if( CollisionCheck.ObjectOnPoint( this.image, point.X, point.Y ) )
            {
                this.SetStatus( Status.Selected );

                return true;
            }

            return false;
        }

    }
}

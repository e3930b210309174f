/*
 * Animates the now-loading caption, an image plus an additive glow, which opens from a thin wide
 * strip, pulses, and closes back. SetStatus sets each phase's starting scale and alpha and starts
 * a 5-step counter for In and Out. Update interpolates toward the phase's end values and chains In
 * to Active and Out to Disable. Draw paints both at a position the caller supplies, and nothing is
 * advanced or drawn while Disable.
 */
using System;
using Irisium;

namespace IrisiumApp.TitleObject
{
    public class NowLoadingLogo
    {
        public enum Status
        {
            Disable,
            In,
            Active,
            Out,
        }

        private IrisiumApp.Container.GameContainer container;

        private Status status;
        private Image image;
        private Image imageLight;

        private float alphaSeed;

        private LimitCounter statusCounter;

        public NowLoadingLogo( IrisiumApp.Container.GameContainer container )
        {
            this.container = container;

            this.image = new Image( this.container.Screen, this.container.Resouce.TitleNowloading, this.GetType().Name + "_image" );
            this.image.Hotspot.Center();
            this.image.BlendMode = BlendMode.Add;

            this.imageLight = new Image( this.container.Screen, this.container.Resouce.TitleNowloadingLight, this.GetType().Name + "_imageLight" );
            this.imageLight.Hotspot.Center();
            this.imageLight.BlendMode = BlendMode.Add;

            this.statusCounter = new LimitCounter();

            // Starts hidden; a caller's In makes it appear.
            this.SetStatus( Status.Disable );

            this.alphaSeed = 0.0f;
        }

        public void Unload()
        {
            this.image.Unload();
            this.imageLight.Unload();
        }

        public void SetStatus( Status status )
        {
            this.status = status;

            switch( this.status )
            {
                // These values equal what Update computes at Ratio 1, so the first frame of In
                // matches its start.
                case Status.In:
                    this.image.Scale.X = 3.0f;
                    this.image.Scale.Y = 0.0f;
                    this.image.Color.Alpha = 0;

                    this.imageLight.Scale.X = 3.0f;
                    this.imageLight.Scale.Y = 0.0f;
                    this.imageLight.Color.Alpha = 0;

                    this.statusCounter.Start( 5 );
                    break;
                // Full size and opacity; the next Update overwrites both alphas with the pulse.
                case Status.Active:
                    this.image.Scale.X = 1.0f;
                    this.image.Scale.Y = 1.0f;
                    this.image.Color.Alpha = 255;

                    this.imageLight.Scale.X = 1.0f;
                    this.imageLight.Scale.Y = 1.0f;
                    this.imageLight.Color.Alpha = 255;
                    break;
                case Status.Out:
                    this.image.Scale.X = 1.0f;
                    this.image.Scale.Y = 1.0f;
                    this.image.Color.Alpha = 255;

                    this.imageLight.Scale.X = 1.0f;
                    this.imageLight.Scale.Y = 1.0f;
                    this.imageLight.Color.Alpha = 255;

                    this.statusCounter.Start( 5 );
                    break;
            }
        }

        public void Update( int frame )
        {
            if( this.status == Status.Disable ) return;

            this.statusCounter.Update();

            switch( this.status )
            {
                case Status.In:
                    // The scale runs from X 3, Y 0 at Ratio 1 to X 1, Y 1 at Ratio 0. For example,
                    // Ratio 0.5 gives X 2, Y 0.5, image alpha 50 and glow alpha 127.
                    this.image.Scale.X = 2.0f * this.statusCounter.Ratio + 1.0f;
                    this.image.Scale.Y = ( 1.0f - this.statusCounter.Ratio ) * 1.0f;
                    this.image.Color.Alpha = (int)( ( 1.0f - this.statusCounter.Ratio ) * 100 );

                    this.imageLight.Scale.X = 2.0f * this.statusCounter.Ratio + 1.0f;
                    this.imageLight.Scale.Y = ( 1.0f - this.statusCounter.Ratio ) * 1.0f;
                    this.imageLight.Color.Alpha = (int)( ( 1.0f - this.statusCounter.Ratio ) * 255 );

                    // The switch happens after this step's values are set, so Active's full values
                    // replace them for the next draw.
                    if( this.statusCounter.IsFinish ) this.SetStatus( Status.Active );
                    break;
                case Status.Active:
                    // alphaSeed grows by 0.5 per update and is reset only in the constructor. One
                    // cosine cycle therefore takes about 12.6 updates and resumes where it left
                    // off on a later In. The image pulses between 50 and 150 and the glow between
                    // 150 and 250.
                    this.alphaSeed += 0.5f;
                    this.image.Color.Alpha = (int)( Irisium.Math.Cos( this.alphaSeed ) * 50 ) + 100;
                    this.imageLight.Color.Alpha = (int)( Irisium.Math.Cos( this.alphaSeed ) * 50 ) + 200;

                    break;
                case Status.Out:
                    // Reverse of In: Ratio 1 is full size and opacity, Ratio 0 a 3× wide,
                    // zero-height, transparent strip.
                    this.image.Scale.X = 2.0f * ( 1.0f - this.statusCounter.Ratio ) + 1.0f;
                    this.image.Scale.Y = this.statusCounter.Ratio * 1.0f;
                    this.image.Color.Alpha = (int)( this.statusCounter.Ratio * 100 );

                    this.imageLight.Scale.X = 2.0f * ( 1.0f - this.statusCounter.Ratio ) + 1.0f;
                    this.imageLight.Scale.Y = this.statusCounter.Ratio * 1.0f;
                    this.imageLight.Color.Alpha = (int)( this.statusCounter.Ratio * 255 );

                    if( this.statusCounter.IsFinish ) this.SetStatus( Status.Disable );
                    break;
            }
        }

        public void Draw( int frame, float x, float y )
        {
            if( this.status == Status.Disable ) return;

            // The glow is drawn after the image at the same point, both with additive blending.
            this.image.Draw( x , y );
            this.imageLight.Draw( x , y );
        }
    }
}

/*
 * Exercises the Irisium screen layer as an IScreenListener. Created loads an animated sprite, a
 * sound and a 300×300 off-screen render target, starts background music, and places two scaled
 * copies of one picture for hit testing. Each Update moves and animates these objects, tints the
 * two pictures by whether they overlap or a touch lies on the first, and toggles a stopwatch on
 * each touch-down. Draw renders into the off-screen target first and then composes everything onto
 * the screen. Every field is set in Created, so it must run before Update or Draw.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Irisium;

namespace IrisiumApp
{
    public class Process2 : IScreenListener
    {
        private ImageFileResource testResource;
        private Image testImage;

        private SoundFileResource soundResource;
        private Sound sound;

        private ImageRenderResource window;
        private Image windowImage;

        private IScreen screen;

        private MusicFileResource bgmResouce;
        private Music bgm;

        private ImageFileResource hitTestResouce;
        private Image hitTestImage1;
        private Image hitTestImage2;

        private StopWatchTimer timer;

        public Process2()
        {
        }

        public void Created( IScreen screen )
        {
            this.screen = screen;

            this.testResource = new ImageFileResource( screen, "/Application/Resource/player.png" );
            this.testImage = new Image( screen, this.testResource );
            // A 128×128 frame size lets Frame.Index in Update select one cell of the sheet; Update
            // cycles through cells 0 to 3.
            this.testImage.Frame.Width = 128;
            this.testImage.Frame.Height = 128;

            this.soundResource = new SoundFileResource( screen, "/Application/Resource/attack.wav" );
            this.sound = new Sound( screen, this.soundResource );
            this.sound.FrequencyRatio = 0.1f;

            // Off-screen surface of 300×300; windowImage wraps it, so whatever Draw renders into
            // it can be drawn again like any picture.
            this.window = new ImageRenderResource( screen, 300, 300 );
            this.windowImage = new Image( screen, this.window );

            this.bgmResouce = new MusicFileResource( screen, "/Application/Resource/UnicornSavior_Theme.mp3" );
            this.bgm = new Music( screen, this.bgmResouce );
            this.bgm.Play();

            this.timer = new StopWatchTimer();

            this.hitTestResouce = new ImageFileResource( screen, "/Application/Resource/test2.jpg" );
            this.hitTestImage1 = new Image( screen, this.hitTestResouce );
            // Both hit-test pictures share one resource and are anchored at their centre, at fixed
            // positions, with a 0.3 scale.
            this.hitTestImage1.Hotspot.Center();
            this.hitTestImage1.DrawArea.X = 400;
            this.hitTestImage1.DrawArea.Y = 200;
            this.hitTestImage1.Scale.Set( 0.3f, 0.3f );

            this.hitTestImage2 = new Image( screen, this.hitTestResouce );
            this.hitTestImage2.Hotspot.Center();
            this.hitTestImage2.DrawArea.X = 600;
            this.hitTestImage2.DrawArea.Y = 300;
            this.hitTestImage2.Scale.Set( 0.3f, 0.3f );
        }

        public void Closed()
        {
        }

        public void Draw()
        {
            // The sprite is rendered into the off-screen target first; switching back to the
            // screen before the next draws keeps the remaining images from landing in that target
            // too.
            this.screen.ChangeRenderTarget( this.window );
            this.testImage.Draw();

            this.screen.ChangeRenderTarget( this.screen );
            this.windowImage.Draw();

            // The same sprite is drawn a second time straight onto the screen, so it appears both
            // inside the window image and on its own.
            this.testImage.Draw();

            this.hitTestImage1.Draw();
            this.hitTestImage2.Draw();
        }

        public void Update( int frame )
        {
            this.windowImage.DrawArea.X = 300;
            // Integer division moves the window down one pixel every ten frames; for example,
            // frame 250 puts it at Y 25.
            this.windowImage.DrawArea.Y = frame / 10;
            this.testImage.Color.Alpha = 100;

            // For non-negative frames this steps through cells 0, 1, 2, 3 and repeats.
            this.testImage.Frame.Index = frame % 4;

            // The two rotation speeds differ, so the overlap test below is run at a changing
            // relative angle.
            this.hitTestImage1.Rotate += 0.01f;
            this.hitTestImage2.Rotate += 0.02f;

            if( CollisionCheck.ObjectOnObject( this.hitTestImage1, this.hitTestImage2 ) )
            {
                this.hitTestImage1.Color.Alpha = 100;
                this.hitTestImage2.Color.Alpha = 100;
            }
            else
            {
                this.hitTestImage1.Color.Alpha = 200;
                this.hitTestImage2.Color.Alpha = 200;
            }

            // This loop runs after the overlap tint, so while any touch is present the first
            // picture's alpha comes from the touch test instead; with several points, the last one
            // wins.
            foreach ( var item in screen.TouchPanel.Points )
            {
                if ( CollisionCheck.ObjectOnPoint( this.hitTestImage1, item.X, item.Y ) )
                {
                    this.hitTestImage1.Color.Alpha = 100;
                }
                else
                {
                    this.hitTestImage1.Color.Alpha = 200;
                }

                // Each touch-down flips the stopwatch between running and stopped.
                if ( item.Status == PointControlStatus.Down )
                {
                    if ( this.timer.IsRunnning )
                    {
                        this.timer.Stop();
                    }
                    else
                    {
                        this.timer.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Only the preformatted full message is printed; the level, date, sender and bare message
        /// are ignored.
        /// </summary>
        public void CatchLogMessage( string fullMessage, LogLevel level, string Date, string sender, string message )
        {
            Console.WriteLine( fullMessage );
        }
    }
}

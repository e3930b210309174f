/*
 * Animates the title logo: a title image with an additive glow, plus a unicorn picture shown in
 * the Active phase. LoadingIn flickers the faint logo in over 60 counter steps and hands over to
 * Loading, which keeps flickering until a caller moves it on. Active drives the unicorn and logo
 * alpha from a 90-step counter, while Draw glides the logo up toward y 150. Disable, the enum's
 * default and so a new logo's state, suppresses updating and drawing.
 */
using System;
using Irisium;

namespace IrisiumApp.TitleObject
{
    public class TitleLogo
    {
        public enum Status
        {
            Disable,
            LoadingIn,
            Loading,
            Active,
        }

        private IrisiumApp.Container.GameContainer container;

        private Image imageTitle;
        private Image imageTitleLight;
        private Image imageUnicon;

        private Status status;

        private LimitCounter statusCounter;

        private float x;
        private float y;

        public TitleLogo( IrisiumApp.Container.GameContainer container, float x, float y )
        {
            this.container = container;

            // The braces only group each image's setup; all three images share the logo's
            // position.
            this.imageTitle = new Image( this.container.Screen, this.container.Resouce.TitleLogo, this.GetType().Name + "_imageTitle" );
            {
                this.imageTitle.Hotspot.Center();
                this.imageTitle.Scale.X = 0.7f;
                this.imageTitle.Scale.Y = 0.7f;
            }

            this.imageTitleLight = new Image( this.container.Screen, this.container.Resouce.TitleLogoLight, this.GetType().Name + "_imageTitleLight" );
            {
                this.imageTitleLight.Hotspot.Center();
                this.imageTitleLight.BlendMode = BlendMode.Add;
                this.imageTitleLight.Scale.X = 0.7f;
                this.imageTitleLight.Scale.Y = 0.7f;
            }

            this.imageUnicon = new Image( this.container.Screen, this.container.Resouce.TitleUnicorn, this.GetType().Name + "_imageUnicon" );
            {
                this.imageUnicon.Hotspot.Center();
                this.imageUnicon.BlendMode = BlendMode.Normal;
                this.imageUnicon.Scale.X = 0.5f;
                this.imageUnicon.Scale.Y = 0.5f;
            }

            this.x = x;
            this.y = y;

            this.statusCounter = new LimitCounter();
        }

        public void Unload()
        {
            this.imageTitle.Unload();
            this.imageTitleLight.Unload();
            this.imageUnicon.Unload();
        }

        public void SetStatus( Status status )
        {
            this.status = status;

            switch( this.status )
            {
                case Status.Disable:

                    break;
                case Status.LoadingIn:
                    this.statusCounter.Start( 60 );
                    break;
                // Update has no transition out of Loading or Active; only a new SetStatus ends
                // them.
                case Status.Active:
                    this.statusCounter.Start( 90 );
                    break;
            }
        }

        public void Update( int frame )
        {
            if( this.status == Status.Disable ) return;

            this.statusCounter.Update();

            switch( this.status )
            {
                case Status.LoadingIn:
                    if( this.statusCounter.IsFinish ) this.SetStatus( Status.Loading );
                    break;
            }
        }

        public void Draw( int frame )
        {
            if( this.status == Status.Disable ) return;

            switch( this.status )
            {
                case Status.LoadingIn:
                    // Alpha follows the counter plus noise. At Ratio 1 only Get(0,30) remains; at
                    // Ratio 0 the title is 50 + Get(0,30) and the glow 100 + Get(0,30), which
                    // meets Loading's base values.
                    this.imageTitle.Color.Alpha = (int)( 50 * ( 1.0f - this.statusCounter.Ratio ) ) + this.container.Random.Get( 0, 30 );
                    this.imageTitleLight.Color.Alpha = (int)( 100 * ( 1.0f - this.statusCounter.Ratio ) ) + this.container.Random.Get( 0, 30 );
                    this.imageTitleLight.Draw( this.x, this.y );
                    this.imageTitle.Draw( this.x, this.y );
                    break;
                case Status.Loading:
                    // Mostly steady at 50 and 100; when Get(0,5) returns 0, both jump to random
                    // values around those, giving an irregular flicker.
                    if( this.container.Random.Get( 0, 5 ) == 0 )
                    {
                        this.imageTitle.Color.Alpha = this.container.Random.Get( 30, 70 );
                        this.imageTitleLight.Color.Alpha = this.container.Random.Get( 70, 130 );
                    }
                    else
                    {
                        this.imageTitle.Color.Alpha = 50;
                        this.imageTitleLight.Color.Alpha = 100;
                    }
                    this.imageTitle.Draw( this.x, this.y );
                    this.imageTitleLight.Draw( this.x, this.y );
                    break;
                case Status.Active:
                    // Moves toward y 150 by a thirtieth of the remaining gap per Draw call, so the
                    // speed depends on how often Draw runs. From 272, for example, the first step
                    // is 122 / 30 ≈ 4.07, to about 267.9. The change is kept in the field.
                    this.y -= ( this.y - 150.0f ) / 30.0f;

                    // The unicorn's alpha is 255·(1−Ratio), drawn 20 px above the title; on the
                    // same curve the title spans 50 to 250 and the glow 100 to 250.
                    this.imageUnicon.Color.Alpha = (int)( 255 * ( 1.0f - this.statusCounter.Ratio ) );
                    this.imageUnicon.Draw( this.x, this.y - 20.0f );

                    this.imageTitle.Color.Alpha = (int)( 200 * ( 1.0f - this.statusCounter.Ratio ) ) + 50;
                    this.imageTitle.Draw( this.x, this.y );

                    this.imageTitleLight.Color.Alpha = (int)( 150 * ( 1.0f - this.statusCounter.Ratio ) ) + 100;
                    this.imageTitleLight.Draw( this.x, this.y );
                    break;
            }
        }
    }
}

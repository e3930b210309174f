/*
 * Draws the two halves of the title-screen door and animates them opening. Both halves sit at the
 * window centre with centred hotspots and doubled scale. SetStatus picks a phase and starts the
 * shared counter for the timed ones. Update advances that counter and chains ShortOpen into Open
 * and Open into Disalbe; after that nothing is updated or drawn until SetStatus is called again.
 * Draw offsets the halves horizontally according to the phase.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Irisium;

namespace IrisiumApp.TitleObject
{
    public class Door
    {
        /// <summary>
        /// ゲームのコンテナ
        /// </summary>
        private IrisiumApp.Container.GameContainer container;

        private Image imageLeftDoor;
        private Image imageRightDoor;

        public Door( IrisiumApp.Container.GameContainer container )
        {
            this.container = container;

            this.imageLeftDoor = new Image( this.container.Screen, this.container.Resouce.TitleLeftDoor, this.GetType().Name + "_imageLeftDoor" );
            this.imageLeftDoor.Hotspot.Center();
            this.imageLeftDoor.Scale.X = 2.0f;
            this.imageLeftDoor.Scale.Y = 2.0f;
            this.imageLeftDoor.Color.Red = 5;
            this.imageLeftDoor.Color.Green = 5;
            this.imageLeftDoor.Color.Blue = 5;

            this.imageRightDoor = new Image( this.container.Screen, this.container.Resouce.TitleRightDoor, this.GetType().Name + "_imageRightDoor" );
            this.imageRightDoor.Hotspot.Center();
            this.imageRightDoor.Scale.X = 2.0f;
            this.imageRightDoor.Scale.Y = 2.0f;
            this.imageRightDoor.Color.Red = 5;
            this.imageRightDoor.Color.Green = 5;
            this.imageRightDoor.Color.Blue = 5;

            this.statusCounter = new LimitCounter();

            // Both halves are anchored at the window centre; Draw only adds horizontal offsets to
            // this point.
            this.x = this.container.WindowWidth / 2.0f;
            this.y = this.container.WindowHeight / 2.0f;

            // A new door starts shut and stays so until a caller picks ShortOpen.
            this.SetStatus( Status.Close );
        }

        /// <summary>
        /// リソースの開放
        /// </summary>
        public void Unload()
        {
            this.imageLeftDoor.Unload();
            this.imageRightDoor.Unload();
        }

        #region STATUS
        public enum Status
        {
            Disalbe,
            ShortOpen,
            Close,
            Open,
        }

        private Status status;

        private LimitCounter statusCounter;

        /// <summary>
        /// Close and Disalbe start no counter; only the two timed phases run, for 30 counter steps
        /// each.
        /// </summary>
        public void SetStatus( Status status )
        {
            this.status = status;

            switch( this.status )
            {
                case Status.Open:
                    this.statusCounter.Start( 30 );
                    break;
                case Status.ShortOpen:
                    this.statusCounter.Start( 30 );
                    break;
            }
        }
        #endregion

        private float x;
        private float y;

        public void Update( int frame )
        {
            // Disalbe is the end state: the counter is no longer advanced.
            if ( this.status == Status.Disalbe ) return;

            this.statusCounter.Update();

            switch( this.status )
            {
                case Status.ShortOpen:
                    if( this.statusCounter.IsFinish ) this.SetStatus( Status.Open );
                    break;
                case Status.Open:
                    if( this.statusCounter.IsFinish ) this.SetStatus( Status.Disalbe );
                    break;
            }
        }

        public void Draw( int frame )
        {
            if ( this.status == Status.Disalbe ) return;

            switch( this.status )
            {
                // Closed: both halves are drawn at the same centre point.
                case Status.Close:
                    this.imageLeftDoor.Draw( this.x , this.y );
                    this.imageRightDoor.Draw( this.x , this.y );
                    break;
                case Status.ShortOpen:
                    // ShortOpen nudges each half 2 px outward, a brief crack before the full
                    // opening.
                    this.imageLeftDoor.Draw( this.x - 2.0f, this.y );
                    this.imageRightDoor.Draw( this.x + 2.0f, this.y );
                    break;
                case Status.Open:
                    // Eases with the fifth power of a sine of the counter. At Ratio 1 the factor
                    // is 0, at Ratio 0 it is 1, and at Ratio 0.5 it is sin(π/4)^5 ≈ 0.177. Each
                    // half therefore sits 15 px from centre at one end and 515 px at the other,
                    // about 103 px at the midpoint.
                    float ratio = ( float )Irisium.Math.Pow( Irisium.Math.Sin( Irisium.Math.PI / 2.0f * ( 1.0f - this.statusCounter.Ratio ) ) , 5.0f );
                    this.imageLeftDoor.Draw(  this.x - 500.0f * ratio - 15.0f, this.y );
                    this.imageRightDoor.Draw(  this.x + 500.0f * ratio + 15.0f, this.y );
                    break;
            }
        }
    }
}

/*
 * Composes the title screen's background from a space backdrop, the earth, the door, the title
 * logo, a now-loading caption and a load progress bar. SetStatus is the single switch that moves
 * every part into its phase together: Wait, GateClosed while loading, and GateOpen once loaded.
 * Update advances the parts each frame, and Draw paints them back to front. UpdateLoadedRation
 * forwards load progress to the bar in between.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Irisium;

namespace IrisiumApp.TitleObject
{
    public class MainBackScreen
    {
        #region STATE
        /// <summary>
        /// ゲートのステータス
        /// </summary>
        public enum Status
        {
            Wait,
            GateClosed,
            GateOpen,
        }

        /// <summary>
        /// 現在のステータス
        /// </summary>
        private Status status;
        #endregion

        private IrisiumApp.Container.GameContainer container;

        private TitleLogo logo;
        private Door door;
        private Earth earth;

        private Image imageBackScreen;
        private NowLoadingLogo nowloading;
        private LoadProgressBar loadProgressBar;

        public MainBackScreen( IrisiumApp.Container.GameContainer container )
        {
            this.container = container;
            this.earth = new Earth( this.container );
            this.imageBackScreen = new Image( this.container.Screen, this.container.Resouce.TitleSpaceBack, this.GetType().Name + "_imageBackScreen" );

            this.logo = new TitleLogo( this.container, this.container.WindowWidth / 2.0f, this.container.WindowHeight / 2.0f );

            this.door = new Door( container );

            this.nowloading = new NowLoadingLogo( this.container );

            this.loadProgressBar = new LoadProgressBar( container );
        }

        /// <summary>
        /// タイトル背景のリソースの開放
        /// </summary>
        public void Unload()
        {
            this.imageBackScreen.Unload();
            this.logo.Unload();
            this.door.Unload();
            this.earth.Unload();

            this.nowloading.Unload();
        }

        /// <summary>
        /// Fans one gate state out to the children. GateClosed shows the logo's loading animation
        /// and the now-loading caption and starts the bar. GateOpen cracks the door, which then
        /// opens by itself, brings in the full logo, hides the caption and ends the bar.
        /// </summary>
        public void SetStatus( Status status )
        {
            this.status = status;

            switch( this.status )
            {
                case Status.Wait:
                    this.door.SetStatus( Door.Status.Close );
                    this.logo.SetStatus( TitleLogo.Status.Disable );
                    break;
                case Status.GateClosed:
                    this.door.SetStatus( Door.Status.Close );
                    this.logo.SetStatus( TitleLogo.Status.LoadingIn );
                    this.nowloading.SetStatus( NowLoadingLogo.Status.In );
                    this.loadProgressBar.Start();
                    break;
                case Status.GateOpen:
                    this.door.SetStatus( Door.Status.ShortOpen );
                    this.logo.SetStatus( TitleLogo.Status.Active );
                    this.nowloading.SetStatus( NowLoadingLogo.Status.Out );
                    this.loadProgressBar.End();
                    break;
            }
        }

        public void Update( int frame )
        {
            // The earth's colour counter runs only after the gate opens, so its fade starts
            // together with the opening door.
            if ( this.status == Status.GateOpen )
            {
                this.earth.Update( frame );
            }

            // Door, logo and caption are updated in every gate state; each skips the work in its
            // own disabled phase.
            this.door.Update( frame );

            this.logo.Update( frame );

            this.nowloading.Update( frame );

            this.loadProgressBar.Update();
        }

        public void UpdateLoadedRation( float ration )
        {
            this.loadProgressBar.UpdateLoadedRatio( ration );
        }

        /// <summary>
        /// タイトル背景の描画
        /// </summary>
        /// <param name="frame">frame</param>
        public void Draw( int frame )
        {
            // Back-to-front order: each later part is drawn after the earlier ones, so the door is
            // painted over the earth, and the logo and caption over the door.
            if( this.imageBackScreen != null ) this.imageBackScreen.Draw();
            if( this.earth != null ) this.earth.Draw( frame );

            this.door.Draw( frame );

            this.logo.Draw( frame );

            // The caption is placed at the horizontal centre at a fixed y of 420.
            this.nowloading.Draw( frame, this.container.WindowWidth / 2.0f, 420.0f );

            this.loadProgressBar.Draw();
        }
    }
}

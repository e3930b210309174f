/*
 * Draws the planet with an additive glow at the bottom centre of the window, and shifts their red
 * and green channels with a 300-step counter started in the constructor. The counter only advances
 * when Update is called. The title background calls it only while its gate is open, so until then
 * the colours stay at the counter's starting ratio.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Irisium;

namespace IrisiumApp.TitleObject
{
    public class Earth
    {
        /// <summary>
        /// ゲームのコンテナ
        /// </summary>
        private IrisiumApp.Container.GameContainer container;

        private Image image;
        private Image imageLight;

        private LimitCounter statusCounter;

        public Earth( IrisiumApp.Container.GameContainer container )
        {
            this.container = container;

            this.image = new Image( this.container.Screen , this.container.Resouce.StageEarth, this.GetType().Name + "_image" );
            // The point (256,256) of the picture is what Draw places at the given position, here
            // the bottom centre of the window.
            this.image.Hotspot.X = 256.0f;
            this.image.Hotspot.Y = 256.0f;
            this.image.Scale.X = 2.0f;

            this.imageLight = new Image( this.container.Screen , this.container.Resouce.StageEarthLight, this.GetType().Name + "_imageLight" );
            this.imageLight.Hotspot.X = 256.0f;
            this.imageLight.Hotspot.Y = 256.0f;
            this.imageLight.Scale.X = 2.0f;
            this.imageLight.Scale.Y = 1.1f;
            this.imageLight.BlendMode = BlendMode.Add;

            this.statusCounter = new LimitCounter();
            this.statusCounter.Start( 300 );
        }

        public void Update( int frame )
        {
            this.statusCounter.Update();
        }

        public void Draw( int frame )
        {
            // Red and green run from 50 at Ratio 0 to 250 at Ratio 1 while blue stays 255; the
            // glow below uses 150 to 250 on the same counter.
            int col = (int)( this.statusCounter.Ratio * 200 ) + 50;
            this.image.Color.Red = col;
            this.image.Color.Green = col;
            this.image.Color.Blue = 255;

            col = (int)( this.statusCounter.Ratio * 100 ) + 150;
            this.imageLight.Color.Red = col;
            this.imageLight.Color.Green = col;
            this.imageLight.Color.Blue = 255;

            this.image.Draw( this.container.WindowWidth / 2.0f , this.container.WindowHeight );

            // The glow is drawn 10 px lower, additively, over the planet, and is stretched to 1.1
            // vertically.
            this.imageLight.Draw( this.container.WindowWidth / 2.0f , this.container.WindowHeight + 10.0f );
        }

        public void Unload()
        {
            this.image.Unload();
            this.imageLight.Unload();
        }
    }
}

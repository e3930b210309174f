/*
 * Draws a centre mark and a faint doubled backdrop at one point. Update moves both images, sets
 * the centre's alpha from the caller, and tints the centre blue, or pulsing red when IsEnable is
 * false. The backdrop keeps its constructor tint and alpha 50. Draw and DrawBack are separate so
 * the caller can place the backdrop beneath other layers.
 */
using System;

using Irisium;

namespace IrisiumApp.Player.Weapon.Hub
{
    public class HubSniperCenter
    {
        IrisiumApp.Container.GameContainer container;

        Image image;
        Image imageBack;

        /// <summary>
        /// Only the centre image reacts to this, never the backdrop.
        /// </summary>
        public bool IsEnable { get; set; }
        float coolTimeCounter;

        public HubSniperCenter(IrisiumApp.Container.GameContainer container)
        {
            this.container = container;

            image = new Image(this.container.Screen, this.container.Resouce.HubSniperCenter, this.GetType().Name + "_image");
            image.Hotspot.Center();
            // This 150/200/255 tint lasts only until the first Update, which sets 100/150/255 or
            // red.
            image.Color.Red = 150;
            image.Color.Green = 200;
            image.Color.Blue = 255;

            imageBack = new Image(this.container.Screen, this.container.Resouce.HubBack, this.GetType().Name + "_imageBack");
            imageBack.Scale.X = 2;
            imageBack.Scale.Y = 2;
            imageBack.Color.Alpha = 50;
            imageBack.Hotspot.Center();
            imageBack.Color.Red = 150;
            imageBack.Color.Green = 200;
            imageBack.Color.Blue = 255;

            this.IsEnable = true;
            coolTimeCounter = 0f;
        }

        public void Update(float x, float y, int alpha)
        {
            image.Color.Alpha = alpha;
            image.DrawArea.X = x;
            image.DrawArea.Y = y;

            imageBack.DrawArea.X = x;
            imageBack.DrawArea.Y = y;

            if (!this.IsEnable)
            {
                this.coolTimeCounter += 0.8f;
                // The phase advances 0.8 per disabled Update and keeps its value after
                // re-enabling, and red swings around 150 by up to 20.
                int tmp = (int)(Irisium.Math.Sin(this.coolTimeCounter) * 20) + 150;
                image.Color.Red = tmp;
                image.Color.Green = 0;
                image.Color.Blue = 0;
            }
            else
            {
                image.Color.Red = 100;
                image.Color.Green = 150;
                image.Color.Blue = 255;
            }
        }

        public void Draw()
        {

            image.Draw();
        }

        public void DrawBack()
        {
            imageBack.Draw();
        }

        public void Unload()
        {
            image.Unload();
            imageBack.Unload();
        }
    }
}

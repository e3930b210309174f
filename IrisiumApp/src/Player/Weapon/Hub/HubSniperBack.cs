/*
 * Draws a multiply-blended backdrop centred on a point given to each Update. Its alpha comes from
 * a caller ratio plus random jitter. It is tinted steady blue while IsEnable holds and pulses red
 * when it is false. Draw renders it only at high graphic level.
 */
using System;

using Irisium;

using IrisiumApp.Container;

namespace IrisiumApp.Player.Weapon.Hub
{
    public class HubSniperBack
    {
        IrisiumApp.Container.GameContainer container;

        Image image;

        public bool IsEnable { get; set; }
        float coolTimeCounter;

        public HubSniperBack(IrisiumApp.Container.GameContainer container)
        {
            this.container = container;

            image = new Image(container.Screen, container.Resouce.HubSniperBack, this.GetType().Name + "_image");
            image.BlendMode = BlendMode.Multiple;
            image.Hotspot.Center();
            // This tint lasts only until the first Update, which sets 100/150/255 or red.
            image.Color.Red = 50;
            image.Color.Green = 100;
            image.Color.Blue = 200;

            this.IsEnable = true;
            coolTimeCounter = 0f;
        }

        public void Unload()
        {
            image.Unload();
        }

        public void Update(int frame, float x, float y, float alphaRatio)
        {
            image.DrawArea.X = x;
            image.DrawArea.Y = y;
            // alphaRatio 1 gives 200 and 0.5 gives 100, with Random.Get(0, 55) added on each call
            // so the backdrop flickers.
            image.Color.Alpha = (int)(200 * alphaRatio) + container.Random.Get(0, 55);

            if (!this.IsEnable) 
            {
                this.coolTimeCounter += 0.8f;
                // The pulse phase grows 0.8 per disabled Update, and if Sin stays within -1..1 red
                // swings between 130 and 170.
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

        public void Draw(int frame)
        {
            if(container.Option.Data.GraphicLevel >= OptionManager.GameGraphic_High) image.Draw();
        }
    }
}

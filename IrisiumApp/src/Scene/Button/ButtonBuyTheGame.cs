/*
 * A button that shows cell 4 of the shared 256×64 button-text sheet, with the text and the circle
 * both centered on (x, y).
 */
using System;
using XPT = Sce.PlayStation.Core;
using Irisium;
using IrisiumApp.Container;

namespace IrisiumApp.Scene.Button
{
    public class ButtonBuyTheGame : Button
    {
        public ButtonBuyTheGame(GameContainer container, float x, float y)
            : base(container)
        {
            image = new Image(container.Screen, container.Resouce.UiTextButton, GetType().Name + "_image");
            image.Frame.Width = 256;
            image.Frame.Height = 64;
            image.Frame.Index = 4;
            // Half the cell size puts the hotspot at the cell's center.
            image.Hotspot.X = 256 / 2;
            image.Hotspot.Y = 64 / 2;
            image.Scale.X = 1;
            image.Scale.Y = 1;
            image.DrawArea.X = x;
            image.DrawArea.Y = y;

            circleImage.DrawArea.X = x;
            circleImage.DrawArea.Y = y;
        }
    }
}

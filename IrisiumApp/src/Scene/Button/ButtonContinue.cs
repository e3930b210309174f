/*
 * A button that shows cell 2 of the shared 256×64 button-text sheet, with the text and the circle
 * both centered on (x, y).
 */
using System;
using XPT = Sce.PlayStation.Core;
using IrisiumApp.Container;
using Irisium;

namespace IrisiumApp.Scene.Button
{
    public class ButtonContinue : Button
    {
        public ButtonContinue(GameContainer container, float x, float y)
            : base(container)
        {
            image = new Image(container.Screen, container.Resouce.UiTextButton, GetType().Name + "_image");
            image.Frame.Width = 256;
            image.Frame.Height = 64;
            // The cell index selects which label this button shows from the sheet.
            image.Frame.Index = 2;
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

/*
 * Six menu buttons that differ only in which frame of the shared UiTextButton sheet they show.
 * Each constructor passes the container to the base Button, creates an Image over that sheet, cuts
 * a 256 by 64 frame at a fixed index, anchors it at its centre, and places it and the inherited
 * circleImage at the given (x, y). The frame indexes used are 0, 1, 3, 5, 6 and 7. Nothing defined
 * here reacts to input or draws.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;

using Irisium;
using IrisiumApp.Container;

namespace IrisiumApp.Scene.Button
{
    /// <summary>
    /// ゚ンド
    /// </summary>
    public class ButtonFinish : global::IrisiumApp.Scene.Button.Button
    {
        /// <summary>
        /// base(container) runs before this body. circleImage is not created here; it is only
        /// positioned.
        /// </summary>
        public ButtonFinish(GameContainer container, float x, float y)
            :base(container)
        {
            // The image name is the type name plus "_image", so each button class gets its own
            // name, for example "ButtonFinish_image".
            image = new Image(container.Screen, container.Resouce.UiTextButton, this.GetType().Name + "_image");
            image.Frame.Width = 256;
            image.Frame.Height = 64;
            // Frame index 1 picks this button's cell. The sibling classes repeat this setup and
            // change only this index.
            image.Frame.Index = 1;
            // A hotspot of half the frame size (128 of 256, 32 of 64) makes (x, y) the button's
            // centre rather than its corner.
            image.Hotspot.X = 128;
            image.Hotspot.Y = 32;
            image.Scale.X = 1.0f;
            image.Scale.Y = 1.0f;
            image.DrawArea.X = x;
            image.DrawArea.Y = y;
            // The base class's circleImage gets the same draw position as the text image.
            circleImage.DrawArea.X = x;
            circleImage.DrawArea.Y = y;
        }
    }

    /// <summary>
    /// ネクスト
    /// </summary>
    public class ButtonNext : global::IrisiumApp.Scene.Button.Button
    {
        public ButtonNext(GameContainer container, float x, float y)
            : base(container)
        {
            image = new Image(container.Screen, container.Resouce.UiTextButton, this.GetType().Name + "_image");
            image.Frame.Width = 256;
            image.Frame.Height = 64;
            // Frame index 0 of UiTextButton. The rest of the setup matches ButtonFinish.
            image.Frame.Index = 0;
            image.Hotspot.X = 128;
            image.Hotspot.Y = 32;
            image.Scale.X = 1.0f;
            image.Scale.Y = 1.0f;
            image.DrawArea.X = x;
            image.DrawArea.Y = y;
            circleImage.DrawArea.X = x;
            circleImage.DrawArea.Y = y;
        }
    }

    /// <summary>
    /// 次へのページ送り
    /// </summary>
    public class ButtonNextPage : global::IrisiumApp.Scene.Button.Button
    {
        public ButtonNextPage(GameContainer container, float x, float y)
            : base(container)
        {
            image = new Image(container.Screen, container.Resouce.UiTextButton, this.GetType().Name + "_image");
            image.Frame.Width = 256;
            image.Frame.Height = 64;
            // Frame index 6 of UiTextButton. The rest of the setup matches ButtonFinish.
            image.Frame.Index = 6;
            image.Hotspot.X = 128;
            image.Hotspot.Y = 32;
            image.Scale.X = 1.0f;
            image.Scale.Y = 1.0f;
            image.DrawArea.X = x;
            image.DrawArea.Y = y;
            circleImage.DrawArea.X = x;
            circleImage.DrawArea.Y = y;
        }
    }

    /// <summary>
    /// 前へのページ送り
    /// </summary>
    public class ButtonPrevPage : global::IrisiumApp.Scene.Button.Button
    {
        public ButtonPrevPage(GameContainer container, float x, float y)
            : base(container)
        {
            image = new Image(container.Screen, container.Resouce.UiTextButton, this.GetType().Name + "_image");
            image.Frame.Width = 256;
            image.Frame.Height = 64;
            // Frame index 7 of UiTextButton. The rest of the setup matches ButtonFinish.
            image.Frame.Index = 7;
            image.Hotspot.X = 128;
            image.Hotspot.Y = 32;
            image.Scale.X = 1.0f;
            image.Scale.Y = 1.0f;
            image.DrawArea.X = x;
            image.DrawArea.Y = y;
            circleImage.DrawArea.X = x;
            circleImage.DrawArea.Y = y;
        }
    }

    /// <summary>
    /// メニューに戻る
    /// </summary>
    public class ButtonReturnMenu : global::IrisiumApp.Scene.Button.Button
    {
        public ButtonReturnMenu(GameContainer container, float x, float y)
            : base(container)
        {
            image = new Image(container.Screen, container.Resouce.UiTextButton, this.GetType().Name + "_image");
            image.Frame.Width = 256;
            image.Frame.Height = 64;
            // Frame index 3 of UiTextButton. The rest of the setup matches ButtonFinish.
            image.Frame.Index = 3;
            image.Hotspot.X = 128;
            image.Hotspot.Y = 32;
            image.Scale.X = 1.0f;
            image.Scale.Y = 1.0f;
            image.DrawArea.X = x;
            image.DrawArea.Y = y;
            circleImage.DrawArea.X = x;
            circleImage.DrawArea.Y = y;
        }
    }

    /// <summary>
    /// スタート
    /// </summary>
    public class ButtonStart : global::IrisiumApp.Scene.Button.Button
    {
        public ButtonStart(GameContainer container, float x, float y)
            : base(container)
        {
            image = new Image(container.Screen, container.Resouce.UiTextButton, this.GetType().Name + "_image");
            image.Frame.Width = 256;
            image.Frame.Height = 64;
            // Frame index 5 of UiTextButton. The rest of the setup matches ButtonFinish.
            image.Frame.Index = 5;
            image.Hotspot.X = 128;
            image.Hotspot.Y = 32;
            image.Scale.X = 1.0f;
            image.Scale.Y = 1.0f;
            image.DrawArea.X = x;
            image.DrawArea.Y = y;
            circleImage.DrawArea.X = x;
            circleImage.DrawArea.Y = y;
        }
    }
}

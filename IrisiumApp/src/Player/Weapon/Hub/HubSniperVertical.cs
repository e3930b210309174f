/*
 * Draws a vertical crosshair line and an additive glow layer at the aim point. Each frame, Update
 * moves both layers to the given point, sets their alpha and Y scale, and picks a tint: steady
 * blue when IsEnable is true, a pulsing red when it is false. Draw then renders the line, and the
 * glow as well at the high graphic level. Unload releases both images.
 */
using System;

using Irisium;

using IrisiumApp.Container;

namespace IrisiumApp.Player.Weapon.Hub
{
    /// <summary>
    /// Vertical counterpart of HubSniperHorizontal. big changes only the Y scale.
    /// </summary>
    public class HubSniperVertical
    {
        IrisiumApp.Container.GameContainer container;

        Image image;
        Image imageLight;

        public bool IsEnable { get; set; }
        /// <summary>
        /// Phase of the red pulse. It grows by 0.8 on each Update made while disabled and is never
        /// reset, so a later disable resumes the pulse where it stopped.
        /// </summary>
        float coolTimeCounter;

        public HubSniperVertical(IrisiumApp.Container.GameContainer container)
        {
            this.container = container;

            image = new Image(this.container.Screen, this.container.Resouce.HubSniperVertical, this.GetType().Name + "_image");
            image.Hotspot.Center();
            // This matches the enabled tint that Update writes, so an enabled sight looks the same
            // before and after its first Update.
            image.Color.Red = 100;
            image.Color.Green = 150;
            image.Color.Blue = 255;

            imageLight = new Image(this.container.Screen, this.container.Resouce.HubSniperVerticalLight, this.GetType().Name + "_imageLight");
            imageLight.Hotspot.Center();
            imageLight.BlendMode = BlendMode.Add;
            imageLight.Color.Red = 100;
            imageLight.Color.Green = 150;
            imageLight.Color.Blue = 255;

            this.IsEnable = true;
            coolTimeCounter = 0f;
        }

        public void Update(float x, float y, int alpha, bool big)
        {
            // One alpha value, from 0 to 255, is shared by the line and its glow.
            image.Color.Alpha = alpha;
            image.DrawArea.X = x;
            image.DrawArea.Y = y;
            // big gives 1.0 for the line and 1.2 for the glow; otherwise 0.3 and 0.7. The X scale
            // is never touched.
            if (big) image.Scale.Y = 1.0f;
            else image.Scale.Y = 0.3f;

            imageLight.Color.Alpha = alpha;
            imageLight.DrawArea.X = x;
            imageLight.DrawArea.Y = y;
            if (big) imageLight.Scale.Y = 1.2f;
            else imageLight.Scale.Y = 0.7f;

			if (!this.IsEnable)
			{
                // Both layers share one pulse phase, swinging red between 130 and 170.
                this.coolTimeCounter += 0.8f;
				// The int cast truncates toward zero, so a sine of -0.99 gives -19 and red 131.
				int tmp = (int)(Irisium.Math.Sin(this.coolTimeCounter) * 20) + 150;
				image.Color.Red = tmp;
				image.Color.Green = 0;
				image.Color.Blue = 0;

                imageLight.Color.Red = tmp;
                imageLight.Color.Green = 0;
                imageLight.Color.Blue = 0;
			}
			else
			{
				image.Color.Red = 100;
				image.Color.Green = 150;
				image.Color.Blue = 255;

                imageLight.Color.Red = 100;
                imageLight.Color.Green = 150;
                imageLight.Color.Blue = 255;
			}
        }

        public void Draw()
        {
            image.Draw();
            // The glow is drawn only at the high graphic level.
            if (container.Option.Data.GraphicLevel >= OptionManager.GameGraphic_High) imageLight.Draw();
        }

        public void Unload()
        {
            image.Unload();
            imageLight.Unload();
        }
    }
}

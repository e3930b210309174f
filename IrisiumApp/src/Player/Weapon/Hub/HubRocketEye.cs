/*
 * Draws a layered ring display at a point set by SetTarget: inner and outer rings, an additive
 * "Light" copy of each, and a doubled backdrop. FadeIn, FadeOut and Disible choose the state and
 * restart statusCounter. Update, run once a frame, advances the counter and works out alpha,
 * rotation and inner scale from the counter's Ratio and from foucus. It then tints every ring
 * steady blue, or a pulsing red while IsRedAlarm is set. Draw and DrawBack render nothing in the
 * Disible state, so Update should run before Draw each frame to keep the images current.
 */
using System;

using Irisium;

using IrisiumApp.Container;

namespace IrisiumApp.Player.Weapon.Hub
{
    public class HubRocketEye
    {
        /// <summary>
        /// Supplies the screen, the image resources and the graphic-level option read by Draw.
        /// </summary>
        IrisiumApp.Container.GameContainer container;

        Image imageInside;
        /// <summary>
        /// The "Light" copies use additive blending over the plain rings, and Draw shows them only
        /// at high graphic level.
        /// </summary>
        Image imageInsideLight;

        Image imageOutside;
        Image imageOutsideLight;

        /// <summary>
        /// The backdrop is doubled in size and keeps alpha 100, because Update never animates it.
        /// </summary>
        Image imageBack;

        float rotateSpeed;
        /// <summary>
        /// Update and Draw both branch on this state, and it starts as Disible.
        /// </summary>
        Status status;
        Irisium.LimitCounter statusCounter;

        /// <summary>
        /// Set by SetTarget from the target position, and drives ring rotation and inner-ring scale
        /// in Update.
        /// </summary>
        float foucus;

        /// <summary>
        /// When true, Update replaces the blue tint with a red pulse on all four rings.
        /// </summary>
        public bool IsRedAlarm { get; set; }
        /// <summary>
        /// Phase of the red pulse, which grows by 0.8 on each Update while the alarm is set and is
        /// never reset here.
        /// </summary>
        float coolTimeCounter;

        public HubRocketEye(IrisiumApp.Container.GameContainer container)
        {
            this.container = container;

            imageInside = new Image(this.container.Screen, this.container.Resouce.HubRocketInside, this.GetType().Name + "_imageInside");
            imageInside.Hotspot.Center();
            // These starting alphas only last until Update, which overwrites them during In and
            // Out.
            imageInside.Color.Alpha = 200;
            imageInside.BlendMode = BlendMode.Normal;

            imageInsideLight = new Image(this.container.Screen, this.container.Resouce.HubRocketInsideLight, this.GetType().Name + "_imageInsideLight");
            imageInsideLight.Hotspot.Center();
            imageInsideLight.Color.Alpha = 200;
            imageInsideLight.BlendMode = BlendMode.Add;

            imageOutside = new Image(this.container.Screen, this.container.Resouce.HubRocketOutside, this.GetType().Name + "_imageOutside");
            imageOutside.Hotspot.Center();
            imageOutside.Color.Alpha = 100;
            imageOutside.BlendMode = BlendMode.Normal;

            imageOutsideLight = new Image(this.container.Screen, this.container.Resouce.HubRocketOutsideLight, this.GetType().Name + "_imageOutsideLight");
            imageOutsideLight.Hotspot.Center();
            imageOutsideLight.Color.Alpha = 100;
            imageOutsideLight.BlendMode = BlendMode.Add;

            imageBack = new Image(this.container.Screen, this.container.Resouce.HubBack, this.GetType().Name + "_imageBack");
            imageBack.Scale.X = 2;
            imageBack.Scale.Y = 2;
            imageBack.Color.Alpha = 100;
            imageBack.Hotspot.Center();

            // No ring colours are set here, so the first Update after a fade starts supplies them.
            this.rotateSpeed = 0;
            this.status = Status.Disible;
            statusCounter = new LimitCounter();

            this.foucus = 0;
            this.IsRedAlarm = false;
            this.coolTimeCounter = 0f;
        }

        public void FadeIn()
        {
            // Repeated calls while fading in or shown do nothing, so the animation is not
            // restarted and foucus is not reset. A call from Out or Disible starts a fresh
            // fade-in.
            if (this.status == Status.In || this.status == Status.Active) return;

            this.status = Status.In;
            this.statusCounter.Start(10);
            // foucus stays 0 until SetTarget runs, so a fade-in before any target starts unrotated
            // at base scale.
            this.foucus = 0f;
        }

        public void FadeOut()
        {
            // There is no state check, so a call while Disible also restarts the 10-tick counter
            // and runs the fade-out branch.
            this.status = Status.Out;
            this.statusCounter.Start(10);
        }

        public void Disible()
        {
            this.status = Status.Disible;
            // The counter is restarted, but Update skips everything while Disible, so the rings
            // vanish at once.
            this.statusCounter.Start(10);
        }

        public void SetTarget(float x, float y)
        {
            // foucus is the sum of the coordinates over 1000. For x 400 and y 300 it is 0.7, which
            // in Active gives inner rotation 14, outer rotation -11.2 and inner scale 2.05.
            this.foucus = (x + y) / 1000f;
            this.imageInside.DrawArea.X = 
			this.imageInsideLight.DrawArea.X = 
			this.imageOutside.DrawArea.X = 
			this.imageOutsideLight.DrawArea.X = x;
            this.imageInside.DrawArea.Y = 
			this.imageInsideLight.DrawArea.Y =
			this.imageOutside.DrawArea.Y = 
			this.imageOutsideLight.DrawArea.Y = y;
			// Outer-ring scale is fixed here at 1.3, while Update changes only the inner rings'
			// scale.
			this.imageOutsideLight.Scale.X = this.imageOutside.Scale.X = 1.3f;
			this.imageOutsideLight.Scale.Y = this.imageOutside.Scale.Y = 1.3f;
            this.imageBack.DrawArea.X = x;
            this.imageBack.DrawArea.Y = y;
        }

        public void Update()
        {
            int alpha;

            // While Disible nothing is updated, not even colours.
            if (this.status != Status.Disible)
            {
                this.statusCounter.Update();

                alpha = 0;
                switch (this.status)
                {
                    case Status.In:
                        // Alpha is 150*(1-Ratio): Ratio 1 gives 0, Ratio 0.5 gives 75 and Ratio 0
                        // gives 150.
                        alpha = (int)(150 * (1 - this.statusCounter.Ratio));
                        imageInside.Color.Alpha = alpha;
                        imageInsideLight.Color.Alpha = alpha;
                        imageOutside.Color.Alpha = alpha;
                        imageOutsideLight.Color.Alpha = alpha;

                        // The state switches before the lines below run, but they still use this
                        // tick's Ratio.
                        if (this.statusCounter.IsFinish) this.status = Status.Active;

						// The -5*Ratio rotation offset and the -2*Ratio scale offset vanish at
						// Ratio 0, where these match the Active formulas. With foucus 0.7 and
						// Ratio 0.5, inner rotation is 11.5 and inner scale is 1.05.
						this.imageInside.Rotate = this.imageInsideLight.Rotate = this.foucus * 20 - 5 * this.statusCounter.Ratio;
						this.imageOutside.Rotate = this.imageOutsideLight.Rotate = this.foucus * 20 * -0.8f - 5 * this.statusCounter.Ratio;
						this.imageInside.Scale.X = this.imageInsideLight.Scale.X = 1 + 1.5f * this.foucus - 2 * this.statusCounter.Ratio;
						this.imageInside.Scale.Y = this.imageInsideLight.Scale.Y = 1 + 1.5f * this.foucus - 2 * this.statusCounter.Ratio;
                        break;

                    case Status.Active:
						// Active leaves alpha untouched, so the rings keep the alpha last written
						// by In.
						this.imageInside.Rotate = this.imageInsideLight.Rotate = this.foucus * 20;
						this.imageOutside.Rotate = this.imageOutsideLight.Rotate = this.foucus * 20 * -0.8f;
						this.imageInside.Scale.X = this.imageInsideLight.Scale.X = 1 + 1.5f * this.foucus ;
						this.imageInside.Scale.Y = this.imageInsideLight.Scale.Y = 1 + 1.5f * this.foucus ;
                        break;

                    case Status.Out:
						// The offset uses (1-Ratio), so at Ratio 1 rotation matches Active and it
						// turns a further 5 as Ratio reaches 0.
						this.imageInside.Rotate = this.imageInsideLight.Rotate = this.foucus * 20 - 5 * (1 - this.statusCounter.Ratio);
						this.imageOutside.Rotate = this.imageOutsideLight.Rotate = this.foucus * 20 * -0.8f - 5 * (1 - this.statusCounter.Ratio);

                        // Alpha is 150*Ratio, which gives 150 at Ratio 1 and 0 at Ratio 0.
                        alpha = (int)(150 * this.statusCounter.Ratio);
                        imageInside.Color.Alpha = alpha;
                        imageInsideLight.Color.Alpha = alpha;
                        imageOutside.Color.Alpha = alpha;
                        imageOutsideLight.Color.Alpha = alpha;

                        // Once finished the state is Disible, so later Update and Draw calls skip
                        // everything.
                        if (this.statusCounter.IsFinish) this.status = Status.Disible;

						// Inner scale drops by Ratio. With foucus 0.7, Ratio 1 gives 1.05 and
						// Ratio 0 gives 2.05.
						this.imageInside.Scale.X = this.imageInsideLight.Scale.X = 1 + 1.5f * this.foucus - 1 * this.statusCounter.Ratio;
						this.imageInside.Scale.Y = this.imageInsideLight.Scale.Y = 1 + 1.5f * this.foucus - 1 * this.statusCounter.Ratio;
                        break;
                }

                // Colour is reapplied on every tick, so clearing IsRedAlarm restores blue on the
                // next Update.
                if (this.IsRedAlarm)
                {
                    this.coolTimeCounter += 0.8f;
                    // If Sin stays within -1..1, red swings between 130 and 170 while green and
                    // blue are zeroed.
                    alpha = (int)(Irisium.Math.Sin(this.coolTimeCounter) * 20) + 150;
                    imageInside.Color.Red = alpha;
                    imageInside.Color.Green = 0;
                    imageInside.Color.Blue = 0;

                    imageInsideLight.Color.Red = alpha;
                    imageInsideLight.Color.Green = 0;
                    imageInsideLight.Color.Blue = 0;

                    imageOutside.Color.Red = alpha;
                    imageOutside.Color.Green = 0;
                    imageOutside.Color.Blue = 0;

                    imageOutsideLight.Color.Red = alpha;
                    imageOutsideLight.Color.Green = 0;
                    imageOutsideLight.Color.Blue = 0;
                }
                else
                {
                    imageInside.Color.Red = 100;
                    imageInside.Color.Green = 150;
                    imageInside.Color.Blue = 255;

                    imageInsideLight.Color.Red = 100;
                    imageInsideLight.Color.Green = 150;
                    imageInsideLight.Color.Blue = 255;

                    imageOutside.Color.Red = 100;
                    imageOutside.Color.Green = 150;
                    imageOutside.Color.Blue = 255;

                    imageOutsideLight.Color.Red = 100;
                    imageOutsideLight.Color.Green = 150;
                    imageOutsideLight.Color.Blue = 255;
                }
            }
        }

        public void Draw()
        {
            if (this.status != Status.Disible)
            {
                imageInside.Draw();
                // Light layers appear only at high graphic level, and this order draws the inner
                // light beneath the outer ring.
                if (container.Option.Data.GraphicLevel >= OptionManager.GameGraphic_High) imageInsideLight.Draw();
                imageOutside.Draw();
                if (container.Option.Data.GraphicLevel >= OptionManager.GameGraphic_High) imageOutsideLight.Draw();
            }
        }

        public void DrawBack()
        {
            // Hidden while Disible, and kept separate from Draw so the caller can place it under
            // other layers.
            if (this.status == Status.Disible) return;

            imageBack.Draw();
        }

        /// <summary>
        /// Frees all five images.
        /// </summary>
        public void Unload()
        {
            imageBack.Unload();
            imageInside.Unload();
            imageInsideLight.Unload();
            imageOutside.Unload();
            imageOutsideLight.Unload();
        }

        /// <summary>
        /// Disible means hidden, In means fading in, Active means steady, and Out means fading out
        /// before returning to Disible.
        /// </summary>
        private enum Status
        {
            Disible,
            In,
            Active,
            Out,
        }
    }
}

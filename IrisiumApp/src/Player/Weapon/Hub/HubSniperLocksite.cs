/*
 * Draws a lock-site marker and an additive glow that glide toward a target point and tighten as a
 * caller-given ratio falls. SetInitalPoint sets both the current and target positions, while
 * SetTargetPosition moves only the target. Update eases the current position toward the target,
 * then sets flickering alpha and a ratio-based scale. It tints both images blue, or pulsing red
 * when IsEnable is false. At a ratio of 0.15 or less the marker snaps to the target at full alpha.
 */
using System;

using Irisium;

using IrisiumApp.Container;

namespace IrisiumApp.Player.Weapon.Hub
{
    public class HubSniperLocksite
	{
		IrisiumApp.Container.GameContainer container;

		Image image;
        Image imageLight;

        /// <summary>
        /// Drawn position, which starts at 0 unless SetInitalPoint runs and is changed only by
        /// Update and SetInitalPoint.
        /// </summary>
        float nowX;
        float nowY;

        /// <summary>
        /// Point the drawn position eases toward.
        /// </summary>
        float targetX;
        float targetY;

        public bool IsEnable { get; set; }
        float coolTimeCounter;

		public HubSniperLocksite(IrisiumApp.Container.GameContainer container)
		{
			this.container = container;

			image = new Image(this.container.Screen, this.container.Resouce.HubSniperLocksite, this.GetType().Name + "_image");
			image.Hotspot.Center();
			image.Color.Red = 100;
			image.Color.Green = 150;
			image.Color.Blue = 255;

            imageLight = new Image(this.container.Screen, this.container.Resouce.HubSniperLocksiteLight, this.GetType().Name + "_imageLight");
            imageLight.Hotspot.Center();
            imageLight.BlendMode = BlendMode.Add;
            imageLight.Color.Red = 100;
            imageLight.Color.Green = 150;
            imageLight.Color.Blue = 255;

            this.IsEnable = true;
            coolTimeCounter = 0f;
		}

        public void SetInitalPoint(float x, float y)
        {
            // Setting both values means the first Update has no gap to close.
            this.targetX = this.nowX = x;
            this.targetY = this.nowY = y;
        }

        public void SetTargetPosition(float x, float y)
        {
            this.targetX = x;
            this.targetY = y;
        }

		public void Update(int frame, float ratio)
		{
            // While nowX is outside -100..900, Update changes nothing, not even colour. Because
            // only Update moves nowX past this check, the marker stays frozen until
            // SetInitalPoint.
            if (this.nowX < -100 || this.nowX > 900) return;

            if (ratio > 0.15f)
            {
                // Each step closes the gap divided by 10*ratio. From 100 toward 200 at ratio 0.5
                // it moves to 120. Since ratio is above 0.15, the divisor stays above 1.5 and a
                // step covers under two thirds of the gap.
                this.nowX += (this.targetX - this.nowX) / (10 * ratio);
                this.nowY += (this.targetY - this.nowY) / (10 * ratio);


                // Even frames give both images alpha (1-ratio)*255. Odd frames dim the marker to
                // (1-ratio)*50 and hide the glow, which makes it flicker.
                if (frame % 2 == 0)
                {
                    image.Color.Alpha = (int)((1 - ratio) * 255);
                    imageLight.Color.Alpha = (int)((1 - ratio) * 255);
                }
                else
                {
                    image.Color.Alpha = (int)((1 - ratio) * 50);
                    imageLight.Color.Alpha = 0;
                }

                // Scale is 1+3*ratio²+0.15, so ratio 0.5 gives 1.9 and ratio 1 gives 4.15.
                image.Scale.X = 1 + (ratio * ratio * 3) + 0.15f;
                image.Scale.Y = 1 + (ratio * ratio * 3) + 0.15f;

                imageLight.Scale.X = 1 + (ratio * ratio * 3) + 0.15f;
                imageLight.Scale.Y = 1 + (ratio * ratio * 3) + 0.15f;
            }
            else
            {
                // The marker snaps onto the target. Scale loses the 0.15 term here, so ratio 0.1
                // gives 1.03.
                this.nowX = targetX;
                this.nowY = targetY;

				image.Color.Alpha = 255;
                imageLight.Color.Alpha = 255;

				image.Scale.X = 1 + (ratio * ratio * 3);
				image.Scale.Y = 1 + (ratio * ratio * 3);

                imageLight.Scale.X = 1 + (ratio * ratio * 3);
                imageLight.Scale.Y = 1 + (ratio * ratio * 3);
            }

            // Position is applied after both branches, so snapped and eased moves draw the same
            // way.
            image.DrawArea.X = nowX;
            image.DrawArea.Y = nowY;

            imageLight.DrawArea.X = nowX;
            imageLight.DrawArea.Y = nowY;

			if (!this.IsEnable)
			{
                this.coolTimeCounter += 0.8f;
				// The phase advances 0.8 per disabled Update, and red swings around 150 by up to
				// 20.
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
            // The glow is skipped below high graphic level.
            if (container.Option.Data.GraphicLevel >= OptionManager.GameGraphic_High) imageLight.Draw();
		}

		public void Unload()
		{
			image.Unload();
            imageLight.Unload();
		}
    }
}

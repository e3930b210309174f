/*
 * Draws the player's left arm as one sprite that the caller positions, rotates and scales. Draw
 * tints it by state: a fixed red tint while berserker mode is active, dimmed stage lighting when
 * the state is BrownDown, and full stage lighting otherwise.
 */
using System;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;

namespace IrisiumApp.Player {
	class LeftArm {
		private GameContainer container;
		private Image image;

		/// <summary>
		/// Rotation and frame index pass straight through to the image, so the arm has no state of
		/// its own.
		/// </summary>
		public float Rotate {
			get { return image.Rotate; }
			set { image.Rotate = value; }
		}

		public LeftArm(GameContainer container) {
			this.container = container;
			image = new Image(this.container.Screen, this.container.Resouce.PlayerLeftHand, this.GetType().Name + "_image");
			// Each frame is 128 by 64, and the hotspot at (64, 32) is its centre, so rotation
			// pivots on the middle of the sprite.
			image.Frame.Width = 128;
			image.Frame.Height = 64;
			image.Hotspot.X = 64f;
			image.Hotspot.Y = 32f;
		}

		public int Index {
			get { return image.Frame.Index; }
			set { image.Frame.Index = value; }
		}


		public void Draw(PlayerState state, float x, float y, StageEnvironment environment, float berserkerRatio) {

			// Any berserker ratio above 0 takes priority and ignores the stage lighting.
			if (berserkerRatio > 0f) {
				image.Color.Red = 255;
				image.Color.Green = 150;
				image.Color.Blue = 150;
			}
			else if (state == PlayerState.BrownDown) {
				// BrownDown caps each channel at 120 before the light factor is applied; with a
				// light of 0.5 this gives 60, against 127 in the normal case.
				image.Color.Red = (int)(120f * environment.RedLight.Value);
				image.Color.Green = (int)(120f * environment.GreenLight.Value);
				image.Color.Blue = (int)(120f * environment.BlueLight.Value);
			}
			else {
				image.Color.Red = (int)(255f * environment.RedLight.Value);
				image.Color.Green = (int)(255f * environment.GreenLight.Value);
				image.Color.Blue = (int)(255f * environment.BlueLight.Value);
			}

			image.Draw(x, y);
		}

		/// <summary>
		/// The setter alone applies one uniform value to both axes; there is no getter.
		/// </summary>
		public float Scale {
			set {
				image.Scale.X = value;
				image.Scale.Y = value;
			}
		}

		public void Unload() {
			image.Unload();
		}
	}
}

/*
 * Animates a spinning 128×128 sprite along an arc. Each Update moves it 8 px toward negative X and
 * adds a vertical velocity that starts at -10 and grows by one per step. It also turns the sprite
 * by 0.5 radians and copies position and angle into the image. IsActive clears once y passes 550,
 * and Draw and Unload pass straight through to the image.
 */
using System;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;
using Math = Irisium.Math;

namespace IrisiumApp.Effect
{
    class EffectPlayerShieldDown : Effect
    {
        private GameContainer container;
        private Image image;

        private float x, y;
        private float targetX;
        private float targetY;
        private float scale;
        private float dropY;
        private float rotate;

        /// <summary>
        /// 有効
        /// </summary>
        public bool IsActive
        {
            get;
            private set;
        }

        public EffectPlayerShieldDown(GameContainer container, float x, float y)
        {
            this.container = container;

            this.image = new Image(this.container.Screen, this.container.Resouce.StagePlayerDown, this.GetType().Name + "_image");
            this.image.Frame.Width = 128;
            this.image.Frame.Height = 128;
            this.image.Hotspot.X = 64;
            this.image.Hotspot.Y = 64;

            this.x = x;
            this.y = y;

            // dropY starts at 0, so this sets the first vertical step to -10. With dropY++ after
            // each move, y rises for ten steps and then falls: cumulative offsets run -10, -19,
            // -27, and so on.
            this.dropY -= 10;

            rotate = Math.PI;
            this.IsActive = true;
        }


        public void Update( int frame, StageEnvironment environment)
        {
            this.x -= 8;
            this.y += dropY;
            dropY++;

            this.rotate -= 0.5f;
            this.image.DrawArea.X = this.x;
            this.image.DrawArea.Y = this.y;
            this.image.Rotate = rotate;


            if (this.y > 550) this.IsActive = false;

        }

        public void Draw(int frame, StageEnvironment environment)
        {
            this.image.Draw();
        }

        public void Unload()
        {
            this.image.Unload();
        }
    }
}

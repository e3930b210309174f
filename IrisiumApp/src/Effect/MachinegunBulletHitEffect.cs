/*
 * Draws a short animated flash where a machine-gun bullet lands, using a pool of ten reusable
 * effect objects. The manager builds all ten at construction, and each Start call hands the next
 * slot in turn new coordinates, so an eleventh hit restarts the oldest flash even if it is still
 * playing. Each frame the manager's Update and Draw visit every slot, and a slot that is not
 * active returns at once. An effect's ten-tick counter drives both its lifetime and which of four
 * animation frames it shows.
 */
using Irisium;

namespace IrisiumApp.Effect
{
    public class MachinegunBulletHitEffect : Effect
    {
        private Image image;
        private LimitCounter limitCount;
        private bool isActive;
        public bool IsActive { get; private set; }
        private int typeIndex;

        private Container.GameContainer container;

        public MachinegunBulletHitEffect(Container.GameContainer container)
        {
            this.container = container;
            this.image = new Image(container.Screen, this.container.Resouce.EffectMachinegunBulletHit, this.GetType().Name + "_image");
            this.image.Frame.Width = 64;
            this.image.Frame.Height = 64;
            // The hotspot sits 8 pixels from the right edge of the 64-pixel frame and vertically
            // centred, so the sprite is placed and rotated around that point rather than its
            // centre.
            this.image.Hotspot.X = 56;
            this.image.Hotspot.Y = 32;
            this.image.BlendMode = BlendMode.Add;

            this.typeIndex = 0;

            this.limitCount = new LimitCounter(10);
            this.typeIndex = this.container.Random.Get(0, 2);
        }

        public void Start(float x, float y, float rotate)
        {
            this.limitCount.Start();

            this.image.DrawArea.X = x;
            this.image.DrawArea.Y = y;
            this.image.Scale.X = 1.5f;
            this.image.Scale.Y = 1.5f;

            // When the random draw is 0 the effect uses the second sprite row (typeIndex 1) with a
            // random full-turn angle: Math.PI * 200 is about 628, and dividing by 100 gives up to
            // about 6.28 radians. Otherwise it follows the given direction with up to 0.3 radians
            // of jitter.
            if (this.container.Random.Get(0, 5) == 0)
            {
                this.typeIndex = 1;
                this.image.Rotate = this.container.Random.Get(0, (int)(Math.PI * 200)) / 100f;
            }
            else
            {
                this.typeIndex = 0;
                this.image.Rotate = rotate + this.container.Random.Get(-30, 30) / 100f;
            }

            this.isActive = true;
        }

        public void Update(int frame, Stage.StageEnvironment environment)
        {
            if (!this.isActive) return;

            // The flag is cleared on the Update after the one in which the counter finishes, so
            // Draw still runs once with the finished counter.
            if (this.limitCount.IsFinish)
            {
                this.isActive = false;
            }

            this.limitCount.Update();
        }

        public void Draw(int frame, Stage.StageEnvironment environment)
        {
            if (!this.isActive) return;

            // Picks frame 0 to 3 within the row chosen by typeIndex, with four frames per row.
            // With Ratio 1 the index is 0; with Ratio 0.5 it is (int)1.5 = 1, plus 4 for type 1;
            // with Ratio 0 it is 3.
            this.image.Frame.Index = (int)(3 - 3 * this.limitCount.Ratio) + this.typeIndex * 4;
            this.image.Draw();
        }

        public void Unload()
        {
            this.image.Unload();
        }
    }

    public class MachinegunBulletHitEffectManager
    {
        public MachinegunBulletHitEffect[] Items { get; private set; }
        private readonly int Count = 10;
        private int index = 0;

        public MachinegunBulletHitEffectManager(Container.GameContainer container)
        {
            Items = new MachinegunBulletHitEffect[Count];
            for (int i = 0; i < Count; i++)
            {
                Items[i] = new MachinegunBulletHitEffect(container);
            }
        }

        public void Unload()
        {
            for (int i = 0; i < Count; i++)
            {
                Items[i].Unload();
            }
        }

        /// <summary>
        /// Round-robin slot choice: index wraps from 9 back to 0, so the pool never grows and the
        /// eleventh Start reuses the first slot.
        /// </summary>
        public void Start(float x, float y, float rotate)
        {
            Items[index].Start(x, y, rotate);
            index++;
            if (index >= Count) { index = 0; }
        }

        public void Update(int frame, Stage.StageEnvironment environment)
        {
            foreach (var item in this.Items)
            {
                item.Update(frame, environment);
            }
        }

        public void Draw(int frame, Stage.StageEnvironment environment)
        {
            foreach (var item in this.Items)
            {
                item.Draw(frame, environment);
            }
        }
    }
}

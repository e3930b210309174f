/*
 * Manages a pool of one hundred smoke puffs that drift away from a direction and fade out.
 * SmokeEffectManager builds every puff up front, and Start hands the next slot in turn its new
 * position and direction. The slot index wraps back to the first slot, so older puffs are
 * restarted once a hundred are in use. Each frame the manager runs Update and Draw on every slot,
 * and inactive ones return immediately. A puff can also drift against the stage's scroll speed,
 * and its colour follows the stage lighting.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;
namespace IrisiumApp.Effect
{
    public class SmokeEffect : Effect
    {
        private ImageChain image;
        private LimitCounter limitCount;
        public bool IsActive { get; private set; }

        private GameContainer container;

        private float rotate;
        private float speed;
        private float angle;
        private bool isInfluenceStageSpeed;

        public SmokeEffect(GameContainer container)
        {
            this.container = container;
            this.image = new ImageChain(container.Screen, this.container.ChainRender.Smoke);
            this.image.Frame.Width = 32;
            this.image.Frame.Height = 32;
            this.image.Hotspot.X = 16;
            this.image.Hotspot.Y = 16;

            // Start always replaces rotate, and a puff is only drawn after Start has made it
            // active.
            this.rotate = container.Random.Get(0, 614) / 100f;

            int renderCount = 10;
            if (this.container.Option.Data.GraphicLevel >= OptionManager.GameGraphic_High) renderCount = 10;
            else renderCount = 5;

            // Lifetime in ticks depends on the graphics option: 10 on High or above and 5
            // otherwise, so lower settings show each puff for half as long.
            this.limitCount = new LimitCounter(renderCount);
        }
        public void Start(float x, float y, float rotate,bool isInfluenceStageSpeed)
        {
            this.isInfluenceStageSpeed = isInfluenceStageSpeed;

            this.limitCount.Start();

            this.image.DrawArea.X = x;
            this.image.DrawArea.Y = y;
            this.image.Frame.Index = container.Random.Get(0, 4);

            // rotate steers movement and gets a little jitter. angle is a separate random
            // full-turn spin used only when drawing.
            this.rotate = rotate + container.Random.Get(-10, 10) / 100f;
            this.angle = container.Random.Get(0, (int)(Math.PI * 200)) / 100f;

            this.image.Rotate = rotate;

            this.IsActive = true;
            this.speed = 30;
        }

        public void Update(int frame, StageEnvironment environment)
        {
            if (!this.IsActive) return;

            // Speed starts at 30 and is multiplied by 0.9 before moving, and motion uses half of
            // it in the direction opposite rotate: the first Update moves 13.5, the second 12.15.
            this.speed *= 0.9f;

            if (this.limitCount.IsFinish)
            {
                this.IsActive = false;
            }

            this.limitCount.Update();

            if (this.isInfluenceStageSpeed)
            {
                // When the puff is tied to the stage, a seventh of the stage speed is subtracted
                // each tick, pushing it back against the scroll; with SpeedX 70 that is an extra
                // 10 units per tick.
                this.image.DrawArea.X += (float)Math.Cos(rotate - Math.PI) * this.speed / 2 - environment.SpeedX / 7;
                this.image.DrawArea.Y += (float)Math.Sin(rotate - Math.PI) * this.speed / 2 - environment.SpeedY / 7;
            }
            else
            {
                this.image.DrawArea.X += (float)Math.Cos(rotate - Math.PI) * this.speed / 2;
                this.image.DrawArea.Y += (float)Math.Sin(rotate - Math.PI) * this.speed / 2;
            }
        }

        public void Draw(int frame, StageEnvironment environment)
        {
            if (!this.IsActive) return;
            {

                {
                    // The tint follows the stage light values scaled by 255, so a value of 0.5
                    // gives a channel of 127.
                    this.image.Color.Red = (int)(255 * environment.RedLight.Value);
                    this.image.Color.Green = (int)(255 * environment.RedLight.Value);
                    this.image.Color.Blue = (int)(255 * environment.BlueLight.Value);

                    // This replaces the rotation set in Start with the random spin angle.
                    this.image.Rotate = this.angle;

                    // The puff grows from 0.5 at Ratio 1 to 2.0 at Ratio 0, while alpha falls from
                    // 255 to 0.
                    this.image.Scale.X = (1 - this.limitCount.Ratio) * 1.5f + 0.5f;
                    this.image.Scale.Y = (1 - this.limitCount.Ratio) * 1.5f + 0.5f;
                    this.image.Color.Alpha = (int)(this.limitCount.Ratio * 255);
                    this.image.Draw();
                }
            }
        }

        public void Unload()
        {
        }
    }

    public class SmokeEffectManager
    {
        public SmokeEffect[] Items { get; private set; }
        private readonly int Count = 100;
        private int index = 0;

        public SmokeEffectManager(GameContainer container)
        {
            Items = new SmokeEffect[Count];
            for (int i = 0; i < Count; i++)
            {
                Items[i] = new SmokeEffect(container);
            }
        }

        public void Unload()
        {
            for (int i = 0; i < Count; i++)
            {
                Items[i].Unload();
            }
        }

        public void Start(float x, float y, float rotate,bool isInfluenceStageSpeed)
        {
            Items[index].Start(x, y, rotate,isInfluenceStageSpeed);
            index++;
            if (index >= Count) { index = 0; }
        }

        public void Update(int frame, StageEnvironment environment)
        {
            foreach (var item in this.Items)
            {
                item.Update(frame, environment);
            }
        }

        public void Draw(int frame, StageEnvironment environment)
        {
            foreach (var item in this.Items)
            {
                item.Draw(frame, environment);
            }
        }
    }
}

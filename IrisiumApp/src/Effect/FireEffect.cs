/*
 * Pooled flame particles. FireEffectManager builds a fixed array of 20 FireEffect objects once and
 * reuses them in round-robin order, so starting a slot that is still burning restarts it.
 * FireEffect.Start sets the position and heading and draws a random speed, spin and base scale.
 * Update moves the flame along its heading, damps the spin, sets scale and colour from the
 * counter, and clears IsActive when the counter finishes. The manager updates and draws every
 * slot, and inactive slots return at once.
 */
using System;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;
using Math = Irisium.Math;

namespace IrisiumApp.Effect
{
    /// <summary>
    /// 炎エフェクト
    /// </summary>
    public class FireEffect : Effect
    {
        private ImageChain image;
        private LimitCounter limitCount;
        private GameContainer container;
        private int liveCount;
        private float rotate;
        private float speed;
        private float rotateSpeed;
        private float baseScale;

        public bool IsActive
        {
            get;
            private set;
        }

        public FireEffect(GameContainer container)
        {
            this.container = container;
            this.image = new ImageChain(container.Screen, this.container.ChainRender.EffectFire);
            this.image.Frame.Width = 64;
            this.image.Frame.Height = 64;

            this.image.Hotspot.X = 32;
            this.image.Hotspot.Y = 32;

            this.liveCount = 0;
            this.rotate = 0;

            // Start replaces this length of 20 with a random 15 to 20. Until Start is called,
            // IsActive is false, so Update and Draw skip the slot.
            this.limitCount = new LimitCounter(20);
        }

        public void Start(float x, float y, float rotate)
        {
            this.limitCount.Start(this.container.Random.Get(15, 20));
            this.image.DrawArea.X = x;
            this.image.DrawArea.Y = y;
            this.rotate = rotate;
            this.image.Rotate = rotate;

            //最初の値をかけて最初に出る値をランダムに
            this.liveCount = this.container.Random.Get(0, 100);

            IsActive = true;

            // Speed is 1 to 5 px per step and baseScale is 1 to 5. rotateSpeed is 0.1 to 1.5
            // radians per step and starts negative before the sign flip below.
            speed = container.Random.Get(100, 500) / 100f; 
            rotateSpeed = container.Random.Get(100, 1500) / -1000f;
            baseScale = container.Random.Get(1000, 5000) / 1000f;

            // A Random.Get(0, 2) result of zero flips the spin to positive for that start.
            if (container.Random.Get(0, 2) == 0)
            {
                this.rotateSpeed *= -1;
            }
        }

        public void Update( int frame, StageEnvironment environment)
        {
            float baseScale2;

            if (this.IsActive == false)
                return;
            
            
            this.liveCount++;

            //ちょっと更新
            this.limitCount.Update();
            // IsFinish is read after this call's counter update, so the slot deactivates on the
            // same call. The rest of this Update still runs.
            if (this.limitCount.IsFinish == true)
            {
                this.IsActive = false;
            }

            this.image.Rotate += this.rotateSpeed;
            // Scale is (1 - Ratio) × (baseScale + (1 - Ratio)×2 + random 0 to 1). For example,
            // baseScale 3, Ratio 0.5 and noise 0.4 give 0.5 × 4.4 = 2.2. At Ratio 1 the flame has
            // zero size.
            baseScale2 = this.baseScale 
                + (1 - this.limitCount.Ratio) * 2
                + this.container.Random.Get(0, 100) / 100f;
            this.image.Scale.X = (1 - this.limitCount.Ratio) * baseScale2;
            this.image.Scale.Y = (1 - this.limitCount.Ratio) * baseScale2;
            this.image.Color.Alpha = (int)(this.limitCount.Ratio * 255);
            // Red and green follow Ratio while blue stays at 255. The flame is white at Ratio 1,
            // and pure blue with alpha 0 at Ratio 0.
            this.image.Color.Red = (int)(this.limitCount.Ratio * 255);
            this.image.Color.Green = (int)(this.limitCount.Ratio * 255);
            this.image.Color.Blue = 255;
            this.image.DrawArea.X += (float)Math.Cos(this.rotate) * this.speed;
            this.image.DrawArea.Y += (float)Math.Sin(this.rotate) * this.speed;
            // The spin decays by 10% per step, for example -1.0, -0.9, -0.81, while the heading
            // stays fixed.
            this.rotateSpeed *= 0.9f;
        }

        public void Draw( int frame, StageEnvironment environment)
        {
            if (this.IsActive == false)
                return;

            this.image.Draw();
        }

        public void Unload()
        {

        }
    }

    /// <summary>
    /// 炎エフェクトの管理
    /// </summary>
    public class FireEffectManager
    {
        /// <summary>
        /// Pool size. Start wraps index back to 0 after slot 19.
        /// </summary>
        private readonly int Count = 20;
        private int index = 0;

        public FireEffect[] Items { get; private set; }
        

        public FireEffectManager(GameContainer container)
        {
            this.Items = new FireEffect[this.Count];

            for (int i = 0; i < this.Count; ++i)
            {
                Items[i] = new FireEffect(container);
            }
        }

        public void Unload()
        {
            for (int i = 0; i < this.Count; ++i)
            {
                Items[i].Unload();
            }
        }

        /// <summary>
        /// Start takes the next slot whatever its state. More than 20 starts within one flame's
        /// lifetime cut the oldest flame short.
        /// </summary>
        public void Start(float x, float y, float rotate)
        {
            this.Items[this.index].Start(x,y,rotate);

            this.index++;
            if (this.index >= this.Count) this.index = 0;
        }


        public void Update(int frame, StageEnvironment environment)
        {
            foreach (FireEffect item in this.Items)
            {
                item.Update(frame, environment);
            }
        }

        public void Draw( int frame, StageEnvironment environment)
        {
            foreach (FireEffect item in this.Items)
            {
                item.Draw(frame, environment);
            }
        }
        
    }
}

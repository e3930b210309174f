/*
 * A short smoke puff that drifts away from its spawn point. The constructor places a grey 32×32
 * frame, gives it a heading near PI/2 and a random speed, and starts a 10-step LimitCounter.
 * Update slows the puff and moves it until the counter runs out, while Draw sets its size and fade
 * from the counter's Ratio. IsActive gates both Update and Draw.
 */
using System;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;
using Math = Irisium.Math;

namespace IrisiumApp.Effect
{
    /// <summary>
    /// 足の下から発生するスモーク
    /// </summary>
    public class DropSmokeEffect : Effect
    {
        private Image image;
        private LimitCounter limitCount;
        private GameContainer container;
        private float rotate;
        private float speed;
        private float angle;

        public bool IsActive
        {
            get;
            private set;
        }

        public DropSmokeEffect(GameContainer container, float x, float y)
        {
            this.container = container;

            this.image = new Image(this.container.Screen, this.container.Resouce.EffectSmoke, this.GetType().Name + "_image");
            this.image.Frame.Width = 32;
            this.image.Frame.Height = 32;
            this.image.Hotspot.X = 16;
            this.image.Hotspot.Y = 16;
            this.image.BlendMode = BlendMode.Normal;
            // Equal red, green and blue values of 100 give the smoke a neutral, darker tint.
            this.image.Color.Red = 100;
            this.image.Color.Green = 100;
            this.image.Color.Blue = 100;

            // The heading is PI/2 plus an offset between -0.2 and 0.2 radians. Update moves along
            // rotate - PI, so at exactly PI/2 the step is cos(-PI/2)=0 and sin(-PI/2)=-1, which
            // points straight toward negative Y.
            this.rotate = (float)Math.PI / 2 + container.Random.Get(-20, 20) / 100f;

            this.limitCount = new LimitCounter(10);
            // Speed starts between 60 and 100 and is halved when applied to a step. For example,
            // 80 gives a first step of 36 (80×0.9/2), then 32.4.
            this.speed = this.container.Random.Get(60, 100);
                       

            this.limitCount.Start();
            this.image.DrawArea.X = x;
            this.image.DrawArea.Y = y;
            this.image.Rotate = rotate;


            this.IsActive = true;
        }


        public void Update(int frame, StageEnvironment environment)
        {
            if (this.IsActive == false)
                return;


            // The decay runs before the move, so even the first step uses 90% of the starting
            // speed.
            this.speed *= 0.9f;

            //ちょっと更新
            if (this.limitCount.IsFinish == true)
            {
                this.IsActive = false;
            }
            // IsFinish is read before this call's counter update. IsActive therefore clears one
            // call after the counter finishes, and the move below still runs on that call.
            this.limitCount.Update();

            this.image.DrawArea.X += (float)Math.Cos((this.rotate - Math.PI)) * this.speed / 2;
            this.image.DrawArea.Y += (float)Math.Sin((this.rotate - Math.PI)) * this.speed / 2;
        }

        public void Draw(int frame, StageEnvironment environment)
        {
            if (this.IsActive == false)
                return;

            this.image.Rotate = this.angle;

            // At Ratio 1 the scale is 1 and alpha is 255. At Ratio 0 the scale is 4 and alpha is
            // 0.
            this.image.Scale.X = (1 - this.limitCount.Ratio) * 3 + 1;
            this.image.Scale.Y = (1 - this.limitCount.Ratio) * 3 + 1;
            this.image.Color.Alpha = (int)(this.limitCount.Ratio * 255);


            this.image.Draw();
        }

        public void Unload()
        {
            if (this.image != null)
            {
                this.image.Unload();
            }
        }
    }
}

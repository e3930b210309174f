/*
 * An additive spark for a broken energy charge. It starts at the given point with a random heading
 * and a slow speed, and drifts a fixed distance each Update. Draw sizes and fades it from the
 * counter's Ratio. The counter lasts 13 steps at the high graphics level or above and 7 steps
 * otherwise, and IsActive gates both Update and Draw.
 */
using System;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;
using Math = Irisium.Math;

namespace IrisiumApp.Effect
{
    /// <summary>
    /// エネルギーチャージが切れたエフェクト
    /// </summary>
    public class EnergyChargeBreakEffect : Effect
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

        public EnergyChargeBreakEffect(GameContainer container, float x, float y)
        {
            this.container = container;

            this.image = new Image(container.Screen, 
                this.container.Resouce.EnemyDarkBall,this.GetType().Name + "_image");

            this.image.Hotspot.Center();
            this.image.BlendMode = BlendMode.Add;


            // The heading falls between 0 and about 6.282 radians, so any direction is possible.
            // Movement follows rotate - PI, the opposite direction.
            this.rotate = container.Random.Get(0, 6282) / 1000f;

            limitCount = new LimitCounter();
            // Speed is 0.5 to 1.0 and is halved per step with no decay. For example, 0.8 moves the
            // spark 0.4 px on every Update.
            this.speed = this.container.Random.Get(5, 10) / 10f;

            // This test uses >=, so any level above GameGraphic_High also gets the 13-step life.
            if (this.container.Option.Data.GraphicLevel >= OptionManager.GameGraphic_High) 
                this.limitCount.Start(13);
            else
                this.limitCount.Start(7);

           
            this.image.DrawArea.X = x;
            this.image.DrawArea.Y = y;
            this.image.Rotate = rotate;


            this.IsActive = true;
        }


        public void Update(int frame, StageEnvironment environment)
        {
            if (this.IsActive == false)
                return;


            //ちょっと更新
            if (this.limitCount.IsFinish == true)
            {
                this.IsActive = false;
            }
            // IsFinish is read before the counter updates, so the spark deactivates one call after
            // the counter finishes and still moves on that call.
            this.limitCount.Update();

            this.image.DrawArea.X += (float)Math.Cos((this.rotate - Math.PI)) * this.speed / 2;
            this.image.DrawArea.Y += (float)Math.Sin((this.rotate - Math.PI)) * this.speed / 2;
        }

        public void Draw(int frame, StageEnvironment environment)
        {
            if (this.IsActive == false)
                return;

            this.image.Rotate = this.angle;

            // The spark has scale 0.2 and alpha 255 at Ratio 1, and scale 1.2 and alpha 0 at Ratio
            // 0.
            this.image.Scale.X = (1 - this.limitCount.Ratio) * 1 + 0.2f;
            this.image.Scale.Y = (1 - this.limitCount.Ratio) * 1 + 0.2f;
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

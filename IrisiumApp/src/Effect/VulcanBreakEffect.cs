/*
 * Plays a small burst: an additive fire flash lasting 5 ticks and a smoke puff lasting 20, both
 * from the same sprite sheet. Both are carried along the given angle by a speed that falls 7
 * percent per tick. Position is held in the x and y fields and passed to each Draw call, so both
 * images share it. The effect becomes inactive once both counters have finished, and the smoke is
 * drawn only on High graphics or above.
 */
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;
namespace IrisiumApp.Effect
{
    public class VulcanBreakEffect : Effect
    {
        private Image fireImage;
        private Image smokeImage;
        private LimitCounter fireLimitCount;
        private LimitCounter smokeLimitCount;
        private LimitCounter smokeStartLimitCount;
        public bool IsActive { get; private set; }

        private GameContainer container;

        private float rotate;
        private float speed;
        private float x;
        private float y;

        public VulcanBreakEffect(GameContainer container, float x, float y, float rotate, float speed)
        {
            this.container = container;
            this.fireImage = new Image(container.Screen, this.container.Resouce.EnemyBulletVulcanBreak, this.GetType().Name + "_fireImage");
            this.fireImage.Frame.Width = 64;
            this.fireImage.Frame.Height = 64;
            this.fireImage.Hotspot.X = 32;
            this.fireImage.Hotspot.Y = 32;
            this.fireImage.BlendMode = BlendMode.Add;

            this.smokeImage = new Image(container.Screen, this.container.Resouce.EnemyBulletVulcanBreak, this.GetType().Name + "_smokeImage");
            this.smokeImage.Frame.Width = 64;
            this.smokeImage.Frame.Height = 64;
            this.smokeImage.Frame.Index = 1;
            this.smokeImage.Hotspot.X = 32;
            this.smokeImage.Hotspot.Y = 32;
            this.smokeImage.BlendMode = BlendMode.Normal;

            // The smoke gets one random full-turn rotation of about 0 to 6.28 radians at
            // construction and keeps it for its whole life.
            this.smokeImage.Rotate = this.container.Random.Get(0, (int)(Math.PI * 200)) / 100f;

            this.fireLimitCount = new LimitCounter(5);
            this.fireLimitCount.Start();
            this.smokeLimitCount = new LimitCounter(20);
            this.smokeLimitCount.Start();

            this.x = x;
            this.y = y;
            this.speed = speed;
            this.rotate = rotate;

            this.IsActive = true;
        }

        public void Update(int frame, StageEnvironment environment)
        {
            // Update has no IsActive check, so the counters and position keep advancing; the flag
            // only reports when both counters have finished.
            if (this.smokeLimitCount.IsFinish && this.fireLimitCount.IsFinish)
            {
                this.IsActive = false;
            }

            this.fireLimitCount.Update();
            this.smokeLimitCount.Update();

            this.x += (float)Math.Cos(this.rotate) * this.speed;
            this.y += (float)Math.Sin(this.rotate) * this.speed;
            // Position moves by the current speed, which then keeps 93 percent: a start of 10
            // moves 10, then 9.3, then about 8.65.
            this.speed *= 0.93f;
        }

        public void Draw(int frame, StageEnvironment environment)
        {
            // The smoke grows from 0.5 to 2.0 and fades from alpha 255 to 0 as its counter's Ratio
            // goes from 1 to 0. Below High graphics it is skipped.
            if (container.Option.Data.GraphicLevel >= OptionManager.GameGraphic_High)
            {
                this.smokeImage.Scale.X = (1 - this.smokeLimitCount.Ratio) * 1.5f + 0.5f;
                this.smokeImage.Scale.Y = (1 - this.smokeLimitCount.Ratio) * 1.5f + 0.5f;
                this.smokeImage.Color.Alpha = (int)(this.smokeLimitCount.Ratio * 255);
                this.smokeImage.Draw(this.x, this.y);
            }

            // The fire flash shrinks from 1.5 at Ratio 1 to 0.5 at Ratio 0 and fades with it. Its
            // counter finishes after 5 ticks, while the smoke may still be showing.
            this.fireImage.Scale.X = this.fireLimitCount.Ratio * 1f + 0.5f;
            this.fireImage.Scale.Y = this.fireLimitCount.Ratio * 1f + 0.5f;
            this.fireImage.Color.Alpha = (int)(this.fireLimitCount.Ratio * 255);
            this.fireImage.Draw(this.x, this.y);
        }

        public void Unload()
        {
            this.fireImage.Unload();
            this.smokeImage.Unload();
        }
    }
}

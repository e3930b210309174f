/*
 * Plays a small explosion that drifts away from its start point and turns into smoke. It moves
 * through ExplodeIn, ExplodeOutSmokeIn and SmokeOut, timed by one LimitCounter that is restarted
 * at each change. Update advances the counter before the switch, damps speed during the two
 * explosion phases, and moves the position on every update. Draw picks its images from the current
 * phase. The explosion and its glow show in ExplodeIn. ExplodeOutSmokeIn shows growing smoke plus,
 * at high graphics level, a fading glow. SmokeOut shows smoke alone.
 */
using System;
using Irisium;
using Sce.PlayStation.Core;


namespace IrisiumApp.Effect
{
	/// <summary>
	/// 破壊時の小さいエフェクト
	/// </summary>
	public class BreakMiniExplodeEffect : Effect
	{
		// 処理がアクティブか。
		public bool IsActive { get; private set; }

        // 画像
        private ImageChain imageExplode;
        private ImageChain imageExplodeLight;
        private ImageChain imageSmoke;

        private float rotate;
        private float speed; //爆破力
        private float angle;
        private Status status;
        private LimitCounter statusCounter;

        private float x;
        private float y;
        private IrisiumApp.Container.GameContainer container;

        /// <summary>
        /// Phases advance Wait, ExplodeIn, ExplodeOutSmokeIn, SmokeOut, and the effect deactivates
        /// when SmokeOut's counter finishes. Construction begins at ExplodeIn.
        /// </summary>
        enum Status { Wait, ExplodeIn, ExplodeOutSmokeIn, SmokeOut }

        /// <summary>
        /// rotate is a direction in radians. The effect moves the opposite way, because Update uses
        /// rotate minus π.
        /// </summary>
        public BreakMiniExplodeEffect(IrisiumApp.Container.GameContainer container, float x, float y, float rotate)
        {
            this.container = container;
            this.imageSmoke = new ImageChain(container.Screen, this.container.ChainRender.EffectBreakSmoke);
            this.imageSmoke.Hotspot.X = 32;
            this.imageSmoke.Hotspot.Y = 32;
            this.imageSmoke.Frame.Width = 64;
            this.imageSmoke.Frame.Height = 64;
            // Smoke frames are 64×64 cells with the hotspot at their centre. The index picks a
            // random cell, and it is picked again on every draw during ExplodeOutSmokeIn.
            this.imageSmoke.Frame.Index = this.container.Random.Get(0, 3);
            this.imageExplode = new ImageChain(container.Screen, this.container.ChainRender.EffectBreakMiniExplode);
            this.imageExplode.Hotspot.Center();
            this.imageExplodeLight = new ImageChain(container.Screen, this.container.ChainRender.EffectBreakMiniExplodeLight);
            this.imageExplodeLight.Hotspot.Center();

            this.status = Status.ExplodeIn;
            this.statusCounter = new LimitCounter();
            if (this.container.Option.Data.GraphicLevel < IrisiumApp.Container.OptionManager.GameGraphic_High)
            {
                // The first phase lasts a random count from Random.Get(2, 5), so a burst of these
                // effects does not finish all at once.
                this.statusCounter.Start(this.container.Random.Get(2, 5));
            }
            else this.statusCounter.Start(this.container.Random.Get(2, 5));
            this.rotate = container.Random.Get(0, 614) / 100f;
            // The stored direction is the given rotate plus up to ±0.1 radians of jitter.
            this.rotate = rotate + (this.container.Random.Get(-10, 10) / 100f);
            // angle, about 0 to 2π, only sets the rotation of the explosion images and does not
            // affect movement.
            this.angle = this.container.Random.Get(0, (int)(Irisium.Math.PI * 200)) / 100f;
            this.imageSmoke.Rotate = rotate;

            this.IsActive = true;	// 自分自身を活性において生成	
            // Initial speed comes from Random.Get(5, 25). Each update moves half of it, and
            // ExplodeIn and ExplodeOutSmokeIn multiply it by 0.9, so the drift slows while the
            // smoke lingers.
            this.speed = this.container.Random.Get(5, 25);

            this.x = x;
            this.y = y;
        }

        public void Update(int frame, IrisiumApp.Stage.StageEnvironment environment)
        {

            if (!this.IsActive)
            {
                return;
            }

            this.statusCounter.Update();
            switch (this.status)
            {
                case Status.Wait:
                    if (this.statusCounter.IsFinish)
                    {
                        this.status = Status.ExplodeIn;
                        this.statusCounter.Start(10);
                    }
                    break;
                case Status.ExplodeIn:
                    this.speed *= 0.9f;
                    if (this.statusCounter.IsFinish)
                    {
                        this.status = Status.ExplodeOutSmokeIn;
                        this.statusCounter.Start(10);
                    }
                    break;
                case Status.ExplodeOutSmokeIn:
                    this.speed *= 0.9f;
                    if (this.statusCounter.IsFinish)
                    {
                        this.status = Status.SmokeOut;
                        this.statusCounter.Start(15);
                    }
                    break;
                case Status.SmokeOut:
                    if (this.statusCounter.IsFinish) this.IsActive = false;
                    break;
            }

            // Subtracting π reverses the direction. For example, with rotate = π/2, cos(−π/2) is 0
            // and sin(−π/2) is −1, so y drops by speed/2 each update, which is 5 at speed 10.
            x += (float)Irisium.Math.Cos(this.rotate - Irisium.Math.PI) * this.speed / 2;
            y += (float)Irisium.Math.Sin(this.rotate - Irisium.Math.PI) * this.speed / 2;
        }

        public void Draw(int frame,IrisiumApp.Stage.StageEnvironment environment)
        {
            if (!this.IsActive)
            {
                return;
            }

            // 状態により処理を分ける
            switch (this.status)
            {
                case Status.ExplodeIn:
                    this.imageExplode.Rotate = angle;
                    this.imageExplode.Scale.X = 1;
                    this.imageExplode.Scale.Y = 1;
                    this.imageExplode.Draw(x, y);
                    this.imageExplodeLight.Rotate = angle;
                    this.imageExplodeLight.Scale.X = 2.5f;
                    this.imageExplodeLight.Scale.Y = 2.5f;
                    this.imageExplodeLight.Draw(x, y);
                    break;
                case Status.ExplodeOutSmokeIn:
                    this.imageSmoke.Frame.Index = this.container.Random.Get(0, 3);
                    // Smoke scale goes from 1 at Ratio 1 to 1.5 at Ratio 0, and its alpha goes
                    // from 0 to 150 over the same range.
                    this.imageSmoke.Scale.X = 1 + ((1 - this.statusCounter.Ratio) * 0.5f);
                    this.imageSmoke.Scale.Y = 1 + ((1 - this.statusCounter.Ratio) * 0.5f);
                    this.imageSmoke.Color.Alpha = (int)((1 - this.statusCounter.Ratio) * 150);
                    this.imageSmoke.Draw(x, y);

                    this.imageExplode.Rotate = angle;
                    this.imageExplode.Color.Alpha = (int)(this.statusCounter.Ratio * 255);
                    this.imageExplode.Color.Green = (int)(this.statusCounter.Ratio * 255);
                    this.imageExplode.Color.Blue = (int)(this.statusCounter.Ratio * 255);
                    this.imageExplode.Rotate = angle;
                    // The glow is drawn here only when the graphics level is not below
                    // GameGraphic_High, with alpha equal to Ratio times 170.
                    if (!(this.container.Option.Data.GraphicLevel < IrisiumApp.Container.OptionManager.GameGraphic_High))
                    {
                        this.imageExplodeLight.Color.Alpha = (int)(this.statusCounter.Ratio * 170);
                        this.imageExplodeLight.Draw(x, y);
                    }
                    break;
                case Status.SmokeOut:
                    // In SmokeOut the smoke scale is 1.5 to 1.8 plus a random 0 to 0.1 on each
                    // axis, and alpha is Ratio times 150.
                    this.imageSmoke.Scale.X = 1.5f + ((1 - this.statusCounter.Ratio) * 0.3f) + this.container.Random.Get(0, 10) / 100f;
                    this.imageSmoke.Scale.Y = 1.5f + ((1 - this.statusCounter.Ratio) * 0.3f) + this.container.Random.Get(0, 10) / 100f;
                    this.imageSmoke.Color.Alpha = (int)(this.statusCounter.Ratio * 150);
                    this.imageSmoke.Draw(x, y);
                    break;
            }

        }

        public void Unload()
        {
        }

    }
}

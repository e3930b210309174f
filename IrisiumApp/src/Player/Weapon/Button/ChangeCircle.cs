/*
 * Animates a spinning ring with an additive glow layer. Start grows it in over 7 counter steps,
 * and it then spins slowly at a fixed size. End runs a 3-step Out phase, after which the ring
 * disables itself. Update must run before Draw, because it sets rotation, scale, alpha and colour.
 * The colour comes from the Button.Status passed in, which pulses for Alarm and flickers reddish
 * for Berserker. Draw does nothing while disabled.
 */
using Irisium;
using IrisiumApp.Container;

namespace IrisiumApp.Player.Weapon.Button
{
    public class ChangeCircle
    {
        /// <summary>
        /// In moves to Active, and Out moves to Disable, when statusCounter finishes. Disable and
        /// Active change only through Start or End.
        /// </summary>
        private enum Status
        {
            Disable,
            In,
            Active,
            Out,
        }

        //メンバ
        //========================================
        private GameContainer container;
        private Image image;
        private Image imageLight;
        private Status status;
        /// <summary>
        /// Added to image.Rotate at the start of each Update, before the switch recomputes it, so a
        /// new speed shows one frame later. imageLight is never rotated.
        /// </summary>
        private float rotateSpeed;
        /// <summary>
        /// Phase of the Alarm and Berserker colour waves. Both add 0.1 per Update, and it is never
        /// reset.
        /// </summary>
        private float colorSeed;
        /// <summary>
        /// Times the In phase (7) and the Out phase (3). Disable and Active start no count.
        /// </summary>
        private LimitCounter statusCounter;

        //コンストラクタ
        //========================================
        public ChangeCircle(GameContainer container)
        {
            this.container = container;
            this.image = new Image(this.container.Screen, this.container.Resouce.ButtonChangeCircle, this.GetType().Name + "_imagePlateNumber");
            this.image.Hotspot.Center();
            this.imageLight = new Image(this.container.Screen, this.container.Resouce.ButtonChangeCircleLight, this.GetType().Name + "_imageLight");
            this.imageLight.Hotspot.Center();
            // The glow starts bluish and additive, and Update later recolours it by button status.
            this.imageLight.Color.Red = 100;
            this.imageLight.Color.Green = 150;
            this.imageLight.Color.Blue = 255;
            this.imageLight.BlendMode = BlendMode.Add;
            this.colorSeed = 0f;

            this.statusCounter = new LimitCounter();
            // Disable starts no counter, so the ring stays hidden until Start is called.
            this.SetStatus(Status.Disable);

            this.rotateSpeed = 0f;
        }

        //メソッド
        //========================================
        public void Unload()
        {
            this.image.Unload();
            this.imageLight.Unload();
        }

        private void SetStatus(Status status)
        {
            this.status = status;
            switch (this.status)
            {
                case Status.Disable:
                    break;
                case Status.In:
                    this.statusCounter.Start(7);
                    break;
                case Status.Active:
                    break;
                case Status.Out:
                    this.statusCounter.Start(3);
                    break;
                default:
                    break;
            }
        }

        public void Update(int frame, Button.Status buttonStatus)
        {
            // While disabled nothing advances: rotation, colorSeed and the counter stay frozen.
            if (this.status == Status.Disable) return;

            this.statusCounter.Update();

            this.image.Rotate += this.rotateSpeed;

            float scale = 0f;
            int alpha = 255;
            switch (this.status)
            {
                // Ratio falls from 1 to 0: shrinks from scale 4.75 down to 0.75 while alpha rises
                // from 0 to 155, and the spin goes from cos(π/2)+0.1 = 0.1 to cos(0)+0.1 = 1.1.
                case Status.In:
                    alpha = (int)(155f * (1f - this.statusCounter.Ratio));
                    scale = this.statusCounter.Ratio * 4f + 0.75f;

                    this.rotateSpeed = (float)Math.Cos(this.statusCounter.Ratio * Math.PI / 2f) + 0.1f;

                    // Finishing In switches to Active, but this frame still uses the In values
                    // computed from the finished counter.
                    if (this.statusCounter.IsFinish) this.SetStatus(Status.Active);
                    break;
                case Status.Active:
                    alpha = 155;
                    scale = 0.75f;

                    this.rotateSpeed = 0.1f;
                    break;
                case Status.Out:
                    // Out keeps the resting size and scales the spin by Ratio. On finishing it
                    // switches to Disable, which Draw then skips.
                    alpha = (int)(155f * (1f - this.statusCounter.Ratio));
                    scale = 0.75f;

                    this.rotateSpeed = 0.1f * this.statusCounter.Ratio;

                    if (this.statusCounter.IsFinish) this.SetStatus(Status.Disable);
                    break;
            }

            // Both layers share the scale, multiplied by 0.8. Active gives 0.75 × 0.8 = 0.6, and
            // In at Ratio 1 gives 4.75 × 0.8 = 3.8.
            this.image.Scale.X = this.imageLight.Scale.X = scale * 0.8f;
            this.image.Scale.Y = this.imageLight.Scale.Y = scale * 0.8f;

            this.image.Color.Alpha = this.imageLight.Color.Alpha = alpha;
            // A status with no case keeps the previous colours. In, Out and Active differ only in
            // the ring's blue (250 or 255).
            switch (buttonStatus)
            {
                case Button.Status.In:
                    this.image.Color.Red = 255;
                    this.image.Color.Green = 255;
                    this.image.Color.Blue = 250;
                    this.imageLight.Color.Red = 100;
                    this.imageLight.Color.Green = 150;
                    this.imageLight.Color.Blue = 255;
                    break;
                case Button.Status.Out:
                    this.image.Color.Red = 255;
                    this.image.Color.Green = 255;
                    this.image.Color.Blue = 255;
                    this.imageLight.Color.Red = 100;
                    this.imageLight.Color.Green = 150;
                    this.imageLight.Color.Blue = 255;
                    break;
                case Button.Status.Active:
                    this.image.Color.Red = 255;
                    this.image.Color.Green = 255;
                    this.image.Color.Blue = 250;
                    this.imageLight.Color.Red = 100;
                    this.imageLight.Color.Green = 150;
                    this.imageLight.Color.Blue = 255;
                    break;
                case Button.Status.Alarm:
                    // cos runs from −1 to 1, so red and green move together over 0..200. Blue,
                    // half a period apart, moves the opposite way: at colorSeed 0 the colour is
                    // 200, 200, 0.
                    this.colorSeed += 0.1f;
                    this.image.Color.Red = (int)(100f * (float)Math.Cos(colorSeed) + 100f);
                    this.image.Color.Green = (int)(100f * (float)Math.Cos(colorSeed) + 100f);
                    this.image.Color.Blue = (int)(100f * (float)Math.Cos(colorSeed + (float)Math.PI) + 100f);
                    this.imageLight.Color.Red = 200;
                    this.imageLight.Color.Green = 100;
                    this.imageLight.Color.Blue = 100;
                    break;
                case Button.Status.Berserker:
                    // Red swings over 50..250. Green and blue are new random values from
                    // Random.Get(0, 100) every Update, giving a flickering reddish tint.
                    colorSeed += 0.1f;
                    this.image.Color.Red = (int)(100f * (float)Math.Cos(colorSeed) + 150f);
                    this.image.Color.Green = this.container.Random.Get(0, 100);
                    this.image.Color.Blue = this.container.Random.Get(0, 100);
                    this.imageLight.Color.Red = 200;
                    this.imageLight.Color.Green = 100;
                    this.imageLight.Color.Blue = 100;
                    break;
            }
        }

        /// <summary>
        /// Both layers are drawn at the point given here; the ring stores no position of its own.
        /// </summary>
        public void Draw(int frame, float x, float y)
        {
            if (this.status == Status.Disable) return;

            this.image.Draw(x, y);
            this.imageLight.Draw(x, y);
        }

        /// <summary>
        /// Restarts the grow-in from any state, even one already running.
        /// </summary>
        public void Start()
        {
            this.SetStatus(Status.In);
        }

        /// <summary>
        /// Starts the 3-step Out phase, after which Update disables the ring.
        /// </summary>
        public void End()
        {
            this.SetStatus(Status.Out);
        }
    }
}

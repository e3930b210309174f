/*
 * Draws a lock-on sight made of two counter-rotating rings, each with an additive glow copy, plus
 * a subtractive backdrop. Fire and EmptyFire place the sight and make it active: Fire speeds the
 * spin and sizes the rings by a shock count. FireFinished starts a 30-step fade, after which the
 * sight hides itself. Update must run every frame to advance spin, fade, scale and colour, which
 * Draw and DrawBack then show. While IsEnable is false the spin decays and every layer pulses red.
 */
using Irisium;
using IrisiumApp.Container;

namespace IrisiumApp.Player.Weapon.Hub
{
    public class HubMachinegunLocksite
    {
        /// <summary>
        /// Disible hides the sight. Fire and EmptyFire set Active from any state, FireFinished sets
        /// Out, and Update returns to Disible when the Out counter finishes.
        /// </summary>
        private enum Status
        {
            Disible,
            Active,
            Out,
        }

        //メンバ
        //========================================
        private GameContainer container;
        private Image imageBack;
        private Image imageToLeft;
        private Image imageToRight;
        private Image imageToLeftLight;
        private Image imageToRightLight;
        private Status status;
        /// <summary>
        /// Shared spin: imageToLeft turns by it each Update, and imageToRight turns the other way
        /// at 0.7 of it. It is 0 until Fire or EmptyFire sets it.
        /// </summary>
        private float rotateSpeed;
        private float x;
        private float y;
        private LimitCounter statusCounter;
        /// <summary>
        /// Set to shockCount / 15, so a count of 15 gives 1. It lowers the rings' alpha and
        /// enlarges them.
        /// </summary>
        private float shockScale;
        /// <summary>
        /// Phase of the red pulse shown while IsEnable is false. It advances by 0.8 per Update and
        /// is never reset.
        /// </summary>
        private float weaponDisableSeed;
        /// <summary>
        /// When false the sight turns red and its spin decays. It starts true.
        /// </summary>
        public bool IsEnable { get; set; }

        //コンストラクタ
        //========================================
        public HubMachinegunLocksite(GameContainer container)
        {
            this.container = container;
            this.imageToLeft = new Image(this.container.Screen, this.container.Resouce.HubMachinegunLocksite, this.GetType().Name + "_imageToLeft");
            this.imageToLeft.Hotspot.Center();
            this.imageToLeft.Color.Red = 100;
            this.imageToLeft.Color.Green = 150;
            this.imageToLeft.Color.Blue = 255;
            this.imageToRight = new Image(this.container.Screen, this.container.Resouce.HubMachinegunLocksite, this.GetType().Name + "_imageToRight");
            this.imageToRight.Hotspot.Center();
            this.imageToRight.Color.Red = 100;
            this.imageToRight.Color.Green = 150;
            this.imageToRight.Color.Blue = 255;

            this.imageToLeftLight = new Image(this.container.Screen, this.container.Resouce.HubMachinegunLocksiteLight, this.GetType().Name + "_imageToLeftLight");
            this.imageToLeftLight.Hotspot.Center();
            this.imageToLeftLight.BlendMode = BlendMode.Add;
            this.imageToLeftLight.Color.Red = 100;
            this.imageToLeftLight.Color.Green = 150;
            this.imageToLeftLight.Color.Blue = 255;
            this.imageToRightLight = new Image(this.container.Screen, this.container.Resouce.HubMachinegunLocksiteLight, this.GetType().Name + "_imageToRightLight");
            this.imageToRightLight.Hotspot.Center();
            this.imageToRightLight.BlendMode = BlendMode.Add;
            this.imageToRightLight.Color.Red = 100;
            this.imageToRightLight.Color.Green = 150;
            this.imageToRightLight.Color.Blue = 255;

            this.imageBack = new Image(this.container.Screen, this.container.Resouce.HubSniperBack, this.GetType().Name + "_imageBack");
            this.imageBack.Hotspot.Center();
            this.imageBack.Color.Red = 50;
            this.imageBack.Color.Green = 100;
            this.imageBack.Color.Blue = 200;
            // Subtractive blend, so the backdrop darkens what lies under the sight.
            this.imageBack.BlendMode = BlendMode.Sub;

            this.status = Status.Disible;
            this.statusCounter = new LimitCounter();
            this.shockScale = 0f;

            this.weaponDisableSeed = 0f;

            this.IsEnable = true;
        }

        //メソッド
        //========================================
        public void Initalize()
        {
            // Resets only size and visibility; rotateSpeed and the images' current rotation carry
            // over.
            this.shockScale = 0f;
            this.status = Status.Disible;
        }

        public void Fire(float x, float y, int shockCount)
        {
            this.status = Status.Active;

            // Each Fire adds 0.05 while the speed is below 0.4, so from 0 it reaches about 0.4
            // after eight Fires and stops growing.
            if (this.rotateSpeed < 0.4f) this.rotateSpeed += 0.05f;

            // Example: a shockCount of 6 gives 0.4. Ring alphas become 200 − 80 = 120 and 250 −
            // 100 = 150, and the scales become 1.4 and 2.32.
            this.shockScale = shockCount / 15f;

            // Each call moves the layers to the given point, and they stay there until the next
            // Fire or EmptyFire.
            this.imageToLeft.DrawArea.X = this.imageToLeftLight.DrawArea.X = x;
            this.imageToLeft.DrawArea.Y = this.imageToLeftLight.DrawArea.Y = y;

            this.imageToRight.DrawArea.X = this.imageToRightLight.DrawArea.X = x;
            this.imageToRight.DrawArea.Y = this.imageToRightLight.DrawArea.Y = y;

            this.imageBack.DrawArea.X = this.imageToRightLight.DrawArea.X = x;
            this.imageBack.DrawArea.Y = this.imageToRightLight.DrawArea.Y = y;
        }

        public void EmptyFire(float x, float y, bool isRotateStart)
        {
            this.status = Status.Active;
            // Without isRotateStart the current spin is kept, so an empty shot continues a spin
            // built up by earlier Fires.
            if(isRotateStart)this.rotateSpeed = 0.3f;

            // With no shock, the rings show at base size and full alpha.
            this.shockScale = 0f;

            this.imageToLeft.DrawArea.X = this.imageToLeftLight.DrawArea.X = x;
            this.imageToLeft.DrawArea.Y = this.imageToLeftLight.DrawArea.Y = y;

            this.imageToRight.DrawArea.X = this.imageToRightLight.DrawArea.X = x;
            this.imageToRight.DrawArea.Y = this.imageToRightLight.DrawArea.Y = y;

            this.imageBack.DrawArea.X = this.imageToRightLight.DrawArea.X = x;
            this.imageBack.DrawArea.Y = this.imageToRightLight.DrawArea.Y = y;
        }

        public void FireFinished()
        {
            this.status = Status.Out;
            // The fade lasts 30 counter steps, and spin and shockScale also decay by 5% per Update
            // meanwhile.
            this.statusCounter.Start(30);
        }

        public void Update()
        {
            if (this.status == Status.Disible) return;

            //回転
            if (this.status == Status.Active)
            {
                // Alpha falls linearly with shockScale: 0 gives 200 and 250, and 1 gives 0 for
                // both rings.
                this.imageToLeft.Color.Alpha = this.imageToLeftLight.Color.Alpha = 200 - (int)(this.shockScale * 200f);
                this.imageToRight.Color.Alpha = this.imageToRightLight.Color.Alpha = 250 - (int)(this.shockScale * 250f);

                //武器無効化に伴い状態変化
                if(!this.IsEnable)this.rotateSpeed *= 0.95f;
            }
            else if (this.status == Status.Out)
            {
                // The counter is ticked only while unfinished, and the tick that finishes it also
                // hides the sight.
                if (!this.statusCounter.IsFinish)
                {
                    this.statusCounter.Update();
                    if (this.statusCounter.IsFinish)
                    {
                        this.status = Status.Disible;
                    }
                }

                // At 5% decay per Update, after 30 Updates the spin is about 0.95^30 ≈ 0.21 of its
                // starting value.
                this.rotateSpeed *= 0.95f;
                this.shockScale *= 0.95f;

                // Alpha follows the counter's Ratio: 200 and 250 at Ratio 1, down to 0 at Ratio 0.
                this.imageToLeft.Color.Alpha = this.imageToLeftLight.Color.Alpha = (int)(this.statusCounter.Ratio * 200f);
                this.imageToRight.Color.Alpha = this.imageToRightLight.Color.Alpha = (int)(this.statusCounter.Ratio * 250f);
            }

            // Each glow copy takes its ring's rotation instead of turning on its own, so the two
            // never drift apart.
            this.imageToLeft.Rotate += this.rotateSpeed;
            this.imageToLeftLight.Rotate = this.imageToLeft.Rotate;

            this.imageToRight.Rotate -= this.rotateSpeed * 0.7f;
            this.imageToRightLight.Rotate = this.imageToRight.Rotate;

            // The left ring is 1 + shockScale and the right ring 2 + 0.8 × shockScale; at shock 0
            // they are 1 and 2.
            this.imageToLeft.Scale.X = this.imageToLeftLight.Scale.X = this.shockScale * 1f + 1f;
            this.imageToLeft.Scale.Y = this.imageToLeftLight.Scale.Y = this.shockScale * 1f + 1f;

            this.imageToRight.Scale.X = this.imageToRightLight.Scale.X = this.shockScale * 0.8f + 2f;
            this.imageToRight.Scale.Y = this.imageToRightLight.Scale.Y = this.shockScale * 0.8f + 2f;

            //武器無効化に伴い状態変化
            if (!this.IsEnable)
            {
                // With sin between −1 and 1, the colour stays between 130 and 170 red with no
                // green or blue. The 0.8 step per Update makes the pulse fast.
                this.weaponDisableSeed += 0.8f;

                int color = (int)((float)Math.Sin(this.weaponDisableSeed) * 20f) + 150;

                this.imageToLeft.Color.Red = color;
                this.imageToLeft.Color.Green = 0;
                this.imageToLeft.Color.Blue = 0;
                this.imageToRight.Color.Red = color;
                this.imageToRight.Color.Green = 0;
                this.imageToRight.Color.Blue = 0;
                this.imageToLeftLight.Color.Red = color;
                this.imageToLeftLight.Color.Green = 0;
                this.imageToLeftLight.Color.Blue = 0;
                this.imageToRightLight.Color.Red = color;
                this.imageToRightLight.Color.Green = 0;
                this.imageToRightLight.Color.Blue = 0;
                this.imageBack.Color.Red = color;
                this.imageBack.Color.Green = 0;
                this.imageBack.Color.Blue = 0;
            }
            else
            {
                // While enabled, the blue tint is restored every Update, which undoes any red left
                // from a disabled period.
                this.imageToLeft.Color.Red = 100;
                this.imageToLeft.Color.Green = 150;
                this.imageToLeft.Color.Blue = 255;
                this.imageToRight.Color.Red = 100;
                this.imageToRight.Color.Green = 150;
                this.imageToRight.Color.Blue = 255;
                this.imageToLeftLight.Color.Red = 100;
                this.imageToLeftLight.Color.Green = 150;
                this.imageToLeftLight.Color.Blue = 255;
                this.imageToRightLight.Color.Red = 100;
                this.imageToRightLight.Color.Green = 150;
                this.imageToRightLight.Color.Blue = 255;
                this.imageBack.Color.Red = 100;
                this.imageBack.Color.Green = 150;
                this.imageBack.Color.Blue = 255;
            }
        }

        public void Draw()
        {
            // The rings draw in both Active and Out; the glow copies draw only at GameGraphic_High
            // or above.
            if (this.status == Status.Disible) return;

            this.imageToLeft.Draw();
            this.imageToRight.Draw();

            if (this.container.Option.Data.GraphicLevel >= OptionManager.GameGraphic_High)
            {
                this.imageToLeftLight.Draw();
                this.imageToRightLight.Draw();
            }
        }

        public void DrawBack()
        {
            // The backdrop draws only while Active and at the high graphics level, so it vanishes
            // at once when FireFinished starts the fade.
            if(this.status == Status.Active && this.container.Option.Data.GraphicLevel >= OptionManager.GameGraphic_High)this.imageBack.Draw();
        }

        public void Unload()
        {
            this.imageToLeft.Unload();
            this.imageToLeftLight.Unload();
            this.imageToRight.Unload();
            this.imageToRightLight.Unload();
            this.imageBack.Unload();
        }
    }
}

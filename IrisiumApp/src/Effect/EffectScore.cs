/*
 * Score pop-ups that run through a timed state machine. Each EffectScore waits an optional number
 * of steps, enters over 8 steps, pulses for 30, exits over 8, and then sets IsFinish. Update only
 * advances its one LimitCounter and changes state when it finishes, and Draw derives scale and
 * alpha from the state and the counter. EffectScoreManager is a list that updates every entry,
 * removes finished ones, and draws the rest in list order.
 */
using System;
using System.Collections.Generic;
using Irisium;
using IrisiumApp.Container;
using IrisiumApp.Stage;
using Math = Irisium.Math;

namespace IrisiumApp.Effect
{
    /// <summary>
    /// 点数表示エフェクト
    /// </summary>
    public class EffectScore
    {
        /// <summary>
        /// Phases in the order they run. Entering each phase restarts statusCounter with that
        /// phase's own length.
        /// </summary>
        private enum Status
        {
            Wait,
            In,
            Active,
            Out,
        }

        private ImageChain image;
        private GameContainer container;

        private Status status;
        private LimitCounter statusCounter;

        public bool IsFinish
        {
            get;
            private set;
        }

        public EffectScore(GameContainer container, int imageIndex, float x, float y, int wait)
        {
            this.image = new ImageChain(container.Screen, container.ChainRender.EffectScore);
            this.image.Frame.Width = 128;
            this.image.Frame.Height = 32;
            // imageIndex picks which 128×32 frame of the EffectScore chain render is shown.
            this.image.Frame.Index = imageIndex;
            this.image.Hotspot.X = 64;
            this.image.Hotspot.Y = 16;
            this.image.DrawArea.X = x;
            this.image.DrawArea.Y = y;

            this.IsFinish = false;

            //出現までに時間を掛ける
            this.statusCounter = new LimitCounter();
            // A wait of zero skips Wait and starts the 8-step In phase at once. Any other value
            // becomes the length of the Wait phase.
            if (wait == 0)
            {
                this.status = Status.In;
                this.statusCounter.Start(8);
            }
            else
            {
                this.status = Status.Wait;
                this.statusCounter.Start(wait);
            }
        }

        public void Update(int frame)
        {
            switch (this.status)
            {
                case Status.Wait:
                    this.statusCounter.Update();
                    if(this.statusCounter.IsFinish == true)
                    {
                        this.status = Status.In;
                        this.statusCounter.Start(8);
                    }
                    break;
                case Status.In:
                    this.statusCounter.Update();
                    if (this.statusCounter.IsFinish == true)
                    {
                        this.status = Status.Active;
                        this.statusCounter.Start(30);
                    }
                    break;
                case Status.Active:
                    this.statusCounter.Update();
                    if (this.statusCounter.IsFinish == true)
                    {
                        this.status = Status.Out;
                        this.statusCounter.Start(8);
                    }
                    break;
                case Status.Out:
                    this.statusCounter.Update();
                    if (this.statusCounter.IsFinish == true)
                    {
                        // Once set, IsFinish stays true. The state remains Out, and the counter
                        // keeps updating until the manager removes the item.
                        IsFinish = true;
                    }
                    break;
                default:
                    break;
            }
        }

        public void Draw(int frame)
        {
            switch (this.status)
            {
                case Status.Wait:
                    return;
                case Status.In:
                    // The In formulas run from X scale 5.5, Y scale 0 and alpha 0 at Ratio 1 to X
                    // 0.5, Y 0.5 and alpha 150 at Ratio 0.
                    this.image.Scale.X = 5 * this.statusCounter.Ratio + 0.5f;
                    this.image.Scale.Y = 0.5f * (1 - this.statusCounter.Ratio);
                    this.image.Color.Alpha = (int)((1 - this.statusCounter.Ratio) * 150);
                    break;
                case Status.Active:
                    // Count is taken as radians, so alpha swings between 50 and 250 through
                    // sin(Count×2). Scale is held at 0.7 for this whole phase.
                    float value = (float)Math.Sin((this.statusCounter.Count * 2f));

                    this.image.Color.Alpha = 150 + (int)(value * 100);
                    this.image.Scale.X = 0.7f;
                    this.image.Scale.Y = 0.7f;
                    break;
                case Status.Out:
                    // Out mirrors In by swapping Ratio for 1 - Ratio. At Ratio 0 it gives X 5.5, Y
                    // 0 and alpha 0, which is where In starts.
                    this.image.Scale.X = 5 * (1 - this.statusCounter.Ratio) + 0.5f;
                    this.image.Scale.Y = 0.5f * (this.statusCounter.Ratio);
                    this.image.Color.Alpha = (int)(this.statusCounter.Ratio * 150);
                    break;
                default:
                    break;
            }
            this.image.Draw();
        }

        public void Unload()
        {

        }
    }

    /// <summary>
    /// 点数表示エフェクトの管理
    /// </summary>
    public class EffectScoreManager : List<EffectScore>
    {
         

        public void Update(int frame)
        {
            // Walking from the end lets Remove take the current item without shifting any entry
            // not yet visited.
            for (int i = this.Count - 1; i >= 0; --i)
            {
                EffectScore item = this[i];
                item.Update(frame);
                if (item.IsFinish == true)
                {
                    // Finished items are unloaded before removal. EffectScore.Unload is empty, so
                    // this call keeps the order in place without freeing anything.
                    item.Unload();
                    this.Remove(item);
                }
            }
        }

        /// <summary>
        /// Draw
        /// </summary>
        public void Draw(int frame)
        {
            // Entries are drawn in list order, so scores added later are drawn after earlier ones.
            foreach (EffectScore item in this)
            {
                item.Draw(frame);
            }
        }

        /// <summary>
        /// アンロード
        /// </summary>
        public void Unload()
        {
            // Every entry is unloaded, but none is removed from the list.
            foreach (EffectScore item in this)
            {
                item.Unload();
            }
        }
    }
}

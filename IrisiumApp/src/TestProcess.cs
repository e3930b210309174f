/*
 * Times drawing the same 500 sprites two ways: batched through one ImageChainRender, then as
 * separate Image draws. Created loads one sheet and builds both sets. Each Draw lays out both sets
 * in a 20-column grid with a per-sprite spin and times each pass with a StopWatchTimer. Every 30
 * frames it logs both times plus the chain renderer's report, and CatchLogMessage echoes each log
 * line to the console.
 */
using System;
using System.Collections.Generic;
using Irisium;

namespace IrisiumApp
{
    public class TestProcess : IScreenListener
    {
        /// <summary>
        /// Sprite count for both passes, also passed as the chain renderer's capacity.
        /// </summary>
        private const int TestMax = 500;
        ImageChainRender chainRender;
        ImageFileResource resouce;

        List<ImageChain> chains;
        List<Image> images;

        IScreen screen;

        StopWatchTimer timer;

        int frameCount;

        public TestProcess()
        {
        }

        /// <summary>
        /// 呼ばれるとき
        /// </summary>
        public void Created(IScreen screen)
        {
            this.screen = screen;
            frameCount = 0;

            resouce = new ImageFileResource(this.screen, "/Application/Resource/UnicornSavior/player.png");
            // One renderer, sized for TestMax chains, is shared by every chain and draws from the
            // same sheet as the plain images.
            chainRender = new ImageChainRender(this.screen, resouce, TestMax);

            chains = new List<ImageChain>();
            timer = new StopWatchTimer();

            for (int x = 0; x < TestMax; x++)
            {
                ImageChain chain = new ImageChain(this.screen, chainRender);
                // 128 px frames; Draw cycles Frame.Index through 0 to 3.
                chain.Frame.Width = 128;
                chain.Frame.Height = 128;
                chain.Hotspot.Center();
                chains.Add(chain);
            }

            //normal
            images = new List<Image>();
            for (int x = 0; x < TestMax; x++)
            {
                Image image = new Image(this.screen, resouce);
                image.Frame.Width = 128;
                image.Frame.Height = 128;
                image.Hotspot.Center();
                images.Add(image);
            }

            timer = new StopWatchTimer();
        }

        /// <summary>
        /// 閉じられるとき
        /// </summary>
        public void Closed()
        {

        }

        /// <summary>
        /// 描画する
        /// </summary>
        public void Draw()
        {
            frameCount++;

            timer.Start();
            // The renderer is cleared before queuing and drawn after, so the timed span covers
            // both the queuing and the batch draw.
            chainRender.Clear();
            for (int x = 0; x < TestMax; x++)
            {
                ImageChain chain = chains[x];
                chain.Frame.Index = x % 4;
                // x * PI + frameCount gives each sprite its own phase, and all of them advance 1
                // radian per frame.
                chain.Rotate = x * Irisium.Math.PI + frameCount;
                // Grid layout: for x = 45, column 5 gives X 250 and row 2 gives Y 90. 500 sprites
                // fill 25 rows.
                chain.DrawArea.X = 50 + 40 * (x % 20);
                chain.DrawArea.Y = 50 + 20 * (x / 20);
                chain.Draw();
            }
            chainRender.Draw();
            timer.Stop();
            // Logs on every 30th frame.
            if (frameCount % 30 == 0)
            {
                screen.Log.Debug("chain rander", timer.TotalTime.ToString());
                chainRender.Report();
            }


            // The second timed span covers only the per-image Draw calls, with no clear or flush
            // step.
            timer.Start();
            //normal
            for (int x = 0; x < TestMax; x++)
            {
                Image image = images[x];
                image.Frame.Index = x % 4;
                image.Rotate = x * Irisium.Math.PI + frameCount;
                image.DrawArea.X = 50 + 40 * (x % 20);
                image.DrawArea.Y = 50 + 20 * (x / 20);
                image.Draw();
            }
            timer.Stop();
            if (frameCount % 30 == 0)
            {
                screen.Log.Debug("normal render", timer.TotalTime.ToString());
            }
        }
        /// <summary>
        /// 更新する
        /// </summary>
        public void Update(int frame)
        {
        }

        /// <summary>
        /// ログ出力をCatchしてコンソール表示
        /// </summary>
        public void CatchLogMessage(string fullMessage, Irisium.LogLevel level, string Date, string sender, string message)
        {
            Console.Out.WriteLine(fullMessage);
        }
    }
}

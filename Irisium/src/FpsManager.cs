/*
 * Paces a loop to a frame cap and measures each frame. Sleep pads the time since the previous call
 * up to waitFpsTime milliseconds, then records the real frame length in nowMs and its rate in
 * nowFps.
 */
using System.Threading;
using System.Diagnostics;

namespace Irisium
{
    public class FpsManager
    {
        private Stopwatch stopwatch;
        private long prevFpsTime;
        private long waitFpsTime;

        private float nowFps;
        private float nowMs;

        public FpsManager()
        {
            stopwatch = new Stopwatch();
            stopwatch.Start();
            prevFpsTime = 0;
            // In integer division 1000 / 33 gives a 30 ms frame budget.
            SetUpperLimitFps(33);
        }

        public void Sleep()
        {
            long nowTime = stopwatch.ElapsedMilliseconds;
            long diff = nowTime - prevFpsTime;
            // Sleeps only when 0 < diff < waitFpsTime: a diff of 12 sleeps 18 ms, while a diff of
            // 0 or of 30 or more sleeps not at all.
            if (diff < waitFpsTime && waitFpsTime - diff < waitFpsTime)
            {
                Thread.Sleep((int)(waitFpsTime - diff));
            }
            nowTime = stopwatch.ElapsedMilliseconds;
            
            // A 30 ms frame gives about 33.3 fps; a zero-length frame reports 0 instead of
            // dividing by zero.
            if (nowTime - prevFpsTime > 0)
            {
               nowMs = nowTime - prevFpsTime;
               nowFps = 1000f / nowMs;
            }else
            {
                nowMs = nowTime - prevFpsTime;
                nowFps = 0;
            }
            prevFpsTime = nowTime;
        }

        private void SetUpperLimitFps(int LimitFps)
        {
            if (LimitFps > 0)
            {
                waitFpsTime = 1000 / LimitFps;
            }else
            {
                waitFpsTime = 0;
            }
        }
    }
}

/*
 * Lets a long loop yield to the next frame only once a time budget is spent. CheckTimeLimit
 * returns a completed task while less than the limit has passed since the last yield. Otherwise it
 * restarts the clock and returns NextFrameCaller's next-frame task.
 */
using System;
using System.Threading.Tasks;
using Assets.Telriren.UnityUtils.Architecture;
using Utils;

namespace Externals.Telriren.UnityUtils.Threading
{
    public class NextFrameTimeLimit
    {
        private readonly TimeSpan _timeLimit;
        private DateTime _time;
        /// <summary>
        /// 1/30 s is about 33 ms.
        /// </summary>
        private static readonly TimeSpan DefaultTimeLimit = TimeSpan.FromSeconds(1 / 30f);

        public NextFrameTimeLimit()
            : this(DefaultTimeLimit)
        {
        }

        public NextFrameTimeLimit(TimeSpan timeLimit)
        {
            _timeLimit = timeLimit;
        }

        public Task CheckTimeLimit()
        {
            // _time starts at DateTime.MinValue, so with this default limit the first call yields.
            if (DateTime.Now - _time < _timeLimit)
                return Task.CompletedTask;

            _time = DateTime.Now;

            return SelfCreatingSingleton<NextFrameCaller>.Instance.NextFrame();
        }
    }
}

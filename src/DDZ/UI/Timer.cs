using System.Collections.Generic;
using UnityEngine;

namespace DDZ.UI
{
    /// <summary>
    /// Delayed callbacks on frame time. GameMgr calls Update once a frame; a callback runs on the
    /// first Update at or after its delay.
    /// </summary>
    public static class Timer
    {
        private static readonly List<TimeEvent> events = new List<TimeEvent>();

        public static TimeEvent DelayCallBack(float delay, TimerCallBack callBack, params object[] callBackParams)
        {
            var timeEvent = new TimeEvent { endTime = Time.time + delay, callBack = callBack, callBackParams = callBackParams };
            events.Add(timeEvent);
            return timeEvent;
        }

        /// <summary>
        /// Cancels the timer; with callBack true its callback runs now instead of at its time.
        /// </summary>
        public static void DestroyTimer(TimeEvent timeEvent, bool callBack = false)
        {
            if (timeEvent == null || timeEvent.isDestroyed)
                return;
            timeEvent.isDestroyed = true;
            events.Remove(timeEvent);
            if (callBack)
                timeEvent.callBack?.Invoke(timeEvent.callBackParams);
        }

        public static void Update()
        {
            if (events.Count == 0)
                return;
            float now = Time.time;
            foreach (var timeEvent in events.ToArray())
            {
                if (timeEvent.isDestroyed || now < timeEvent.endTime)
                    continue;
                timeEvent.isDestroyed = true;
                events.Remove(timeEvent);
                timeEvent.callBack?.Invoke(timeEvent.callBackParams);
            }
        }
    }
}

/*
 * Keeps a Unity coroutine that yields this object suspended while Utils.GetServerNowTime is below
 * the given end time; MoveNext returns true to keep waiting.
 */
using UnityEngine;
using System.Collections;

namespace Fish
{
    public class WaitUntilServerTime : IEnumerator
    {
        public object Current
        {
            get { return null; }
        }
        public void Reset()
        {
        }

        private long serverEndTime;

        public WaitUntilServerTime(long endTime)
        {
            serverEndTime = endTime;
        }

        public bool MoveNext()
        {
            return Utils.GetServerNowTime() < serverEndTime;
        }
    }
}

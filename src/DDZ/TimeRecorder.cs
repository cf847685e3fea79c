using System;

namespace DDZ
{
    /// <summary>
    /// Start time of the running prompt search, for its duration log.
    /// </summary>
    public class TimeRecorder
    {
        public static DateTime startTime;
    }
}

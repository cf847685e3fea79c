/*
 * Provides a millisecond timestamp used to time the downloader's log lines, and the staging folder
 * for downloads under persistentDataPath.
 */
using UnityEngine;

namespace DDZ
{
    public static class DDZUtil
    {
        public static long ConvertDateTimeToLong(System.DateTime time) {
            System.DateTime startTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            long timeSec = (long)(time - startTime).TotalMilliseconds; // 相差毫秒数
            return timeSec;
        }

        public static string DownTempPath = Application.persistentDataPath + "/Temp";
    }
}

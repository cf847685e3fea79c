/*
 * LitJson targets for the status response: result holds code and an info string, which is JSON
 * again parsed into ShutDownHttpResultInfo.
 */
using UnityEngine;



namespace DDZ
{
    public class ShutDownHttpData
    {
        public ShutDownHttpResult result;
    }

    public class ShutDownHttpResult
    {
        public int code;
        public string info;

    }

    public class ShutDownHttpResultInfo
    {
        /// <summary>
        /// 停服结束时间
        /// </summary>
        public long open_time;

        /// <summary>
        /// 停服说明
        /// </summary>
        public string detail;

    }



}

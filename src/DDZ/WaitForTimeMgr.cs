/*
 * One lazily created shared instance that caches a WaitForSeconds for each distinct duration, so
 * coroutines can reuse an object instead of allocating one on every yield.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class WaitForTimeMgr 
    {
        private static WaitForTimeMgr _instance;
        /// <summary>
        /// Keys are compared by exact float equality, so 0.5f and a computed 0.5000001f get
        /// separate entries; entries are never removed.
        /// </summary>
        private Dictionary<float, WaitForSeconds> _dicWaitForSeconds = new Dictionary<float, WaitForSeconds>();

        public static WaitForTimeMgr Instance
        {
            get { return _instance ?? (_instance = new WaitForTimeMgr()); }
        }

        /// <summary>
        /// 获取yield用的WaitForSeconds对象
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public WaitForSeconds GetWaitForSeconds(float time)
        {
            // The first request for a duration creates the object, and later requests return that
            // same object.
            if (!_dicWaitForSeconds.ContainsKey(time))
            {
                _dicWaitForSeconds[time] = new WaitForSeconds(time);
            }
            return _dicWaitForSeconds[time];
        }
    }
}

/*
 * UnLoadRes updates the static preTime only when more than one real second has passed since it was
 * last set.
 */
using UnityEngine;

namespace DDZ.UI
{
    public class URLRawImageMgr
    {
        static float preTime = 1f;
        public static void UnLoadRes()
        {
            if (Time.realtimeSinceStartup - preTime > 1f)
            {
                preTime = Time.realtimeSinceStartup;
            }
        }
    }
}

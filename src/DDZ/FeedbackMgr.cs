/*
 * Declares an empty singleton whose only member is a no-argument constructor.
 */
using QFramework;
using UnityEngine;

namespace DDZ
{
    public class FeedbackMgr : Singleton<FeedbackMgr>
    {
        public FeedbackMgr()
        {
        }
    }
}

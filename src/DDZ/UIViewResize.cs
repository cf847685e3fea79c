/*
 * Runs GameCommon.liuhaiScaler on this RectTransform in Awake and on each ScreenAdjust event while
 * enabled. The returned value is kept in OldMove and passed into the next call.
 */
using UnityEngine;

namespace DDZ
{
    /// <summary>   
    /// UI刘海相关
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class UIViewResize : DDZMonoBehaviour
    {
        RectTransform recttran;
        /// <summary>
        /// Starts at 0 and carries the previous liuhaiScaler result forward.
        /// </summary>
        int OldMove;
        void Awake()
        {
            recttran = GetComponent<RectTransform>();
            resizecamera();
        }
        void OnEnable()
        {
            EventCenter.Instance.Register(EventID.ScreenAdjust, resizecamera);
        }
        void OnDisable()
        {
            EventCenter.Instance.Unregister(EventID.ScreenAdjust, resizecamera);
        }

        public void resizecamera()
        {
            OldMove = GameCommon.liuhaiScaler(recttran, OldMove);
        }
    }
}

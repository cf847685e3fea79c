/*
 * Runs GameCommon.liuhaiScaler on this RectTransform in Awake and on each ScreenAdjust event while
 * enabled. Each call's return value is stored and passed back in as OldMove.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace DDZ
{
    /// <summary>   
    /// UI刘海相关，普通(刘海是设计上的)
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class UIResizeNormal : DDZMonoBehaviour
    {
        RectTransform recttran;
        /// <summary>
        /// Starts at 0 and holds the previous liuhaiScaler result between calls.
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

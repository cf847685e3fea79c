/*
 * Called as an animation event to broadcast that the wildcard-confirm animation finished, tagged
 * with TiandilaiziManager's current LZAniType.
 */
using UnityEngine;

namespace DDZ.UI
{
    public class OnEventAniDoneWildCardConfirm : MonoBehaviour
    {
        /// <summary>
        /// 播放癞子确定的动画的时候
        /// </summary>
        public void WildCardConfirmAniDone()
        {
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_WILDCARD_CONFIRM_ANI_DONE, MonoSingleton<TiandilaiziManager>.Instance.LZAniType);
        }
    }
}

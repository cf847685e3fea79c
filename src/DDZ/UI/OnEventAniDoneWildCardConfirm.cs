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
            EventCenter.Instance.SendEvent(3061, MonoSingleton<TiandilaiziManager>.Instance.LZAniType);
        }
    }
}

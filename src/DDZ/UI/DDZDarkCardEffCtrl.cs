/*
 * Scales a dark-card effect's RectTransform to the current screen type. Awake fetches the
 * transform through UIRuntimeComponents, and Play, which needs that to have run first, picks the
 * scale.
 */
using UnityEngine;

namespace DDZ.UI
{
    public class DDZDarkCardEffCtrl : DDZMonoBehaviour
    {
        public RectTransform m_0_RectTransform;

        private Vector3 padScale = Vector3.one * 0.7f;
        private Vector3 speclialpadScale = Vector3.one * 0.6f;

        public void InitUi()
        {
            UIRuntimeComponents lUIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            lUIRuntimeComponents.Reset();

            m_0_RectTransform = lUIRuntimeComponents.CurrentObject() as RectTransform;
        }

        protected void Awake()
        {
            InitUi();
        }

        public void Play()
        {
            // Special pad is tested first, so a device that also counts as a pad screen gets 0.6
            // instead of 0.7. Any other screen goes back to full scale 1.
            if (GameCommon.IsSpecialPad())
            {
                m_0_RectTransform.localScale = speclialpadScale;
            }
            else
            {
                if (GameCommon.IsPadScreen())
                {
                    m_0_RectTransform.localScale = padScale;
                }
                else
                {
                    m_0_RectTransform.localScale = Vector3.one;
                }
            }
        }
    }
}

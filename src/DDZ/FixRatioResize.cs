/*
 * Scales this GameObject uniformly so that content laid out for aspect ratios between 167:94 and
 * 208:94 still fits when the screen falls outside that band. It rescales once in Start and again
 * on every ScreenAdjust event, and it listens for that event only while enabled.
 */
using UnityEngine;

namespace DDZ
{
    [RequireComponent(typeof(Transform))]
    public class FixRatioResize : DDZMonoBehaviour
    {
        private float designRatioMin = 167f / 94f;
        private float designRatioMax = 208f / 94f;

        float ratioScreen;
        void Start()
        {
            resizeSelf();
        }

        void OnEnable()
        {
            EventCenter.Instance.Register(EventID.ScreenAdjust, ScreenAdjust);
        }
        void OnDisable()
        {
            EventCenter.Instance.Unregister(EventID.ScreenAdjust, ScreenAdjust);
        }

        void ScreenAdjust()
        {
            resizeSelf();
        }

        /// <summary>
        /// 屏适配补丁
        /// </summary>
        public void resizeSelf()
        {
            try
            {
                ratioScreen = (Screen.width * 1f) / Screen.height;

                float _size = 1f;

                // A 4:3 screen (1.333) is narrower than the minimum (1.777), so the scale is 1.777
                // / 1.333 ≈ 1.33. A 2.5 screen is wider than the maximum (2.213), so the scale is
                // 2.5 / 2.213 ≈ 1.13. Any ratio inside the band keeps scale 1.
                if (ratioScreen < designRatioMin)
                {
                    _size = designRatioMin / ratioScreen;
                }
                else if (ratioScreen > designRatioMax)
                {
                    _size = ratioScreen / designRatioMax;
                }
                transform.localScale = new Vector3(_size, _size, _size);
            }
            catch (System.Exception e)
            {
                QDebug.LogError(e.Message);
            }
           
        }
    }
}

/*
 * Scales a RectTransform uniformly in X and Y by comparing its aspect ratio with its parent's
 * rect. It runs in Start and on each ScreenAdjust event while enabled.
 */
using UnityEngine;

namespace DDZ
{
    /// <summary>   
    /// UI刘海相关
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class UIViewFixRatioResize : DDZMonoBehaviour
    {
        RectTransform rectTrans;
        RectTransform parentTrans;
        float lastwidth;
        float lastheight;
        void Start()
        {
            resizeSelf();
            // resizeSelf must run first because it is what assigns parentTrans.
            lastwidth = parentTrans.rect.width;
            lastheight = parentTrans.rect.height;
        }

        void OnEnable()
        {
            EventCenter.Instance.Register(EventID.ScreenAdjust, resizeSelf);
        }
        void OnDisable()
        {
            EventCenter.Instance.Unregister(EventID.ScreenAdjust, resizeSelf);
        }

        public void resizeSelf()
        {
            if (rectTrans == null)
            {
                rectTrans = transform.GetComponent<RectTransform>();
            }
            if (parentTrans == null)
            {
                parentTrans = rectTrans.parent.GetComponent<RectTransform>();
            }
            // A zero height would make the aspect division meaningless. Returning leaves the
            // current scale as it is.
            if (parentTrans.rect.height == 0 || rectTrans.rect.height == 0)
            {
                return;
            }
            //计算父物体的长宽比例
            float parentAspect = parentTrans.rect.width / parentTrans.rect.height;
            //计算子物体的长宽比例
            float childAspect = rectTrans.rect.width / rectTrans.rect.height;
            //scale值默认为1
            float scale = 1;
            //如果父物体的长宽比大于子物体
            if (parentAspect >= childAspect)
            {
                if (parentTrans.rect.width < rectTrans.rect.width)
                {
                    // Example: a parent of 2000x1000 (2.0) and a child of 2200x1200 (1.833) give 1
                    // + 0.167 * 0.5 ≈ 1.08. With a child of 1600x900, the else branch gives 2000 /
                    // 1600 = 1.25.
                    scale = 1f + (parentAspect - childAspect) * 0.5f;
                }
                else
                {
                    scale = parentTrans.rect.width / rectTrans.rect.width;
                }
            }
            else
            {
                if (parentTrans.rect.height < rectTrans.rect.height)
                {
                    float childAspect1 = rectTrans.rect.height / rectTrans.rect.width;
                    float parentAspect1 = parentTrans.rect.height / parentTrans.rect.width;
                    // Example: a parent of 1000x1000 and a child of 1600x1200 give 1 + (1.0 -
                    // 0.75) * 2 = 1.5. With a child of 1600x900, the else branch gives 1000 / 900
                    // ≈ 1.11.
                    scale = 1f + (parentAspect1 - childAspect1) * 2f;
                }
                else
                {
                    scale = parentTrans.rect.height / rectTrans.rect.height;
                }
            }
            rectTrans.localScale = new Vector3(scale, scale, 1);
        }
    }
}

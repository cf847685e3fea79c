/*
 * Scales this RectTransform uniformly to fit its parent RectTransform by comparing the
 * width-to-height ratios of the two rects. Start fits once, and Update fits again whenever the
 * screen size differs from the stored values.
 */
using UnityEngine;

/// <summary>
/// 界面UI响应式适配
/// </summary>
public class InUIViewFixRatioResize : MonoBehaviour
{

    RectTransform rectTrans;
    RectTransform parentTrans;

    float lastwidth = 0f;
    float lastheight = 0f;

    // Use this for initialization
    void Start()
    {
        resizeSelf();
        // resizeSelf must run first, because it is what resolves parentTrans.
        lastwidth = parentTrans.rect.width;
        lastheight = parentTrans.rect.height;
        
    }
    
    // Update is called once per frame
    void Update()
    {
        ScreenAdjust();

    }

    //长xy重新修改
    //动态修改
    private void ScreenAdjust()
    {
        if (lastwidth != Screen.width || lastheight != Screen.height)
        {
            resizeSelf();
            lastwidth = Screen.width;
            lastheight = Screen.height;
        }
    }

    public void resizeSelf()
    {
        if (rectTrans == null)
        {
            rectTrans = transform.GetComponent<RectTransform>();
        }

        if (parentTrans == null)
        {
            parentTrans = rectTrans.transform.parent.GetComponent<RectTransform>();
        }

        // A zero-height parent would make ratio2 divide by zero, so nothing is scaled.
        if (parentTrans.rect.height == 0)
        {
            return;
        }

        float ratio = rectTrans.rect.width / rectTrans.rect.height;
        float ratio2 = parentTrans.rect.width / parentTrans.rect.height;
        if (rectTrans.rect.height == 0)
        {
            return;
        }
        float scale = 1f;
        //如果div_ratio_x/div_ratio_y >= ratio, 则设计屏幕坐标为限制，scale使用div_ratio_y会更加;
        if (ratio2 >= ratio)
        {
            if (parentTrans.rect.width < rectTrans.rect.width)
            {
                // For a narrower parent the scale follows the ratio gap instead; for example,
                // ratio2 1.8 and ratio 1.6 give 1 + 0.2 * 0.5 = 1.1.
                scale = 1f + (ratio2-ratio) * 0.5f;
            }
            else
            {
                // Example: a 1000x500 parent (ratio2 2.0) and an 800x500 child (1.6). The parent
                // is not narrower, so scale = 1000/800 = 1.25.
                scale = parentTrans.rect.width / rectTrans.rect.width;
            }
        }
        //如果div_ratio_x/div_ratio_y <= ratio, 则动态屏幕坐标为限制，scale使用div_ratio_x会更加;
        else
        {
            if (parentTrans.rect.height < rectTrans.rect.height)
            {
                float ratio3 = rectTrans.rect.height / rectTrans.rect.width;
                float ratio4 = parentTrans.rect.height / parentTrans.rect.width;
                // Example: an 800x400 child (ratio3 0.5) and a 600x360 parent (ratio4 0.6), where
                // the parent is shorter, give 1 + 0.1 * 2 = 1.2.
                scale = 1f + (ratio4 - ratio3) * 2;
            }
            else
            {
                scale = parentTrans.rect.height / rectTrans.rect.height;
            }
        }
        rectTrans.localScale = new Vector3(scale, scale, 1);
    }


}

/*
 * Scales its own RectTransform so the design background fills the canvas named main_canvas. It
 * first matches the canvas height, then matches the width instead if the canvas is relatively
 * wider. It runs once in Start, in edit mode as well.
 */
using UnityEngine;
using Spine.Unity;

namespace Fish
{
    [ExecuteInEditMode]
    public class UISpineAdapt : MonoBehaviour
    {
        //设计背景图
        private RectTransform bg;

        void Start()
        {
            bg = GetComponent<RectTransform>();
            Adapt();
        }

        void Adapt()
        {
            Canvas canvas = GameObject.Find("main_canvas").GetComponent<Canvas>();
            float cw = canvas.GetComponent<RectTransform>().rect.width;
            float ch = canvas.GetComponent<RectTransform>().rect.height;

            //这个background是人设计的,图片缩放，这个缩放比例一调整，图片资源就会只适应图的上方，拉长的部分就靠spine这边自己调整了，所以这里是对的
            float scale = ch / bg.sizeDelta.y;
            bg.localScale = new Vector3(scale, scale, 1);
            // For example, a 1136x640 canvas against a 960x640 background is the wider shape, so
            // the scale becomes 1136/960 ≈ 1.18 instead of 1.
            if (((cw / ch) > (bg.sizeDelta.x / bg.sizeDelta.y)))
            {
                float ratio = cw / bg.sizeDelta.x;
                bg.localScale = new Vector3(ratio, ratio, 1);
            }
        }
    }
}

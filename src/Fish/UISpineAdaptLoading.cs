/*
 * Picks the looping loading animation by screen aspect ratio once at Start. Ratios from 1.7 to 1.8
 * play main_start. Narrower screens play main_start_ipad and scale to the canvas height, and wider
 * screens play main_start_iPhoneX.
 */
using Spine.Unity;
using UnityEngine;

namespace Fish
{
    public class UISpineAdaptLoading : MonoBehaviour
    {
        private SkeletonGraphic spine;

        private void Start()
        {
            float cs = Screen.width / (float)Screen.height;
            spine = GetComponent<SkeletonGraphic>();
            if (cs >= 1.7f && cs <= 1.8f)
            {
                spine.AnimationState.SetAnimation(0, "main_start", true);
            }
            else if (cs < 1.7f) // ipad
            {
                spine.AnimationState.SetAnimation(0, "main_start_ipad", true);
                GameObject cg = GameObject.Find("/Canvas");
                Canvas canvas = cg.GetComponent<Canvas>();
                float screenHeight = canvas.GetComponent<RectTransform>().rect.height;
                // Scale is relative to a layout 640 units tall, so a canvas 768 high gives 1.2.
                float scale = screenHeight / 640;
                spine.transform.localScale = new Vector3(scale, scale, 1);
            }
            else
            {
                spine.AnimationState.SetAnimation(0, "main_start_iPhoneX", true);
            }
        }
    }
}

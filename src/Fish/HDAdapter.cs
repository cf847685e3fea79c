/*
 * Resizes a UI element laid out for a 1080-high reference so it fits a canvas whose scaler uses
 * another reference height. It reruns on Awake, Start and each CANVAS_CHANGE event, and in edit
 * mode too, where it can rewrite the edited object's anchors.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    [RequireComponent(typeof(RectTransform))]
    [ExecuteInEditMode]
    public class HDAdapter : MonoBehaviour
    {
        private void OnEnable()
        {
            EventCenter.Listen("CANVAS_CHANGE", OnCanvasChange);
        }
        private void OnDisable()
        {
            EventCenter.Ignore("CANVAS_CHANGE", OnCanvasChange);
        }

        private void Awake()
        {
            Adapt();
        }

        private void Start()
        {
            Adapt();
        }

        private void OnCanvasChange(object[] arr)
        {
            Adapt();
        }

        public void Adapt()
        {
            CanvasScaler scaler = GetComponentInParent<CanvasScaler>();
            if (scaler == null)
            {
                return;
            }
            if (scaler.referenceResolution.y == 1080f)
            {
                return;
            }
            RectTransform trans = GetComponent<RectTransform>();
            if (trans.anchorMin.x == 0.5f && trans.anchorMin.y == 0.5f &&
                   trans.anchorMax.x == 0.5f && trans.anchorMax.y == 0.5f)
            {
                // Centre-anchored elements are only shrunk, by 640/1080, about 0.593. Other anchor
                // layouts are left untouched.
                trans.localScale = new Vector3(640.0f / 1080, 640.0f / 1080, 1);
            }
            else if (trans.anchorMin.x == 0 && trans.anchorMin.y == 0 &&
                  trans.anchorMax.x == 1 && trans.anchorMax.y == 1)
            {
                // Stretched elements become centre-anchored, sized to the canvas times 1080/640
                // and then scaled by 640/1080, so they cover the canvas. A 1136 by 640 canvas
                // gives a 1917 by 1080 rect shown at 1136 by 640. Later calls find centred
                // anchors, so they only reapply the scale and never resize.
                Vector2 size = scaler.GetComponent<RectTransform>().sizeDelta;
                trans.anchorMin = new Vector2(0.5f, 0.5f);
                trans.anchorMax = new Vector2(0.5f, 0.5f);
                trans.sizeDelta = new Vector2(1080.0f / 640 * size.x, 1080.0f / 640 * size.y);
                trans.localScale = new Vector3(640.0f / 1080, 640.0f / 1080, 1);
            }
        }
    }
}

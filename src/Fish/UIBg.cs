/*
 * Scales a background RectTransform uniformly so it covers the whole screen. It rebuilds the
 * canvas size from the parent CanvasScaler's reference resolution and the screen aspect ratio.
 * Fill runs in Awake, in Start and on every canvas-change event, and also in edit mode.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// 背景图填充自适应
    /// </summary>
    [RequireComponent(typeof(RectTransform)), ExecuteInEditMode]
    public class UIBg : MonoBehaviour
    {
        void OnEnable()
        {
            EventCenter.Listen(Events.EVT_CANVAS_CHANGE, OnCanvasChange);
        }

        void OnDisable()
        {
            EventCenter.Ignore(Events.EVT_CANVAS_CHANGE, OnCanvasChange);
        }

        void Awake()
        {
            Fill();
        }

        void Start()
        {
            Fill();
        }

        void OnCanvasChange(object[] arr)
        {
            Fill();
        }

        public void Fill()
        {
            var scaler = GetComponentInParent<CanvasScaler>();
            if (scaler == null)
            {
                return;
            }

            var referenceResolution = scaler.referenceResolution;
            // The canvas grows along the wider dimension: reference 1136x640 (ratio 1.775) on a
            // 2436x1125 screen (ratio about 2.165) gives a canvas of about 1386x640.
            float rw = (float)Screen.width / Screen.height;      //设备尺寸比

            float canvasWidth = 0;
            float canvasHeight = 0;
            if (rw > referenceResolution.x / referenceResolution.y)       //设备更宽
            {
                canvasWidth = referenceResolution.y * rw;
                canvasHeight = referenceResolution.y;
            }
            else                                                          //设备更窄
            {
                canvasWidth = referenceResolution.x;
                canvasHeight = referenceResolution.x / rw;
            }

            Vector2 sizeDelta = GetComponent<RectTransform>().sizeDelta;
            float sdRatio = sizeDelta.x / sizeDelta.y;
            // Cover scaling: a 1136x640 image on that 1386x640 canvas is narrower than the screen,
            // so scale = 1386/1136, about 1.22, and the height overflows rather than leaving bars.
            float scale = rw > sdRatio ? (canvasWidth / sizeDelta.x) : (canvasHeight / sizeDelta.y);

            transform.localScale = new Vector3(scale, scale, 1f);
        }
    }
}

// Stand-in for UnityEngine.UI.CanvasScaler: the canvas's scale factor from the reference resolution.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
        /// <summary>
        /// Only ScaleWithScreenSize is named here, and any other value keeps scaleFactor; Unity
        /// also has ConstantPhysicalSize.
        /// </summary>
        public enum ScaleMode { ScaleWithScreenSize = 1 }
        public enum ScreenMatchMode { Expand = 1, Shrink }

        public ScaleMode uiScaleMode { get; set; }
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
        public ScreenMatchMode screenMatchMode { get; set; }
        public float matchWidthOrHeight { get; set; }
        public float scaleFactor { get; set; } = 1f;

        protected override void OnEnable() => Handle();
        protected virtual void Update() => Handle();

        protected virtual void Handle()
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null) return;
            float factor = scaleFactor;
            if (uiScaleMode == ScaleMode.ScaleWithScreenSize && referenceResolution.x > 0f && referenceResolution.y > 0f)
            {
                float w = Screen.width / referenceResolution.x, h = Screen.height / referenceResolution.y;
                factor = screenMatchMode == ScreenMatchMode.Expand ? Mathf.Min(w, h)
                    : screenMatchMode == ScreenMatchMode.Shrink ? Mathf.Max(w, h)
                    : Mathf.Pow(2f, Mathf.Lerp(Mathf.Log(w, 2f), Mathf.Log(h, 2f), matchWidthOrHeight));
            }
            canvas.scaleFactor = factor;
        }
    }
}

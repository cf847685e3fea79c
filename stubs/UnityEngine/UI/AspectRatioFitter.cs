// Stand-in for UnityEngine.UI.AspectRatioFitter: keeps its rect at an aspect ratio when the layout is rebuilt.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class AspectRatioFitter : UIBehaviour, ILayoutSelfController
    {
        /// <summary>
        /// Unity's enum also has FitInParent and EnvelopeParent, which this stub lacks.
        /// </summary>
        public enum AspectMode { WidthControlsHeight = 1, HeightControlsWidth }
        public AspectMode aspectMode { get; set; }
        public float aspectRatio { get; set; } = 1f;

        public virtual void SetLayoutHorizontal()
        {
            var rect = transform as RectTransform;
            if (rect == null || aspectRatio <= 0f) return;
            if (aspectMode == AspectMode.WidthControlsHeight) rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, rect.rect.width / aspectRatio);
            else if (aspectMode == AspectMode.HeightControlsWidth) rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, rect.rect.height * aspectRatio);
        }
        public virtual void SetLayoutVertical() { }
    }
}

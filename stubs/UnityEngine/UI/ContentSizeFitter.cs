// Stand-in for UnityEngine.UI.ContentSizeFitter: sizes its rect to the preferred size when the layout is rebuilt.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ContentSizeFitter : UIBehaviour, ILayoutSelfController
    {
        /// <summary>
        /// Unity also names PreferredSize; here only an unnamed value reaches the preferred-size
        /// branch.
        /// </summary>
        public enum FitMode { Unconstrained, MinSize }

        public FitMode horizontalFit { get; set; }
        public FitMode verticalFit { get; set; }

        void Fit(int axis)
        {
            var rect = transform as RectTransform;
            FitMode mode = axis == 0 ? horizontalFit : verticalFit;
            if (rect == null || mode == FitMode.Unconstrained) return;
            float size = mode == FitMode.MinSize
                ? (axis == 0 ? LayoutUtility.GetMinWidth(rect) : LayoutUtility.GetMinHeight(rect))
                : LayoutUtility.GetPreferredSize(rect, axis);
            rect.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, size);
        }
        public virtual void SetLayoutHorizontal() => Fit(0);
        public virtual void SetLayoutVertical() => Fit(1);
    }
}

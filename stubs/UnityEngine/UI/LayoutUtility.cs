// Stand-in for UnityEngine.UI.LayoutUtility: a rect's preferred size from its layout elements (highest priority
// wins, then the largest value); without any, its own size.
using System;

namespace UnityEngine.UI
{
    public static class LayoutUtility
    {
        /// <summary>
        /// With no layout element this stub returns the rect's width and ignores minWidth; Unity
        /// returns the larger of min and preferred width, else 0.
        /// </summary>
        public static float GetPreferredWidth(RectTransform rect) => GetLayoutProperty(rect, e => e.preferredWidth, rect.rect.width);
        public static float GetPreferredHeight(RectTransform rect) => GetLayoutProperty(rect, e => e.preferredHeight, rect.rect.height);
        public static float GetMinWidth(RectTransform rect) => GetLayoutProperty(rect, e => e.minWidth, 0f);
        public static float GetMinHeight(RectTransform rect) => GetLayoutProperty(rect, e => e.minHeight, 0f);
        public static float GetPreferredSize(RectTransform rect, int axis) => axis == 0 ? GetPreferredWidth(rect) : GetPreferredHeight(rect);

        public static float GetLayoutProperty(RectTransform rect, Func<ILayoutElement, float> property, float defaultValue)
        {
            if (rect == null) return 0f;
            float value = defaultValue;
            int priority = int.MinValue;
            foreach (Component c in rect.GetComponents<Component>())
            {
                if (!(c is ILayoutElement e) || (c is Behaviour b && !b.isActiveAndEnabled)) continue;
                float v = property(e);
                if (v < 0f) continue;
                if (e.layoutPriority > priority) { priority = e.layoutPriority; value = v; }
                else if (e.layoutPriority == priority && v > value) value = v;
            }
            return value;
        }
    }
}

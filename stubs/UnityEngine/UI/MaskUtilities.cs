// Stand-in for UnityEngine.UI.MaskUtilities: finds the masks above a graphic and tells masked children to recompute.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class MaskUtilities
    {
        public static void NotifyStencilStateChanged(Component mask)
        {
            foreach (Component c in mask.GetComponentsInChildren<Component>())
                if (c != mask && c is IMaskable m) m.RecalculateMasking();
        }
        public static void Notify2DMaskStateChanged(Component mask)
        {
            foreach (Component c in mask.GetComponentsInChildren<Component>())
                if (c != mask && c is IClippable m) m.RecalculateClipping();
        }
        public static RectMask2D GetRectMaskForClippable(IClippable clippable)
        {
            for (Transform t = clippable.gameObject.transform.parent; t != null; t = t.parent)
            {
                RectMask2D m = t.GetComponent<RectMask2D>();
                if (m != null && m.isActiveAndEnabled) return m;
            }
            return null;
        }
        public static void GetRectMasksForClip(RectMask2D clipper, List<RectMask2D> masks)
        {
            masks.Clear();
            for (Transform t = clipper.transform; t != null; t = t.parent)
            {
                RectMask2D m = t.GetComponent<RectMask2D>();
                if (m != null && m.isActiveAndEnabled) masks.Add(m);
            }
        }
        public static int GetStencilDepth(Transform transform, Transform stopAfter)
        {
            int depth = 0;
            for (Transform t = transform.parent; t != null && t != stopAfter; t = t.parent)
                if (t.GetComponent<Mask>() is Mask m && m.MaskEnabled()) depth++;
            return depth;
        }
        public static Transform FindRootSortOverrideCanvas(Transform start)
        {
            Transform found = null;
            for (Transform t = start; t != null; t = t.parent)
            {
                Canvas c = t.GetComponent<Canvas>();
                if (c != null) { found = t; if (c.overrideSorting) break; }
            }
            return found;
        }
    }
}

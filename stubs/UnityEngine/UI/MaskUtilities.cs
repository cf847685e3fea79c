// Stand-in for UnityEngine.UI.MaskUtilities: finds the masks above a graphic and tells masked children to recompute.
namespace UnityEngine.UI
{
    public class MaskUtilities
    {
        public static void NotifyStencilStateChanged(Component mask)
        {
            foreach (Component c in mask.GetComponentsInChildren<Component>())
                if (c != mask && c is IMaskable m) m.RecalculateMasking();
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
    }
}

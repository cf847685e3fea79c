// Stand-in for UnityEngine.UI.LayoutRebuilder: runs the layout controllers under a rect, children first.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot == null) return;
            for (int axis = 0; axis < 2; axis++) Rebuild(layoutRoot, axis);
        }

        static void Rebuild(Transform t, int axis)
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (Transform child in t) Rebuild(child, axis);
            var controllers = new List<ILayoutController>();
            foreach (Component c in t.GetComponents<Component>())
                if (c is ILayoutController lc && (!(c is Behaviour b) || b.isActiveAndEnabled)) controllers.Add(lc);
            foreach (ILayoutController lc in controllers)
            {
                if (lc is ILayoutElement e) { if (axis == 0) e.CalculateLayoutInputHorizontal(); else e.CalculateLayoutInputVertical(); }
            }
            // Self controllers size the rect first, then groups place the children in it.
            foreach (ILayoutController lc in controllers) if (lc is ILayoutSelfController) Set(lc, axis);
            foreach (ILayoutController lc in controllers) if (!(lc is ILayoutSelfController)) Set(lc, axis);
            foreach (ILayoutController lc in controllers) if (lc is ILayoutSelfController) Set(lc, axis);
        }

        static void Set(ILayoutController lc, int axis)
        {
            if (axis == 0) lc.SetLayoutHorizontal(); else lc.SetLayoutVertical();
        }

        /// <summary>The engine rebuilds at the end of the frame; here the rebuild runs on the next frame.</summary>
        public static void MarkLayoutForRebuild(RectTransform rect)
        {
            if (rect == null) return;
            Engine.NextFrame(() => { if (rect != null) ForceRebuildLayoutImmediate(rect); });
        }
    }
}

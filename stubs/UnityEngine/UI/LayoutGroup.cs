// Stand-in for UnityEngine.UI.LayoutGroup: places its children from their sizes when the layout is rebuilt.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour, ILayoutElement, ILayoutGroup
    {
        [SerializeField] protected RectOffset m_Padding = new RectOffset();
        [SerializeField] protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;
        protected Vector2 totalPreferred;

        public RectOffset padding { get => m_Padding; set => m_Padding = value; }
        public TextAnchor childAlignment { get => m_ChildAlignment; set => m_ChildAlignment = value; }
        protected RectTransform rectTransform => transform as RectTransform;

        protected List<RectTransform> rectChildren
        {
            get
            {
                // A fresh list is built on each get; Unity fills a cached list in
                // CalculateLayoutInputHorizontal and honours any ILayoutIgnorer, not only
                // LayoutElement.
                var list = new List<RectTransform>();
                foreach (Transform t in transform)
                {
                    if (!(t is RectTransform r) || !t.gameObject.activeInHierarchy) continue;
                    LayoutElement le = t.GetComponent<LayoutElement>();
                    if (le != null && le.enabled && le.ignoreLayout) continue;
                    list.Add(r);
                }
                return list;
            }
        }

        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        /// <summary>
        /// Only the padding here; Unity returns the total minimum size computed by the subclass.
        /// </summary>
        public virtual float minWidth => padding.horizontal;
        public virtual float preferredWidth => totalPreferred.x;
        public virtual float minHeight => padding.vertical;
        public virtual float preferredHeight => totalPreferred.y;
        public virtual int layoutPriority => 0;
        public abstract void SetLayoutHorizontal();
        public abstract void SetLayoutVertical();

        /// <summary>Puts a child at a distance from the top-left corner along an axis, with the given size.</summary>
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
        {
            if (rect == null) return;
            rect.anchorMin = new Vector2(0f, 1f);
            rect.anchorMax = new Vector2(0f, 1f);
            Vector2 sd = rect.sizeDelta;
            sd[axis] = size;
            rect.sizeDelta = sd;
            Vector2 p = rect.anchoredPosition;
            p[axis] = axis == 0 ? pos + size * rect.pivot.x : -pos - size * (1f - rect.pivot.y);
            rect.anchoredPosition = p;
        }
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos) => SetChildAlongAxis(rect, axis, pos, rect.sizeDelta[axis]);

        protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
        {
            float required = requiredSpaceWithoutPadding + (axis == 0 ? padding.horizontal : padding.vertical);
            float available = rectTransform.rect.size[axis];
            float surplus = available - required;
            int a = (int)childAlignment;
            float alignment = axis == 0 ? (a % 3) * 0.5f : (a / 3) * 0.5f;
            return (axis == 0 ? padding.left : padding.top) + surplus * alignment;
        }

        protected void SetDirty() => LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
        protected override void OnEnable() => SetDirty();
        /// <summary>
        /// Empty here; Unity marks the layout dirty when the rect's size changes.
        /// </summary>
        protected override void OnRectTransformDimensionsChange() { }
    }
}

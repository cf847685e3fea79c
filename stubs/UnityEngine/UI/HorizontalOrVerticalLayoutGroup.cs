// Stand-in for UnityEngine.UI.HorizontalOrVerticalLayoutGroup: children in a row or a column, with spacing.
namespace UnityEngine.UI
{
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
        public bool childForceExpandWidth { get; set; } = true;
        public bool childForceExpandHeight { get; set; } = true;
        public bool childControlWidth { get; set; } = true;
        public bool childControlHeight { get; set; } = true;
        public bool reverseArrangement { get; set; }

        float ChildSize(RectTransform child, int axis)
        {
            bool control = axis == 0 ? childControlWidth : childControlHeight;
            return control ? LayoutUtility.GetPreferredSize(child, axis) : child.sizeDelta[axis];
        }

        /// <summary>Lays the children out along the axis, or across it for the other axis.</summary>
        protected void SetChildrenAlongAxis(int axis, bool isVertical)
        {
            var children = rectChildren;
            if (reverseArrangement) children.Reverse();
            bool along = (axis == 1) == isVertical;
            float inner = rectTransform.rect.size[axis] - (axis == 0 ? padding.horizontal : padding.vertical);
            if (!along)
            {
                float max = 0f;
                foreach (RectTransform child in children)
                {
                    bool expand = axis == 0 ? childForceExpandWidth : childForceExpandHeight;
                    bool control = axis == 0 ? childControlWidth : childControlHeight;
                    float size = control && expand ? inner : ChildSize(child, axis);
                    max = Mathf.Max(max, size);
                    SetChildAlongAxis(child, axis, GetStartOffset(axis, size), size);
                }
                totalPreferred[axis] = max + (axis == 0 ? padding.horizontal : padding.vertical);
                return;
            }
            // Along the axis, children keep their preferred or current size; unlike Unity,
            // force-expand and flexible sizes never stretch them to fill the group.
            float total = 0f;
            foreach (RectTransform child in children) total += ChildSize(child, axis);
            total += spacing * Mathf.Max(0, children.Count - 1);
            totalPreferred[axis] = total + (axis == 0 ? padding.horizontal : padding.vertical);
            float pos = GetStartOffset(axis, total);
            foreach (RectTransform child in children)
            {
                float size = ChildSize(child, axis);
                SetChildAlongAxis(child, axis, pos, size);
                pos += size + spacing;
            }
        }
    }
}

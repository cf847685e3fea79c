// Stand-in for UnityEngine.UI.GridLayoutGroup: children in cells of one size, row by row or column by column.
namespace UnityEngine.UI
{
    public class GridLayoutGroup : LayoutGroup
    {
        /// <summary>
        /// Empty here; Unity names UpperLeft, UpperRight, LowerLeft and LowerRight (0 to 3), which
        /// Place reads as two bits.
        /// </summary>
        public enum Corner { }
        public enum Axis { Horizontal, Vertical }
        public enum Constraint { FixedColumnCount = 1, FixedRowCount }

        public Corner startCorner { get; set; }
        public Axis startAxis { get; set; }
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
        public Vector2 spacing { get; set; }
        public Constraint constraint { get; set; }
        public int constraintCount { get; set; } = 2;

        void Grid(int count, out int columns, out int rows)
        {
            float width = rectTransform.rect.width - padding.horizontal, height = rectTransform.rect.height - padding.vertical;
            if (constraint == Constraint.FixedColumnCount) { columns = constraintCount; rows = Mathf.CeilToInt(count / (float)columns); }
            else if (constraint == Constraint.FixedRowCount) { rows = constraintCount; columns = Mathf.CeilToInt(count / (float)rows); }
            else if (startAxis == Axis.Horizontal)
            {
                columns = Mathf.Max(1, Mathf.FloorToInt((width + spacing.x + 0.001f) / (cellSize.x + spacing.x)));
                rows = Mathf.CeilToInt(count / (float)columns);
            }
            else
            {
                rows = Mathf.Max(1, Mathf.FloorToInt((height + spacing.y + 0.001f) / (cellSize.y + spacing.y)));
                columns = Mathf.CeilToInt(count / (float)rows);
            }
            columns = Mathf.Max(1, columns); rows = Mathf.Max(1, rows);
        }

        public override void CalculateLayoutInputHorizontal()
        {
            Grid(rectChildren.Count, out int columns, out int rows);
            // Both sizes follow the current grid; for a flexible grid, Unity's preferred width
            // uses the rounded-up square root of the child count as the column count.
            totalPreferred = new Vector2(padding.horizontal + columns * cellSize.x + (columns - 1) * spacing.x,
                                         padding.vertical + rows * cellSize.y + (rows - 1) * spacing.y);
        }
        public override void CalculateLayoutInputVertical() => CalculateLayoutInputHorizontal();
        public override void SetLayoutHorizontal() => Place(0);
        public override void SetLayoutVertical() => Place(1);

        void Place(int axis)
        {
            var children = rectChildren;
            Grid(children.Count, out int columns, out int rows);
            CalculateLayoutInputHorizontal();
            float required = axis == 0 ? columns * cellSize.x + (columns - 1) * spacing.x : rows * cellSize.y + (rows - 1) * spacing.y;
            float start = GetStartOffset(axis, required);
            for (int i = 0; i < children.Count; i++)
            {
                int x = startAxis == Axis.Horizontal ? i % columns : i / rows;
                int y = startAxis == Axis.Horizontal ? i / columns : i % rows;
                if ((int)startCorner % 2 == 1) x = columns - 1 - x;
                if ((int)startCorner / 2 == 1) y = rows - 1 - y;
                float pos = axis == 0 ? x * (cellSize.x + spacing.x) : y * (cellSize.y + spacing.y);
                SetChildAlongAxis(children[i], axis, start + pos, cellSize[axis]);
            }
        }
    }
}

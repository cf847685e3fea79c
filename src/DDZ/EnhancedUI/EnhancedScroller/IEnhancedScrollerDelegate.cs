namespace DDZ.EnhancedUI.EnhancedScroller
{
    /// <summary>
    /// What a scroller asks of the one that owns its data: how many cells, how big each is, and the view of each.
    /// </summary>
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }
}

/*
 * Delegates that hand a cell view to handlers for visibility changes and recycling.
 */
namespace DDZ.EnhancedUI.EnhancedScroller
{
    public delegate void CellViewVisibilityChangedDelegate(EnhancedScrollerCellView cellView);
    public delegate void CellViewWillRecycleDelegate(EnhancedScrollerCellView cellView);
}

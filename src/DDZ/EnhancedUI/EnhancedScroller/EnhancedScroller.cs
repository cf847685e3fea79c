/*
 * Scroller event delegates. Each passes the scroller first, so one handler can serve several
 * scrollers, and the snap delegate also passes a cell index, a data index and the cell view.
 */
namespace DDZ.EnhancedUI.EnhancedScroller
{
    public delegate void ScrollerScrollingChangedDelegate(global::DDZ.EnhancedUI.EnhancedScroller.EnhancedScroller scroller, bool scrolling);
    public delegate void ScrollerSnappedDelegate(global::DDZ.EnhancedUI.EnhancedScroller.EnhancedScroller scroller, int cellIndex, int dataIndex, EnhancedScrollerCellView cellView);
    public delegate void ScrollerTweeningChangedDelegate(global::DDZ.EnhancedUI.EnhancedScroller.EnhancedScroller scroller, bool tweening);
}

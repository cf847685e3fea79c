/*
 * Scroll delegate that passes the scroller, a Vector2 value and a float scroll position.
 */
using UnityEngine;

namespace DDZ.EnhancedUI.EnhancedScroller
{
    public delegate void ScrollerScrolledDelegate(global::DDZ.EnhancedUI.EnhancedScroller.EnhancedScroller scroller, Vector2 val, float scrollPosition);
}

/*
 * Declares an empty scroller cell view class with no members.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    public class UICandyTaskDataItem : EnhancedScrollerCellView
    {
    }
}

/*
 * Cell view type for the rule table's header row; it adds no behavior.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;


namespace DDZ.UI
{
	public class RuleTableHeadItemView : EnhancedScrollerCellView
	{

	}
}

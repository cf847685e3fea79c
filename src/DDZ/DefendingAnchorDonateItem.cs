/*
 * Drives one selectable row in a donation-time list. SetData fills the label, stores the row index
 * and the click callback, and shows the "select" marker when that index equals the static
 * DefendingAnchorDnoateList._curSelectIndex. A click reports the stored index back through the
 * callback.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
	/// <summary>
	/// 防守锚捐赠选项
	/// </summary>
	public class DefendingAnchorDonateItem : EnhancedScrollerCellView
	{
		Text time;
		UISoundButton button;
		GameObject select;
		int _index;
		Action<int> _cal;

		bool isInit;
		void InitUI()
		{
			if (isInit)
			{
				return;
			}
			time = transform.Find("time").GetComponent<Text>();
			select = transform.Find("select").gameObject;
			button = transform.GetComponent<UISoundButton>();
			// Clears existing listeners so that the button starts with ClickCal as its one handler
			// from this script.
			button.RemoveAllListeners();
			button.AddListener(ClickCal);
			isInit = true;
		}

		public override void RefreshCellView()
		{
			base.RefreshCellView();
			// Re-checks the shared static selection, so a recycled cell follows the current choice
			// rather than the one it had when it was filled.
			select.SetActiveEx(_index == DefendingAnchorDnoateList._curSelectIndex);
		}


		public void SetData(int index,string text,Action<int> clickIndexAction)
		{
			InitUI();
			time.text = text;
			_index = index;
			select.SetActiveEx(_index == DefendingAnchorDnoateList._curSelectIndex);
			_cal = clickIndexAction;
		}

		void ClickCal()
		{
			_cal?.Invoke(_index);
		}


	}
}

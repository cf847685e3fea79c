/*
 * Makes one tab button. A click reports the tab type given in SetUIData to the given callback, and
 * SetIsSeletUI shows or hides the child "image" as the selected marker.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
	/// <summary>
	/// DefendingAnchorTabButton
	/// </summary>
	public class DefendingAnchorTabButton : DDZMonoBehaviour
	{
		Image _IsSelectImage;
		UISoundButton _clickutton;

		bool _isinit;
		DefendingAnchorRankType _tabType;
		Action<DefendingAnchorRankType> _cal;
		/// <summary>
		/// Must run before SetIsSeletUI, which uses the image found here. The click listener is
		/// attached once, guarded by _isinit.
		/// </summary>
		public void InitUI()
		{
			if (_isinit)
			{
				return;
			}
			_IsSelectImage = transform.Find("image").GetComponent<Image>();
			_clickutton = transform.GetComponent<UISoundButton>();
			ReghistUIEvent();
			_isinit = true;
		}

		public void SetUIData(DefendingAnchorRankType tab,Action<DefendingAnchorRankType> cal)
		{
			_tabType = tab;
			_cal = cal;
		}

		public void SetIsSeletUI(bool isSelet)
		{
			_IsSelectImage.enabled = isSelet;
		}

		void ReghistUIEvent()
		{
			_clickutton.AddListener(ClickCal);
		}

		void ClickCal()
		{
			_cal?.Invoke(_tabType);
		}
	}
}

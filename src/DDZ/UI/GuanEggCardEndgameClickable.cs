/*
 * Selectable variant of GuanEggCardEndGameOrdinary with its own _selected flag. SetSelected tweens
 * the card 20 units up or down and broadcasts Poker_State_Changed. The gray display merges a
 * selecting flag with a cant-afford flag driven by the GE_CantAffordBtn_Show_Change event. Both
 * event subscriptions exist only between OnEnable and OnDisable. The remaining methods switch
 * which tag and pei color images are visible and size _suoPaiTag to a card count.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace DDZ.UI
{
	public class GuanEggCardEndgameClickable : GuanEggCardEndGameOrdinary
	{
		private bool _selecting;
		private bool _selected;
		private bool _isShowCommonGray;
		private bool _isShowCantAffordGray;

		public void SetSelecting(bool selecting)
		{
			_selecting = selecting;
			SetCardGray(selecting);
		}

		public bool IsSelecting()
		{
			return _selecting;
		}

		private Vector3 SELECTED_POS = new Vector3(0, 20, 0);

		/// <summary>
		/// Repeated calls with an unchanged state, or with ani false, only snap the position and
		/// raise no event. Selecting sends the event after the 0.15s tween; deselecting sends it
		/// immediately.
		/// </summary>
		public void SetSelected(bool selected, bool ani = true)
		{
			var isDiff = _selected != selected;
			_selected = selected;
			if (ani && isDiff)
			{
				_rectTrans.DOKill();
				if (selected == true)
				{
					_rectTrans.localPosition = Vector3.zero;
					_rectTrans.DOLocalMove(SELECTED_POS, 0.15f).onComplete = () =>
					{
						EventCenter.Instance.SendEvent(CommonEvent.Poker_State_Changed);
					};
				}
				else
				{
					_rectTrans.localPosition = SELECTED_POS;
					_rectTrans.DOLocalMove(Vector3.zero, 0.15f);
					EventCenter.Instance.SendEvent(CommonEvent.Poker_State_Changed);
				}
			}
			else
			{
				_rectTrans.localPosition = selected ? SELECTED_POS : Vector3.zero;
			}
		}

		public bool IsSelected()
		{
			return _selected;
		}

		/// <summary>
		/// 默认置灰(选中等)
		/// </summary>
		/// <param name="gray"></param>
		public void SetCardGray(bool gray)
		{
			_isShowCommonGray = gray;
			SetGray();
		}

		/// <summary>
		/// 设置是否显示灰色(判断规则等)
		/// </summary>
		private void SetGray()
		{
			// Example: with both flags set the overlay is white; SetSelecting(false) re-runs this
			// and switches the overlay to _cantAffordGrayColor instead of hiding it.
			bool enableGray = _isShowCommonGray || _isShowCantAffordGray;
			_gray.SetTransActive(enableGray);
			if (enableGray)
			{
				if (_isShowCommonGray)
				{
					_grayImage.color = Color.white;
				}
				else if (_isShowCantAffordGray)
				{
					_grayImage.color = _cantAffordGrayColor;
				}
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			_isShowCommonGray = false;
			_isShowCantAffordGray = false;
			// Applies the just-cleared flags, so a re-enabled card does not keep the gray overlay
			// it had before it was disabled.
			SetGray();
			EventCenter.Instance.Register(CommonEvent.Calculate_Score, OnClickPassBtn);
			EventCenter.Instance.Register(CommonEvent.GE_CantAffordBtn_Show_Change, OnCantAffordBtnShowChange);
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			_isShowCommonGray = false;
			_isShowCantAffordGray = false;

			EventCenter.Instance.Unregister(CommonEvent.Calculate_Score, OnClickPassBtn);
			EventCenter.Instance.Unregister(CommonEvent.GE_CantAffordBtn_Show_Change, OnCantAffordBtnShowChange);
		}

		private void OnClickPassBtn()
		{
			SetSelected(false);
		}

		private void OnCantAffordBtnShowChange(int show)
		{
			// show == 1 turns the cant-afford gray on; any other value turns it off.
			_isShowCantAffordGray = (show == 1);
			SetGray();
		}

		/// <summary>
		/// Either way, _jiTag and _imgNormalColorS are hidden; isFromFengRenPei chooses whether
		/// _peiColorBig or _imgNormalColorL is the one left visible.
		/// </summary>
		public void SetSelectGroupsCardState(bool isFromFengRenPei)
		{
			if (isFromFengRenPei)
			{
				_imgNormalColorS.gameObject.SetActiveEx(false);
				_imgNormalColorL.gameObject.SetActiveEx(false);
				_jiTag.gameObject.SetActiveEx(false);

				_peiColorSmall.gameObject.SetActiveEx(false);
				_peiColorBig.gameObject.SetActiveEx(true);
			}
			else
			{
				_peiColorSmall.gameObject.SetActiveEx(false);
				_peiColorBig.gameObject.SetActiveEx(false);
				_jiTag.gameObject.SetActiveEx(false);

				_imgNormalColorS.gameObject.SetActiveEx(false);
				_imgNormalColorL.gameObject.SetActiveEx(true);
			}
		}

		/// <summary>
		/// Hides every color image, _jiTipTag and _jiTag, leaving _jiTipText as the only one of
		/// these shown.
		/// </summary>
		public void SetJiPaiShow()
		{
			_imgNormalColorS.SetActiveEx(false);
			_imgNormalColorL.SetActiveEx(false);
			_peiColorSmall.SetActiveEx(false);
			_peiColorBig.SetActiveEx(false);

			_jiTipTag.SetActiveEx(false);
			_jiTipText.SetActiveEx(true);

			_jiTag.gameObject.SetActiveEx(false);
		}

		public void ShowSuoPaiTag(int cardCount, string str)
		{
			this._suoPaiTag.SetActiveEx(true);
			// Width is fixed at 120 and height grows by 45 per card beyond the first: cardCount 3
			// gives 131 + 2 * 45 = 221.
			this._suoPaiTag.GetComponent<RectTransform>().sizeDelta = new Vector2(120, 131 + (cardCount - 1) * 45);
			_suoPaiTagText.text = str;
		}
	}
}

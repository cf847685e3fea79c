/*
 * A card that can be selected, subclassing GDYCardEndGameOrdinary and using that class's
 * _rectTrans, _gray, _grayImage and _cantAffordGrayColor. Selecting a card raises it by 20 units,
 * and effect events are sent on select and deselect. Two independent reasons can gray the card,
 * and SetGray combines them. While enabled, it listens for the pass-button event to drop its
 * selection and for the event that toggles the cannot-afford gray.
 */
using DG.Tweening;
using UnityEngine;

namespace DDZ.UI
{
	public class GDYCardEndgameClickable : GDYCardEndGameOrdinary
	{
		/// <summary>
		/// 选牌
		/// </summary>
		private bool _selecting;
		/// <summary>
		/// 已选择
		/// </summary>
		private bool _selected;
		/// <summary>
		/// 是否可点击
		/// </summary>
		private bool _canClick = true;
		/// <summary>
		/// The common gray comes from SetCardGray and SetSelecting. The cannot-afford gray comes
		/// from the event handler. Either one shows the overlay.
		/// </summary>
		private bool _isShowCommonGray;
		private bool _isShowCantAffordGray;
		/// <summary>
		/// 特效点
		/// </summary>
		public Transform EffPos;
		/// <summary>
		/// 选牌位置
		/// </summary>
		private Vector3 SELECTED_POS = new Vector3(0, 20, 0);
		/// <summary>
		/// 出牌结束位置
		/// </summary>
		private Vector3 DOWNEND_POS = new Vector3(0, -3, 0);

		/// <summary>
		/// Setting the selecting state also sets the common gray to the same value.
		/// </summary>
		public void SetSelecting(bool selecting)
		{
			_selecting = selecting;
			SetCardGray(selecting);
		}
		public bool IsSelecting()
		{
			return _selecting;
		}
		public void SetCanClick(bool state)
		{
			_canClick = state;
		}
		public bool IsCanClick()
		{
			return _canClick;
		}
		/// <summary>
		/// 设置选中状态时的 动画表现
		/// </summary>
		public void SetSelected(bool selected, bool ani = true)
		{
			// The card animates only when ani is true and the state actually changes. Otherwise it
			// snaps straight to the raised or rest position.
			var changed = _selected != selected;
			_selected = selected;
			if (ani && changed)
			{
				_rectTrans.DOKill();
				if (selected)
				{
					_rectTrans.localPosition = Vector3.zero;
					_rectTrans.DOLocalMove(SELECTED_POS, 0.15f).onComplete = () =>
					{
						if (EffPos == null)
						{
							EffPos = _rectTrans.Find("EffPos").transform;
						}
						// When selecting, the effect event is sent only after the 0.15s rise
						// finishes. When deselecting, it is sent at once.
						EventCenter.Instance.SendEvent(UIEventType.UI_SELECT_CARD_TYPE_EFF);
					};
				}
				// 取消选择
				else
				{
					_rectTrans.localPosition = SELECTED_POS;
					_rectTrans.DOLocalMove(Vector3.zero, 0.15f);
					EventCenter.Instance.SendEvent(UIEventType.UI_SELECT_CARD_TYPE_EFF);
				}
			}
			else
			{
				_rectTrans.localPosition = selected ? SELECTED_POS : Vector3.zero;
			}
		}
		public void SetBaseCardAniInitShow()
		{
			_rectTrans.localPosition = SELECTED_POS;
			base.transform.Find("Panel").SetTransActive(true);
		}
		/// <summary>
		/// After a 1.1s delay, the card drops from the raised spot to y -3 over 0.22s (linear),
		/// settles at zero over 0.2s, and then clears _selected without animating.
		/// </summary>
		public void SetBaseCardDownAni()
		{
			_rectTrans.DOKill();
			_rectTrans.localPosition = SELECTED_POS;
			_rectTrans.DOLocalMove(DOWNEND_POS, 0.22f).SetDelay(1.1f).SetEase(Ease.Linear).onComplete = () =>
			{
				_rectTrans.DOLocalMove(Vector3.zero, 0.2f).onComplete = () =>
				{
					SetSelected(false, false);
				};
			};
		}
		public bool IsSelected()
		{
			return _selected;
		}
		public void SetCardGray(bool gray)
		{
			this._isShowCommonGray = gray;
			SetGray();
		}
		private void SetGray()
		{
			// If both flags are set, the common gray wins and the overlay is white. The
			// cannot-afford color is used only when that flag is the sole reason.
			var a = _isShowCommonGray || _isShowCantAffordGray;
			_gray.SetTransActive(a);
			if (a)
			{
				if (_isShowCommonGray)
				{
					this._grayImage.color = Color.white;
				}
				else if (_isShowCantAffordGray)
				{
					this._grayImage.color = base._cantAffordGrayColor;
				}
			}
		}
		protected override void OnEnable()
		{
			base.OnEnable();
			// Both gray flags are reset on enable and on disable. Only enable calls SetGray to
			// apply the reset.
			_isShowCommonGray = false;
			_isShowCantAffordGray = false;
			SetGray();
			EventCenter.Instance.Register(UIEventType.UI_TABLE_CLICK_PASS_BTN, new EventCenter.EventNoneHandler(OnClickPassBtn));
			EventCenter.Instance.Register(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, new EventCenter.EventIntHandler(OnCantAffordBtnShowChange));
		}
		protected override void OnDisable()
		{
			_isShowCommonGray = false;
			_isShowCantAffordGray = false;
			EventCenter.Instance.Unregister(UIEventType.UI_TABLE_CLICK_PASS_BTN, new EventCenter.EventNoneHandler(OnClickPassBtn));
			EventCenter.Instance.Unregister(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, new EventCenter.EventIntHandler(OnCantAffordBtnShowChange));
			base.OnDisable();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
		}
		private void OnClickPassBtn() // 逻辑：要不起　或　出牌　后，　都会收到这个事件
		{
			SetSelected(false);
		}
		private void OnCantAffordBtnShowChange(int show)
		{
			// Only the value 1 turns the cannot-afford gray on. Any other value turns it off.
			_isShowCantAffordGray = show == 1;
			SetGray();
		}
	}

}

/*
 * Adds selection behaviour to a card view from GoFastCardEndGameOrdinary. SetSelected raises the
 * card 20 units with a short tween and broadcasts Poker_State_Changed, and SetBaseCardDownAni
 * lowers a raised card back into place. SetGray combines two flags to decide the gray display.
 * While enabled, the card listens for Calculate_Score and deselects itself when it arrives.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace DDZ.UI
{
	public class GoFastCardEndgameClickable : GoFastCardEndGameOrdinary
	{
		private bool _selecting;
		private bool _canClick = true;
		private bool _isShowCommonGray;
		private bool _isShowCantAffordGray;

		public Transform EffPos;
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
		/// Local offset of a raised card; DOWNEND_POS sits slightly below rest, so the drop
		/// animation dips before settling.
		/// </summary>
		private Vector3 SELECTED_POS = new Vector3(0, 20, 0);
		private Vector3 DOWNEND_POS = new Vector3(0, -3, 0);

		/// <summary>
		/// Animates only when ani is true and the state actually changes; otherwise it snaps to the
		/// matching position and sends no event. Selecting sends Poker_State_Changed after the
		/// 0.15s rise and resolves EffPos from the EffPos child; deselecting sends it at once.
		/// DOKill and the explicit start position stop a reversed tween from starting midway.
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
						if (EffPos == null)
						{
							EffPos = _rectTrans.Find("EffPos").transform;
						}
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

		public void SetBaseCardAniInitShow()
		{
			_rectTrans.localPosition = SELECTED_POS;
			var panel = transform.Find("Panel");
			panel.SetTransActive(true);
		}

		/// <summary>
		/// Holds the card raised for 1.1s, drops it linearly to DOWNEND_POS in 0.22s, eases it to
		/// rest in 0.2s, and finally clears the selected flag through SetSelected(false, false),
		/// which sends no event.
		/// </summary>
		public void SetBaseCardDownAni()
		{
			_rectTrans.DOKill();
			_rectTrans.localPosition = SELECTED_POS;
			_rectTrans.DOLocalMove(DOWNEND_POS, 0.22f).SetDelay(1.1f).SetEase(Ease.Linear).onComplete = () =>
			{
				_rectTrans.DOLocalMove(Vector3.zero, 0.20f).onComplete = () =>
				{
					SetSelected(false, false);
				};
			};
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
			// The common gray outranks the cant-afford tint: white when selecting, and
			// _cantAffordGrayColor only when that flag alone is set.
			bool enableGray = _isShowCommonGray || _isShowCantAffordGray;

			this._gray.SetTransActive(enableGray);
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
			// Paired with the Unregister in OnDisable, so a disabled card ignores Calculate_Score.
			EventCenter.Instance.Register(CommonEvent.Calculate_Score, OnClickPassBtn);
		}

		protected override void OnDisable()
		{
			_isShowCommonGray = false;
			_isShowCantAffordGray = false;
			EventCenter.Instance.Unregister(CommonEvent.Calculate_Score, OnClickPassBtn);
			base.OnDisable();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
		}

		private void OnClickPassBtn()
		{
			SetSelected(false);
		}
	}
}

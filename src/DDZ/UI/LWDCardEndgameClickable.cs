/*
 * Adds selection to an end-game card: a selected card is raised 20 units with a DOTween move, and
 * each animated change sends a select-effect event. Two grey flags, the common grey that follows
 * selecting and the cant-afford grey driven by an event, are merged by SetGray into one overlay.
 * While enabled, the card listens for the pass button, the cant-afford button and theme changes.
 */
using DG.Tweening;
using QFramework;
using UnityEngine.UI;

namespace DDZ.UI
{
    using UnityEngine;

    /// <summary>
    /// 点选选状态牌
    /// </summary>
    public class LWDCardEndgameClickable : LWDCardEndGameOrdinary
    {
        /// <summary>
        /// This is the raised offset of a selected card; DOWNEND_POS is a small dip below rest used
        /// by the settle animation.
        /// </summary>
        private Vector3 SELECTED_POS = new Vector3(0, 20, 0);

        private Vector3 DOWNEND_POS = new Vector3(0, -3, 0);

        /// <summary>
        /// 选中状态
        /// </summary>
        private bool _selecting = false;

        /// <summary>
        /// 选中状态
        /// </summary>
        private bool _selected = false;


        /// <summary>
        /// 普通牌灰色
        /// </summary>
        private bool _isShowCommonGray = false;


        /// <summary>
        /// 操作按钮显示变灰 false-不显示 true-显示
        /// </summary>
        private bool _isShowCantAffordGray = false;

        public void SetSelecting(bool selecting)
        {
            _selecting = selecting;
            SetCardGray(selecting);
        }

        public bool IsSelecting()
        {
            return _selecting;
        }

        /// <summary>
        /// Only a real change of state animates. The tween starts from a fixed spot, not the
        /// current one, so an interrupted move snaps to it before replaying. Selecting sends the
        /// effect event when the rise ends, while deselecting sends it at once. Without animation
        /// the card snaps into place and no event is sent.
        /// </summary>
        public void SetSelected(bool selected, bool ani = true)
        {
            bool change = _selected != selected;
            _selected = selected;

            if (ani && change)
            {
                _rectTrans.DOKill();
                if (selected)
                {
                    _rectTrans.localPosition = Vector3.zero;
                    _rectTrans.DOLocalMove(SELECTED_POS, 0.15f).onComplete += () =>
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_SELECT_CARD_TYPE_EFF);
                    };
                }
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
            transform.Find("Panel").SetTransActive(true);
        }

        public void SetBaseCardDownAni()
        {
            _rectTrans.DOKill();
            _rectTrans.localPosition = SELECTED_POS;
            // The card holds at the raised spot for 1.1 s, falls linearly to -3 in 0.22 s, returns
            // to rest in 0.2 s, then clears the flag without animation or event.
            _rectTrans.DOLocalMove(DOWNEND_POS, 0.22f).SetDelay(1.1f).SetEase(Ease.Linear).onComplete += () =>
            {
                _rectTrans.DOLocalMove(Vector3.zero, 0.2f).onComplete += () => { SetSelected(false, false); };
            };
        }

        public bool IsSelected()
        {
            return _selected;
        }

        /// <summary>
        /// 设置牌灰色
        /// </summary>
        /// <param name="gray"></param>
        public void SetCardGray(bool gray)
        {
            // 设置牌灰色
            _isShowCommonGray = gray;
            SetGray();
        }

        /// <summary>
        /// 设置分牌置灰
        /// </summary>
        private void SetGray()
        {
            // Common grey takes priority and shows a white tint; cant-afford grey on its own uses
            // _cantAffordGrayColor.
            bool isGray = _isShowCommonGray || _isShowCantAffordGray;
            _gray.SetTransActive(isGray);
            if (isGray)
            {
                // 普通灰色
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

        private void OnEnable()
        {
            // Both grey flags are reset on enable and disable, so a card taken from a pool starts
            // with no grey state, and the overlay follows them.
            _isShowCommonGray = false;
            _isShowCantAffordGray = false;
            SetGray();
            EventCenter.Instance.Register(UIEventType.UI_TABLE_CLICK_PASS_BTN, OnClickPassBtn);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, OnCantAffordBtnShowChange);
            EventCenter.Instance.Register(UIEventType.UI_CHANGE_TABLE_THEME, UpdateCardBack);
        }

        private void OnDisable()
        {
            _isShowCommonGray = false;
            _isShowCantAffordGray = false;
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_CLICK_PASS_BTN, OnClickPassBtn);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, OnCantAffordBtnShowChange);
            EventCenter.Instance.Unregister(UIEventType.UI_CHANGE_TABLE_THEME, UpdateCardBack);
        }

        private void OnClickPassBtn()
        {
            // Pressing pass lowers a raised card with animation.
            SetSelected(false, true);
        }

        private void OnCantAffordBtnShowChange(int show)
        {
            // Only the value 1 turns on the cant-afford grey; any other value clears it.
            _isShowCantAffordGray = show == 1;
            SetGray();
        }
    }
}

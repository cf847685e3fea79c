/*
 * Adds selection and gray states to the end-of-game card. SetSelected raises the panel 20 units or
 * lowers it, with a 0.15 s tween when the state changes. The gray overlay combines a selecting
 * flag with a flag driven by EventCenter messages. Handlers are registered on enable and removed
 * on disable, and both gray flags reset each time.
 */
using DG.Tweening;
using UnityEngine;

namespace DDZ
{
    public class TDLZCardEndgameClickable : TDLZCardEndGameOrdinary
    {
        #region MEMBER
        private bool _selecting;
        private bool _selected;
        private bool _isShowCommonGray;
        private bool _isShowCantAffordGray;

        #endregion

        #region FUNCTION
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
        private Vector3 DOWNEND_POS = new Vector3(0, -3, 0);
        /// <summary>
        /// bCostom is true only when the state actually changes. A repeated call, such as
        /// SetSelected(true) on a selected card, snaps to SELECTED_POS without a tween even when
        /// ani is true. DOKill stops any running move, so the new tween starts from the forced
        /// start position.
        /// </summary>
        public void SetSelected(bool selected, bool ani = true)
        {
            //DO NOT CHANGE THIS AREA
            //bCostom很是关键的判断数据
            bool bCostom = (_selected != selected);
            _selected = selected;
            if (ani && bCostom)
            {
                _rectTrans.DOKill();
                if (selected)
                {
                    _rectTrans.localPosition = Vector3.zero;
                    _rectTrans.DOLocalMove(SELECTED_POS, 0.15f);
                }
                else
                {
                    _rectTrans.localPosition = SELECTED_POS;
                    _rectTrans.DOLocalMove(Vector3.zero, 0.15f);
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
            this.transform.Find("Panel").SetTransActive(true);
        }

        /// <summary>
        /// Timeline: hold at SELECTED_POS for 1.1 s, sink linearly to (0,-3,0) over 0.22 s, then
        /// settle to zero over 0.2 s. Finally, _selected is cleared without animating, roughly 1.52
        /// s in total.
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
            _isShowCommonGray = gray;
            SetGray();
        }

        /// <summary>
        /// Common gray wins and tints the overlay opaque white. The can't-afford flag on its own
        /// uses the half-alpha _cantAffordGrayColor. With neither flag set, the overlay is hidden.
        /// </summary>
        private void SetGray()
        {
            bool _isShowGray = _isShowCommonGray || _isShowCantAffordGray;
            _gray.SetTransActive(_isShowGray ? true : false);
            if (_isShowGray)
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

        private void OnEnable()
        {
            _isShowCommonGray = false;
            _isShowCantAffordGray = false;
            SetGray();
            EventCenter.Instance.Register(UIEventType.UI_TABLE_CLICK_PASS_BTN, OnClickPassBtn);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, OnCantAffordBtnShowChange);
        }

        private void OnDisable()
        {
            _isShowCommonGray = false;
            _isShowCantAffordGray = false;
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_CLICK_PASS_BTN, OnClickPassBtn);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, OnCantAffordBtnShowChange);
        }

        private void OnClickPassBtn()
        {
            SetSelected(false);
        }

        private void OnCantAffordBtnShowChange(int show)
        {
            // Only a payload of 1 turns the flag on; any other value clears it.
            _isShowCantAffordGray = show == 1;
            SetGray();
        }
        #endregion

    }
}

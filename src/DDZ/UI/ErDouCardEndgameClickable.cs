/*
 * Adds selection movement and gray display to a card whose transform, gray object and tint color
 * come from ErDouCardEndGameOrdinary. SetSelected raises the card 20 units or lowers it, animating
 * only on a real change. SetBaseCardDownAni plays a delayed drop into place. Two flags feed
 * SetGray: the selecting state, and a can't-afford state driven by UI_TABLE_YBQ_BTN_SHOW_CHANGE.
 * Both event handlers are subscribed only while the component is enabled.
 */
using DG.Tweening;
using UnityEngine;

namespace DDZ.UI
{
    public class ErDouCardEndgameClickable:ErDouCardEndGameOrdinary
    {
        private bool _selecting;
        private bool _selected;
        private bool _isShowCommonGray;
        private bool _isShowCantAffordGray;
        
        private Vector3 SELECTED_POS = new Vector3(0, 20f, 0);
        private Vector3 DOWNEND_POS = new Vector3(0, -3f, 0);

        public void SetSelecting(bool selecting)
        {
            _selecting = selecting;
            SetCardGray(selecting);
        }

        public bool IsSelecting()
        {
            return _selecting;
        }

        public void SetSelected(bool selected, bool ani = true)
        {
            // The card animates only on a real change; otherwise its position snaps straight to
            // the target.
            bool changed = _selected != selected;
            _selected = selected;

            if (ani && changed)
            {
                // Cancels a running move so the start position set next is not overwritten.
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
            transform.Find("Panel").SetTransActive(true);
        }

        /// <summary>
        /// 实例对象后的下播放下落动画
        /// </summary>
        public void SetBaseCardDownAni()
        {
            _rectTrans.DOKill();
            _rectTrans.localPosition = SELECTED_POS;
            // After a 1.1 s delay, drops to y = -3 in 0.22 s, then settles to 0 in 0.2 s. The
            // selected flag is then cleared without animating.
            _rectTrans.DOLocalMove(DOWNEND_POS, 0.22f).SetDelay(1.1f).SetEase(Ease.Linear).onComplete += () =>
            {
                _rectTrans.DOLocalMove(Vector3.zero, 0.20f).onComplete += () =>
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

        private void SetGray()
        {
            // Common gray takes priority: white when it is on, otherwise the can't-afford tint.
            bool show = _isShowCommonGray || _isShowCantAffordGray;
            _gray.SetTransActive(show);
            if (show)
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
            // Applies the cleared flags at once so the overlay is hidden when the card is reused.
            SetGray();

            EventCenter.Instance.Register(UIEventType.UI_TABLE_CLICK_PASS_BTN, OnClickPassBtn);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, OnCantAffordBtnShowChange);
        }

        private void OnDisable()
        {
            _isShowCommonGray = false;
            _isShowCantAffordGray = false;

            // Removes both handlers registered in OnEnable.
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_CLICK_PASS_BTN, OnClickPassBtn);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, OnCantAffordBtnShowChange);
        }

        //点击“不出”按钮
        private void OnClickPassBtn()
        {
            SetSelected(false, true);
        }

        private void OnCantAffordBtnShowChange(int show)
        {
            // Only the value 1 turns the can't-afford gray on; any other value turns it off.
            // Common gray still overrides the tint.
            _isShowCantAffordGray = show == 1 ? true : false;
            SetGray();
        }
    }
}

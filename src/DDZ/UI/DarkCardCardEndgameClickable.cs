/*
 * Adds selection and graying to a card whose transform, gray object and tint come from
 * DarkCardCardEndGameOrdinary. SetSelected raises or lowers the card by 20 units and animates only
 * on a real change; it also raises UI_SELECT_CARD_TYPE_EFF. SetBaseCardDownAni plays a delayed
 * drop into place. SetGray combines two flags to decide the gray display. While the component is
 * enabled, it listens for the pass-button event and lowers the card when it fires.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DarkCardCardEndgameClickable : DarkCardCardEndGameOrdinary
    {
        private bool _canClick = true;
        private bool _selecting;
        private bool _selected;
        private bool _isShowCommonGray;
        private bool _isShowCantAffordGray;

        /// <summary>
        /// Local offset of a raised card; DOWNEND_POS is the 3-unit undershoot used by the drop
        /// animation.
        /// </summary>
        private Vector3 SELECTED_POS = new Vector3(0, 20f, 0);
        private Vector3 DOWNEND_POS = new Vector3(0, -3f, 0);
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

        public void SetSelected(bool selected, bool ani = true)
        {
            // The card animates only when the state actually changes. Otherwise its position is
            // snapped, which also settles a card left mid-tween.
            bool changed = _selected != selected;
            _selected = selected;

            if (ani && changed)
            {
                // Cancels a running move so the start position set next is not overwritten.
                _rectTrans.DOKill();
                if (selected)
                {
                    _rectTrans.localPosition = Vector3.zero;
                    // Rises 20 units in 0.15 s. EffPos is looked up lazily, and the effect event
                    // is sent only after the card has arrived.
                    _rectTrans.DOLocalMove(SELECTED_POS, 0.15f).onComplete += () =>
                    {
                        if (EffPos == null)
                        {
                            EffPos = _rectTrans.Find("EffPos").transform;
                        }
                        EventCenter.Instance.SendEvent(UIEventType.UI_SELECT_CARD_TYPE_EFF);
                    };
                }
                else
                {
                    _rectTrans.localPosition = SELECTED_POS;
                    _rectTrans.DOLocalMove(Vector3.zero, 0.15f);
                    // When lowering, the event is sent immediately instead of after the move.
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
        /// <summary>
        /// 实例对象后的下播放下落动画
        /// </summary>
        public void SetBaseCardDownAni()
        {
            _rectTrans.DOKill();
            _rectTrans.localPosition = SELECTED_POS;
            // Waits 1.1 s, drops linearly to y = -3 over 0.22 s, then settles to 0 over 0.2 s,
            // about 1.52 s in all. SetSelected(false, false) then clears the selected flag without
            // a second move.
            _rectTrans.DOLocalMove(DOWNEND_POS,0.22f).SetDelay(1.1f).SetEase(Ease.Linear).onComplete+=() =>
            {
                _rectTrans.DOLocalMove(Vector3.zero, 0.20f).onComplete+=() =>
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
            // Common gray takes priority over the can't-afford tint: the overlay is white when
            // common gray is on, otherwise _cantAffordGrayColor.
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
        
        protected override void OnEnable()
        {
            base.OnEnable();
            // Flags are cleared on every enable so a reused card does not carry gray state into
            // its next use.
            _isShowCommonGray = false;
            _isShowCantAffordGray = false;
            
            EventCenter.Instance.Register(UIEventType.UI_TABLE_CLICK_PASS_BTN, OnClickPassBtn);
        }

        protected override void OnDisable()
        {
            _isShowCommonGray = false;
            _isShowCantAffordGray = false;
            
            // Pairs with the Register in OnEnable, keeping one registration per enable cycle.
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_CLICK_PASS_BTN, OnClickPassBtn);
            
            base.OnDisable();
        }
        
        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        //点击“不出”按钮
        private void OnClickPassBtn()
        {
            // Lowers a raised card with animation; a card that is already down is snapped in
            // place.
            SetSelected(false, true);
        }
    }
}

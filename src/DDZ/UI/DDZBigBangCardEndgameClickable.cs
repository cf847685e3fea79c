/*
 * Adds selection handling to a card: SetSelected raises it to SELECTED_POS or lowers it to the
 * origin, and a drop-in animation lands it at rest unselected. The gray mask combines a common
 * flag, set by SetSelecting or SetCardGray, and a cannot-afford flag driven by a global event;
 * SetGray derives visibility and tint from both. While enabled the card also listens for the
 * pass-to-end event, which deselects it.
 */
using DG.Tweening;
using UnityEngine;

namespace DDZ.UI
{
    public class DDZBigBangCardEndgameClickable : DDZBigBangCardEndGameOrdinary
    {
        private bool _canClick = true; //能否再点击修改状态，由大牌控制

        private bool _selecting = false;
        private bool _selected = false;

        private Vector3 SELECTED_POS = new Vector3(0f, 20, 0); //牌被选中的y坐标
        private Vector3 DOWNEND_POS = new Vector3(0f, -3f, 0f); //发牌动画结束时，牌位于的y坐标

        private bool _isShowCommonGray; //由各种操作决定的，是否显示灰色遮罩
        private bool _isShowCantAffordGray; //是否因为置灰按钮导致，是否显示灰色遮罩

        public Transform EffPos; //卡牌上拖尾特效挂点

        //设置牌是否可选中状态，由二人斗地主发牌界面控制
        public void SetSelecting(bool selecting)
        {
            // Entering selecting mode also turns the common gray mask on, and leaving it turns the
            // mask off.
            _selecting = selecting;
            SetCardGray(selecting);
        }

        public bool IsSelecting()
        {
            return _selecting;
        }

        //设置牌是否可点击,由大牌类控制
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
            // Animates only when ani is true and the state changed; otherwise it snaps straight to
            // the target. The animated path first snaps to the opposite end so the 0.15 s move
            // always covers the full distance. Raising sends EVENT_DDZ_BASE_CARD_ANI_END when the
            // move finishes; lowering sends it right away.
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
                        // 取挂点
                        if (EffPos == null) EffPos = _rectTrans.Find("EffPos").transform;

                        // EffPos is looked up only if unassigned, the first time a raise
                        // completes.
                        EventCenter.Instance.SendEvent(LocalEventID.EVENT_DDZ_BASE_CARD_ANI_END);
                    };
                }
                else
                {
                    _rectTrans.localPosition = SELECTED_POS;
                    _rectTrans.DOLocalMove(Vector3.zero, 0.15f);
                    EventCenter.Instance.SendEvent(LocalEventID.EVENT_DDZ_BASE_CARD_ANI_END);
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
            // Waits 1.10 s, moves linearly from the raised spot to y = -3 in 0.22 s, then settles
            // at the origin in 0.2 s, about 1.52 s in all. The final SetSelected(false, false)
            // clears the flag with no further animation or event.
            _rectTrans.DOLocalMove(DOWNEND_POS, 0.22f).SetDelay(1.10f).SetEase(Ease.Linear).onComplete = () =>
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

        //设置自己正常效果的灰色遮罩(选牌过程中释放技能，挣扎技能)
        public void SetCardGray(bool gray)
        {
            _isShowCommonGray = gray;
            SetGray();
        }

        //设置无法叫分导致需显示的灰色遮罩
        private void SetGray()
        {
            // The common mask wins: with both flags set the tint is white, and the cannot-afford
            // color shows only when that flag is set alone. With neither set the mask is hidden
            // and its color left as is.
            var gray = _isShowCommonGray || _isShowCantAffordGray;
            _gray.SetTransActive(gray);
            if (gray)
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

        void OnEnable()
        {
            _isShowCommonGray = false;
            _isShowCantAffordGray = false;
            SetGray();

            EventCenter.Instance.Register(LocalEventID.EVENT_DDZ_HAND_CARD_CLICK_GO_TO_END, OnClickPassBtn);

            EventCenter.Instance.Register(GlobalEventID.EVENT_CALL_LANDLORD_CANT_AFFORD_BTN_SHOW_CHANGE,
                OnCantAffordBtnShowChange);
        }

        void OnDisable()
        {
            // The flags are cleared but the mask is not refreshed here; OnEnable calls SetGray on
            // the next enable.
            _isShowCommonGray = false;
            _isShowCantAffordGray = false;

            EventCenter.Instance.Unregister(LocalEventID.EVENT_DDZ_HAND_CARD_CLICK_GO_TO_END, OnClickPassBtn);

            EventCenter.Instance.Unregister(GlobalEventID.EVENT_CALL_LANDLORD_CANT_AFFORD_BTN_SHOW_CHANGE,
                OnCantAffordBtnShowChange);
        }
        
        //点击过按钮
        private void OnClickPassBtn()
        {
            SetSelected(false);
        }

        //无法抢按钮显隐状态变化
        private void OnCantAffordBtnShowChange(int show)
        {
            // Any value other than 1 clears the flag.
            _isShowCantAffordGray = show == 1;
            SetGray();
        }
    }
}

/*
 * Adds selection to a JDCardEndGameOrdinary card, using its inherited _rectTrans, _gray,
 * _grayImage and _cantAffordGrayColor. It keeps two separate states: selecting, which also grays
 * the card, and selected, which raises the card 20 units, animated or snapped. An animated
 * selection change sends an event. The gray overlay combines a common flag and a cannot-afford
 * flag. Three event handlers are registered while enabled and removed, with the gray flags reset,
 * when disabled.
 */
using UnityEngine;
using DG.Tweening;

namespace DDZ.UI
{
    /// <summary>
    /// 继承于普通牌
    /// </summary>
    public class JDCardEndgameClickable : JDCardEndGameOrdinary
    {
        //选择中
        private bool _selecting = false; // 区分滑中和滑过

        //是否已选中
        private bool _selected = false; // 牌是否选中

        /// <summary>
        /// Two independent gray reasons that SetGray merges; the common one takes precedence for
        /// the overlay color.
        /// </summary>
        private bool _isShowCommonGray = false;
        private bool _isShowCantAffordGray = false;

        //选择渲染区域
        private Vector3 SELECTED_POS = new Vector3(0, 20, 0); //牌默认上浮量
        /// <summary>
        /// Dip target for the base-card press-down animation: 3 units below rest before settling at
        /// zero.
        /// </summary>
        private Vector3 DOWNEND_POS = new Vector3(0, -3, 0);

        /// <summary>
        /// Marking a card as selecting also turns on the common gray overlay; clearing it removes
        /// that reason.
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


        /// <summary>
        /// 设置py视图（动画）
        /// </summary>
        public void SetSelected(bool selected,bool ani = true)
        {
            // The event is sent only when the selected state actually changes and ani is true.
            // Repeated calls with the same value, or ani false, just snap the position.
            bool needCallBack = (_selected != selected);
            _selected = selected;

            if (ani && needCallBack)
            {
                // ani
                _rectTrans.DOKill();
                if (selected)
                {
                    _rectTrans.localPosition = Vector3.zero;
                    // DOKill above kills a pending tween without completing it, so an interrupted
                    // raise never sends its event. The new raise sends the event once it finishes.
                    _rectTrans.DOLocalMove(SELECTED_POS, 0.15f).onComplete = () =>
                    {
                        EventCenter.Instance.SendEvent(ENUM.EventCenterMsg.情景模式结算页面中牌发生了选择变动);
                    };
                }
                else
                {
                    _rectTrans.localPosition = SELECTED_POS;
                    _rectTrans.DOLocalMove(Vector3.zero, 0.15f);

                    // When deselecting, the event is sent immediately rather than after the 0.15 s
                    // tween.
                    EventCenter.Instance.SendEvent(ENUM.EventCenterMsg.情景模式结算页面中牌发生了选择变动);
                }
            }
            else
            {
                // Snapping applies the position even when the state did not change, which
                // re-aligns a card moved by another tween.
                _rectTrans.localPosition = selected ? SELECTED_POS : Vector3.zero;
            }


        }
        /// <summary>
        /// 底牌初始动画显隐
        /// </summary>
        public void SetBaseCardAniInitShow()
        {
            //初始位置
            _rectTrans.localPosition = SELECTED_POS;
            //初始显示
            UnityExtension.SetTransActive(transform.Find("Panel"), true);
        }

        /// <summary>
        /// Sequence: start raised at SELECTED_POS, wait 1.1 s, move linearly to DOWNEND_POS in 0.22
        /// s, then go to zero in 0.2 s.
        /// </summary>
        public void SetBaseCardDownAni()
        {
            //向下压
            _rectTrans.DOKill();
            _rectTrans.localPosition = SELECTED_POS;
            _rectTrans.DOLocalMove(DOWNEND_POS, 0.22f).SetDelay(1.1f).SetEase(Ease.Linear).onComplete = () =>
            {
                _rectTrans.DOLocalMove(Vector3.zero, 0.2f).onComplete = () =>
                {
                    // Clears _selected without animation or event. The card is already at zero, so
                    // the snap does not move it.
                    SetSelected(false, false);
                };
            };
        }

        public bool IsSelected()
        {
            return _selected;
        }


        /// <summary>
        /// Sets only the common reason; a cannot-afford gray stays in effect after this is cleared.
        /// </summary>
        public void SetCardGray(bool gray)
        {
            _isShowCommonGray = gray;
            SetGray();
        }

        /// <summary>
        /// The overlay is active if either flag is set. The common flag uses opaque white;
        /// otherwise the inherited _cantAffordGrayColor is used.
        /// </summary>
        private void SetGray()
        {
            bool isShow = _isShowCommonGray || _isShowCantAffordGray;
            UnityExtension.SetTransActive(_gray, isShow);
            if (isShow)
            {
                if (_isShowCommonGray)
                {
                    _grayImage.color = new Color(1, 1, 1,1);
                }
                else if (_isShowCantAffordGray)
                {
                    _grayImage.color = _cantAffordGrayColor;
                }
            }
        }

        /// <summary>
        /// Both gray flags are reset without calling SetGray. OnDisable already hid the overlay
        /// when the card was last disabled.
        /// </summary>
        private void OnEnable()
        {
            _isShowCommonGray = false;
            _isShowCantAffordGray = false;
            EventCenter.Instance.Register(ENUM.EventCenterMsg.情景模式结算页面弹出收牌弹底板, OnClickPassBtn);
            EventCenter.Instance.Register(ENUM.EventCenterMsg.变灰逻辑数据层决艇展示, OnCantAffordBtnShowChange);
            EventCenter.Instance.Register(ENUM.EventCenterMsg.情景模式结算页面更新牌背, UpdateCardBack);

        }

        /// <summary>
        /// Resetting the flags and calling SetGray hides the overlay, so a reused card does not
        /// come back grayed.
        /// </summary>
        private void OnDisable()
        {
            _isShowCommonGray = false;
            _isShowCantAffordGray = false;
            SetGray();
            EventCenter.Instance.Unregister(ENUM.EventCenterMsg.情景模式结算页面弹出收牌弹底板, OnClickPassBtn);
            EventCenter.Instance.Unregister(ENUM.EventCenterMsg.变灰逻辑数据层决艇展示, OnCantAffordBtnShowChange);
            EventCenter.Instance.Unregister(ENUM.EventCenterMsg.情景模式结算页面更新牌背, UpdateCardBack);

        }



        /// <summary>
        /// The event deselects this card with animation. Only an already selected card sends the
        /// change event.
        /// </summary>
        private void OnClickPassBtn()
        {
            SetSelected(false, true);
        }

        /// <summary>
        /// Only the value 1 turns on the cannot-afford gray; any other value clears it.
        /// </summary>
        private void OnCantAffordBtnShowChange(int show)
        {
            _isShowCantAffordGray = show == 1;
            SetGray();
        }
    }
}

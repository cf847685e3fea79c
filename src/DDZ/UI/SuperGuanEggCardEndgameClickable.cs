/*
 * Keeps a card's selection, position and gray overlay in step, and switches its pairing, ji and
 * suo pai tags. SetSelected moves the card between rest (zero) and 20 units up with DOTween and
 * sends UI_SELECT_CARD_TYPE_EFF. SetSelecting and the YBQ show-change event each set one of two
 * gray flags, and SetGray combines them into one overlay. While the card is enabled it listens for
 * the pass button, which deselects it, and for the YBQ change; both listeners are removed in
 * OnDisable. Tag methods only toggle child objects cached by the base class.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace DDZ.UI
{
    /// <summary>
    /// Selectable card in the same style as TALVARIOCardEndgameClickable, plus pairing, hint and lock
    /// tags.
    /// </summary>
    public class SuperGuanEggCardEndgameClickable : SuperGuanEggCardEndGameOrdinary
    {
        /// <summary>
        /// _selecting only drives the common gray overlay through SetSelecting. _selected tracks
        /// the raised position, and SetSelected compares against it to decide whether to animate.
        /// </summary>
        private bool _selecting;
        private bool _selected;

        /// <summary>
        /// Two independent gray sources. SetGray shows the overlay when either one is set, and the
        /// common one decides the tint.
        /// </summary>
        private bool _isShowCommonGray;
        private bool _isShowCantAffordGray;

        /// <summary>
        /// Raised offset for a selected card. The rest position is Vector3.zero, so selecting moves
        /// the card 20 units up.
        /// </summary>
        private Vector3 SELECTED_POS = new Vector3(0f, 20f, 0f);
        /// <summary>
        /// Overshoot point 3 units below rest, used only by SetBaseCardDownAni before the card
        /// settles at zero.
        /// </summary>
        private Vector3 DOWNEND_POS = new Vector3(0f, -3f, 0f);

        /// <summary>
        /// Declared as float so that cardCount / maxNumOfRow in ShowSuoPaiTag divides as floats;
        /// integer division would truncate before CeilToInt could round up.
        /// </summary>
        private const float maxNumOfRow = 5;

        /// <summary>
        /// Selecting sets the common gray and clearing it removes that tint, but a can't-afford
        /// gray stays if it is set.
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
        /// Unlike the TALVARIO version there is no null check on _rectTrans, so this needs the base
        /// class to be set up first.
        /// </summary>
        public void SetSelected(bool selected, bool ani = true)
        {
            // Animation and the event happen only on a real change. Calling with the current value
            // just snaps the position again.
            bool SelectedChanged = _selected != selected;
            _selected = selected;
            if (ani && SelectedChanged)
            {
                // Stops any running move, including the chain from SetBaseCardDownAni, so two
                // tweens never fight over localPosition.
                _rectTrans.DOKill();
                if (selected)
                {
                    // Snapping to the start point first makes each animation cover the full 20
                    // units, even when an earlier tween stopped midway.
                    _rectTrans.localPosition = Vector3.zero;
                    _rectTrans.DOLocalMove(SELECTED_POS, 0.15f).onComplete = () =>
                    {
                        // On select the event waits until the card has risen. On deselect below,
                        // it is sent at once.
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
                // Without animation the position is set directly and no event is sent.
                _rectTrans.localPosition = selected ? SELECTED_POS : Vector3.zero;
            }
        }

        /// <summary>
        /// Starts a base card in the raised position with its Panel shown, ready for
        /// SetBaseCardDownAni.
        /// </summary>
        public void SetBaseCardAniInitShow()
        {
            _rectTrans.localPosition = SELECTED_POS;
            transform.Find("Panel").SetTransActive(true);
        }

        public void SetBaseCardDownAni()
        {
            _rectTrans.DOKill();
            _rectTrans.localPosition = SELECTED_POS;
            // After a 1.1 s pause the card drops linearly to DOWNEND_POS in 0.22 s, then returns
            // to zero in 0.2 s, about 1.52 s in all.
            _rectTrans.DOLocalMove(DOWNEND_POS, 0.22f).SetDelay(1.1f).SetEase(Ease.Linear).onComplete = () =>
            {

                _rectTrans.DOLocalMove(Vector3.zero, 0.2f).onComplete = () =>
                {
                    // Clears _selected without animation or event; the position is already zero
                    // here.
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

            // Example: common false and can't-afford true shows the overlay tinted
            // _cantAffordGrayColor, while both true gives white.
            bool gray = _isShowCommonGray || _isShowCantAffordGray;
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

        protected override void OnEnable()
        {
            base.OnEnable();

            // Both flags are cleared each time the card is enabled, and SetGray hides the overlay,
            // so no gray carries over from an earlier use.
            _isShowCommonGray = false;
            _isShowCantAffordGray = false;
            SetGray();
            // Registered here and removed in OnDisable, so only enabled cards react to the pass
            // and YBQ events.
            EventCenter.Instance.Register(UIEventType.UI_TABLE_CLICK_PASS_BTN, OnClickPassBtn);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, OnCantAffordBtnShowChange);
        }
        protected override void OnDisable()
        {
            base.OnDisable();
            _isShowCommonGray = false;
            _isShowCantAffordGray = false;
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_CLICK_PASS_BTN, OnClickPassBtn);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, OnCantAffordBtnShowChange);
        }

        private void OnClickPassBtn()
        {
            // Animated deselect, which sends UI_SELECT_CARD_TYPE_EFF only when the card was
            // selected.
            SetSelected(false);
        }

        private void OnCantAffordBtnShowChange(int show)
        {
            // Any value other than 1 clears the can't-afford gray.
            _isShowCantAffordGray = show == 1;
            SetGray();
        }

        /// <summary>
        /// One colour image ends up visible: the big pei colour when true, the large normal colour
        /// otherwise. The ji tag is hidden in both cases.
        /// </summary>
        public void SetSelectGroupsCardState(bool isFromFengRenPei)
        {
            if (isFromFengRenPei)
            {
                _imgNormalColorS.gameObject.SetActiveEx(false);
                _imgNormalColorL.gameObject.SetActiveEx(false);
                _jiTag.SetActiveEx(false);
                _peiColorSmall.SetActiveEx(false);
                _peiColorBig.SetActiveEx(true);
            }
            else
            {
                _peiColorSmall.SetActiveEx(false);
                _peiColorBig.SetActiveEx(false);
                _jiTag.SetActiveEx(false);
                _imgNormalColorS.gameObject.SetActiveEx(false);
                _imgNormalColorL.gameObject.SetActiveEx(true);
            }
        }

        /// <summary>
        /// States 1 and 2 hide the same tags and show _jiTipText; they differ only in the number
        /// image's scale and position. Any other state changes nothing.
        /// </summary>
        public void SetJiPaiShow(int state)
        {
            if (state == 1)//全亮状态
            {
                _imgNormalNum.gameObject.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
                _imgNormalNum.gameObject.transform.localPosition = new Vector3(-31f, 32.5f, 0f);
                _imgNormalColorS.SetActiveEx(false);
                _imgNormalColorL.SetActiveEx(false);
                _peiColorSmall.SetActiveEx(false);
                _peiColorBig.SetActiveEx(false);
                _jiTipTag.SetActiveEx(false);
                _jiTipText.SetActiveEx(true);
                _jiTag.SetActiveEx(false);
            }
            else if (state == 2)//暗提示
            {
                _imgNormalNum.gameObject.transform.localScale = new Vector3(0.55f, 0.55f, 1.5f);
                _imgNormalNum.gameObject.transform.localPosition = new Vector3(-45f, 52f, 0f);
                _imgNormalColorS.SetActiveEx(false);
                _imgNormalColorL.SetActiveEx(false);
                _peiColorSmall.SetActiveEx(false);
                _peiColorBig.SetActiveEx(false);
                _jiTipTag.SetActiveEx(false);
                _jiTipText.SetActiveEx(true);
                _jiTag.SetActiveEx(false);
            }
        }

        public void ShowSuoPaiTag(int cardCount)
        {
            _suoPaiTag.SetActiveEx(true);
            // Example: 7 cards give 7 / 5 = 1.4, which rounds up to 2 lines and a width of 114.4 +
            // 79.5 = 193.9. 5 cards give 1 line and a width of 114.4, and 0 cards give 0 lines and
            // a width of 34.9. The height stays 31.8 for any count.
            var lines = Mathf.CeilToInt(cardCount / maxNumOfRow);
            _suoPaiTag.GetComponent<RectTransform>().sizeDelta = new Vector2(114.4f + (lines -1)* 79.5f, 31.8f);
        }
    }
}

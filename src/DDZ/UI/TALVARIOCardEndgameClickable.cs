/*
 * Adds selection to a card built on TALVARIOCardEndGameOrdinary. SetSelected raises the card 20
 * units or lowers it with a DOTween move and sends UI_SELECT_CARD_TYPE_EFF. SetSelecting and the
 * YBQ show-change event each set one of two flags, which SetGray combines into a single overlay.
 * While enabled, the card listens for the pass button, which deselects it, and for the YBQ change;
 * the listeners are removed in both OnDisable and OnDestroy. SetSelected and SetGray return early
 * when the base class's RectTransform or gray image is null.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace DDZ.UI
{
    public class TALVARIOCardEndgameClickable : TALVARIOCardEndGameOrdinary
    {

        /// <summary>
        /// Starts true and is only stored and returned here; callers decide what a false value
        /// means.
        /// </summary>
        private bool _canClick = true;

        private bool _selecting;
        private bool _selected;

        private bool _isShowCommonGray;
        private bool _isShowCantAffordGray;

        public Transform EffPos;

        private Vector3 SELECTED_POS = new Vector3(0f, 20f, 0f);
        private Vector3 DOWNEND_POS = new Vector3(0f, -3f, 0f);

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
            // Without a RectTransform nothing happens, not even the update to _selected.
            if (_rectTrans == null)
            {
                return;
            }
            bool SelectedChanged = _selected != selected;
            _selected = selected;
            if (ani && SelectedChanged)
            {
                _rectTrans.DOKill();
                if (selected)
                {
                    _rectTrans.localPosition = Vector3.zero;
                    _rectTrans.DOLocalMove(SELECTED_POS, 0.15f).onComplete = () =>
                    {
                        // When EffPos is not assigned in the inspector, it is looked up under the
                        // card the first time a select animation finishes.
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
        /// Same timing as the SuperGuanEgg card: a 1.1 s wait, a 0.22 s drop to 3 units below rest,
        /// 0.2 s back to zero, then a deselect with no animation or event.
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

        private void SetGray()
        {
            // Everything is skipped, including toggling _gray, until the base class has a gray
            // image.
            if (_grayImage == null)
            {
                return;
            }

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

            // The flags are reset but the overlay is not refreshed here. It changes at the next
            // SetCardGray call or YBQ event.
            _isShowCommonGray = false;
            _isShowCantAffordGray = false;
            EventCenter.Instance.Register(UIEventType.UI_TABLE_CLICK_PASS_BTN, OnClickPassBtn);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, OnCantAffordBtnShowChange);
        }

        protected override void OnDisable()
        {
            // Listeners are removed before base.OnDisable runs. OnDestroy below repeats the same
            // unregistration.
            _isShowCommonGray = false;
            _isShowCantAffordGray = false;
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_CLICK_PASS_BTN, OnClickPassBtn);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, OnCantAffordBtnShowChange);

            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            _isShowCommonGray = false;
            _isShowCantAffordGray = false;
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_CLICK_PASS_BTN, OnClickPassBtn);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, OnCantAffordBtnShowChange);

            base.OnDestroy();
        }

        private void OnClickPassBtn()
        {
            SetSelected(false);
        }

        private void OnCantAffordBtnShowChange(int show)
        {
            // Any value other than 1 clears the flag. When both flags are set, the common gray
            // still decides the tint.
            _isShowCantAffordGray = show == 1;
            SetGray();
        }
    }
}

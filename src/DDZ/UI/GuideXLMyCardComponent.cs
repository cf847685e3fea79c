/*
 * Drives one of the player's own cards in a guided table: press tinting, click handling, selection
 * lift and hint markers. Clicks arrive through an XLCardButton that AddButton wires up; OnClick
 * first broadcasts a selection event, then acts according to GuideXLManager.myState, with a
 * selected card in S_SEND causing the play request. SetSelect keeps isSelected and isMoving
 * consistent with the DOTween lift of _panel. EventCenter events registered while enabled can
 * clear the selection or lock the card.
 */
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class GuideXLMyCardComponent : GuideXLBaseCardComponent
    {
        /// <summary>
        /// Event ids shared with other listeners through EventCenter; only the names are meaningful
        /// here.
        /// </summary>
        private const int E_XL_UNSELECTED = 40914;
        private const int E_XL_PASS = 40910;
        private const int E_XL_FIRST_WIN = 40911;
        private const int E_XL_SHOW_TIP_FIRST_WIN = 40913;
        private const int E_XL_CLICK_CARD_IN_HINT_STATE = 40917;
        private const int E_XL_SELECT_CARD = 40916;
        private const int E_XL_CLICK_CARD = 150001;

        /// <summary>
        /// Set to true only by OnFirstWin and never cleared in this class; while true, OnClick just
        /// raises E_XL_SHOW_TIP_FIRST_WIN.
        /// </summary>
        public bool isLocked;
        // 是否被选中
        public bool isSelected;
        // 是否在移动
        public bool isMoving;
        
        private XLCardButton _selfButton;

        private Transform hint1;
        private Transform hint2;

        /// <summary>
        /// Tinted grey on press and reset to white on release, enable and show, so a press cut
        /// short by hiding does not leave the card dimmed.
        /// </summary>
        private Image frontImage;

        public override void Init()
        {
            base.Init();
            hint1 = transform.Find("Panel/hint1");
            hint2 = transform.Find("Panel/hint2");

            frontImage = transform.Find("Panel/Front").GetComponent<Image>();

            // Both hint markers start hidden until StartHint is called.
            StopHint();
        }
        
        private void OnEnable()
        {
            frontImage.color = Color.white;
            // Registration is paired with Unregister in OnDisable, so a disabled card ignores
            // these events and re-enabling does not add a second handler.
            EventCenter.Instance.Register(E_XL_UNSELECTED, CancelSelect);
            EventCenter.Instance.Register(E_XL_PASS, CancelSelect);
            EventCenter.Instance.Register(E_XL_FIRST_WIN, OnFirstWin);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(E_XL_UNSELECTED, CancelSelect);
            EventCenter.Instance.Unregister(E_XL_PASS, CancelSelect);
            EventCenter.Instance.Unregister(E_XL_FIRST_WIN, OnFirstWin);
        }

        private void OnFirstWin()
        {
            isLocked = true;
        }
        
        private void CancelSelect()
        {
            if (isSelected)
            {
                SetSelect(false);
            }
        } 

        #region 牌的select
        public void OnClickDown()
        {
            if (frontImage)
            {
                frontImage.color = new Color(0.8f, 0.8f, 0.8f, 1);
            }
            SoundMgr.Instance.PlayVoice("click_cards");
        }

        public void OnClickUp()
        {
            if (frontImage)
            {
                frontImage.color = Color.white;
            }
        }

        public void AddButton()
        {
            // On an isOBTable table no button is attached, so the card cannot be clicked.
            if (MonoSingleton<GuideXLManager>.Instance.isOBTable)
                return;

            GameObject tempSelf = gameObject;
            _selfButton = tempSelf.GetComponent<XLCardButton>();
            if (_selfButton != null)
            {
                // Removing before adding means repeated AddButton calls leave exactly one OnClick
                // listener on a reused button.
                _selfButton.onClick.RemoveListener(OnClick);
            }
            else
            {
                _selfButton = tempSelf.AddComponent<XLCardButton>();
            }

            _selfButton.onClick.AddListener(OnClick);
            _selfButton.SetAction(OnClickDown, OnClickUp);
        }

        public void OnClick()
        {

            if (MonoSingleton<GuideXLManager>.Instance.isTuoGuan)
            {
                Debug.Log("托管中无法点击");
                return;
            }
            
            // Both this check and the one above stop the click before any event is sent or any
            // state changes.
            if (isLocked)
            {
                EventCenter.Instance.SendEvent(E_XL_SHOW_TIP_FIRST_WIN);
                return;
            }
            
            // A card counts as already in the hint state if it is selected or its ServerNum, as a
            // string key, appears in tingInfo; otherwise its real number is stored as
            // selectCardNum before the select event goes out.
            if (isSelected || (MonoSingleton<GuideXLManager>.Instance.tingInfo != null && MonoSingleton<GuideXLManager>.Instance.tingInfo.ContainsKey(ServerNum.ToString())))
            {
                EventCenter.Instance.SendEvent(E_XL_CLICK_CARD_IN_HINT_STATE);
            }
            else
            {
                int selectCardNum = MonoSingleton<GuideXLManager>.Instance.GetCardRealNum(ServerNum);
                MonoSingleton<GuideXLManager>.Instance.selectCardNum = selectCardNum;
                EventCenter.Instance.SendEvent(E_XL_SELECT_CARD);
            }
            
            // The state switch runs after the event above, so listeners have already seen the
            // click when selection changes.
            switch (MonoSingleton<GuideXLManager>.Instance.myState)
            {
                case XLTableState.S_START:
                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideXLHintPanel>())
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideXLHintPanel>();
                    // S_START toggles freely, allowing several cards to be raised at once;
                    // S_SELECT goes through SetOnlyOneSelect instead.
                    SetSelect(!isSelected);
                    break;
                //选择状态
                case XLTableState.S_SELECT:
                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideXLHintPanel>())
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideXLHintPanel>();
                    if (isSelected)
                    {
                        SetOnlyOneSelect(false);
                    }
                    else
                    {
                        SetOnlyOneSelect(true);
                    }
                    break;
                //发送状态
                case XLTableState.S_SEND:
                    if (isSelected)
                    {
                        // A second click on an already raised card plays it; the state then moves
                        // to S_NOT_SELECT, where further clicks only close the hint panel.
                        MonoSingleton<GuideXLManager>.Instance.SendChuPai(ServerNum);
                        if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideXLHintPanel>())
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideXLHintPanel>();
                        MonoSingleton<GuideXLManager>.Instance.myState = XLTableState.S_NOT_SELECT;
                    }
                    else
                    {
                        // The first click in S_SEND only raises the card and sends
                        // E_XL_CLICK_CARD; playing needs another click.
                        SetOnlyOneSelect(true);
                        EventCenter.Instance.SendEvent(E_XL_CLICK_CARD);
                    }
                    break;
                case XLTableState.S_NOT_SELECT:
                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideXLHintPanel>())
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideXLHintPanel>();
                    break;

                default:
                    return;
            }
        }
        
        public void SetSelect(bool select, bool hasAni = true)
        {
            // Without animation, or when a tween is still running, the card snaps instead of
            // tweening. Example: clicking again during the 0.2 s rise kills the tween and puts
            // _panel straight back at y 0.
            if (!hasAni || isMoving)
            {
                // If the target equals isSelected, this returns before DOKill, so a running tween
                // already heading there simply finishes.
                if (select == isSelected)
                    return;

                isMoving = false;
                isSelected = select;
                _panel.DOKill();
                // Raised position is 20 units up in local y; lowered is the origin.
                _panel.localPosition = select ? new Vector3(0,20,0) : Vector3.zero;
                return;
            }
            
            if (select == isSelected)
                return;

            // isMoving is set before the tween starts and cleared only in OnComplete, which is
            // what routes overlapping calls into the snap branch.
            isMoving = true;
            isSelected = select;

            if (select)
            {
                _panel.DOLocalMove(new Vector3(0,20,0),0.2f).OnComplete(() =>
                {
                    isMoving = false;
                });
            }
            else
            {
                _panel.DOLocalMove(Vector3.zero,0.2f).OnComplete(() =>
                {
                    isMoving = false;
                });
            }
        }

        public void SetOnlyOneSelect(bool select)
        {
            SetSelect(select);
            // Only selecting calls the operator; deselecting leaves other cards untouched.
            if (select)
            {
                (Operator as GuideXLMyOperator).SetOnlyOneCardSelect(this);
            }
        }

        public void StartHint(int hintType)
        {
            // Exactly one marker is shown: hintType 1 shows hint1, any other value shows hint2.
            hint1.gameObject.SetActive(hintType == 1);
            hint2.gameObject.SetActive(hintType != 1);
        }

        public void StopHint()
        {
            hint1.gameObject.SetActive(false);
            hint2.gameObject.SetActive(false);
        }
        #endregion

        public void SetActive(bool isActive)
        {
            if (isActive)
            {
                // Acts only on a real change, so showing an already active card does not reset its
                // tint.
                if (gameObject != null && !gameObject.activeSelf && frontImage != null)
                {
                    
                    frontImage.color = Color.white;
                    gameObject.SetActiveEx(true);
                }
            }
            else
            {
                if (gameObject != null && gameObject.activeSelf)
                {
                    gameObject.SetActiveEx(false);
                    // Hints are cleared on hide so a card shown again starts without a marker.
                    StopHint();
                }
            }
        }
    }
}

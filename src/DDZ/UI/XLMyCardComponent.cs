/*
 * Drives one card in the local player's hand: pressing tints it, clicking runs game actions, and
 * selection raises or lowers its panel with a tween. AddButton attaches an XLCardButton whose
 * press, release and click callbacks reach OnClickDown, OnClickUp and OnClick. OnClick reads and
 * writes shared state on the XLManager singleton (isTuoGuan, tingInfo, selectCardNum, huInfo,
 * myState). It sends hint events, then acts according to myState. Init must run before the card is
 * enabled, since OnEnable sets frontImage.color.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class XLMyCardComponent : XLBaseCardComponent
    {
        /// <summary>
        /// Set by the ED_DealWinAni event; while true, a click only sends ED_SetFirstWin and skips
        /// all selection logic.
        /// </summary>
        public bool isLocked = false;
        public bool isSelected;
        /// <summary>
        /// True while a raise or lower tween is running; a SetSelect call during that time snaps to
        /// the end position instead of starting another tween.
        /// </summary>
        public bool isMoving = false;
        private XLCardButton _selfButton;
        private Transform hint1;
        private Transform hint2;
        private Image frontImage;

        public override void Init()
        {
            base.Init();
            // Child objects are found by path under this transform; StopHint at the end makes the
            // card start with neither hint marker shown.
            hint1 = transform.Find("Panel/hint1");
            hint2 = transform.Find("Panel/hint2");
            frontImage = transform.Find("Panel/Front").GetComponent<Image>();
            StopHint();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Clears any press darkening left over from before the card was disabled.
            frontImage.color = Color.white;
            // Handlers are registered here and removed in OnDisable, so only active cards react;
            // both the cancel event and the ED_OnShowTuoGuanBg event drop the selection.
            EventCenter.Instance.Register(EventDefine.ED_CancelSelect, CancelSelect);
            EventCenter.Instance.Register(EventDefine.ED_OnShowTuoGuanBg, CancelSelect);
            EventCenter.Instance.Register(EventDefine.ED_DealWinAni, OnFirstWin);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            EventCenter.Instance.Unregister(EventDefine.ED_CancelSelect, CancelSelect);
            EventCenter.Instance.Unregister(EventDefine.ED_OnShowTuoGuanBg, CancelSelect);
            EventCenter.Instance.Unregister(EventDefine.ED_DealWinAni, OnFirstWin);
        }

        void OnFirstWin()
        {
            isLocked = true;
        }
        
        void CancelSelect()
        {
            if (isSelected)
                SetSelect(false);
        }

        public void OnClickDown()
        {
            if (frontImage)
            {
                // Darkens each colour channel to 80% while the card is held down; OnClickUp
                // restores white.
                frontImage.color = new Color(0.8f, 0.8f, 0.8f, 1f);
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
            // When isOBTable is set, no button is attached, so the card never receives clicks.
            if(MonoSingleton<XLManager>.Instance.isOBTable)
                return;
            
            var go = gameObject;
             _selfButton = go.GetComponent<XLCardButton>();
            if (_selfButton != null)
            {
                // Removing OnClick before adding it again keeps repeated AddButton calls from
                // registering it twice, which would run OnClick twice per click.
                _selfButton.onClick.RemoveListener(OnClick);
            }
            else
            {
                _selfButton = go.AddComponent<XLCardButton>();                
            }
             _selfButton.onClick.AddListener(OnClick);
             _selfButton.SetAction(OnClickDown, OnClickUp);
        }
        
        public void OnClick()
        {
            // Checks run in order: isTuoGuan blocks the click entirely, then isLocked redirects it
            // to ED_SetFirstWin.
            if (MonoSingleton<XLManager>.Instance.isTuoGuan)
            {
                Debug.Log("托管中无法点击");
                return;
            }

            if (isLocked)
            {
                EventCenter.Instance.SendEvent(EventDefine.ED_SetFirstWin);
                return;
            }
            
            // This runs before the state switch, so it sees isSelected before any toggle. tingInfo
            // is keyed by ServerNum as a string.
            if (isSelected || (MonoSingleton<XLManager>.Instance.tingInfo != null && MonoSingleton<XLManager>.Instance.tingInfo.ContainsKey(ServerNum.ToString())))
            {
                EventCenter.Instance.SendEvent(EventDefine.ED_HintCancel);
            }
            else
            {
                var realNum = MonoSingleton<XLManager>.Instance.GetCardRealNum(ServerNum);
                MonoSingleton<XLManager>.Instance.selectCardNum = realNum;
                EventCenter.Instance.SendEvent(EventDefine.ED_HintSelect);
            }

            // The action depends on myState. In S_START cards toggle freely, so several can be
            // raised. S_SELECT and S_SEND keep only one raised.
            XLTableState state = MonoSingleton<XLManager>.Instance.myState;
            
            switch (state)
            {
                case XLTableState.S_START:
                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<XLHintPanel>())
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<XLHintPanel>();
                    SetSelect(!isSelected);
                    break;
                
                case XLTableState.S_SELECT:
                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<XLHintPanel>())
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<XLHintPanel>();
                    // Selecting goes through SetOnlyOneSelect, which asks the operator to lower
                    // the other cards.
                    if (isSelected) 
                        SetOnlyOneSelect(false);
                    else
                        SetOnlyOneSelect(true);
                    break;
                
                case XLTableState.S_SEND:
                    // 出牌
                    if (isSelected)
                    {
                        // A second click on the raised card plays it. For example, click card A
                        // and it rises; click A again and SendChuPai runs with A's ServerNum.
                        // myState then becomes S_NOT_SELECT, so later clicks only close the hint
                        // panel.
                        MonoSingleton<XLManager>.Instance.SendChuPai(ServerNum);
                        if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<XLHintPanel>())
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<XLHintPanel>();
                        MonoSingleton<XLManager>.Instance.myState = XLTableState.S_NOT_SELECT;
                    }
                    // 选择要出牌
                    else
                    {
                        SetOnlyOneSelect(true);
                        
                        // If tingInfo is null, the hint panel is left as it is.
                        if (MonoSingleton<XLManager>.Instance.tingInfo != null)
                        {
                            if (MonoSingleton<XLManager>.Instance.tingInfo.ContainsKey(ServerNum.ToString()))
                            {
                                // The matching entry is copied into huInfo before the panel opens,
                                // or before ED_UpdateTingPai refreshes an open panel.
                                MonoSingleton<XLManager>.Instance.huInfo = MonoSingleton<XLManager>.Instance.tingInfo[ServerNum.ToString()];
                                if(!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<XLHintPanel>())
                                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<XLHintPanel>();
                                else
                                {
                                    EventCenter.Instance.SendEvent(EventDefine.ED_UpdateTingPai);
                                }
                                    
                            }
                            else
                            {
                                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<XLHintPanel>())
                                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<XLHintPanel>();
                            }
                        }
                    }
                    break;
                
                case XLTableState.S_NOT_SELECT:
                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<XLHintPanel>())
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<XLHintPanel>();
                    break;
                
                case XLTableState.S_END:
                    break;
                
                default:
                    break;
            }
        }

        public void SetSelect(bool select,bool hasAni=true)
        {

            // Without animation, or while a tween is running, the running tween is killed and the
            // panel snaps into place. For example, calling SetSelect(false) during a raise snaps
            // the panel back to zero. Calling SetSelect(true) during a raise returns early,
            // because isSelected is already true, and the tween continues.
            if (!hasAni || isMoving)
            {
                if (select == isSelected)
                    return;
                isMoving = false;
                isSelected = select;
                _panel.DOKill();
                // A selected card sits 20 units up in local Y; an unselected card sits at zero.
                _panel.localPosition = select ? new Vector3(0, 20, 0) : Vector3.zero;
                return;
            }

            if (select == isSelected)
                return;
            isMoving = true;
            // isSelected changes when the tween starts, not when it completes, so other code sees
            // the new state immediately.
            isSelected = select;
            if (select)
            {
                _panel.DOLocalMove(new Vector3(0, 20, 0), 0.2f).OnComplete(() =>
                {
                    isMoving = false;
                });
            }
            else
            {
                _panel.DOLocalMove(Vector3.zero, 0.2f).OnComplete((() =>
                {
                    isMoving = false;
                }));
            }
            
        }
        
        public void SetOnlyOneSelect(bool select)
        {
            SetSelect(select);
            if (select)
            {
                // Operator must be an XLMyOperator, or the cast throws InvalidCastException.
                XLMyOperator op = (XLMyOperator)Operator;
                op.SetOnlyOneCardSelect(this);
            }
        }

        public void StartHint(int hintType)
        {
            // A hintType of 1 shows hint1; any other value shows hint2. The other marker is
            // hidden, so at most one is visible.
            var t = hintType == 1 ? hint1 : hint2;
            t.gameObject.SetActive(true);
            var b = hintType == 1 ? hint2 : hint1;
            b.gameObject.SetActive(false);
        }

        public void StopHint()
        {
            hint1.gameObject.SetActive(false);
            hint2.gameObject.SetActive(false);
        }

        public void SetActive(bool isActive)
        {
            if (isActive)
            {
                // Activation only happens when the card is inactive, and it resets the tint first.
                if (gameObject != null && !gameObject.activeSelf && frontImage != null)
                {
                    frontImage.color = Color.white;
                    gameObject.SetActiveEx(true);
                }
            }
            else
            {
                if (gameObject != null&& gameObject.activeSelf)
                {
                    gameObject.SetActiveEx(false);
                    // Hiding also clears the hint markers, so a card shown again starts without
                    // one.
                    StopHint();
                }
            }
        }
    }
}

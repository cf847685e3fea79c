/*
 * Shows the gem shop's two products and the weekly purchase count from UIGemShopMgr's GemShopInfo,
 * and turns button clicks into purchase requests, store navigation, the rule view or closing the
 * window. Awake fills the texts through InitView, wires every button to OnButtonClick and
 * registers four event handlers; OnDestroy removes the buttons and the same four handlers. A
 * Buy_Market_Info event redraws the texts. The purchase result events clear the manager's pending
 * buy product, and BUY_GEM_MARKET_RESULT first asks for base info again.
 */
using System.Collections.Generic;
using DDZ.UI;
using TMPro;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIGemShopView : UIBaseView
    {
        public MText m_leftCount_MText;
        public MText m_rightCount_MText;
        public MText m_leftReward_MText;
        public MText m_rightReward_MText;
        public MText m_leftPrice_MText;
        public MText m_rightPrice_MText;
        public MText m_limit_MText;


        private CommonProductInfo leftProductInfo;
        private CommonProductInfo rightProductInfo;
        
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            // Reset comes first, and each CurrentObject result is cast with as, so these lines
            // must keep the component's order; a mismatch leaves the field null.
            uiRuntimeComponents.Reset();

            m_leftCount_MText = uiRuntimeComponents.CurrentObject() as MText;
            m_rightCount_MText = uiRuntimeComponents.CurrentObject() as MText;
            m_leftReward_MText = uiRuntimeComponents.CurrentObject() as MText;
            m_rightReward_MText = uiRuntimeComponents.CurrentObject() as MText;
            m_leftPrice_MText = uiRuntimeComponents.CurrentObject() as MText;
            m_rightPrice_MText = uiRuntimeComponents.CurrentObject() as MText;
            m_limit_MText = uiRuntimeComponents.CurrentObject() as MText;
        }

        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// These values are compared with each button's eventID in OnButtonClick, so they must
        /// match the ids set on the buttons.
        /// </summary>
        private enum MButtonEventID
        {
            jumpBtn = 1,
            leftBuyBtn = 2,
            rightBuyBtn = 3,
            ruleBtn = 4,
            cha = 5,
        }
        private void RegisterButton()
        {
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uiRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }
        private void UnRegisterButton()
        {
            // The loop runs backward because RemoveButtonListener removes from this same list.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Clearing listeners first keeps OnButtonClick from being added twice to one
                // button.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners(); ;
                ButtonList.Remove(mButton);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            // InitView runs before the handlers are registered, so the first draw uses the data
            // the manager already holds.
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }
        public void RegisterEventHandler()
        {
            // Each Register here is paired with an Unregister using the same handler in
            // UnRegisterEventHandler; adding an event means adding both.
            EventCenter.Instance.Register(GameEvent.Buy_Market_Info, refreshInfo);
            EventCenter.Instance.Register(GameEvent.BUY_GEM_MARKET_RESULT, buySuccess);
            EventCenter.Instance.Register(GameEvent.BUY_SUCCESSFUL, buyResult);
            EventCenter.Instance.Register(GameEvent.BUY_FAIL, buyResult);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(GameEvent.Buy_Market_Info, refreshInfo);
            EventCenter.Instance.Unregister(GameEvent.BUY_GEM_MARKET_RESULT, buySuccess);
            EventCenter.Instance.Unregister(GameEvent.BUY_SUCCESSFUL, buyResult);
            EventCenter.Instance.Unregister(GameEvent.BUY_FAIL, buyResult);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            UnRegisterEventHandler();
        }

        public void InitView()
        {
            refreshInfo();
        }

        private void refreshInfo()
        {
            // With fewer than two products nothing is drawn, and both product fields keep their
            // earlier values. They are null on the first call, which makes the buy buttons do
            // nothing.
            if (UIGemShopMgr.Instance.GemShopInfo.productList.Count >= 2)
            {
                leftProductInfo = UIGemShopMgr.Instance.GemShopInfo.productList[0];
                rightProductInfo = UIGemShopMgr.Instance.GemShopInfo.productList[1];
                m_leftCount_MText.text = leftProductInfo.name;
                m_leftPrice_MText.text = leftProductInfo.price + "元";
                m_leftReward_MText.text = leftProductInfo.desc;
                
                m_rightCount_MText.text = rightProductInfo.name;
                m_rightPrice_MText.text = rightProductInfo.price + "元";
                m_rightReward_MText.text = rightProductInfo.desc;
                // Shows the bought count in color, then a slash and the weekly limit; for example
                // 2 bought of 5 reads 2/5 with the 2 colored.
                m_limit_MText.text = $"<color=#FFF667>{UIGemShopMgr.Instance.GemShopInfo.gemHasBuyCount}</color>/{UIGemShopMgr.Instance.GemShopInfo.gemLimitPerWeek}";
            }
        }

        private void buySuccess()
        {
            // Sends a base info request with argument 0 before the pending product is cleared.
            UIGemShopMgr.Instance.SendBaseInfo(0);
            UIGemShopMgr.Instance.ClearBuyProductInfo();
        }

        private void buyResult()
        {
            // Handles both BUY_SUCCESSFUL and BUY_FAIL, clearing the pending product without
            // redrawing.
            UIGemShopMgr.Instance.ClearBuyProductInfo();
        }

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null) { return; }
            // When HasBeenClicked reports true, the click is dropped before any action.
            if (mButton.HasBeenClicked()) { return; }
            int eventID = mButton.eventID;
            switch (eventID)
            {
                case (int)MButtonEventID.jumpBtn:
                    colseView();
                    // The store opens on its gem page, with Lobby as the return target, only when
                    // no UIStoreView is already active; the analytics event is sent either way.
                    if (!DDZUIMgr.Instance.GetWindowActive<UIStoreView>())
                    {
                        StoreMgr.Instance.ShowStoreView("gem", StoreReturnView.Lobby);
                    }

                    var array = new[] {"card1", "market_button"};
                    GAManager.Instance.track(GAManager.EventType.game, "Jeweller", array);
                    break;
                case (int)MButtonEventID.leftBuyBtn:
                    // Null until refreshInfo has seen at least two products.
                    if (leftProductInfo != null)
                    {
                        UIGemShopMgr.Instance.SendMsgCanBuyInfo(leftProductInfo);
                        var array2 = new[] {"card1", "six_button"};
                        GAManager.Instance.track(GAManager.EventType.game, "Jeweller", array2);
                    }
                    break;
                case (int)MButtonEventID.rightBuyBtn:
                    if (rightProductInfo != null)
                    {
                        UIGemShopMgr.Instance.SendMsgCanBuyInfo(rightProductInfo);
                        var array3 = new[] {"card1", "thirty_button"};
                        GAManager.Instance.track(GAManager.EventType.game, "Jeweller", array3);
                    }
                    break;
                case (int)MButtonEventID.ruleBtn:
                    ActivityCollectionMgr.Instance.OpenRuleView("gemWorkshop");
                    break;
                case (int)MButtonEventID.cha:
                    colseView();
                    break;
            }
        }

        private void colseView()
        {
            // Shared by jumpBtn and cha. It clears the pending purchase, closes this window, sends
            // the gemWorkshop red point and raises Show_Gem_Shop_View, in that order.
            UIGemShopMgr.Instance.ClearBuyProductInfo();
            DDZUIMgr.Instance.CloseWindow<UIGemShopView>(true, null);
            RedPointMgr.Instance.SendOneRedPoint("gemWorkshop");
            EventCenter.Instance.SendEvent(GameEvent.Show_Gem_Shop_View);
        }
    }
}

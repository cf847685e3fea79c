/*
 * Drives the first-charge purchase window. Awake asks UIFirstChargeMgr for fresh info, registers
 * every MButton from UIRuntimeComponents and subscribes to three events. The window fills itself
 * only when KEvent_ReqFirstChargeInfo arrives, reading the cached result from the manager. The
 * server's buttonTips code sets the buy button's label, gray state and shine, and decides whether
 * that button starts a store purchase (1) or requests the day's reward (2). Up to three gift
 * panels list their rewards. Tapping a reward icon stores it in the manager and fires an event
 * that moves the shared bubble tip. OnDestroy undoes the registrations.
 */
using System;
using DDZ;
using System.Collections.Generic;
using Coffee.UIExtensions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using EvmeTia;

namespace DDZ.UI
{
    public class UIFirstChargeView : UIBaseView
    {
        /// <summary>
        /// Cast from MButton.eventID in OnButtonClick. bottom_black (1) has no case there, so its
        /// clicks only hide the bubble.
        /// </summary>
        enum MButtonEventID
        {
            bottom_black = 1,
            btn_x        = 2,
            BuyButton    = 3
        }

        /// <summary>
        /// These fields are filled by InitUi in a fixed order. Each field's place in that order
        /// must match the order of objects held by UIRuntimeComponents.
        /// </summary>
        public Text          m_RealPriceText_Text;
        public RectTransform m_gift_1_RectTransform;
        public RectTransform m_gift_2_RectTransform;
        public RectTransform m_gift_3_RectTransform;
        public Text                m_PriceText_Text;
        public Image               m_BuyButton_Image;
        public UIShiny             m_BuyButton_UIShiny;
        public UIShiny             m_gift_1_UIShiny;
        public UIShiny             m_gift_2_UIShiny;
        public UIShiny             m_gift_3_UIShiny;
        public GameObject          m_ZhouNianNode_GameObject;
        public Text                m_timeText_Text;


        public RectTransform m_BubbleTips_RectTransform;

        public GameObject m_NormalNode_GameObject;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // After Reset, each CurrentObject call is treated as the next stored object, so the
            // assignment order below is a contract with the component. Swapping two lines binds
            // the wrong objects, and a type mismatch gives null through the as cast.
            UIRuntimeComponents uIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uIRuntimeComponents.Reset();
            m_RealPriceText_Text = uIRuntimeComponents.CurrentObject() as Text;
            m_gift_1_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_gift_2_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_gift_3_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_PriceText_Text = uIRuntimeComponents.CurrentObject() as Text;
            m_BuyButton_Image = uIRuntimeComponents.CurrentObject() as Image;
            m_BuyButton_UIShiny = uIRuntimeComponents.CurrentObject() as UIShiny;
            m_gift_1_UIShiny = uIRuntimeComponents.CurrentObject() as UIShiny;
            m_gift_2_UIShiny = uIRuntimeComponents.CurrentObject() as UIShiny;
            m_gift_3_UIShiny = uIRuntimeComponents.CurrentObject() as UIShiny;
            m_ZhouNianNode_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_timeText_Text = uIRuntimeComponents.CurrentObject() as Text;
            m_BubbleTips_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_NormalNode_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
        }

        /// <summary>
        /// Replaced in RegisterButton by the list taken from UIRuntimeComponents.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        private void RegisterButton()
        {
            UIRuntimeComponents component = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = component.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Iterating from the end keeps indices valid while RemoveButtonListener deletes each
            // entry from ButtonList.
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
                // The Contains check keeps duplicates out of the list. Clearing listeners first
                // means a button registered twice still fires OnButtonClick only once.
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }

                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// Announces the page change, requests fresh first-charge info, logs the gift-show event,
        /// then hooks up buttons and events. The view stays unfilled until the info event arrives.
        /// </summary>
        protected override void Awake()
        {
            EventCenter.Instance.SendEvent(EEvent.PAGE_CHANGE, "hall_shouchong");
            base.Awake();
            MonoSingleton<UIFirstChargeMgr>.Instance.SendMsgFirstChargeInfo();
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EEvent.KEvent_ReqFirstChargeInfo, SetView);
            EventCenter.Instance.Register(EEvent.KEvent_OpenFirstChargeRewardTips, ResetBubble);
            EventCenter.Instance.Register(EEvent.KEvent_PaySuccess, PaySuccess);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EEvent.KEvent_ReqFirstChargeInfo, SetView);
            EventCenter.Instance.Unregister(EEvent.KEvent_OpenFirstChargeRewardTips, ResetBubble);
            EventCenter.Instance.Unregister(EEvent.KEvent_PaySuccess, PaySuccess);
        }

        /// <summary>
        /// Reports the return to the hall page, then releases the buttons and event subscriptions
        /// taken in Awake.
        /// </summary>
        protected override void OnDestroy()
        {
            EventCenter.Instance.SendEvent(EEvent.PAGE_CHANGE, "hall");
            base.OnDestroy();
            UnRegisterButton();
            UnRegisterEventHandler();
        }


        private void InitView()
        {
            // The same parameter array is sent with giftShow here and with giftChargeClick when a
            // purchase starts.
            String[] reason = new String[]
            {
                "name", "first_buy"
            };
            GAManager.Instance.track(GAManager.EventType.game, "giftShow", reason);
        }

        private void PaySuccess()
        {
            // Reads productId and price from the manager's cached info when KEvent_PaySuccess
            // fires.
            GAHelper.Instance.GAGiftChargeSuccess("first_buy", MonoSingleton<UIFirstChargeMgr>.Instance.actfirstchargeResult.productId, MonoSingleton<UIFirstChargeMgr>.Instance.actfirstchargeResult.price);
        }

        private void SetView()
        {
            // Does nothing until the manager holds an info result.
            if (MonoSingleton<UIFirstChargeMgr>.Instance.actfirstchargeResult != null)
            {
                // isZhouNian decides which node shows: 0 shows the normal node, 1 shows the other,
                // and any other value hides both.
                m_NormalNode_GameObject.SetActiveEx(MonoSingleton<UIFirstChargeMgr>.Instance.actfirstchargeResult.isZhouNian == 0);
                m_ZhouNianNode_GameObject.SetActiveEx(MonoSingleton<UIFirstChargeMgr>.Instance.actfirstchargeResult.isZhouNian == 1);
                m_timeText_Text.text = "购买时间：" + MonoSingleton<UIFirstChargeMgr>.Instance.actfirstchargeResult.time;
                // rewardsValue is shown after an enlarged currency sign. For example, 98 renders
                // as the sign, then 98, then the unit character.
                m_RealPriceText_Text.text = $"<size=45>¥</size> {MonoSingleton<UIFirstChargeMgr>.Instance.actfirstchargeResult.rewardsValue}元";

                //设置按钮状态
                m_gift_1_UIShiny.enabled = false;
                // All three gift shines are switched off first, so at most the claimable day
                // lights up below.
                m_gift_2_UIShiny.enabled = false;
                m_gift_3_UIShiny.enabled = false;
                // buttonTips codes: 1 shows the price on an active, shining button. 2 shows a
                // claim label. 3 and 4 gray the button with a come-back-tomorrow or
                // already-claimed label. Any other value shows an empty label on an active button.
                switch (MonoSingleton<UIFirstChargeMgr>.Instance.actfirstchargeResult.buttonTips)
                {
                    case 1:
                        m_PriceText_Text.text = MonoSingleton<UIFirstChargeMgr>.Instance.actfirstchargeResult.price + " 元";
                        m_BuyButton_Image.SetGray(false);
                        m_BuyButton_UIShiny.enabled = true;
                        break;
                    case 2: //可领取
                        m_PriceText_Text.text = "领取";
                        m_BuyButton_Image.SetGray(false);
                        m_BuyButton_UIShiny.enabled = true;
                        // Only in state 2 does availableDay light a gift. For example, day 2
                        // enables the second gift's shine, and a day outside 1 to 3 lights none.
                        switch (MonoSingleton<UIFirstChargeMgr>.Instance.actfirstchargeResult.availableDay)
                        {
                            case 1:
                                m_gift_1_UIShiny.enabled = true;
                                break;
                            case 2:
                                m_gift_2_UIShiny.enabled = true;
                                break;
                            case 3:
                                m_gift_3_UIShiny.enabled = true;
                                break;
                            default:
                                break;
                        }

                        break;
                    case 3:
                        m_PriceText_Text.text = "明日领取";
                        m_BuyButton_Image.SetGray(true);
                        m_BuyButton_UIShiny.enabled = false;
                        break;
                    case 4:
                        m_PriceText_Text.text = "已领取";
                        m_BuyButton_Image.SetGray(true);
                        m_BuyButton_UIShiny.enabled = false;
                        break;
                    default:
                        m_PriceText_Text.text = "";
                        m_BuyButton_Image.SetGray(false);
                        m_BuyButton_UIShiny.enabled = true;
                        break;
                }

                // Only the first three rewardsInfo entries map to the three gift panels; extra
                // entries are skipped. With fewer entries, the remaining panels keep what they
                // showed before.
                for (int index = 0; index <  MonoSingleton<UIFirstChargeMgr>.Instance.actfirstchargeResult.rewardsInfo.Count; ++index)
                {
                    switch (index)
                    {
                        case 0:
                            RefreshState(m_gift_1_RectTransform, MonoSingleton<UIFirstChargeMgr>.Instance.actfirstchargeResult.rewardsInfo[index]);
                            break;
                        case 1:
                            RefreshState(m_gift_2_RectTransform, MonoSingleton<UIFirstChargeMgr>.Instance.actfirstchargeResult.rewardsInfo[index]);
                            break;
                        case 2:
                            RefreshState(m_gift_3_RectTransform, MonoSingleton<UIFirstChargeMgr>.Instance.actfirstchargeResult.rewardsInfo[index]);
                            break;
                        default:
                            break;
                    }
                }

                // Runs after every refresh, so the recommendation tip follows the latest info.
                ShowRecommendedTips();
            }
        }

        /// <summary>
        /// 刷新每日礼包显示情况
        /// </summary>
        void RefreshState(RectTransform rect, FirstChargeInfo info)
        {
            // Child i of the gift panel shows reward i. Children without UIRuntimeComponents are
            // skipped, and children past the reward count keep their old content.
            for (int i = 0; i < rect.childCount; ++i)
            {
                if (rect.GetChild(i).TryGetComponent(out UIRuntimeComponents UI))
                {
                    UI.Reset();
                    // Objects are read in the child's stored order: icon image, tip text, picked
                    // marker, icon button.
                    Image      m_iconImg_Image             = UI.CurrentObject() as Image;
                    Text       m_tip_Text                  = UI.CurrentObject() as Text;
                    GameObject m_HasPick_GameObject        = UI.CurrentObject() as GameObject;
                    MButton          m_iconImg_MButton     = UI.CurrentObject() as MButton;
                    if (i < info.rewards.Count)
                    {
                        GameCommon.LoadImageByItemId(m_iconImg_Image, "item", info.rewards[i].itemId, "imagePath");
                        if (m_tip_Text != null)
                        {
                            m_tip_Text.text = info.rewards[i].desc;
                        }

                        // A state of 2 shows the picked marker on every reward of that day.
                        m_HasPick_GameObject.SetActiveEx(info.state == 2);
                        if (m_iconImg_MButton != null)
                        {
                            // Copied into a local so the click handler keeps this reward.
                            // Capturing i directly would see its final value after the loop.
                            var reward = info.rewards[i];
                            // A click stores the reward and the button's world position in the
                            // manager, then fires the event that ResetBubble answers.
                            m_iconImg_MButton.AddListener((_) => {
                                MonoSingleton<UIFirstChargeMgr>.Instance.rewardTips = reward;
                                MonoSingleton<UIFirstChargeMgr>.Instance.rewardTipsPos = m_iconImg_MButton.transform.position;
                                EventCenter.Instance.SendEvent(EEvent.KEvent_OpenFirstChargeRewardTips);
                            });
                        }
                        
                    }
                }
            }
        }

        void ResetBubble()
        {
            // A null rewardTips, as before any icon has been tapped, leaves the bubble untouched.
            FirstChargeReward talk = MonoSingleton<UIFirstChargeMgr>.Instance.rewardTips;
            if (talk != null)
            {
                GameCommon.ResetBubble(m_BubbleTips_RectTransform, MonoSingleton<UIFirstChargeMgr>.Instance.rewardTipsPos, talk.itemId, talk.count);
            }
        }

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            base.OnButtonClick(mButton);
            if (mButton.HasBeenClicked() == true)
            {
                return;
            }
            MButtonEventID id = (MButtonEventID) mButton.eventID;
            // Every click that gets this far hides the reward bubble, including the close button
            // and unlisted ids.
            m_BubbleTips_RectTransform.gameObject.SetActiveEx(false);
            switch (id)
            {
                case MButtonEventID.btn_x:
                    CloseView();
                    break;
                case MButtonEventID.BuyButton:
                {
                    if (MonoSingleton<UIFirstChargeMgr>.Instance.actfirstchargeResult != null)
                    {
                        // Code 1 starts a direct store purchase with the cached product data and
                        // logs the click. Code 2 requests the reward. Codes 3, 4 and any others do
                        // nothing.
                        if (MonoSingleton<UIFirstChargeMgr>.Instance.actfirstchargeResult.buttonTips == 1)
                        {
                            StoreMgr.Instance.BuyProduct(
                                                         "direct",
                                                         MonoSingleton<UIFirstChargeMgr>.Instance.actfirstchargeResult.productId, 
                                                         MonoSingleton<UIFirstChargeMgr>.Instance.actfirstchargeResult.price, 
                                                         MonoSingleton<UIFirstChargeMgr>.Instance.actfirstchargeResult.displayName, 
                                                         "1",
                                                         "",
                                                         SKProductType.XYNormal);
                            String[] reason = new String[]
                            {
                                "name", "first_buy"
                            };
                            GAManager.Instance.track(GAManager.EventType.game, "giftChargeClick", reason);
                        }
                        else if (MonoSingleton<UIFirstChargeMgr>.Instance.actfirstchargeResult.buttonTips == 2)
                        {
                            MonoSingleton<UIFirstChargeMgr>.Instance.SendMsgFirstChargeGetReward();
                        }
                    }

                    break;
                }
            }
        }

        private void CloseView()
        {
            // Closing also restores the hall page and title and refreshes the firstChargeV2 red
            // point.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFirstChargeView>();
            EventCenter.Instance.SendEvent(EEvent.PAGE_CHANGE, "hall");
            EventCenter.Instance.SendEvent(EEvent.KEvent_HALL_TITLE);
            RedPointMgr.Instance.SendOneRedPoint("firstChargeV2");
        }

        /// <summary>
        /// 显示推荐提示
        /// </summary>
        public void ShowRecommendedTips()
        {
            // Places the recommendation tip under the bubble's parent for the first-pay gift type.
            Singleton<GiftRecommendMgr>.Instance.ShowGiftTip(m_BubbleTips_RectTransform.parent, null, GiftType.FirstPay);
        }
    }
}

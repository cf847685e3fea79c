/*
 * Shows two month-card offers side by side, the "normal" card on the left and the "advanced" card
 * on the right, each with its reward slots, remaining-days text and a claim-or-buy button. Awake
 * fills the widgets from YueKaMgr.Instance.MainData, routes every MButton from the
 * UIRuntimeComponents list to OnButtonClick, and subscribes to data-update, pay-success and
 * reward-popup-close events; OnDestroy undoes both and sets the scene name back to the hall.
 * InitView is the single refresh path: it rebuilds texts, reward slots and button labels and
 * schedules SendUpdateData todayLeftTime plus 3 seconds later. A card button claims today's reward
 * when the card is active and unclaimed, and otherwise starts a purchase. Widget references, both
 * for the view and for each reward slot, are read from UIRuntimeComponents in a fixed sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using EvmeTia;

namespace DDZ.UI
{
    public class UIYueKaView : UIAniBaseView
    {

        #region 组件


        /// <summary>
        /// Filled by InitUi in declaration order from the view's UIRuntimeComponents; the order of
        /// the assignments there, not the field names, decides which component each field receives.
        /// </summary>
        public Text m_textUpLeft_Text;
        public RectTransform m_rewardUpGObjLeft_RectTransform;
        public RectTransform m_rewardDownGObjLeft_RectTransform;
        public Text m_btnTextLeft_Text;//按钮描述；
        public Text m_surplusTextLeft_Text;
        public Text m_textUpRight_Text;
        public RectTransform m_rewardUpGObjRight_RectTransform;
        public RectTransform m_rewardDownGObjRight_RectTransform;
        public Text m_btnTextRight_Text;//按钮描述；
        public Text m_surplusTextRight_Text;
        public GameObject m_BubbleTips_GameObject;
        public Text m_bubbleTips_text_name_Text;
        public Text m_bubbleTips_text_des_Text;
        public RawImage m_tips_img_reward_RawImage;

        public GameObject m_DDZ_huodongyueka_liudonglan_GameObject;
        public GameObject m_DDZ_huodongyueka_liudongcheng_GameObject;
        public Text m_originalPrice_Text;
        public Text m_content_Text;

        public Animator m_UIYueKaView_chaoZhiGObj_effect_Animator;
        public Animator m_UIYueKaView_btnLeft_Animator;

        public GameObject m_btn_close_GameObject;
        public Image m_close_img_Image;
        #endregion

        #region memeber attribute

        /// <summary>
        /// RegisterButton replaces this with the runtime component's own list object, so later
        /// adds, removes and clears act on that shared list.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Snapshot of YueKaMgr.Instance.MainData taken by InitView; it stays null until then, and
        /// the card-button branches in OnButtonClick dereference it without a check.
        /// </summary>
        YueKaMainResult _mainData;
        #endregion

        #region enum

        /// <summary>
        /// 事件ID
        /// </summary>
        private enum MButtonEventID
        {
            /// <summary>
            /// These values are compared with MButton.eventID in OnButtonClick, so they must match
            /// the IDs configured on the buttons.
            /// </summary>
            imageBtn = 1,
            btnLeft = 2,
            btnRight = 3,
            btn_close = 4
        }

        #endregion

        #region public method
        public override void initView()
        {
            base.initView();
            InitUi();

        }

        public void InitUi()
        {
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // Starts the sequential read from the first registered component; each CurrentObject
            // call below is cast to the type expected at that position, and a mismatch leaves that
            // field null.
            runtimeComponents.Reset();
            m_textUpLeft_Text = runtimeComponents.CurrentObject() as Text;
            m_rewardUpGObjLeft_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_rewardDownGObjLeft_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_btnTextLeft_Text = runtimeComponents.CurrentObject() as Text;
            m_surplusTextLeft_Text = runtimeComponents.CurrentObject() as Text;
            m_textUpRight_Text = runtimeComponents.CurrentObject() as Text;
            m_rewardUpGObjRight_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_rewardDownGObjRight_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_btnTextRight_Text = runtimeComponents.CurrentObject() as Text;
            m_surplusTextRight_Text = runtimeComponents.CurrentObject() as Text;
            m_BubbleTips_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_bubbleTips_text_name_Text = runtimeComponents.CurrentObject() as Text;
            m_bubbleTips_text_des_Text = runtimeComponents.CurrentObject() as Text;
            m_tips_img_reward_RawImage = runtimeComponents.CurrentObject() as RawImage;
            m_DDZ_huodongyueka_liudonglan_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_DDZ_huodongyueka_liudongcheng_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_originalPrice_Text = runtimeComponents.CurrentObject() as Text;
            m_content_Text = runtimeComponents.CurrentObject() as Text;
            m_UIYueKaView_chaoZhiGObj_effect_Animator = runtimeComponents.CurrentObject() as Animator;
            m_UIYueKaView_btnLeft_Animator = runtimeComponents.CurrentObject() as Animator;
            m_btn_close_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_close_img_Image = runtimeComponents.CurrentObject() as Image;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents uiRuntime = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uiRuntime.ButtonList;
            // AddButtonListener finds each button already in the list because ButtonList is now
            // the same list, so nothing is appended; the loop only rebinds the click handler.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }
        private void UnRegisterButton()
        {

            // Iterates backwards because RemoveButtonListener removes the current item from
            // ButtonList, which would shift the indexes of items not yet visited in a forward
            // loop.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            // Since ButtonList is the runtime component's own list, this also empties that
            // component's list.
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
                // Clearing before adding keeps a button from firing OnButtonClick twice when it is
                // registered more than once.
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
        #endregion


        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
            RegisterEventHandler();

            // Marks the month-card screen as the current scene; OnDestroy sends "hall" to restore
            // it.
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall_yueka");

            GAHelper.Instance.GAGiftShow("month_card", YueKaMgr.Instance.MainData.normal.productId, YueKaMgr.Instance.MainData.normal.price);
        }

     

        #region event register

        public void RegisterEventHandler()
        {
            // Unregister is given the same method groups, so the handlers named here and in
            // UnRegisterEventHandler must stay in step.
            EventCenter.Instance.Register(UIEventType.UI_YUEKA_DATA_UPDATE, InitView);
            EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS, BuySucess);
            EventCenter.Instance.Register(UIEventType.UI_REWARDPOPUPS_CLOSE, CheckFiveStar);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_YUEKA_DATA_UPDATE, InitView);
            EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, BuySucess);
            EventCenter.Instance.Unregister(UIEventType.UI_REWARDPOPUPS_CLOSE, CheckFiveStar);
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
            UnRegisterEventHandler();
            UnRegisterButton();
        }
        #endregion

        /// <summary>
        /// Reports the normal card's product id and price for every pay-success event received,
        /// whichever card was bought.
        /// </summary>
        public void BuySucess()
        {
            GAHelper.Instance.GAGiftChargeSuccess("month_card", YueKaMgr.Instance.MainData.normal.productId, YueKaMgr.Instance.MainData.normal.price);
        }

        #region OnButtonClick

        public void OnButtonClick(MButton mButton)
        {

            if (mButton == null)
            {
                return;
            }
            // A button that reports it has already been clicked is ignored before any action runs.
            if (mButton.HasBeenClicked() == true)
            {
                return;
            }

            switch (mButton.eventID)
            {
                case (int)MButtonEventID.imageBtn:
                    // State 0 only hides the bubble; the null reward is never read because the
                    // rest of ShowTips runs only for state 1.
                    ShowTips(null, Vector3.zero, 0);
                    break;
                case (int)MButtonEventID.btnLeft:
                    PushWindowMgr.Instance.ClearPushList();
                    // An active card with todayReceived 0 means today's reward is still unclaimed,
                    // so the button claims it; every other case, including an inactive card, goes
                    // to purchase.
                    if (_mainData.normal.active == 1 && _mainData.normal.todayReceived == 0)
                    {
                        // Index 0 selects the normal card; the right button sends 1 for the
                        // advanced card.
                        YueKaMgr.Instance.SendYueKaRewardMsg(0);
                        string[] args = new string[]{ "card1", "receive" };
                        GAManager.Instance.track(GAManager.EventType.game, "month_card_btn", args);
                    }
                    else
                    {
                        StoreMgr.Instance.BuyProduct("direct", _mainData.normal.productId, _mainData.normal.price.ToString(), "超值月卡", "1", "");
                        GAHelper.Instance.GAGiftChargeClick("month_card", YueKaMgr.Instance.MainData.normal.productId, YueKaMgr.Instance.MainData.normal.price);
                    }
                    break;

                case (int)MButtonEventID.btnRight:
                    PushWindowMgr.Instance.ClearPushList();
                    if (_mainData.advanced.active == 1 && _mainData.advanced.todayReceived == 0)
                    {
                        YueKaMgr.Instance.SendYueKaRewardMsg(1);
                    }
                    else
                    {
                        StoreMgr.Instance.BuyProduct("direct", _mainData.advanced.productId, _mainData.advanced.price.ToString(), "荣耀月卡", "1", "");
                    }
                    break;
                case (int)MButtonEventID.btn_close:
                    DDZUIMgr.Instance.CloseWindow<UIYueKaView>();
                    // The push-window-closed event is only sent when the bag window is not open.
                    if (!DDZUIMgr.Instance.GetWindowActive<UIBagMain>())
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
                    }
                    break;
            }

        }

        public void InitView()
        {
            _mainData = YueKaMgr.Instance.MainData;
            // With no data yet the widgets keep their previous contents and no refresh is
            // scheduled.
            if (_mainData == null) return;
            m_textUpLeft_Text.text = _mainData.normal.tips;
            m_surplusTextLeft_Text.gameObject.SetActiveEx(_mainData.normal.active == 1);
            // Partial days round up: a leftTime of 200000 seconds is about 2.3 days and shows as
            // 3.
            m_surplusTextLeft_Text.text = string.Format("剩余{0}天", Math.Ceiling(_mainData.normal.leftTime / 3600 / 24f));
            m_textUpRight_Text.text = _mainData.advanced.tips;
            m_surplusTextRight_Text.gameObject.SetActiveEx(_mainData.advanced.active == 1);
            m_surplusTextRight_Text.text = string.Format("剩余{0}天", Math.Ceiling(_mainData.advanced.leftTime / 3600 / 24f));
            // The flowing highlight objects appear exactly when the matching button would claim
            // rather than buy.
            m_DDZ_huodongyueka_liudonglan_GameObject.SetActiveEx(_mainData.normal.active == 1 && _mainData.normal.todayReceived == 0);
            m_DDZ_huodongyueka_liudongcheng_GameObject.SetActiveEx(_mainData.advanced.active == 1 && _mainData.advanced.todayReceived == 0);
            // The close image starts fully transparent; only ShowBtnDes for the left card fades it
            // back in.
            m_close_img_Image.color = new Color(1, 1, 1, 0);
            GetUpRewardsGObj(m_rewardUpGObjLeft_RectTransform, _mainData.normal);
            GetUpRewardsGObj(m_rewardUpGObjRight_RectTransform, _mainData.advanced);

            GetDownRewardsGObj(m_rewardDownGObjLeft_RectTransform, _mainData.normal);
            GetDownRewardsGObj(m_rewardDownGObjRight_RectTransform, _mainData.advanced);
            // Only the left card passes the original-price and tip texts, so the discount display
            // and the delayed price animation apply to it alone.
            ShowBtnDes(m_btnTextLeft_Text, _mainData.normal, m_originalPrice_Text, m_content_Text);
            ShowBtnDes(m_btnTextRight_Text, _mainData.advanced);
            // Invoke finds the method by its string name, so renaming SendUpdateData silently
            // stops this scheduled refresh.
            Invoke("SendUpdateData", YueKaMgr.Instance.MainData.todayLeftTime + 3);

            ShowRecommendedTips();

        }

        public void SendUpdateData()
        {
            YueKaMgr.Instance.SendYueKaStateMsg();
            YueKaMgr.Instance.SendYueKaMsg();
        }
        /// <summary>
        /// Sets the button label from the card state, and when both optional texts are supplied
        /// also drives the discount layout, the button animations and the close-image fade.
        /// </summary>
        public void ShowBtnDes(Text price, YueKaPreInfo infos, Text originalPrice = null, Text tip = null)
        {
            string desc = "";
            // Labels: inactive shows price for 30 days, active and unclaimed shows the claim text,
            // active and claimed shows a renew text that carries the price only when
            // discountPriceTips is set.
            if (infos.active == 0)
            {
                desc = infos.price + "元<size=25>(30天)</size>";
            }
            else
            {

                if (infos.todayReceived == 0)
                {
                    desc = "领 取";
                }
                else
                {
                    if (!string.IsNullOrEmpty(infos.discountPriceTips))
                    {
                        desc = infos.price + "元续购";
                    }
                    else
                    {
                        desc = "续 购";
                    }
                }
            }
            price.text = desc;

            // Unity's Object bool conversion makes this false when either optional text is null,
            // which is the case for the right card.
            if (originalPrice && tip)
            {
                if (!string.IsNullOrEmpty(infos.discountPriceTips))
                {
                    originalPrice.text = infos.originPrice + "元";
                    originalPrice.gameObject.SetActiveEx(true);

                    // The price label moves down to make room for the struck original price; the
                    // non-discount branch puts it back at y 3.
                    price.transform.localPosition = new Vector3(0, -13, 0);

                    // The day count is left time divided by 24 and 3600, plus one; with integer
                    // seconds, 90000 gives 1 + 1 = 2 days in the tip.
                    tip.text = string.Format(infos.discountPriceTips, infos.discountItemLeftTime / 24 / 3600 + 1);
                    tip.transform.parent.gameObject.SetActiveEx(true);
                }
                else
                {
                    
                    originalPrice.gameObject.SetActiveEx(false);

                    price.transform.localPosition = new Vector3(0, 3, 0);
                    
                    tip.transform.parent.gameObject.SetActiveEx(false);
                }

                // Both animators are reset to their normal state before any delayed switch so a
                // refresh restarts the sequence.
                m_UIYueKaView_btnLeft_Animator.Play("UIYueKaView_btnLeft_01_normal");
                m_UIYueKaView_chaoZhiGObj_effect_Animator.Play("UIYueKaView_chaoZhiGObj_effect_01_normal");
                // When originTips is set on an inactive card the original-price state is shown first
                // and then animated to the discounted price: the button switch plays at 1s, the new
                // price appears at 1.4s, the effect plays at 1.7s, and the normal tips and close
                // button return at 1.9s.
                if (!string.IsNullOrEmpty(infos.originTips) && infos.active == 0)
                {
                    originalPrice.gameObject.SetActiveEx(false);
                    price.transform.localPosition = new Vector3(0, 3, 0);
                    // Reads the left card's originTips directly from _mainData, which matches
                    // infos only because this branch is reached for the left card.
                    m_textUpLeft_Text.text = _mainData.normal.originTips;
                    if (infos.active == 0)
                    {
                        desc = infos.originPrice + "元<size=25>(30天)</size>";
                        price.text = desc;
                        GameCommon.DelayCallBack(1f, () => {
                            m_UIYueKaView_btnLeft_Animator.Play("UIYueKaView_btnLeft_switch");
                        });
                        GameCommon.DelayCallBack(1f + 0.4f, () => {
                            originalPrice.gameObject.SetActiveEx(true);
                            price.transform.localPosition = new Vector3(0, -13, 0);
                            desc = infos.price + "元<size=25>(30天)</size>";
                            price.text = desc;
                        });
                        GameCommon.DelayCallBack(1f + 0.7f, () => {
                            m_UIYueKaView_chaoZhiGObj_effect_Animator.Play("UIYueKaView_chaoZhiGObj_effect");
                        }); GameCommon.DelayCallBack(1f + 0.9f, () => {
                            m_textUpLeft_Text.text = _mainData.normal.tips;

                            m_close_img_Image.DOFade(1, 0.5f);
                        });
                    }

                }
                else
                {
                    // Without the original-price sequence the close image still fades in, after
                    // one second over half a second.
                    GameCommon.DelayCallBack(1f, () => {
                        m_close_img_Image.DOFade(1, 0.5f);
                    });
                }
            }

        }
        /// <summary>
        /// Daily rewards fill children 0, 1 and onward in list order, then child 2 is written with
        /// the first immediate reward, so child 2 ends up showing that reward whatever was placed
        /// there before.
        /// </summary>
        public void GetUpRewardsGObj(Transform parent, YueKaPreInfo infos)
        {

            for (int i = 0; i < infos.everydayRewards.Count; i++)
            {
                Reward reward = infos.everydayRewards[i];
                UIRuntimeComponents runtimeComponents = parent.GetChild(i).gameObject.GetComponent<UIRuntimeComponents>();
                InittUpRewards(runtimeComponents, reward, infos, 0);
            }
            UIRuntimeComponents immediateComponents = parent.GetChild(2).gameObject.GetComponent<UIRuntimeComponents>();
            InittUpRewards(immediateComponents, infos.immediateRewards[0], infos, 1);

        }


        /// <summary>
        /// Reads the slot's RawImage, Text, marker GameObject and MButton in that fixed order, so
        /// the slot prefab must register its components in the same order.
        /// </summary>
        public void InittUpRewards(UIRuntimeComponents run, Reward reward,YueKaPreInfo info,int receiveState)
        {
            run.Reset();
            RawImage img = run.CurrentObject() as RawImage;
            Text txt = run.CurrentObject() as Text;
            GameObject gameObject = run.CurrentObject() as GameObject;
            MButton mButton = run.CurrentObject() as MButton;
            LoadImage(img, reward);

            txt.text = GameCommon.ConvertLongNum2DisplayStr(reward.count);

            // State 1 (immediate reward) shows the marker when the card is active; state 0 (daily
            // reward) shows it when today's reward was received, e.g. active 1 and todayReceived 0
            // marks only the immediate slot.
            int r = receiveState == 1 ? info.active : info.todayReceived;
            gameObject.SetActiveEx(r == 1);
            // A new listener is added on each call, alongside any added by earlier refreshes.
            mButton.onClick.AddListener(() => {
                ShowTips(reward, img.transform.position);
            });

        }

        /// <summary>
        /// Other rewards fill children from 0 without a bounds check; privileges follow them and
        /// are dropped once the children run out, e.g. 2 other rewards, 3 privileges and 4 children
        /// place privileges at 2 and 3 and skip the third.
        /// </summary>
        public void GetDownRewardsGObj(Transform parent, YueKaPreInfo infos)
        {
            for (int i = 0; i < infos.otherRewards.Count; i++)
            {
                Reward reward = infos.otherRewards[i];
                UIRuntimeComponents runtimeComponents = parent.GetChild(i).gameObject.GetComponent<UIRuntimeComponents>();
                InitDownRewards(runtimeComponents, reward);

            }
            for (int i = 0; i < infos.specialPrivileges.Count; i++)
            {
                if (i + infos.otherRewards.Count < parent.childCount)
                {
                    Reward reward = infos.specialPrivileges[i];
                    UIRuntimeComponents runtimeComponents = parent.GetChild(i + infos.otherRewards.Count).gameObject.GetComponent<UIRuntimeComponents>();
                    InitDownRewards(runtimeComponents, reward);
                }

            }
        }
        /// <summary>
        /// The component order here differs from the top slots: image, then GameObject, then text,
        /// then button; the GameObject is read only to advance the sequence.
        /// </summary>
        private void InitDownRewards(UIRuntimeComponents run, Reward reward)
        {
            run.Reset();
            RawImage img = run.CurrentObject() as RawImage;
            GameObject gameObject = run.CurrentObject() as GameObject;
            Text txt = run.CurrentObject() as Text;
            MButton mButton = run.CurrentObject() as MButton;
            LoadImage(img, reward);
            // The "(天)" marker is stripped from the configured description before display.
            txt.text = reward.desc.Replace("(天)", "");
            mButton.onClick.AddListener(() => {
                ShowTips(reward, img.transform.position);
            });
        }

        /// <summary>
        /// Uses the local image path from the item config when one exists, otherwise hands the
        /// reward's picture URL to the URLRawImage component.
        /// </summary>
        private void LoadImage(RawImage img, Reward reward)
        {
            string path;
            bool result = ConfigFormMgr.Instance.TryGetString("item", out path, new string[] { reward.itemId, "imagePath" });
            if (result)
            {
                GameCommon.LoadRawImage(img, path);
            }
            else
            {
                img.GetComponent<URLRawImage>().ImgUrl = reward.pic;
            }
        }
        /// <summary>
        /// Any state other than 1 hides the bubble and returns without reading the reward or
        /// position.
        /// </summary>
        public void ShowTips(Reward reward,Vector3 pos,int state = 1)
        {
            // The bubble is placed at the world position of the clicked reward image.
            m_BubbleTips_GameObject.SetActiveEx(state==1);
            if (state == 1)
            {
                m_BubbleTips_GameObject.transform.position = pos;

                string des;
                // When the item config has no desc or noUnitName entry, the text from the
                // previously shown reward stays in place.
                bool result2 = ConfigFormMgr.Instance.TryGetString("item", out des, new string[] { reward.itemId, "desc" });
                if (result2)
                {
                    m_bubbleTips_text_des_Text.text = des;
                }
                string name;
                bool result = ConfigFormMgr.Instance.TryGetString("item", out name, new string[] { reward.itemId, "noUnitName" });
                if (result)
                {
                    m_bubbleTips_text_name_Text.text = name;
                }
               
                string path;
                // Same local-path-then-URL fallback as LoadImage, applied to the bubble's image.
                bool result3 = ConfigFormMgr.Instance.TryGetString("item", out path, new string[] { reward.itemId, "imagePath" });
                if (result3)
                {
                    GameCommon.LoadRawImage(m_tips_img_reward_RawImage, path);
                }
                else
                {
                    m_tips_img_reward_RawImage.GetComponent<URLRawImage>().ImgUrl = reward.pic;
                }
            }
        }

        /// <summary>
        /// Passes both cards' prices, parsed as integers, to the gift-recommend manager, with the
        /// bubble's parent as the container.
        /// </summary>
        public void ShowRecommendedTips()
        {
            if(_mainData != null)
            {
                List<int> pIds = new List<int>();
                // int.Parse throws a FormatException for a price that is not a whole number, such
                // as "12.5", which aborts the rest of InitView's caller chain.
                pIds.Add(int.Parse(_mainData.normal.price));
                pIds.Add(int.Parse(_mainData.advanced.price));
                GiftRecommendMgr.Instance.ShowGiftTip(m_BubbleTips_GameObject.transform.parent, pIds, GiftType.MonthCard);
            }
        }
        /// <summary>
        /// Runs when a reward popup closes and hands off to the five-star rating manager.
        /// </summary>
        private void CheckFiveStar()
        {
            DDZFiveStarMgr.Instance.GoToAppStoreFiveStar();
        }
        #endregion
    }
}

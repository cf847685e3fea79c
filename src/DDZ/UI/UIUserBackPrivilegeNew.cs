/*
 * Drives the returning-user privilege panel: monthly-card rewards, a free-trial countdown, and
 * buttons that send purchase, trial, draw and navigation requests. Awake binds the widgets through
 * InitUi and hooks each listed button to OnButtonClick, which dispatches on eventID. Displayed
 * data is read from privilegeResult on the UIUserBackNewActivityMgr singleton. RefrashData fills
 * the panel and ends in RefreshBtn, which the USER_BACK_SINGIN_DATA event also calls while the
 * object is enabled. Two counters, shared by RefreshBtn and the background and reconnect handlers,
 * decide when fresh privilege info is requested.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace  DDZ.UI
{
    public class UIUserBackPrivilegeNew : DDZMonoBehaviour
    {

        public MButton m_tequan_MButton;
        public MButton m_doushen_MButton;
        public MButton m_choujiang_MButton;
        public GameObject m_yilingqu_GameObject;
        public Text m_zuanshiText_Text;
        public Text m_jinbiText_Text;
        public Text m_xingdouText_Text;
        public MButton m_btnFree_MButton;
        public MButton m_btnBuy1_MButton;
        public MButton m_btnBuy2_MButton;
        public Text m_itemText1_Text;
        public Text m_itemText2_Text;
        public Text m_itemText3_Text;
        public Text m_itemName1_Text;
        public Text m_itemName2_Text;
        public Text m_itemName3_Text;
        public Text m_tequan_text_Text;
        public RawImage m_icon1_RawImage;
        public RawImage m_icon2_RawImage;
        public RawImage m_icon3_RawImage;
        public MButton m_item1_MButton;
        public MButton m_item2_MButton;
        public MButton m_item3_MButton;
        public GameObject m_BubbleTips_GameObject;
        public RawImage m_tips_img_reward_RawImage;
        public Text m_bubbleTips_text_name_Text;
        public Text m_bubbleTips_text_des_Text;
        public MButton m_btnJumpTo_MButton;
        public Text m_buyText1_Text;
        public Text m_buyText2_Text;
        public Text m_buyTextOri_Text;
        public GameObject m_suofang_GameObject;
        public Text m_countDown_Text;
        public GameObject m_tip_GameObject;
        public GameObject m_tipMin_GameObject;
        public GameObject m_DDZ_huiguitequan_GameObject;
        
        public void InitUi()
        {
            // Each CurrentObject call fills the next field, so this sequence must match the order
            // the runtime component yields its objects. A mismatched type leaves the field null,
            // and later methods dereference these fields.
            UIRuntimeComponents runtimeCpt = this.gameObject.GetComponent<UIRuntimeComponents>();
            runtimeCpt.Reset();

            m_tequan_MButton = runtimeCpt.CurrentObject() as MButton;
            m_doushen_MButton = runtimeCpt.CurrentObject() as MButton;
            m_choujiang_MButton = runtimeCpt.CurrentObject() as MButton;
            m_yilingqu_GameObject = runtimeCpt.CurrentObject() as GameObject;
            m_zuanshiText_Text = runtimeCpt.CurrentObject() as Text;
            m_jinbiText_Text = runtimeCpt.CurrentObject() as Text;
            m_xingdouText_Text = runtimeCpt.CurrentObject() as Text;
            m_btnFree_MButton = runtimeCpt.CurrentObject() as MButton;
            m_btnBuy1_MButton = runtimeCpt.CurrentObject() as MButton;
            m_btnBuy2_MButton = runtimeCpt.CurrentObject() as MButton;
            m_itemText1_Text = runtimeCpt.CurrentObject() as Text;
            m_itemText2_Text = runtimeCpt.CurrentObject() as Text;
            m_itemText3_Text = runtimeCpt.CurrentObject() as Text;
            m_itemName1_Text = runtimeCpt.CurrentObject() as Text;
            m_itemName2_Text = runtimeCpt.CurrentObject() as Text;
            m_itemName3_Text = runtimeCpt.CurrentObject() as Text;
            m_tequan_text_Text = runtimeCpt.CurrentObject() as Text;
            m_icon1_RawImage = runtimeCpt.CurrentObject() as RawImage;
            m_icon2_RawImage = runtimeCpt.CurrentObject() as RawImage;
            m_icon3_RawImage = runtimeCpt.CurrentObject() as RawImage;
            m_item1_MButton = runtimeCpt.CurrentObject() as MButton;
            m_item2_MButton = runtimeCpt.CurrentObject() as MButton;
            m_item3_MButton = runtimeCpt.CurrentObject() as MButton;
            m_BubbleTips_GameObject = runtimeCpt.CurrentObject() as GameObject;
            m_tips_img_reward_RawImage = runtimeCpt.CurrentObject() as RawImage;
            m_bubbleTips_text_name_Text = runtimeCpt.CurrentObject() as Text;
            m_bubbleTips_text_des_Text = runtimeCpt.CurrentObject() as Text;
            m_btnJumpTo_MButton = runtimeCpt.CurrentObject() as MButton;
            m_buyText1_Text = runtimeCpt.CurrentObject() as Text;
            m_buyText2_Text = runtimeCpt.CurrentObject() as Text;
            m_buyTextOri_Text = runtimeCpt.CurrentObject() as Text;
            m_suofang_GameObject = runtimeCpt.CurrentObject() as GameObject;
            m_countDown_Text = runtimeCpt.CurrentObject() as Text;
            m_tip_GameObject = runtimeCpt.CurrentObject() as GameObject;
            m_tipMin_GameObject = runtimeCpt.CurrentObject() as GameObject;
            m_DDZ_huiguitequan_GameObject = runtimeCpt.CurrentObject() as GameObject;
        }


        /// <summary>
        /// Holds the buttons hooked to OnButtonClick. After RegisterButton it is the runtime
        /// component's own list object.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// These values are matched against MButton.eventID. item1 to item3 have no case in
        /// OnButtonClick and fall to default there; their tips come from the listeners added in
        /// InitDownRewards.
        /// </summary>
        private enum MButtonEventID
        {
            tequan = 1,
            doushen = 2,
            choujiang = 3,
            item1 = 4,
            item2 = 5,
            item3 = 6,
            btnFree = 7,
            btnBuy1 = 8,
            btnBuy2 = 9,
            btnJumpTo = 10,

        }

        private void RegisterButton()
        {
            UIRuntimeComponents runtimeCpt = this.gameObject.GetComponent<UIRuntimeComponents>();
            // The Contains check in AddButtonListener sees this same list, so the loop below
            // appends nothing.
            ButtonList = runtimeCpt.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mbutton = ButtonList[i];
                AddButtonListener(mbutton);
            }
        }

        private void UnRegisterButton()
        {
            // Iterating from the end keeps indices valid while RemoveButtonListener removes
            // entries from this list. Clear then also empties the runtime component's list, since
            // it is the same object.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mbutton = ButtonList[i];
                RemoveButtonListener(mbutton);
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
                // Clearing first leaves exactly one OnButtonClick listener, even on repeated
                // registration.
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

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked())
            {
                return;
            }
            
            // Only eventIDs 1, 2, 3, 7, 8, 9 and 10 have cases; anything else reaches default and
            // does nothing.
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.choujiang:
                    {                        
                        // A cumulativeRewardState of 0 requests cumulative info from the activity
                        // manager. Any other value sends the CumulativeRechargeMgr base request
                        // instead.
                        if (MonoSingleton<UIUserBackNewActivityMgr>.Instance.privilegeResult.cumulativeRewardState == 0)
                        {
                            MonoSingleton<UIUserBackNewActivityMgr>.Instance.SendMsgUserBackPrivilegeGetCumulativeInfo();
                        }
                        else
                        {
                            MonoSingleton<CumulativeRechargeMgr>.Instance.SendBaseReq();
                        }
                    }
                break;
                case (int)MButtonEventID.tequan:
                    {
                        // The callback receives the opened store view, then sends event 1100 and
                        // the first-show event for the "diamond" tab.
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>(view =>
                            {
                                EventCenter.Instance.SendEvent(1100);
                                EventCenter.Instance.SendEvent<string>(UIEventType.UI_STORE_IN_GAME_TAB_FIRST_SHOW, "diamond");
                            });
                    }
                    break;
                case (int)MButtonEventID.doushen:
                    {
                        // When doushenOpen is 0, the method only shows a tip and returns, skipping
                        // both the request and the click report.
                        if(MonoSingleton<UIUserBackNewActivityMgr>.Instance.privilegeResult.doushenOpen==0)
                        {
                            GameCommon.ShowTips("即将开启");
                            return;
                        }
                        Singleton<DoushenMgr>.Instance.SendReqDoushenInfo(true, "", 1);
                        MonoSingleton<UIUserBackNewActivityMgr>.Instance.WinClickGA("doushen", "");
                    }

                    break;
                case (int)MButtonEventID.btnJumpTo://前往领取
                    {
                        // Sends the YueKa message, then re-requests privilege info, which later
                        // drives RefreshBtn through the sign-in data event.
                        Singleton<YueKaMgr>.Instance.SendYueKaMsg();
                        MonoSingleton<UIUserBackNewActivityMgr>.Instance.SendMsgUserBackPrivilegeInfo();
                    }
                    break;
                case (int)MButtonEventID.btnBuy1://超值月卡续购买
                    {
                        // btnBuy1 and btnBuy2 issue the same direct purchase of the monthly card's
                        // productId at its price. They differ only in which monthlyCardButtonState
                        // (3 or 4) makes RefreshBtn show them.
                        MonoSingleton<StoreMgr>.Instance.BuyProduct("direct", MonoSingleton<UIUserBackNewActivityMgr>.Instance.privilegeResult.monthlyCardInfo.productId, MonoSingleton<UIUserBackNewActivityMgr>.Instance.privilegeResult.monthlyCardInfo.price.ToString(), "超值月卡", "1", "", SKProductType.XYNormal);
                    }
                    break;
                case (int)MButtonEventID.btnBuy2:
                    {
                        MonoSingleton<StoreMgr>.Instance.BuyProduct("direct", MonoSingleton<UIUserBackNewActivityMgr>.Instance.privilegeResult.monthlyCardInfo.productId, MonoSingleton<UIUserBackNewActivityMgr>.Instance.privilegeResult.monthlyCardInfo.price.ToString(), "超值月卡", "1", "", SKProductType.XYNormal);
                    }
                    break;
                case (int)MButtonEventID.btnFree:
                    {
                        MonoSingleton<UIUserBackNewActivityMgr>.Instance.SendMsgUserBackPrivilegeGetTrailInfo();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// InitUi must run before RegisterButton and before any refresh, because the later methods
        /// read the bound fields.
        /// </summary>
        protected  void Awake()
        {
            InitUi();
            InitView();
            RegisterButton();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.USER_BACK_SINGIN_DATA, RefreshBtn);
            EventCenter.Instance.Register(2032, BackGroundUpdate);
            EventCenter.Instance.Register(UIEventType.UI_NET_RECONNECT, BackGroundUpdateByReconnect);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.USER_BACK_SINGIN_DATA, RefreshBtn);
            EventCenter.Instance.Unregister(2032, BackGroundUpdate);
            EventCenter.Instance.Unregister(UIEventType.UI_NET_RECONNECT, BackGroundUpdateByReconnect);
        }

        protected  void OnEnable()
        {
            // Handlers are attached only while enabled. OnDisable removes them and stops the
            // countdown coroutine, so after re-enabling, the countdown restarts only when
            // RefreshBtn runs again.
            RegisterEventHandler();
        }

        protected  void OnDisable()
        {
            UnRegisterEventHandler();
            StopAllCoroutines();

        }

        protected  void OnDestroy()
        {

        }

        public void OnAddListener()
        {
        }

        public void OnRemoveListener()
        {
        }

        public void InitView()
        {

        }

        public void SetView()
        {

        }

        private void RefreshBtn(string strType)
        {
            // Zeroing both counters restarts the background/reconnect pairing, so another
            // automatic refresh needs both events to arrive again after this point.
            backGroundUpdateTag = 0;
            reconnectUpdateTag = 0;
            UserBackNewPrivilegeResult privilegeResultInfo = MonoSingleton<UIUserBackNewActivityMgr>.Instance.privilegeResult;
            // monthlyCardButtonState picks one button: 1 shows JumpTo, 2 Free, 3 Buy1 and 4 Buy2.
            // Any other value hides all four.
            m_btnFree_MButton.gameObject.SetActiveEx(privilegeResultInfo.monthlyCardButtonState == 2);
            m_btnBuy1_MButton.gameObject.SetActiveEx(privilegeResultInfo.monthlyCardButtonState == 3);
            m_btnBuy2_MButton.gameObject.SetActiveEx(privilegeResultInfo.monthlyCardButtonState == 4);
            m_btnJumpTo_MButton.gameObject.SetActiveEx(privilegeResultInfo.monthlyCardButtonState == 1);
            m_buyText1_Text.text = string.Format("{0}元", privilegeResultInfo.monthlyCardInfo.price);
            m_buyTextOri_Text.text = string.Format("原价:{0}元", privilegeResultInfo.monthlyCardInfo.originPrice);
            m_buyText2_Text.text = string.Format("{0}元续购", privilegeResultInfo.monthlyCardInfo.price);
            // A price equal to the string "6" shows m_tip and the huiguitequan object and hides
            // m_tipMin; any other price does the reverse.
            if (privilegeResultInfo.monthlyCardInfo.price.Equals("6"))
            {
                m_tip_GameObject.SetActiveEx(true);
                m_tipMin_GameObject.SetActiveEx(false);
                m_DDZ_huiguitequan_GameObject.SetActiveEx(true);
            }
            else
            {
                m_tip_GameObject.SetActiveEx(false);
                m_tipMin_GameObject.SetActiveEx(true);
                m_DDZ_huiguitequan_GameObject.SetActiveEx(false);
            }
            // The text is cleared first so it stays empty when no trial time remains. Only a
            // positive monthlyCardTrailLeftTime starts TimeCountDown.
            m_countDown_Text.text = "";
            long tlft = privilegeResultInfo.monthlyCardTrailLeftTime;
            if (tlft > 0)
            {
                StartCoroutine(TimeCountDown(tlft));
            }
        }

        public void RefrashData()
        {
            UserBackNewPrivilegeResult privilegeResultInfo = MonoSingleton<UIUserBackNewActivityMgr>.Instance.privilegeResult;
            // yilingqu is shown only when cumulativeRewardState is 1.
            m_yilingqu_GameObject.SetActiveEx(privilegeResultInfo.cumulativeRewardState == 1);
            m_tequan_text_Text.text = string.Format("钻石兑换金币 \nx{0}倍", privilegeResultInfo.privilegeMulti);           
            // Scans immediateRewards for item:1311 to fill the zuanshi text. If several entries
            // match, the last one wins; if none match, the text keeps its previous value.
            for (int i = 0; i < privilegeResultInfo.monthlyCardInfo.immediateRewards.Count; i++)
            {
                Reward temp = privilegeResultInfo.monthlyCardInfo.immediateRewards[i];
                if (temp.itemId == "item:1311")
                {
                    m_zuanshiText_Text.text = GameCommon.ConvertLongNum2DisplayStr(temp.count);

                }
            }
            // Fills xingdou from item:6666 and jinbi from item:1311, with the same last-match rule
            // as above.
            for (int i = 0; i < privilegeResultInfo.monthlyCardInfo.everydayRewards.Count; i++)
            {
                Reward temp = privilegeResultInfo.monthlyCardInfo.everydayRewards[i];
                if (temp.itemId == "item:6666")
                {
                    m_xingdouText_Text.text = GameCommon.ConvertLongNum2DisplayStr(temp.count);
                }
                if (temp.itemId == "item:1311")
                {
                    m_jinbiText_Text.text = GameCommon.ConvertLongNum2DisplayStr(temp.count);
                }
            }
            // Slots 0 to 2 fill the bottom reward row. RefreshBtn then sets the button state and
            // the countdown.
            GetDownRewardsGObj(0, privilegeResultInfo.monthlyCardInfo);
            GetDownRewardsGObj(1, privilegeResultInfo.monthlyCardInfo);
            GetDownRewardsGObj(2, privilegeResultInfo.monthlyCardInfo);
            RefreshBtn("");

        }

        public void GetDownRewardsGObj(int idx, YueKaPreInfo infos)
        {

            Reward rewards;
            // Indices 0 and 1 read otherRewards[idx], and any other index reads
            // specialPrivileges[0]. So otherRewards needs two entries and specialPrivileges needs
            // one; for example, idx 2 shows specialPrivileges[0] in the third slot.
            if (idx < 2)
            {
                rewards = infos.otherRewards[idx];
                InitDownRewards(idx, rewards);
            }
            else
            {
                rewards = infos.specialPrivileges[0];
                InitDownRewards(idx, rewards);
            }
        }



        private void InitDownRewards(int idx, Reward reward)
        {
            // Slot 1 widgets are the default. idx 1 and 2 switch to slots 2 and 3, and any other
            // idx, including 0, keeps slot 1.
            RawImage rawImage = m_icon1_RawImage;
            Text countText = m_itemText1_Text;
            Text nameText = m_itemName1_Text;
            MButton mbutton = m_item1_MButton;
            if (idx == 1)
            {
                rawImage = m_icon2_RawImage;
                countText = m_itemText2_Text;
                nameText = m_itemName2_Text;
                mbutton = m_item2_MButton;
            }
            if (idx == 2)
            {
                rawImage = m_icon3_RawImage;
                countText = m_itemText3_Text;
                nameText = m_itemName3_Text;
                mbutton = m_item3_MButton;
            }
            LoadImage(rawImage, reward);
            countText.text = reward.count.ToString();
            // The name shows desc with the "(天)" marker removed.
            nameText.text = reward.desc.Replace("(天)", "");
            // Each call adds a listener that shows the tip for this reward at the icon's world
            // position. The lambda captures reward and rawImage from this call.
            mbutton.onClick.AddListener(() =>
            {
                ShowTips(reward, rawImage.transform.position);
            });
        }

        private void LoadImage(RawImage img, Reward reward)
        {
            string iconPath;
            // Prefers the configured imagePath; without one, the reward's pic URL goes to the
            // URLRawImage on the same object.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out iconPath, reward.itemId, "imagePath"))
            {
                GameCommon.LoadRawImage(img, iconPath, ImageSizeType.None);
            }
            else
            {
                img.GetComponent<URLRawImage>().ImgUrl = reward.pic;
            }
        }

        public void ShowTips(Reward reward, Vector3 pos, int state = 1)
        {

            // A state of 1 shows the bubble at pos and fills it; any other state only hides it.
            // Desc and name keep their previous text when the config has no entry for the itemId.
            m_BubbleTips_GameObject.SetActiveEx(state == 1);
            if (state == 1)
            {
                m_BubbleTips_GameObject.transform.position = pos;
                string itemDesc;
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out itemDesc, reward.itemId, "desc"))
                {
                    m_bubbleTips_text_des_Text.text = itemDesc;
                }
                string itemName;
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out itemName, reward.itemId, "noUnitName"))
                {
                    m_bubbleTips_text_name_Text.text = itemName;
                }
                string iconPath;
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out iconPath, reward.itemId, "imagePath"))
                {
                    GameCommon.LoadRawImage(m_tips_img_reward_RawImage, iconPath, ImageSizeType.None);
                }
                else
                {
                    m_tips_img_reward_RawImage.GetComponent<URLRawImage>().ImgUrl = reward.pic;
                }
            }
        }

        /// <summary>
        /// Updates the text once a second and decrements time by one. For example, a start of 3
        /// shows 3, 2 and 1 over roughly three seconds, then requests privilege info again. time is
        /// cast to int for display.
        /// </summary>
        private IEnumerator TimeCountDown(long time)
        {
            while (time > 0 )
            {
                m_countDown_Text.text = string.Format("{0}后免费体验到期", GameUtils.GetLastTimeStrSpJustDay((int)time, true));
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
                time--;
            }

            MonoSingleton<UIUserBackNewActivityMgr>.Instance.SendMsgUserBackPrivilegeInfo();
        }
        /// <summary>
        /// RefreshBtn zeroes these two counters. Each handler below bumps its own counter and sends
        /// a request only when the other counter is also positive.
        /// </summary>
        int backGroundUpdateTag = 0;
        int reconnectUpdateTag = 0;
        
        /// <summary>
        /// app进入后台 + app从后台回来刷新
        /// </summary>
        private void BackGroundUpdate()
        {
            // Example: with both counters at 0, event 2032 makes backGroundUpdateTag 1 and
            // returns. A later reconnect makes reconnectUpdateTag 1 and sends. Until RefreshBtn
            // zeroes them, each further event of either kind sends again.
            backGroundUpdateTag++;
            if(reconnectUpdateTag <= 0)
            {
                return;
            }
            if (reconnectUpdateTag > 0 && backGroundUpdateTag > 0)
            {
                MonoSingleton<UIUserBackNewActivityMgr>.Instance.SendMsgUserBackPrivilegeInfo();
            }
        }

        /// <summary>
        /// 网络变化重连刷新
        /// </summary>
        private void BackGroundUpdateByReconnect()
        {
            // Mirrors BackGroundUpdate: counts reconnects and sends only once a background update
            // has also been counted.
            reconnectUpdateTag++;
            if(backGroundUpdateTag <= 0)
            {
                return;
            }
            if (reconnectUpdateTag > 0 && backGroundUpdateTag > 0)
            {
                MonoSingleton<UIUserBackNewActivityMgr>.Instance.SendMsgUserBackPrivilegeInfo();
            }
        }
    }
}

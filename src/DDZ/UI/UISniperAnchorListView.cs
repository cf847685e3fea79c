/*
 * Builds and drives the streamer list screen, which has two tabs: a sniper list and a streamer PK
 * list. On Awake it takes the shared button list from the prefab's UIRuntimeComponents and routes
 * every click to OnButtonClick. InitView fills the sniper tab from SniperAnchorMgr and sends a PK
 * request chosen by channel name. The PK tab is rebuilt whenever the UI_ZHUBOPKLIST_UPDATE event
 * fires. Both the request sent and the list that rows and clicks read depend on whether the
 * channel is TUYOOZB, so those three places have to stay in step.
 */
using System;
using System.Collections.Generic;
using QFramework;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// View for the sniper/PK streamer list. Serialized references are filled by position from
    /// UIRuntimeComponents, and behaviour depends on both button eventIDs and button positions in
    /// ButtonList.
    /// </summary>
    public class UISniperAnchorListView : UIBaseView
    {
        // 按钮ID
        private enum MButtonEventID
        {
            /// <summary>
            /// These values are compared with MButton.eventID in OnButtonClick. A button whose
            /// eventID matches none of them is ignored there.
            /// </summary>
            JuJiBtn = 1,
            PKBtn = 2,
            _backBtn = 3,
            _infoBtn = 4,
            _btn_coin = 5,
            _btn_diamond = 6,
            _btn_setting = 7,
            btn_hot = 8,
            anchorSetting = 9,
            btn_paiHangBang = 10,
            btn_helpRecord = 11
        }

        /// <summary>
        /// RegisterButton replaces this with the component's own list object, so the positional
        /// indexes used later (1, 7, 8) follow that list's order, and changes here also change the
        /// component's list.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        // [预制件结合索引命名规则]GameObject预制 item1对应变量名 m_item1_GameObject
        public GameObject m_item1_GameObject;
        // [预制件结合索引命名规则]GameObject预制 item2对应变量名 m_item2_GameObject
        public GameObject m_item2_GameObject;
        // [预制件结合索引命名规则]RectTransform预制 Content对应变量名 m_Content_RectTransform
        public RectTransform m_Content_RectTransform;
        // [预制件结合索引命名规则]Text预制 txtCoin对应变量名 m_txtCoin_Text
        public Text m_txtCoin_Text;
        // [预制件结合索引命名规则]Text预制 txtDiamond对应变量名 m_txtDiamond_Text
        public Text m_txtDiamond_Text;
        // [预制件结合索引命名规则]MScrollView预制 content对应变量名 m_content_MScrollView
        public MScrollView m_content_MScrollView;
        // [预制件结合索引命名规则]GameObject预制 JuJiContent对应变量名 m_JuJiContent_GameObject
        public GameObject m_JuJiContent_GameObject;
        // [预制件结合索引命名规则]GameObject预制 PKContent对应变量名 m_PKContent_GameObject
        public GameObject m_PKContent_GameObject;
        // [预制件结合索引命名规则]MScrollView预制 contentPkLIst对应变量名 m_contentPkLIst_MScrollView
        public MScrollView m_contentPkLIst_MScrollView;
        // [预制件结合索引命名规则]GameObject预制 ZhuBoPkListItem对应变量名 m_ZhuBoPkListItem_GameObject
        public GameObject m_ZhuBoPkListItem_GameObject;
        // [预制件结合索引命名规则]UIRuntimeComponents预制 MyPkListItem对应变量名 m_MyPkListItem_UIRuntimeComponents
        public UIRuntimeComponents m_MyPkListItem_UIRuntimeComponents;
        // [预制件结合索引命名规则]RectTransform预制 contentPkLIst对应变量名 m_contentPkLIst_RectTransform
        public RectTransform m_contentPkLIst_RectTransform;
        // [预制件结合索引命名规则]GameObject预制 btn_helpRecord对应变量名 m_btn_helpRecord_GameObject
        public GameObject m_btn_helpRecord_GameObject;
        // [预制件结合索引命名规则]Text预制 roomTitle对应变量名 m_roomTitle_Text
        public Text m_roomTitle_Text;

        #region UI Function

        /// <summary>
        /// Runs the base setup and then binds the serialized fields. InitView reads those fields,
        /// so InitUi must have run before InitView.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // No key is passed to CurrentObject, so each field is matched only by its place in
            // this sequence after Reset. Reordering these lines or the component's entries would
            // bind the wrong objects, and a type mismatch leaves that field null through the as
            // cast.
            UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            m_item1_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_item2_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_Content_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_txtCoin_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_txtDiamond_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_content_MScrollView = uiRuntimeComponents.CurrentObject() as MScrollView;
            m_JuJiContent_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_PKContent_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_contentPkLIst_MScrollView = uiRuntimeComponents.CurrentObject() as MScrollView;
            m_ZhuBoPkListItem_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_MyPkListItem_UIRuntimeComponents = uiRuntimeComponents.CurrentObject() as UIRuntimeComponents;
            m_contentPkLIst_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_btn_helpRecord_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_roomTitle_Text = uiRuntimeComponents.CurrentObject() as Text;
        }

        #endregion

        #region Override Function

        /// <summary>
        /// 按钮注册
        /// </summary>
        private void RegisterButton()
        {
            // The component's list object itself is kept, not a copy, so AddButtonListener's
            // Contains check finds every button and adds none twice.
            var items = gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = items.ButtonList;
            // Each button has its listeners cleared and OnButtonClick attached, so registering
            // again still leaves exactly one click handler.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                this.AddButtonListener(button);
            }
        }

        /// <summary>
        /// 取消按钮监听
        /// </summary>
        private void UnRegisterButton()
        {
            // The loop runs backwards because RemoveButtonListener removes each entry from the
            // list being walked. Going backwards keeps the remaining indexes valid.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                this.RemoveButtonListener(button);
            }

            // Because the list is the one owned by UIRuntimeComponents, clearing it also empties
            // the component's list.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// 添加按钮监听
        /// </summary>
        /// <param name="mButton"></param>
        public void AddButtonListener(MButton mButton)
        {
            // A null button is silently skipped.
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                    ButtonList.Add(mButton);
                // Existing listeners are removed first so that adding the same button again cannot
                // stack a second OnButtonClick call.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// 取消按钮监听
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            // Clears the onClick listeners and drops the button from ButtonList. A null button
            // does nothing.
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        
        protected override void Awake()
        {
            // RegisterButton must come before InitView, which indexes ButtonList[7] and
            // ButtonList[8].
            base.Awake();
            RegisterButton();
            InitView();
        }

        /// <summary>
        /// Tears down the button hooks and clears both PK data sets on the manager. A later
        /// UpdatePkListInfo then finds no code-0 data and hides ButtonList[1] until new data is
        /// stored.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkInfo = null;
            MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkInfoFans = null;
        }

        #endregion

        #region EventHandler
        /// <summary>
        /// Registers three events. OnRemoveListener must unregister the same event and handler
        /// pairs.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_DAILYLIST_UPDATE, OpenDailyListView);
            // The numeric event 1100 refreshes the coin and diamond labels.
            EventCenter.Instance.Register(1100, UpdateUserDataInfo);
            EventCenter.Instance.Register(UIEventType.UI_ZHUBOPKLIST_UPDATE, UpdatePkListInfo);
        }

        /// <summary>
        /// Mirrors OnAddListener with the same handlers, so the references match for removal.
        /// </summary>
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_DAILYLIST_UPDATE, OpenDailyListView);
            EventCenter.Instance.Unregister(1100, UpdateUserDataInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_ZHUBOPKLIST_UPDATE, UpdatePkListInfo);
        }

        /// <summary>
        /// Used on the action button image for disabled states: offline, in a duel, or a live or
        /// offline fan row.
        /// </summary>
        private Color offLineBtnColor = new Color(0f, 0f, 0, .627451f);     //灰
        /// <summary>
        /// Text color for the active PK and assist labels.
        /// </summary>
        private Color pkBtnTxtColor = new Color(.6745098f, .2901961f, .08627451f, 1f);     //红
        /// <summary>
        /// Text color for the fan cancel-assist label.
        /// </summary>
        private Color pkCancelBtnTxtColor = new Color(.11372549f, .27058825f, .6392157f, 1f);     //蓝
        /// <summary>
        /// Text color for the offline label in both channel branches.
        /// </summary>
        private Color offLineBtnTxtColor = new Color(.6862745f, .6862745f, .6862745f, 1f);


        /// <summary>
        /// Opens on the sniper tab: sets the title, shows the balances, shows or hides two buttons
        /// from entry flags, requests PK data for this channel, and builds the streamer list.
        /// </summary>
        private void InitView()
        {
            m_roomTitle_Text.text = "主播狙击战";
            UpdateUserDataInfo();

            // These are positions in ButtonList, not eventIDs. Entry 7 depends on
            // entranceInfo.heatRank and entry 8 on isStreamer.
            ButtonList[7].gameObject.SetActive(SniperAnchorMgr.Instance.entranceInfo.heatRank);
            ButtonList[8].gameObject.SetActive(SniperAnchorMgr.Instance.entranceInfo.isStreamer);

            // TUYOOZB sends the base request. Other channels send the fans request and show the
            // help-record button. UpdatePkListInfo and RefreshItemInfo read the matching
            // AnchorPkInfo or AnchorPkInfoFans.
            if (AppInfoManager.Instance.GetChannelName().Equals("TUYOOZB"))
            {
                MonoSingleton<ZhuBoPkMgr>.Instance.SendBaseReq();
            }
            else
            {
                MonoSingleton<ZhuBoPkMgr>.Instance.SendBaseFansReq();
                m_btn_helpRecord_GameObject.SetActiveEx(true);
            }
            // Sets curType to JuJi so the info button opens the sniper rules until the PK tab is
            // chosen.
            SniperAnchorMgr.Instance.curType = ZhuBoBiSai.JuJi;
            // A null anchorList builds nothing. Exactly one anchor gets a single item1 copy placed
            // under Content with no scrolling. Any other count, zero included, goes to the looping
            // scroll view with item2.
            if (SniperAnchorMgr.Instance.anchorList != null)
            {
                if (SniperAnchorMgr.Instance.anchorList.Count == 1)
                {
                    GameObject item = GameObject.Instantiate(m_item1_GameObject, m_Content_RectTransform);
                    SniperAnchorListItem2 uiAnchorListItem1 = item.TryAddComponent<SniperAnchorListItem2>();
                    uiAnchorListItem1.InitItemInfo(SniperAnchorMgr.Instance.anchorList[0]);
                }
                else
                {
                    RefreshListViewV2();
                }
            }
            MonoSingleton<GAManager>.Instance.track("OpenZhuboList");
        }

        //刷新item列表
        private void RefreshListViewV2()
        {
            // Passes the anchor count and RefreshItemV2 as the per-row callback, so rows are
            // filled lazily by index.
            m_content_MScrollView.InitForLoop(m_item2_GameObject, 1, SniperAnchorMgr.Instance.anchorList.Count, RefreshItemV2);
        }

        // 刷新itemInfo回调
        private void RefreshItemV2(MScrollView.ItemInfo itemInfo)
        {
            // Indexes at or beyond anchorList.Count are skipped, leaving that row as it was.
            int index = itemInfo.itemIndex;
            if (index < SniperAnchorMgr.Instance.anchorList.Count)
            {
                // Runs on each refresh of a row, so it goes through TryAddComponent and does not
                // add the component directly.
                SniperAnchorListItem2 uiAnchorListItem2 = itemInfo.itemGO.TryAddComponent<SniperAnchorListItem2>();
                uiAnchorListItem2.InitItemInfo(SniperAnchorMgr.Instance.anchorList[index]);
            }
        }

        private void UpdateUserDataInfo()
        {
            // Both labels are formatted from UserData through ConvertLongNum2DisplayStr.
            m_txtCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }

        #region 主播PK

        /// <summary>
        /// Rebuilds the PK tab. AnchorPkInfo is checked first; a null info or a non-zero code
        /// counts as failure. If neither data set has code 0, ButtonList[1] is hidden.
        /// </summary>
        private void UpdatePkListInfo()
        {
            if (MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkInfo?.code == 0)
            {
                ButtonList[1].gameObject.SetActiveEx(true);
                // In this branch the last anchorList entry is shown apart from the scroll list.
                // With 5 entries, 4 rows go to the scroll view and the entry at index 4 fills
                // m_MyPkListItem.
                m_contentPkLIst_MScrollView.InitForLoop(m_ZhuBoPkListItem_GameObject, 1,
                    MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkInfo.anchorList.Count - 1, RefreshPkItem);
                RefreshItemInfo(m_MyPkListItem_UIRuntimeComponents,
                    MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkInfo.anchorList.Count - 1);
            }
            else if (MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkInfoFans?.code == 0)
            {
                ButtonList[1].gameObject.SetActiveEx(true);
                // Fan data has no separate own-row block, so the list rect's offsets are changed
                // and all Count entries go to the scroll view.
                m_contentPkLIst_RectTransform.offsetMin = new Vector2(260f, 54f);
                m_contentPkLIst_RectTransform.offsetMax = new Vector2(-38f, -130f);
                m_contentPkLIst_MScrollView.InitForLoop(m_ZhuBoPkListItem_GameObject, 1,
                    MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkInfoFans.anchorList.Count, RefreshPkItem);
            }
            else
            {
                ButtonList[1].gameObject.SetActiveEx(false);
            }
            // One-time automatic switch: ButtonList[1] goes through OnButtonClick, which switches
            // tabs only if its eventID matches a case. The flag is then cleared so later updates
            // don't switch again.
            if (MonoSingleton<ZhuBoPkMgr>.Instance.showFirst)
            {
                OnButtonClick(ButtonList[1]);
                MonoSingleton<ZhuBoPkMgr>.Instance.showFirst = false;
            }
        }

        //刷新item列表
        private void RefreshPkItem(MScrollView.ItemInfo itemInfo)
        {
            // Rows without a UIRuntimeComponents component are left untouched.
            GameObject itemGo = itemInfo.itemGO;
            int index = itemInfo.itemIndex;
            if (itemGo.TryGetComponent<UIRuntimeComponents>(out UIRuntimeComponents runtimeComponents))
            {
                RefreshItemInfo(runtimeComponents, index);
            }
        }
        //刷新itemInfo回调
        private void RefreshItemInfo(UIRuntimeComponents runtimeComponents, int index)
        {
            // As in InitUi, each of the nine objects is bound only by its position after Reset, so
            // the row prefab's component order must match these lines.
            runtimeComponents.Reset();
             var url_Raw_Image = runtimeComponents.CurrentObject() as URLRawImage;
             var tv_btn_action = runtimeComponents.CurrentObject() as Text;
             var tv_user_name = runtimeComponents.CurrentObject() as Text;
             var tv_play_count = runtimeComponents.CurrentObject() as Text;
             var tv_win_rate = runtimeComponents.CurrentObject() as Text;
             var btn_challenge = runtimeComponents.CurrentObject() as MButton;
             var btn_userHead = runtimeComponents.CurrentObject() as MButton;
             var img_btn = runtimeComponents.CurrentObject() as Image;
             var btn_cancel = runtimeComponents.CurrentObject() as GameObject;
             // The row is activated before the index check, so an index out of range leaves an
             // active row with its old content.
             runtimeComponents.gameObject.SetActiveEx(true);
             
             // This picks the list by channel, not by which data set UpdatePkListInfo found with
             // code 0.
             var anchorPkInfos = AppInfoManager.Instance.GetChannelName().Equals("TUYOOZB") ? MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkInfo.anchorList : MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkInfoFans.anchorList;
             if (index < anchorPkInfos.Count)
             {
                 var anchorPkUserInfo = anchorPkInfos[index];
                 url_Raw_Image.ImgUrl = anchorPkUserInfo.avatar;
                 tv_user_name.text = anchorPkUserInfo.name;
                 tv_play_count.text = $"场数：{anchorPkUserInfo.playCount}";
                 tv_win_rate.text = $"胜率：{anchorPkUserInfo.winrate}%";
                 // Both buttons store the list index in eventID, which OnPkBtnClick and
                 // OnPkUserHeadClick use to read the same list back.
                 btn_challenge.eventID = index;
                 btn_userHead.eventID = index;

                 if (AppInfoManager.Instance.GetChannelName().Equals("TUYOOZB"))
                 {
                     // State 0 is offline and disabled, 1 is an enabled PK button, and 2 is "in a
                     // duel" and disabled. Any other value leaves the text, colors and
                     // interactable flag as they were.
                     switch (anchorPkUserInfo.state)
                     {
                         case 0:
                             tv_btn_action.text = "离线中";
                             tv_btn_action.color = offLineBtnTxtColor;
                             img_btn.color = offLineBtnColor;
                             btn_challenge.interactable = false;
                             break;
                         case 1:
                             tv_btn_action.text = "PK";
                             tv_btn_action.color = pkBtnTxtColor;
                             img_btn.color = Color.white;
                             btn_challenge.interactable = true;
                             break;
                         case 2:
                             tv_btn_action.text = "对决中";
                             tv_btn_action.color = Color.white;
                             img_btn.color = offLineBtnColor;
                             btn_challenge.interactable = false;
                             break;
                     }
                 }
                 else
                 {
                     // For fans, inAssist takes priority. Then inPk == 1 shows an enabled assist
                     // button; otherwise the label shows live or offline on a disabled button.
                     if (anchorPkUserInfo.inAssist == 1)
                     {
                         tv_btn_action.text = "取 消";
                         tv_btn_action.color = pkCancelBtnTxtColor;
                         img_btn.color = Color.white;
                         btn_challenge.interactable = true;
                         // The cancel marker is shown only while assisting and is hidden on every
                         // other path.
                         btn_cancel.SetActiveEx(true);
                     }
                     else
                     {
                         btn_cancel.SetActiveEx(false);
                         if (anchorPkUserInfo.inPk == 1)
                         {
                             tv_btn_action.text = "助 力";
                             tv_btn_action.color = pkBtnTxtColor;
                             img_btn.color = Color.white;
                             btn_challenge.interactable = true;
                         }
                         else
                         {
                             if (anchorPkUserInfo.inLive == 1)
                             {
                                 tv_btn_action.text = "直播中";
                                 tv_btn_action.color = Color.white;
                             }
                             else
                             {
                                 tv_btn_action.text = "离线中";
                                 tv_btn_action.color = offLineBtnTxtColor;
                             }

                             img_btn.color = offLineBtnColor;
                             btn_challenge.interactable = false;
                         }
                     }
                 }

                 // Listeners are added only while none exist, so refreshing the same row again
                 // does not add duplicate handlers.
                 if (btn_challenge.IsClickCallBackEmpty())
                     btn_challenge.AddListener(OnPkBtnClick);
                 if (btn_userHead.IsClickCallBackEmpty())
                     btn_userHead.AddListener(OnPkUserHeadClick);
             }
        }
        //挑战按钮点击事件
        private void OnPkBtnClick(MButton btn)
        {
            // For TUYOOZB, the tapped index is stored on the manager before
            // SendChallengeSettingReq, so that request can read it.
            if (AppInfoManager.Instance.GetChannelName().Equals("TUYOOZB"))
            {
                MonoSingleton<ZhuBoPkMgr>.Instance.targetChallengeIndex = btn.eventID;
                MonoSingleton<ZhuBoPkMgr>.Instance.SendChallengeSettingReq();
                string[] values = new string[]
                {
                    "card1", "startPK"
                };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "zhuboPk", values);
            }
            else
            {
                // Reads the fan list at the row's eventID. The user ID is taken from that entry at
                // click time.
                List<AnchorPkUserInfo> list = MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkInfoFans.anchorList;
                var anchorPkUserInfo = list[btn.eventID];
                if (anchorPkUserInfo.inAssist == 1)
                {
                    // The cancel request is sent only from the dialog callback, not when the
                    // button is tapped.
                    MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提  示", "你确定取消助力" + anchorPkUserInfo.name + "吗？", "取消", "确认", null, () =>
                    {
                        MonoSingleton<ZhuBoPkMgr>.Instance.SendFansHelpCancelReq(anchorPkUserInfo.userId);
                    });
                }
                else if(anchorPkUserInfo.inPk == 1)
                {
                    // If neither inAssist nor inPk is 1, nothing is sent; RefreshItemInfo makes
                    // that button non-interactable anyway.
                    MonoSingleton<ZhuBoPkMgr>.Instance.SendFansHelpReq(anchorPkUserInfo.userId);
                }
            }
        }

        //用户头像点击事件
        private void OnPkUserHeadClick(MButton btn)
        {
            // Both branches send SendAnchorInfoReq for the tapped row's user with the current
            // user's ID. Only the fan branch also sends a tracking event.
            if (AppInfoManager.Instance.GetChannelName().Equals("TUYOOZB"))
            {
                var anchorPkUserInfo = MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkInfo.anchorList[btn.eventID];
                MonoSingleton<ZhuBoPkMgr>.Instance.SendAnchorInfoReq(anchorPkUserInfo.userId, UserData.Instance.userId);
            }
            else
            {
                var anchorPkUserInfo = MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkInfoFans.anchorList[btn.eventID];
                MonoSingleton<ZhuBoPkMgr>.Instance.SendAnchorInfoReq(anchorPkUserInfo.userId, UserData.Instance.userId);
                string[] values = new string[]
                {
                    "card1", anchorPkUserInfo.userId.ToString(), "card2", "ziliao"
                };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "zhuli_tx", values);
            }
        }

        #endregion
       
        #endregion

        #region ButtonClick

        public override void OnButtonClick(MButton mButton)
        {
            // Returns early for a null button or when HasBeenClicked reports true. Otherwise the
            // action is chosen by eventID.
            if (mButton == null || mButton.HasBeenClicked())
                return;
            int eventID = mButton.eventID;
            switch (eventID)
            {
                case (int)MButtonEventID._backBtn:
                    CloseClickEvent();
                    break;
                case (int)MButtonEventID._infoBtn:
                    // The info button depends on the active tab. JuJi opens the sniper rules
                    // window. PK opens a config-driven rule window whose key is chosen by channel.
                    switch (SniperAnchorMgr.Instance.curType)
                    {
                        case ZhuBoBiSai.JuJi:
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorMainRuleView>();
                            break;
                        case ZhuBoBiSai.PK:
                            var channel_name = AppInfoManager.Instance.GetChannelName().Equals("TUYOOZB") ? "ZhuBoPKRule" : "ZhuBozhuliRule";
                            // The rule window opens only if the config item exists. A missing
                            // title or content leaves that field of CommonRuleViewData at its
                            // default.
                            if(Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule",out BaseConfigItem ruleItem, channel_name))
                            {
                                CommonRuleViewData data = new CommonRuleViewData();
                                if (ruleItem.TryGetString(out var ruleTitle, "title"))
                                {
                                    data.title = ruleTitle;
                                }
                                if (ruleItem.TryGetString(out var ruleContent, "content"))
                                {
                                    data.content = ruleContent;
                                }

                                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, data);
                            }
                            break;
                    }
                    break;
                case (int)MButtonEventID.btn_hot:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorHotListView>();
                    break;
                case (int)MButtonEventID.anchorSetting:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorSettingView>();
                    break;
                case (int)MButtonEventID._btn_coin:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
                    MonoSingleton<GAManager>.Instance.track("ClickTopCoinButtonFromRoom");
                    break;
                case (int)MButtonEventID._btn_diamond:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
                    MonoSingleton<GAManager>.Instance.track("ClickTopDiamondButtonFromRoom");
                    break;
                case (int)MButtonEventID._btn_setting:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISettingView>();
                    break;
                case (int)MButtonEventID.btn_paiHangBang:
                {
                    MonoSingleton<ZhuBoPkMgr>.Instance.SendZhuBoPkRankingReq();
                    string[] values = new string[]
                    {
                        "card1", "paihang"
                    };
                    // The ranking request is sent for every channel. Only the tracking event name
                    // changes: zhubo_btn for TUYOOZB, zhuli_btn otherwise.
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, AppInfoManager.Instance.GetChannelName().Equals("TUYOOZB") ? "zhubo_btn" : "zhuli_btn", values);
                    break;
                }
                case (int)MButtonEventID.btn_helpRecord:
                {
                    // The fan help-record request is sent for every channel, but the tracking
                    // event is sent only for channels other than TUYOOZB.
                    MonoSingleton<ZhuBoPkMgr>.Instance.SendHelpRecordFansReq();
                    if (!AppInfoManager.Instance.GetChannelName().Equals("TUYOOZB"))
                    {
                        string[] values = new string[]
                        {
                            "card1", "jilu"
                        };
                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "zhuli_btn", values);
                    }
                    break;
                }
                case (int)MButtonEventID.JuJiBtn:
                    // 主播狙击
                    m_JuJiContent_GameObject.SetActiveEx(true);
                    m_PKContent_GameObject.SetActiveEx(false);
                    // curType, set here and in the PK case, decides which rules the info button
                    // opens.
                    SniperAnchorMgr.Instance.curType = ZhuBoBiSai.JuJi;
                    m_roomTitle_Text.text = "主播狙击战";
                    break;
                case (int)MButtonEventID.PKBtn:
                    // 主播PK
                    m_JuJiContent_GameObject.SetActiveEx(false);
                    m_PKContent_GameObject.SetActiveEx(true);
                    SniperAnchorMgr.Instance.curType = ZhuBoBiSai.PK;
                    m_roomTitle_Text.text = "主播PK";
                    break;
            }
        }
        
        /// <summary>
        /// Handler for UI_SNIPERANCHOR_DAILYLIST_UPDATE: opens the daily list window.
        /// </summary>
        private void OpenDailyListView()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISniperAnchorDailyListView>();
        }

        /// <summary>
        /// Closes this view through the UI manager by its type.
        /// </summary>
        private void CloseClickEvent()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorListView>();
        }
        #endregion
    }
}

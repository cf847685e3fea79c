/*
 * Shows the rules for one play mode. It asks the server for rule data on the "dizhu" channel,
 * builds a left-hand list of tabs from the reply, and fills a scrolling right-hand panel with
 * remote rule images for the chosen tab. Awake picks the play mode from whichever window is active
 * and sends the request. HandleMsg stores the reply in ruleInfo, builds the tabs and selects the
 * index the server gives. SelectLeftTab records tab_selectIndex, which RefreshRightView, the guide
 * button and the video button all read. A spinning loader stays up until the current tab's images
 * have reported loading, counted down through loadItemCount.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIGameRuleView : UIBaseView
    {
        /// <summary>
        /// View references filled by InitUi from UIRuntimeComponents. m_item_GameObject is the
        /// template cloned for extra left tabs. m_ItemNode_GameObject is the template cloned for
        /// extra rule images. m_Lab_GameObject is a label moved onto the first rule image.
        /// </summary>
        public RectTransform m_Content_RectTransform;
        public ScrollRect m_LeftTab_ScrollRect;
        public GameObject m_Lab_GameObject;
        public GameObject m_ItemNode_GameObject;
        public GameObject m_videoBtn_GameObject;
        public GameObject m_yindao_GameObject;
        public RectTransform m_LeftContent_RectTransform;
        public GameObject m_item_GameObject;
        public GameObject m_loading_GameObject;
        public RectTransform m_loadingrt_RectTransform;
        
        /// <summary>
        /// 控件类型枚举
        /// </summary>
        private enum MButtonEventID
        {
            /// <summary>
            /// 关闭 (MButton)
            /// </summary>
            btn_close = 1,
            /// <summary>
            /// 视频 (MButton)
            /// </summary>
            videoBtn = 2,
            /// <summary>
            /// 玩法引导 (MButton)
            /// </summary>
            yindao = 3,
        }

        /// <summary>
        /// After RegisterButton this holds the same list object as UIRuntimeComponents.ButtonList,
        /// so the Clear in UnRegisterButton also empties the component's list.
        /// </summary>
        List<MButton> ButtonList = new List<MButton>();
        
        //规则
        private GameRuleInfo ruleInfo;
        //玩法
        List<Transform> leftTabs = new List<Transform>();
        //左边按钮局部索引
        private int tab_selectIndex = 0;

        /// <summary>
        /// Video URL and cover picture of the selected tab, cached by RefreshRightView for
        /// VideoBtnClickEvent.
        /// </summary>
        private string videoPath;
        private string videoPic;

        /// <summary>
        /// Rule images of the selected tab still waiting to load. RefreshRightView sets it, and
        /// LoadOnePicCompleted counts it down to hide the loader.
        /// </summary>
        private int loadItemCount;
        
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        
        public void InitUi()
        {
            UIRuntimeComponents component = gameObject.GetComponent<UIRuntimeComponents>();
            // Reset is called before the reads below. Each identical CurrentObject call is stored
            // in a different field, so the order of these lines decides which object each field
            // receives.
            component.Reset();
            m_Content_RectTransform = component.CurrentObject() as RectTransform;
            m_LeftTab_ScrollRect = component.CurrentObject() as ScrollRect;
            m_Lab_GameObject = component.CurrentObject() as GameObject;
            m_ItemNode_GameObject = component.CurrentObject() as GameObject;
            m_videoBtn_GameObject = component.CurrentObject() as GameObject;
            m_yindao_GameObject = component.CurrentObject() as GameObject;
            m_LeftContent_RectTransform = component.CurrentObject() as RectTransform;
            m_item_GameObject = component.CurrentObject() as GameObject;
            m_loading_GameObject = component.CurrentObject() as GameObject;
            m_loadingrt_RectTransform = component.CurrentObject() as RectTransform;
        
        }
        #region Button
        private void RegisterButton()
        {
            UIRuntimeComponents component = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = component.ButtonList;
            // AddButtonListener's Contains check keeps the buttons already in this shared list
            // from being added twice; each one only gets its listener replaced.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes the button from this same list,
            // and a forward walk would skip the element after each removal.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Replaces any existing listeners with OnButtonClick, so calling this again for the same
        /// button still leaves a single handler and a single list entry.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton!=null)
            {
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
            if (mButton!=null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        #endregion

        protected override void Awake()
        {
            // InitView sends the rule request here; the reply arrives through the "dizhu"
            // registration that OnAddListener makes for HandleMsg. The buttons are wired after the
            // request goes out.
            base.Awake();
            InitView();
            RegisterButton();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            // Clears the mode id that GuideBtnClickEvent sets for the go-fast modes while the
            // go-fast main window is active.
            GoFastContrlMgr.Instance.selectModeId = 0;
        }

        public override void OnAddListener()
        {
            // The "game_rule_v3" reply comes on this channel; HandleMsg ignores every other action
            // name.
            QMsgService.Instance.RegisterMsg("dizhu", HandleMsg);
        }

        public override void OnRemoveListener()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", HandleMsg);
        }

        /// <summary>
        /// Chooses the play mode by which window is open: the secondary hall's current mode comes
        /// first, then "bdk" for the go-fast main window, and otherwise the room session's mode.
        /// </summary>
        public void InitView()
        {
            if (DDZUIMgr.Instance.GetWindowActive<UISecondaryHallView>())
            {
                SendRuleMsg(SecondaryHallMgr.Instance.CurrentPlayMode);
            }else if (DDZUIMgr.Instance.GetWindowActive<UIGoFastMain>())
            {
                SendRuleMsg("bdk");
            }
            else
            {
                // Uses the session the player selected; if none is selected, it looks up the
                // session of the current room id.
                var playMode = RoomMgr.Instance.selectedSession!=null ? RoomMgr.Instance.selectedSession.playMode : RoomMgr.Instance.GetSessionsFromRoomId(RoomMgr.Instance.curRoomId).playMode;
                SendRuleMsg(playMode);
            }
            // The label stays hidden until the first rule image finishes loading, when
            // RefreshRightView's callback shows it.
            m_Lab_GameObject.SetActiveEx(false);
            
        }

        /// <summary>
        /// Gives each child that has a tab its name in both the selected and unselected states and
        /// hides both states, leaving SelectLeftTab to show one. Children without a tab are hidden;
        /// for example, 3 tabs and 5 children hide children 3 and 4.
        /// </summary>
        void SetView()
        {
            for (int i = 0; i < m_LeftContent_RectTransform.childCount; i++)
            {
                if (i<ruleInfo.tabList.Count)
                {
                    leftTabs[i].gameObject.SetActive(true);
                    leftTabs[i].Find("selected").gameObject.SetActive(false);
                    leftTabs[i].Find("unselected").gameObject.SetActive(false);
                    leftTabs[i].Find("unselected/Text").GetComponent<Text>().text = ruleInfo.tabList[i].tabName;
                    leftTabs[i].Find("selected/Text").GetComponent<Text>().text = ruleInfo.tabList[i].tabName;
                }
                else
                {
                    m_LeftContent_RectTransform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        //点击事件
        private void OnButtonClick(MButton mButton)
        {
            // Returns early when HasBeenClicked reports true, so no action runs for that click.
            if (mButton==null)
                return;

            if (mButton.HasBeenClicked())
                return;

            // eventID is compared against MButtonEventID values; a button with any other id does
            // nothing.
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.btn_close://界面关闭
                    DDZUIMgr.Instance.CloseWindow<UIGameRuleView>();
                    return;
            
                case (int)MButtonEventID.videoBtn://视频
                    VideoBtnClickEvent();
                    return;
            
                case (int)MButtonEventID.yindao://玩法引导
                    GuideBtnClickEvent();
                    return;
            }
        }
        
        private void HandleMsg(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "game_rule_v3":
                    // If the reply is not a GameRulePackage or has no result, ruleInfo becomes
                    // null and nothing on screen changes.
                    ruleInfo = (netpackage.registerObj as GameRulePackage)?.result;
                    //左侧tab列表
                    if (ruleInfo != null)
                    {
                        leftTabs.Clear();
                        for (int i = 0; i < ruleInfo.tabList.Count; i++)
                        {
                            // Instantiate with a parent appends the clone as the last child, so
                            // GetChild(i) below finds it. Example: 2 existing children and 4 tabs
                            // clone the template at i = 2 and i = 3.
                            if (i >= m_LeftContent_RectTransform.childCount)
                            {
                                Instantiate(m_item_GameObject.transform, m_LeftContent_RectTransform);
                            }
                            leftTabs.Add(m_LeftContent_RectTransform.GetChild(i));
                            // The copy gives each closure its own index. Capturing i directly
                            // would share one variable, and every tab would then report
                            // ruleInfo.tabList.Count when clicked.
                            int temp = i;
                            leftTabs[i].GetComponent<Button>().onClick.AddListener(() =>
                            {
                                LeftTabClickEvent(temp);
                            });
                        }
                        SetView();

                        // playModeIndex from the server picks the first tab shown. An out-of-range
                        // value highlights no tab and leaves tab_selectIndex at its earlier value.
                        int leftIndex = ruleInfo.playModeIndex; 

                        SelectLeftTab(leftIndex);
                        // Refreshes the right panel for whatever tab_selectIndex now holds.
                        RefreshRightView(ruleInfo);
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Shows the selected state on the matching tab and the unselected state on all others. It
        /// stores the index and refreshes the right panel only when index matches a tab.
        /// </summary>
        void SelectLeftTab(int index)
        {
            for (int i = 0; i < leftTabs.Count; i++)
            {
                if (index == i)
                {
                    leftTabs[i].Find("selected").gameObject.SetActive(true);
                    leftTabs[i].Find("unselected").gameObject.SetActive(false);
                    tab_selectIndex = index;
                    RefreshRightView(ruleInfo);
                }
                else
                {
                    leftTabs[i].Find("selected").gameObject.SetActive(false);
                    leftTabs[i].Find("unselected").gameObject.SetActive(true);
                }
            }
        }
        
        /// <summary>
        /// Rebuilds the right panel for the tab at tab_selectIndex. It reuses existing image
        /// children, clones more when needed, and points each one at its rule picture URL. Each
        /// image's load callback counts loadItemCount down to hide the loader. A null info leaves
        /// the panel unchanged.
        /// </summary>
        void RefreshRightView(GameRuleInfo info)
        {
            if (info!=null)
            {
                m_loading_GameObject.SetActive(true);
                // The IsTweening check keeps repeated refreshes from stacking a second endless
                // rotation on the loader. SetLoops(-1) repeats the full turn forever.
                if (!DOTween.IsTweening(m_loadingrt_RectTransform.transform))
                {
                    m_loadingrt_RectTransform.transform.DORotate(new Vector3(0,0,-360), 1.2f, RotateMode.FastBeyond360).SetEase(Ease.Flash).SetLoops(-1);
                }

                // One count per rule picture; LoadOnePicCompleted decrements it as each image's
                // callback fires.
                loadItemCount = info.tabList[tab_selectIndex].rulePic.Count;
                videoPath = info.tabList[tab_selectIndex].videoPath;
                videoPic = info.tabList[tab_selectIndex].videoPic;
                //视频为空隐藏视频按钮
                m_videoBtn_GameObject.SetActive(!string.IsNullOrEmpty(info.tabList[tab_selectIndex].videoPath));
                //跳转为空隐藏该界面的玩法指引
                m_yindao_GameObject.SetActive(!string.IsNullOrEmpty(info.tabList[tab_selectIndex].guidePlayMode));
                // Moves the content back to its origin, so a newly chosen tab starts at the
                // beginning of the scroll area.
                m_Content_RectTransform.localPosition = Vector3.zero;
                //创建相应数量的规则图片
                for (int i = 0; i < info.tabList[tab_selectIndex].rulePic.Count; i++)
                {
                    Transform transform;
                    // Reuses existing children before cloning m_ItemNode_GameObject, so switching
                    // tabs only creates images when the new tab has more pictures than any tab
                    // before it.
                    if (i < m_Content_RectTransform.childCount)
                    {
                        transform = m_Content_RectTransform.GetChild(i);
                    }
                    else
                    {
                        transform = Instantiate(m_ItemNode_GameObject.transform, m_Content_RectTransform);
                    }
                    transform.gameObject.SetActiveEx(true);
                    var urlImg = transform.GetComponent<URLRawImage>();
                    urlImg.ImgUrl = info.tabList[tab_selectIndex].rulePic[i];
                    // The label is reparented under the first image each refresh, with
                    // worldPositionStays false so its layout is taken relative to that image. It
                    // is then placed at (-920, -40) and only shown once that image reports
                    // loading.
                    if (i == 0)
                    {
                        m_Lab_GameObject.transform.SetParent(transform, false);
                        m_Lab_GameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-920, -40);
                        urlImg.fishCallBack = () =>
                        {
                            m_Lab_GameObject.SetActiveEx(true);
                            LoadOnePicCompleted();
                        };
                    }
                    else
                    {
                        urlImg.fishCallBack = () =>
                        {
                            LoadOnePicCompleted();
                        };
                    }
                }
                //多余的规则图片隐藏
                for (int i = info.tabList[tab_selectIndex].rulePic.Count; i < m_Content_RectTransform.childCount; i++)
                {
                    // Leftover children are hidden rather than destroyed so later tabs can reuse
                    // them. Example: 4 pictures and 6 children hide children 4 and 5.
                    m_Content_RectTransform.GetChild(i).gameObject.SetActiveEx(false);
                }
            }
        }

        #region 玩法引导按钮
        //玩法引导
        private void GuideBtnClickEvent()
        {
            // Maps the selected tab's guidePlayMode to a list of guide resource keys and a title
            // for RoomMgr.OpenGameGuide. The yindao button is only shown when this mode is
            // non-empty. A mode not listed here does nothing.
            switch (ruleInfo.tabList[tab_selectIndex].guidePlayMode)
            {
                case "pdk":
                    List<string> pdk = new List<string>();
                    pdk.Add("guide_pdk01");
                    pdk.Add("guide_pdk02");
                    RoomMgr.Instance.OpenGameGuide(pdk, "", "跑得快规则");
                    break;
                case "xueliubabao":
                    List<string> qxjy = new List<string>();
                    qxjy.Add("guide_qixing01");
                    qxjy.Add("guide_qixing02");
                    qxjy.Add("guide_qixing03");
                    qxjy.Add("guide_qixing04");
                    qxjy.Add("guide_qixing05");
                    RoomMgr.Instance.OpenGameGuide(qxjy, "", "教你玩转七星牌");
                    break;
                case "combo_bomb":
                    List<string> lianzha = new List<string>();
                    lianzha.Add("guide_lianzha01");
                    RoomMgr.Instance.OpenGameGuide(lianzha, "", "连炸规则");
                    break;
                case "gandengyan":
                    List<string> zhadengyanList = new List<string>();
                    zhadengyanList.Add("guide_zhadengyan01");
                    zhadengyanList.Add("guide_zhadengyan02");
                    zhadengyanList.Add("guide_zhadengyan03");
                    zhadengyanList.Add("guide_zhadengyan04");
                    zhadengyanList.Add("guide_zhadengyan05");
                    RoomMgr.Instance.OpenGameGuide(zhadengyanList, "", "炸瞪眼规则");
                    break;
                case "zhahongyan":
                    List<string> zhahongyanList = new List<string>();
                    zhahongyanList.Add("guide_zhahongyan01");
                    zhahongyanList.Add("guide_zhahongyan02");
                    zhahongyanList.Add("guide_zhahongyan03");
                    RoomMgr.Instance.OpenGameGuide(zhahongyanList, "", "炸红眼规则");
                    break;
                case "qiwangwuersan":
                    List<string> qiwangList = new List<string>();
                    qiwangList.Add("guide_qiwang01");
                    qiwangList.Add("guide_qiwang02");
                    qiwangList.Add("guide_qiwang03");
                    qiwangList.Add("guide_qiwang04");
                    RoomMgr.Instance.OpenGameGuide(qiwangList, "", "七王贴贴贴规则");
                    break;
                case "xueliubabao_zhulu":
                    List<string> zhulu = new List<string>();
                    zhulu.Add("guide_zhulu01");
                    zhulu.Add("guide_zhulu02");
                    RoomMgr.Instance.OpenGameGuide(zhulu, "", "逐鹿七星规则");
                    break;
                case "xueliubabao_mirror":
                    List<string> jingxiang = new List<string>();
                    jingxiang.Add("guide_jingxiang01");
                    RoomMgr.Instance.OpenGameGuide(jingxiang, "", "镜像七星规则");
                    break;
                case "xueliubabao_baihua":
                    List<string> baihua = new List<string>();
                    baihua.Add("guide_baihua01");
                    RoomMgr.Instance.OpenGameGuide(baihua, "", "百花七星规则");
                    break;
                case "guandan":
                    List<string> guandan = new List<string>();
                    guandan.Add("guide_guandan01");
                    guandan.Add("guide_guandan02");
                    guandan.Add("guide_guandan03");
                    guandan.Add("guide_guandan04");
                    guandan.Add("guide_guandan05");
                    guandan.Add("guide_guandan06");
                    RoomMgr.Instance.OpenGameGuide(guandan, "", "掼蛋规则");
                    break;
                case "super_guandan":
                    List<string> chaoguandanxiugai = new List<string>();
                    chaoguandanxiugai.Add("guide_chaoguandan01");
                    chaoguandanxiugai.Add("guide_chaoguandan02");
                    chaoguandanxiugai.Add("guide_chaoguandan03");
                    chaoguandanxiugai.Add("guide_chaoguandan04");
                    chaoguandanxiugai.Add("guide_chaoguandan05");
                    chaoguandanxiugai.Add("guide_chaoguandan06");
                    RoomMgr.Instance.OpenGameGuide(chaoguandanxiugai, "", "超掼蛋规则");
                    break;
                case "bdk":
                    List<string> bdk = new List<string>();
                    bdk.Add("guide_bdk01");
                    bdk.Add("guide_bdk02");
                    RoomMgr.Instance.OpenGameGuide(bdk, "", "教你玩转飚得快");
                    break;
                case "juesheng":
                    // The three go-fast modes read the entries at modeList index 0, 1 and 2 and
                    // copy their how-to-play images, name and room id into RoomMgr.spcData before
                    // the guide window opens. Nothing happens while goFastMainResult is null.
                    if (GoFastContrlMgr.Instance.goFastMainResult != null)
                    {
                        var model = GoFastContrlMgr.Instance.goFastMainResult?.modeList[0];
                        RoomMgr.Instance.spcData.imgUrlList = model?.howToPlayResList;
                        RoomMgr.Instance.spcData.name = "决胜模式";
                        RoomMgr.Instance.spcData.Id = model.roomId;
                        if (DDZUIMgr.Instance.GetWindowActive<UIGoFastMain>())
                        {
                            // Recorded only when opened from the go-fast main window; OnDestroy
                            // resets it to 0.
                            GoFastContrlMgr.Instance.selectModeId = model.roomId;
                        }
                        // PlayMode is set in the open callback, once the window instance exists.
                        DDZUIMgr.Instance.OpenWindow<UITableGameGuidelView>(view =>
                        {
                            if (view is UITableGameGuidelView uiTableGameGuideView)
                            {
                                uiTableGameGuideView.PlayMode = "bdk";
                            }
                        });
                    }
                    break;
                case "xuezhan":
                    if (GoFastContrlMgr.Instance.goFastMainResult != null)
                    {
                        var model = GoFastContrlMgr.Instance.goFastMainResult?.modeList[1];
                        RoomMgr.Instance.spcData.imgUrlList = model?.howToPlayResList;
                        RoomMgr.Instance.spcData.name = "血战模式";
                        RoomMgr.Instance.spcData.Id = model.roomId;
                        if (DDZUIMgr.Instance.GetWindowActive<UIGoFastMain>())
                        {
                            GoFastContrlMgr.Instance.selectModeId = model.roomId;
                        }
                        DDZUIMgr.Instance.OpenWindow<UITableGameGuidelView>(view =>
                        {
                            if (view is UITableGameGuidelView uiTableGameGuideView)
                            {
                                uiTableGameGuideView.PlayMode = "bdk";
                            }
                        });
                    }
                    break;
                case "feichi":
                    if (GoFastContrlMgr.Instance.goFastMainResult != null)
                    {
                        var model = GoFastContrlMgr.Instance.goFastMainResult?.modeList[2];
                        RoomMgr.Instance.spcData.imgUrlList = model?.howToPlayResList;
                        RoomMgr.Instance.spcData.name = "金币模式";
                        RoomMgr.Instance.spcData.Id = model.roomId;
                        if (DDZUIMgr.Instance.GetWindowActive<UIGoFastMain>())
                        {
                            GoFastContrlMgr.Instance.selectModeId = model.roomId;
                        }
                        DDZUIMgr.Instance.OpenWindow<UITableGameGuidelView>(view =>
                        {
                            if (view is UITableGameGuidelView uiTableGameGuideView)
                            {
                                uiTableGameGuideView.PlayMode = "bdk";
                            }
                        });
                    }
                    break;
                case "dark_cards":
                    List<string> darkCards = new List<string>();
                    darkCards.Add("guide_darkCard01");
                    darkCards.Add("guide_darkCard02");
                    darkCards.Add("guide_darkCard03");
                    darkCards.Add("guide_darkCard04");
                    RoomMgr.Instance.OpenGameGuide(darkCards, "", "暗牌斗地主规则");
                    break;
                case "dragon_king":
                    var list = new List<string>();
                    list.Add("guide_longwangdou01");
                    list.Add("guide_longwangdou02");
                    RoomMgr.Instance.OpenGameGuide(list, "", "龙王斗规则");
                    break;
                case "bxp_guandan":
                    List<string> bxpgd = new List<string>();
                    bxpgd.Add("guide_darkCard01");
                    bxpgd.Add("guide_darkCard02");
                    bxpgd.Add("guide_darkCard03");
                    bxpgd.Add("guide_darkCard04");
                    RoomMgr.Instance.OpenGameGuide(bxpgd, "", "不洗牌掼蛋规则现在用的是暗牌的");
                    break;
            }
        }
        #endregion
        
        #region 视频按钮
        //点击视频按钮
        private void VideoBtnClickEvent()
        {
            // Uses the path and cover cached by RefreshRightView for the current tab. They are
            // handed to the manager before the player window opens.
            VideoPlayLayerMgr.Instance.SetVideoUrl(videoPath, videoPic);
            DDZUIMgr.Instance.OpenWindow<UIVideoPlayLayerView>();
        }
        #endregion
        
        
        #region 发包
        //发送规则协议
        public void SendRuleMsg(string playMode)
        {
            // Requests action "game_rule_v3", the same action HandleMsg handles when the reply
            // arrives.
            var package = QMessageTools.GetBaseSendPackage<GameRuleVo>("dizhu", "game_rule_v3");
            (package.@params as GameRuleVo).playMode = playMode;
            QMsgService.Instance.SendMsg(package);
        }
        #endregion

        private void LeftTabClickEvent(int index)
        {
            SelectLeftTab(index);
        }

        private void LoadOnePicCompleted()
        {
            // Pre-decrement, so the last callback hides the loader. Example: 3 pictures count 3 to
            // 2, 2 to 1, then 1 to 0, which hides it.
            if (--loadItemCount<=0)
            {
                m_loading_GameObject.SetActive(false);
            }
        }
    }
}

/*
 * Shows the rules window for a card-game play mode. Each time the window is enabled it sends a
 * rules request; when a "game_rule_v4" reply on the "dizhu" channel arrives, it builds one tab
 * button and one content panel for each visible tab entry. Which request is sent, and whether
 * target and video tabs are kept, depends on whether the secondary hall or the fast-play main
 * window is open. A tab and its panel share one index, the tabItems position and the panelDic key,
 * so a click hides the old pair and shows the new one. The nested panel classes clone template
 * objects and fill them from the reply or from SecondaryHallMgr data.
 */
using DDZ;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;

namespace DDZ.UI
{
    public class UIGameRuleV4View : UIBaseView
    {
        /// <summary>
        /// These references are bound by InitUi. objTabItem and the four panel objects act as
        /// templates: this class only clones them with Instantiate under the same parent and never
        /// fills the templates themselves.
        /// </summary>
        private UISoundButton btnClose;
        private Text txtTopTitle;
        private GameObject objTabItem;
        private UISoundButton btnGuide;
        private GameObject objPlayPanel;
        private GameObject objCardPanel;
        private GameObject objTargetPanel;
        private GameObject objVideoPanel;

        /// <summary>
        /// Set only when a rules reply arrives and read by the guide button handler. SetView
        /// declares a local with the same name, so sending a request does not change this field.
        /// </summary>
        private string playMode;

        /// <summary>
        /// Keyed by the same compact index as the tabItems list, so panelDic[k] always belongs to
        /// tabItems[k].
        /// </summary>
        private Dictionary<int, BasePanel> panelDic = new Dictionary<int, BasePanel>();
        private List<TabItem> tabItems = new List<TabItem>();
        /// <summary>
        /// -1 means no tab is selected yet, which lets the first tab click skip the "hide previous"
        /// step.
        /// </summary>
        private int curTabIndex = -1;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // Each CurrentObject call is cast to a different type in a fixed sequence after Reset.
            // The order of these assignments is therefore tied to how the components are listed on
            // the object, and reordering them would bind the wrong references.
            UIRuntimeComponents uc = gameObject.GetComponent<UIRuntimeComponents>();
            uc.Reset();
            btnClose = uc.CurrentObject() as UISoundButton;
            txtTopTitle = uc.CurrentObject() as Text;
            objTabItem = uc.CurrentObject() as GameObject;
            btnGuide = uc.CurrentObject() as UISoundButton;
            objPlayPanel = uc.CurrentObject() as GameObject;
            objCardPanel = uc.CurrentObject() as GameObject;
            objTargetPanel = uc.CurrentObject() as GameObject;
            objVideoPanel = uc.CurrentObject() as GameObject;
        }

        protected override void Awake()
        {
            base.Awake();
            // Listeners are added in Awake, which Unity runs once per object, so they are not
            // added again each time the window is enabled.
            btnClose.AddListener(OnbtnCloseClicked, true, false);
            btnGuide.AddListener(OnbtnGuideClicked, true, true);
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // Calling SetView on every enable means a fresh rules request is sent each time the
            // window is shown, not only on first creation.
            SetView();
        }
        protected override void OnDisable()
        {
            base.OnDisable();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
        public override void OnAddListener()
        {
            // The handler receives every "dizhu" message while registered and filters by action
            // name itself. OnRemoveListener must unregister the same delegate.
            QMsgService.Instance.RegisterMsg("dizhu", OnReceiveMsg);
        }
        public override void OnRemoveListener()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", OnReceiveMsg);
        }

        private void SetView()
        {
            // 判断是否是在二级大厅
            if (DDZUIMgr.Instance.GetWindowActive<UISecondaryHallView>())
            {
                // In the secondary hall, the mode comes from SecondaryHallMgr rather than from the
                // room session.
                ReqRuleV4(SecondaryHallMgr.Instance.CurrentPlayMode);
                return;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UIGoFastMain>())
            {
                // The fast-play window sends the older "game_rule_v3" action with the fixed mode
                // "bdk". OnReceiveMsg only builds the view from "game_rule_v4" replies.
                ReqRuleV3("bdk");
                return;
            }
            // Otherwise the mode of the selected session is used. If no session is selected, it
            // falls back to the session found for the current room id.
            string playMode = RoomMgr.Instance.selectedSession != null ? RoomMgr.Instance.selectedSession.playMode
                : RoomMgr.Instance.GetSessionsFromRoomId(RoomMgr.Instance.curRoomId).playMode;
            ReqRuleV4(playMode);
        }
        /// <summary>
        /// Only the "game_rule_v4" action is handled. Any other action on the "dizhu" channel falls
        /// through the switch and is ignored.
        /// </summary>
        private void OnReceiveMsg(TMsgBody netpackage)
        {
            GameRuleV4Result result;
            switch (netpackage.ActionName)
            {
                case "game_rule_v4":
                    {
                        // The registered object is cast with "as", so a payload of another type
                        // would give null here.
                        result = (netpackage.registerObj as GameRuleV4Package).result;
                        // Stored for OnbtnGuideClicked, which builds the guide config path from
                        // it.
                        playMode = result.playMode;
                        txtTopTitle.text = result.groupName;
                       // 判断是否是二级大厅或者飚得快界面
                        if (DDZUIMgr.Instance.GetWindowActive<UISecondaryHallView>()
                            || DDZUIMgr.Instance.GetWindowActive<UIGoFastMain>())
                        {
                            #region 游戏引导
                            {
                                // The guide button appears only inside the secondary hall or
                                // fast-play window, and only when the server sets gameGuide. Every
                                // other case hides it.
                                btnGuide.gameObject.SetActiveEx(result.gameGuide);
                            }
                            #endregion
                        }
                        else
                        {
                            btnGuide.gameObject.SetActiveEx(false);
                        }

                        InitTabs(result);
                    }
                    break;
            }
        }
        /// <summary>
        /// Two counters run here. i walks the raw tabList, while index counts only the tabs
        /// actually created. For example, with tabList [play, target, card] outside the secondary
        /// hall and fast-play windows: i=0 gives index 0, i=1 is skipped, and i=2 gives index 1
        /// with panel.Init(result, 2).
        /// </summary>
        private void InitTabs(GameRuleV4Result result)
        {
            int index = 0;
            for (int i = 0; i < result.tabList.Count; i++)
            {
                // Target and video tabs are dropped unless the secondary hall or fast-play window
                // is open, because TargetPanel and VideoPanel read
                // SecondaryHallMgr.RoomLayoutResult.
                if (!DDZUIMgr.Instance.GetWindowActive<UISecondaryHallView>() 
                    && !DDZUIMgr.Instance.GetWindowActive<UIGoFastMain>() 
                    && (result.tabList[i].tabType == "target" || result.tabList[i].tabType == "video"))
                {
                    continue;
                }
                // Hidden tabs are skipped without consuming an index, so the created tabs stay
                // numbered 0, 1, 2 with no gaps.
                if (result.tabList[i].isShow)
                {
                    TabItem tab = new TabItem(Instantiate(objTabItem, objTabItem.transform.parent));
                    tab.SetActive(true);
                    tab.SetText(result.tabList[i].tabName);
                    var tabType = result.tabList[i].tabType;
                    // The loop variable index lives outside the loop and keeps growing. Copying it
                    // here gives each closure its own fixed value; capturing index directly would
                    // make every tab point at the final count.
                    var viewIndex = index;
                    tab.onClick = () =>
                    {
                        // Clicking the tab that is already selected does nothing, so the panel is
                        // not refreshed again.
                        if (curTabIndex == viewIndex)
                            return;

                        // The previously selected tab and its panel are switched off before the
                        // new pair is shown.
                        if (curTabIndex >= 0)
                        {
                            tabItems[curTabIndex].Select(false);
                            panelDic[curTabIndex].SetActive(false);
                        }

                        curTabIndex = viewIndex;
                        tabItems[viewIndex].Select(true);
                        panelDic[viewIndex].SetActive(true);
                        // RefreshView runs every time a tab is shown. TargetPanel relies on this
                        // to build its rows on first display.
                        panelDic[viewIndex].RefreshView();
                    };
                    tabItems.Add(tab);
                    BasePanel panel = null;
                    // Both "card" and "picture" tabs use the CardPanel layout. Each panel is a
                    // fresh clone of its template, so two tabs of the same type do not share
                    // objects.
                    switch (tabType)
                    {
                        case "play":
                            panel = new PlayPanel(Instantiate(objPlayPanel, objPlayPanel.transform.parent));
                            break;
                        case "card":
                            panel = new CardPanel(Instantiate(objCardPanel, objCardPanel.transform.parent));
                            break;
                        case "picture":
                            panel = new CardPanel(Instantiate(objCardPanel, objCardPanel.transform.parent));
                            break;
                        case "target":
                            panel = new TargetPanel(Instantiate(objTargetPanel, objTargetPanel.transform.parent));
                            break;
                        case "video":
                            panel = new VideoPanel(Instantiate(objVideoPanel, objVideoPanel.transform.parent));
                            break;
                    }
                    // The panel is stored under viewIndex, the same key the click closure looks
                    // up.
                    panelDic.Add(viewIndex, panel);
                    // Init gets the raw position i, not viewIndex, so the panel reads its own
                    // entry in tabList even when earlier entries were skipped.
                    panel.Init(result, i);
                    index++;
                }
            }

            // Selects the first created tab through its own click handler. This sets curTabIndex
            // to 0 and runs RefreshView the same way a user click would.
            tabItems[0].onClick?.Invoke();
        }

        /// <summary>
        /// Builds a "dizhu" package for the "game_rule_v4" action and sets the requested play mode
        /// on its GameRuleV4Vo params before sending.
        /// </summary>
        private void ReqRuleV4(string playMode)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<GameRuleV4Vo>("dizhu", "game_rule_v4");
            (package.@params as GameRuleV4Vo).playMode = playMode;
            QMsgService.Instance.SendMsg(package);
        }
        /// <summary>
        /// Same as ReqRuleV4, but uses the "game_rule_v3" action and the GameRuleVo params type.
        /// </summary>
        private void ReqRuleV3(string playMode)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<GameRuleVo>("dizhu", "game_rule_v3");
            (package.@params as GameRuleVo).playMode = playMode;
            QMsgService.Instance.SendMsg(package);
        }

        #region UI事件相关
        private void OnbtnCloseClicked()
        {
            DDZUIMgr.Instance.CloseWindow<UIGameRuleV4View>();
        }

        /// <summary>
        /// Loads the guide table for the stored mode from "Config/Guide/" plus the mode plus
        /// ".json"; for the mode "pdk" the path is "Config/Guide/pdk.json". It then tracks an
        /// "enter_teach" event on every click, and tracks a second one carrying first-entry markers
        /// while the table guide for this mode is not finished.
        /// </summary>
        private void OnbtnGuideClicked()
        {
            GuideManager.Instance.GuideTable(playMode, "Config/Guide/" + playMode + ".json");
            string[] teachGuideTrack = new string[] { "card1", playMode, "card2", "newbottom" };
            GAManager.Instance.track(GAManager.EventType.game, "enter_teach", teachGuideTrack);
            if (!GuideMgr.Instance.TableGuideIsFinish(playMode))
            {
                string[] firstTeachGuideTrack = new string[] { "card1", playMode, "card2", "first_enter", "card3", "bottom" };
                GAManager.Instance.track(GAManager.EventType.game, "enter_teach", firstTeachGuideTrack);
            }
        }
        #endregion

        /// <summary>
        /// Wraps one cloned tab button. The selected and unselected looks are two separate child
        /// objects, each with its own label. The owner assigns onClick after construction to decide
        /// what a click does.
        /// </summary>
        public class TabItem
        {
            private GameObject resGo;

            private UISoundButton btnRoot;

            private GameObject objUnselect;
            private Text txtUnselect;
            private GameObject objSelect;
            private Text txtSelect;

            /// <summary>
            /// Assigned by the owner. A click before it is set does nothing because OnClick invokes
            /// it with a null check.
            /// </summary>
            public Action onClick;

            public TabItem(GameObject obj)
            {
                resGo = obj;
                btnRoot = obj.GetComponent<UISoundButton>();
                btnRoot.AddListener(OnClick, true, true);

                UIRuntimeComponents uc = obj.GetComponent<UIRuntimeComponents>();
                uc.Reset();
                objUnselect = uc.CurrentObject() as GameObject;
                txtUnselect = uc.CurrentObject() as Text;
                objSelect = uc.CurrentObject() as GameObject;
                txtSelect = uc.CurrentObject() as Text;
            }

            /// <summary>
            /// Both labels get the same text so the name does not change when the tab switches
            /// state.
            /// </summary>
            public void SetText(string text)
            {
                txtUnselect.text = text;
                txtSelect.text = text;
            }

            /// <summary>
            /// Exactly one of the two child objects is active: the selected one when select is
            /// true, the unselected one otherwise.
            /// </summary>
            public void Select(bool select)
            {
                objUnselect.SetActiveEx(!select);
                objSelect.SetActiveEx(select);
            }

            public void SetActive(bool active)
            {
                resGo.SetActiveEx(active);
            }

            private void OnClick()
            {
                onClick?.Invoke();
            }
        }

        /// <summary>
        /// Common base for the content panels. Each subclass constructor must set resGo, since
        /// SetActive uses it. Init and RefreshView are empty here, so a subclass only overrides the
        /// steps it needs.
        /// </summary>
        public class BasePanel
        {
            protected GameObject resGo;

            public void SetActive(bool active)
            {
                resGo.SetActiveEx(active);
            }

            public virtual void Init(GameRuleV4Result ruleInfo, int tabIndex)
            {

            }

            public virtual void RefreshView()
            {

            }
        }

        public class PlayPanel : BasePanel
        {
            private RectTransform content;

            private URLRawImage itemNode;

            private UISoundButton btnYindao;

            private string playMode;

            /// <summary>
            /// Binds the scroll content, the image template and the guide button in component-list
            /// order. The guide button's click handler is hooked once here.
            /// </summary>
            public PlayPanel(GameObject obj)
            {
                resGo = obj;

                UIRuntimeComponents uc = obj.GetComponent<UIRuntimeComponents>();
                uc.Reset();
                content = uc.CurrentObject() as RectTransform;
                itemNode = uc.CurrentObject() as URLRawImage;
                btnYindao = uc.CurrentObject() as UISoundButton;

                btnYindao.AddListener(OnbtnYindaoClicked, true, true);
            }

            /// <summary>
            /// Adds one native-size image per rulePic URL to the content. The guide button is moved
            /// under the first image so it scrolls with it. With an empty rulePic list, no image is
            /// created and the button stays where the template placed it.
            /// </summary>
            public override void Init(GameRuleV4Result ruleInfo, int tabIndex)
            {
                base.Init(ruleInfo, tabIndex);

                playMode = ruleInfo.playMode;
                var tabInfo = ruleInfo.tabList[tabIndex];
                // The in-picture guide button is shown only when the reply sets pictureGuide.
                btnYindao.gameObject.SetActiveEx(ruleInfo.pictureGuide);
                for (int i = 0; i < tabInfo.rulePic.Count; i++)
                {
                    URLRawImage item = Instantiate(itemNode, content);
                    item.imgSizeType = ImageSizeType.NativeSize;
                    item.ImgUrl = tabInfo.rulePic[i];
                    item.gameObject.SetActiveEx(true);
                    if (i == 0)
                    {
                        // With worldPositionStays set to false, the button keeps its local layout
                        // values relative to the new parent rather than its old world position.
                        btnYindao.transform.SetParent(item.transform, false);
                    }
                }
            }
            #region UI事件相关
            /// <summary>
            /// Picks a guide image list and a title by the play mode stored in Init. Most modes
            /// call RoomMgr.OpenGameGuide with fixed image ids. A mode not listed here does
            /// nothing.
            /// </summary>
            private void OnbtnYindaoClicked()
            {
                switch (playMode)
                {
                    case "pdk":
                        List<string> imgId = new List<string>();
                        imgId.Add("guide_pdk01");
                        imgId.Add("guide_pdk02");
                        RoomMgr.Instance.OpenGameGuide(imgId, "", "跑得快规则");
                        break;
                    case "xueliubabao":
                        List<string> imgId2 = new List<string>();
                        imgId2.Add("guide_qixing01");
                        imgId2.Add("guide_qixing02");
                        imgId2.Add("guide_qixing03");
                        imgId2.Add("guide_qixing04");
                        imgId2.Add("guide_qixing05");
                        RoomMgr.Instance.OpenGameGuide(imgId2, "", "教你玩转七星牌");
                        break;
                    case "combo_bomb":
                        List<string> imgId3 = new List<string>();
                        imgId3.Add("guide_lianzha01");
                        RoomMgr.Instance.OpenGameGuide(imgId3, "", "连炸规则");
                        break;
                    case "gandengyan":
                        List<string> imgId4 = new List<string>();
                        imgId4.Add("guide_zhadengyan01");
                        imgId4.Add("guide_zhadengyan02");
                        imgId4.Add("guide_zhadengyan03");
                        imgId4.Add("guide_zhadengyan04");
                        imgId4.Add("guide_zhadengyan05");
                        RoomMgr.Instance.OpenGameGuide(imgId4, "", "炸瞪眼规则");
                        break;
                    case "zhahongyan":
                        List<string> imgId5 = new List<string>();
                        imgId5.Add("guide_zhahongyan01");
                        imgId5.Add("guide_zhahongyan02");
                        imgId5.Add("guide_zhahongyan03");
                        RoomMgr.Instance.OpenGameGuide(imgId5, "", "炸红眼规则");
                        break;
                    case "qiwangwuersan":
                        List<string> imgId6 = new List<string>();
                        imgId6.Add("guide_qiwang01");
                        imgId6.Add("guide_qiwang02");
                        imgId6.Add("guide_qiwang03");
                        imgId6.Add("guide_qiwang04");
                        RoomMgr.Instance.OpenGameGuide(imgId6, "", "七王贴贴贴规则");
                        break;
                    case "xueliubabao_zhulu":
                        List<string> imgId7 = new List<string>();
                        imgId7.Add("guide_zhulu01");
                        imgId7.Add("guide_zhulu02");
                        RoomMgr.Instance.OpenGameGuide(imgId7, "", "逐鹿七星规则");
                        break;
                    case "xueliubabao_mirror":
                        List<string> imgId8 = new List<string>();
                        imgId8.Add("guide_jingxiang01");
                        RoomMgr.Instance.OpenGameGuide(imgId8, "", "镜像七星规则");
                        break;
                    case "xueliubabao_baihua":
                        List<string> imgId9 = new List<string>();
                        imgId9.Add("guide_baihua01");
                        RoomMgr.Instance.OpenGameGuide(imgId9, "", "百花七星规则");
                        break;
                    case "guandan":
                        List<string> imgId10 = new List<string>();
                        imgId10.Add("guide_guandan01");
                        imgId10.Add("guide_guandan02");
                        imgId10.Add("guide_guandan03");
                        imgId10.Add("guide_guandan04");
                        imgId10.Add("guide_guandan05");
                        imgId10.Add("guide_guandan06");
                        RoomMgr.Instance.OpenGameGuide(imgId10, "", "掼蛋规则");
                        break;
                    case "super_guandan":
                        List<string> imgId11 = new List<string>();
                        imgId11.Add("guide_chaoguandan01");
                        imgId11.Add("guide_chaoguandan02");
                        imgId11.Add("guide_chaoguandan03");
                        imgId11.Add("guide_chaoguandan04");
                        imgId11.Add("guide_chaoguandan05");
                        imgId11.Add("guide_chaoguandan06");
                        RoomMgr.Instance.OpenGameGuide(imgId11, "", "超掼蛋规则");
                        break;
                    case "bdk":
                        List<string> imgId12 = new List<string>();
                        imgId12.Add("guide_bdk01");
                        imgId12.Add("guide_bdk02");
                        RoomMgr.Instance.OpenGameGuide(imgId12, "", "教你玩转飚得快");
                        break;
                    // The three fast-play modes read modeList entries 0, 1 and 2 of the fast-play
                    // result. Each copies that entry's how-to-play resources, a display name and
                    // its room id into RoomMgr.spcData, then opens the guide view. If no fast-play
                    // result is loaded, nothing happens.
                    case "juesheng":
                        if (Singleton<GoFastContrlMgr>.Instance.goFastMainResult != null)
                        {
                            GoFastMode mode = Singleton<GoFastContrlMgr>.Instance.goFastMainResult?.modeList[0];
                            RoomMgr.Instance.spcData.imgUrlList = mode?.howToPlayResList;
                            RoomMgr.Instance.spcData.name = "决胜模式";
                            RoomMgr.Instance.spcData.Id = mode.roomId;
                            // The selected fast-play mode is changed only when the fast-play
                            // window is open; in other contexts only spcData is filled.
                            if (DDZUIMgr.Instance.GetWindowActive<UIGoFastMain>())
                            {
                                Singleton<GoFastContrlMgr>.Instance.selectModeId = mode.roomId;
                            }
                            // The guide view's PlayMode is set to "bdk" in the open callback for
                            // each of the three fast-play modes.
                            DDZUIMgr.Instance.OpenWindow<UITableGameGuidelView>(view=>
                            {
                                if (view is UITableGameGuidelView guideView)
                                {
                                    guideView.PlayMode = "bdk";
                                }
                            });
                        }
                        break;
                    // Same flow as "juesheng", but uses modeList entry 1.
                    case "xuezhan":
                        if (Singleton<GoFastContrlMgr>.Instance.goFastMainResult != null)
                        {
                            GoFastMode mode = Singleton<GoFastContrlMgr>.Instance.goFastMainResult?.modeList[1];
                            RoomMgr.Instance.spcData.imgUrlList = mode?.howToPlayResList;
                            RoomMgr.Instance.spcData.name = "血战模式";
                            RoomMgr.Instance.spcData.Id = mode.roomId;
                            if (DDZUIMgr.Instance.GetWindowActive<UIGoFastMain>())
                            {
                                Singleton<GoFastContrlMgr>.Instance.selectModeId = mode.roomId;
                            }
                            DDZUIMgr.Instance.OpenWindow<UITableGameGuidelView>(view =>
                            {
                                if (view is UITableGameGuidelView guideView)
                                {
                                    guideView.PlayMode = "bdk";
                                }
                            });
                        }
                        break;
                    // Same flow as "juesheng", but uses modeList entry 2.
                    case "feichi":
                        if (Singleton<GoFastContrlMgr>.Instance.goFastMainResult != null)
                        {
                            GoFastMode mode = Singleton<GoFastContrlMgr>.Instance.goFastMainResult?.modeList[2];
                            RoomMgr.Instance.spcData.imgUrlList = mode?.howToPlayResList;
                            RoomMgr.Instance.spcData.name = "金币模式";
                            RoomMgr.Instance.spcData.Id = mode.roomId;
                            if (DDZUIMgr.Instance.GetWindowActive<UIGoFastMain>())
                            {
                                Singleton<GoFastContrlMgr>.Instance.selectModeId = mode.roomId;
                            }
                            DDZUIMgr.Instance.OpenWindow<UITableGameGuidelView>(view =>
                            {
                                if (view is UITableGameGuidelView guideView)
                                {
                                    guideView.PlayMode = "bdk";
                                }
                            });
                        }
                        break;
                    case "dark_cards":
                        List<string> imgId13 = new List<string>();
                        imgId13.Add("guide_darkCard01");
                        imgId13.Add("guide_darkCard02");
                        imgId13.Add("guide_darkCard03");
                        imgId13.Add("guide_darkCard04");
                        RoomMgr.Instance.OpenGameGuide(imgId13, "", "暗牌斗地主规则");
                        break;
                    case "dragon_king":
                        List<string> dragon = new List<string>();
                        dragon.Add("guide_longwangdou01");
                        dragon.Add("guide_longwangdou02");
                        List<string> imgId14 = dragon;
                        RoomMgr.Instance.OpenGameGuide(imgId14, "", "龙王斗规则");
                        break;
                    case "bxp_guandan":
                        // 当前先用暗牌的
                        List<string> imgId15 = new List<string>();
                        imgId15.Add("guide_darkCard01");
                        imgId15.Add("guide_darkCard02");
                        imgId15.Add("guide_darkCard03");
                        imgId15.Add("guide_darkCard04");
                        RoomMgr.Instance.OpenGameGuide(imgId15, "", "不洗牌掼蛋规则现在用的是暗牌的");
                        break;
                }
            }
            #endregion
        }

        /// <summary>
        /// Same picture list as PlayPanel without the guide button. It serves both "card" and
        /// "picture" tabs.
        /// </summary>
        public class CardPanel : BasePanel
        {
            private RectTransform content;

            private URLRawImage itemNode;

            public CardPanel(GameObject obj)
            {
                resGo = obj;

                UIRuntimeComponents uc = obj.GetComponent<UIRuntimeComponents>();
                uc.Reset();
                content = uc.CurrentObject() as RectTransform;
                itemNode = uc.CurrentObject() as URLRawImage;
            }

            /// <summary>
            /// One native-size image is cloned into the content for each URL in this tab's rulePic
            /// list, in list order.
            /// </summary>
            public override void Init(GameRuleV4Result ruleInfo, int tabIndex)
            {
                base.Init(ruleInfo, tabIndex);

                var tabInfo = ruleInfo.tabList[tabIndex];
                for (int i = 0; i < tabInfo.rulePic.Count; i++)
                {
                    URLRawImage item = Instantiate(itemNode, content);
                    item.imgSizeType = ImageSizeType.NativeSize;
                    item.ImgUrl = tabInfo.rulePic[i];
                    item.gameObject.SetActiveEx(true);
                }
            }
        }

        /// <summary>
        /// Shows the reward targets of the rooms in the highlighted secondary-hall tab. The rows
        /// are built on the first RefreshView, not in Init.
        /// </summary>
        public class TargetPanel : BasePanel
        {
            /// <summary>
            /// One row of the target list: a title plus cloned reward entries sharing the parent of
            /// the row's reward template.
            /// </summary>
            public class TargetItem
            {
                private GameObject resGo;

                private Text txtTitle;

                private GameObject itemNode;

                public TargetItem(GameObject obj)
                {
                    resGo = obj;

                    UIRuntimeComponents uc = obj.GetComponent<UIRuntimeComponents>();
                    uc.Reset();
                    txtTitle = uc.CurrentObject() as Text;
                    itemNode = uc.CurrentObject() as GameObject;
                }

                public void SetActive(bool active)
                {
                    resGo.SetActiveEx(active);
                }

                public void SetTitle(string title)
                {
                    txtTitle.text = title;
                }

                /// <summary>
                /// Each reward is cloned under the template's own parent, so rewards sit beside the
                /// template and the template itself is left unchanged.
                /// </summary>
                public void GenReward(string itemId, string desc)
                {
                    var item = new TargetReward(Instantiate(itemNode, itemNode.transform.parent));
                    item.SetIcon(itemId);
                    item.SetDesc(desc);
                    item.SetActive(true);
                }

                /// <summary>
                /// Forces the row's layout to be recalculated now rather than at the end of the
                /// frame, so its size reflects the newly added rewards.
                /// </summary>
                public void Rebuild()
                {
                    LayoutRebuilder.ForceRebuildLayoutImmediate(resGo.transform as RectTransform);
                }

                /// <summary>
                /// Rebuilds the reward container, the parent of the reward template, so that its
                /// size is current before the row itself is rebuilt.
                /// </summary>
                public void RebuildRewards()
                {
                    LayoutRebuilder.ForceRebuildLayoutImmediate(itemNode.transform.parent as RectTransform);
                }

                /// <summary>
                /// One reward entry: an icon loaded by item id, a description, and a mask object.
                /// It is bound in component-list order like the other views.
                /// </summary>
                public class TargetReward
                {
                    private GameObject resGo;

                    private Image rewardBg;
                    private Image rewardIcon;
                    private Text rewardNum;
                    private Text txtDesc;
                    private GameObject objMask;

                    public TargetReward(GameObject obj)
                    {
                        resGo = obj;

                        UIRuntimeComponents uc = obj.GetComponent<UIRuntimeComponents>();
                        uc.Reset();
                        rewardBg = uc.CurrentObject() as Image;
                        rewardIcon = uc.CurrentObject() as Image;
                        rewardNum = uc.CurrentObject() as Text;
                        txtDesc = uc.CurrentObject() as Text;
                        // Extra line spacing for descriptions, which InitPanel builds as two
                        // lines: tip text and progress.
                        txtDesc.lineSpacing = 1.2f;
                        objMask = uc.CurrentObject() as GameObject;
                    }

                    public void SetIcon(string itemId)
                    {
                        GameCommon.LoadImageByItemId(rewardIcon, "item", itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
                    }

                    public void SetDesc(string desc)
                    {
                        txtDesc.text = desc;
                    }

                    public void SetMask(bool mask)
                    {
                        objMask.SetActiveEx(mask);
                    }

                    public void SetActive(bool active)
                    {
                        resGo.SetActiveEx(active);
                    }
                }
            }

            private RectTransform content;

            private GameObject itemNode;

            /// <summary>
            /// Set once InitPanel runs, so later tab switches reuse the existing rows instead of
            /// cloning them again.
            /// </summary>
            private bool init;

            public TargetPanel(GameObject obj)
            {
                resGo = obj;

                UIRuntimeComponents uc = obj.GetComponent<UIRuntimeComponents>();
                uc.Reset();
                content = uc.CurrentObject() as RectTransform;
                itemNode = uc.CurrentObject() as GameObject;
            }

            /// <summary>
            /// Nothing is built here; the data comes from SecondaryHallMgr when the tab is first
            /// shown.
            /// </summary>
            public override void Init(GameRuleV4Result ruleInfo, int tabIndex)
            {
                base.Init(ruleInfo, tabIndex);
            }

            /// <summary>
            /// Walks the room list of the highlighted layout tab. Rooms without down tips are
            /// skipped. For each other room it creates a row with one reward per "smallTarget" or
            /// "bigTarget" tip. The description is the rich text with newlines removed, a newline,
            /// then the progress; for example, "Win\n3 games" with progress "1/3" becomes "Win3
            /// games\n1/3".
            /// </summary>
            private void InitPanel()
            {
                // Set before building, so even a partial build is not repeated by later
                // RefreshView calls.
                init = true;
                var titleList = SecondaryHallMgr.Instance.RoomLayoutResult.tabInfo[SecondaryHallMgr.Instance.RoomLayoutResult.highlightTabIndex].roomList;
                for (int i = 0; i < titleList.Count; i++)
                {
                    if (titleList[i].downTip == null || titleList[i].downTip.Count == 0)
                    {
                        continue;
                    }
                    TargetItem item = new TargetItem(Instantiate(itemNode, content));
                    item.SetTitle(titleList[i].name);

                    int isShowNum = 0;
                    for (int j = 0; j < titleList[i].downTip.Count; j++)
                    {
                        if (titleList[i].downTip[j].tipType == "smallTarget" || titleList[i].downTip[j].tipType == "bigTarget")
                        {
                            isShowNum++;
                            item.GenReward(titleList[i].downTip[j].tipInfo.picItemId, titleList[i].downTip[j].tipInfo.richText.Replace("\n", "") + "\n" + titleList[i].downTip[j].tipInfo.progress);
                        }
                    }
                    // Only rows that got at least one target reward are activated and rebuilt.
                    // Rows with other tip types are cloned but never switched on here.
                    if(isShowNum > 0) { 
                        item.SetActive(true);
                        // The reward container is rebuilt before the row so that the row's layout
                        // reads the updated child size.
                        item.RebuildRewards();
                        item.Rebuild();
                    }
                }
                // A final rebuild of the whole content so the scroll area fits all the activated
                // rows.
                LayoutRebuilder.ForceRebuildLayoutImmediate(content);
            }

            public override void RefreshView()
            {
                base.RefreshView();

                if (!init)
                {
                    InitPanel();
                }
            }
        }

        /// <summary>
        /// Shows basic and advanced tutorial-video tabs and a play button. Playback renders into a
        /// temporary texture. After preparation the video plays, a skip button appears after three
        /// seconds, and a timer set to the video length closes it. Closing stops the player,
        /// releases the texture and restores the background audio.
        /// </summary>
        public class VideoPanel : BasePanel
        {
            private GameObject objTabs;
            private GameObject objBasic;
            private GameObject objAdvanced;
            private UISoundButton btnVideo;
            private Text txtPlaymode;

            private VideoPlayer videoPlayer;
            private GameObject videoMask;
            private RawImage videoRt;
            private Button btnSkip;

            /// <summary>
            /// Sub-tabs reuse TabItem on objects inside this panel. Their onClick sets which video
            /// URL the play button uses.
            /// </summary>
            private TabItem basicTab;
            private TabItem advancedTab;

            /// <summary>
            /// The URL and its type ("basic" or "advanced") chosen by the sub-tabs. They are read
            /// by PlayVideo for playback and for the tracking event.
            /// </summary>
            private string curVideo;
            private string curVideoType;
            private string playMode;

            /// <summary>
            /// Taken with RenderTexture.GetTemporary in PlayVideo and handed back with
            /// ReleaseTemporary in OnbtnSkipClicked.
            /// </summary>
            private RenderTexture renderTexture;
            /// <summary>
            /// Holds the end-of-video timer so that a manual skip can cancel it.
            /// </summary>
            private TimeEvent timeEvent;

            public VideoPanel(GameObject obj)
            {
                resGo = obj;

                UIRuntimeComponents uc = obj.GetComponent<UIRuntimeComponents>();
                uc.Reset();
                objTabs = uc.CurrentObject() as GameObject;
                objBasic = uc.CurrentObject() as GameObject;
                objAdvanced = uc.CurrentObject() as GameObject;
                btnVideo = uc.CurrentObject() as UISoundButton;
                txtPlaymode = uc.CurrentObject() as Text;
                videoPlayer = uc.CurrentObject() as VideoPlayer;
                videoMask = uc.CurrentObject() as GameObject;
                videoRt = uc.CurrentObject() as RawImage;
                btnSkip = uc.CurrentObject() as Button;

                basicTab = new TabItem(objBasic);
                advancedTab = new TabItem(objAdvanced);

                btnVideo.AddListener(OnbtnVideoClicked, true, true);
                btnSkip.onClick.AddListener(OnbtnSkipClicked);
                // prepareCompleted is subscribed once here, so each Prepare call in PlayVideo
                // leads to exactly one OnVideoPrepared call.
                videoPlayer.prepareCompleted += OnVideoPrepared;
            }

            /// <summary>
            /// The sub-tab bar appears only when the tab has a non-empty advanced URL. The play
            /// button then sits lower, at y -300 instead of -250, presumably to clear the bar. The
            /// title is the highlighted secondary-hall group name plus a fixed suffix.
            /// </summary>
            public override void Init(GameRuleV4Result ruleInfo, int tabIndex)
            {
                base.Init(ruleInfo, tabIndex);

                playMode = ruleInfo.playMode;
                objTabs.SetActiveEx(!string.IsNullOrEmpty(ruleInfo.tabList[tabIndex].advanced));
                btnVideo.GetComponent<RectTransform>().anchoredPosition
                    = !string.IsNullOrEmpty(ruleInfo.tabList[tabIndex].advanced) ? new Vector2(425, -300) : new Vector2(425, -250);
                txtPlaymode.text = SecondaryHallMgr.Instance.RoomLayoutResult.tabInfo[SecondaryHallMgr.Instance.RoomLayoutResult
                    .highlightTabIndex].groupName + "·教学视频";

                // Both closures capture ruleInfo and tabIndex, so each click reads the current URL
                // from the same tab entry.
                basicTab.onClick = () =>
                {
                    basicTab.Select(true);
                    advancedTab.Select(false);
                    curVideo = ruleInfo.tabList[tabIndex].basic;
                    curVideoType = "basic";
                };
                advancedTab.onClick = () =>
                {
                    basicTab.Select(false);
                    advancedTab.Select(true);
                    curVideo = ruleInfo.tabList[tabIndex].advanced;
                    curVideoType = "advanced";
                };
                // Starts on the basic video, so curVideo is set even if the user never touches the
                // sub-tabs.
                basicTab.onClick?.Invoke();
            }

            private void OnbtnVideoClicked()
            {
                PlayVideo();
            }

            private void PlayVideo()
            {
                //播放视频需要把游戏背景音乐关掉，并且记住当前的状态，完事之后再把它开起来
                SoundMgr.Instance.ResetMuteBgAudio();
                GameObjectEx.SetActiveEx(videoPlayer.gameObject, true);
                // A 1280 by 720 temporary texture receives the video frames and is shown through
                // the RawImage.
                renderTexture = RenderTexture.GetTemporary(1280, 720);
                videoPlayer.targetTexture = renderTexture;
                videoRt.texture = renderTexture;
                videoPlayer.url = curVideo;
                // Prepare loads the video asynchronously. Playback starts in OnVideoPrepared, not
                // here.
                videoPlayer.Prepare();

                // Tracks a "teach_video" event with the current mode and whether the basic or
                // advanced video was chosen.
                string[] teachGuideTrack = new string[] { "card1", playMode, "card2", curVideoType };
                GAManager.Instance.track(GAManager.EventType.game, "teach_video", teachGuideTrack);
            }

            private void OnVideoPrepared(VideoPlayer source)
            {
                // 暂时处理黑屏
                videoPlayer.Play();
                // Turning the RawImage white makes the video visible. OnbtnSkipClicked sets it
                // back to clear.
                videoRt.color = Color.white;
                // The skip button only appears three seconds after playback starts.
                Timer.DelayCallBack(3f, _ =>
                {
                    btnSkip.gameObject.SetActiveEx(true);
                });
                // VideoPlayer.length is the duration in seconds. When it elapses, the same close
                // routine as the skip button runs.
                timeEvent = Timer.DelayCallBack((float)videoPlayer.length, _ =>
                {
                    OnbtnSkipClicked();
                });
            }

            /// <summary>
            /// Shared by the skip button and the end timer. It cancels the end timer if one exists,
            /// hides the video, stops the player, releases the temporary texture and turns the
            /// background audio back on, matching the mute done in PlayVideo.
            /// </summary>
            private void OnbtnSkipClicked()
            {
                if (timeEvent != null)
                    Timer.DestroyTimer(timeEvent, false);

                btnSkip.gameObject.SetActiveEx(false);
                videoRt.color = Color.clear;
                videoRt.texture = null;
                videoPlayer.Stop();
                videoPlayer.gameObject.SetActiveEx(false);
                RenderTexture.ReleaseTemporary(renderTexture);
                SoundMgr.Instance.ResetOpenBgAudio();
            }
        }
    }
}

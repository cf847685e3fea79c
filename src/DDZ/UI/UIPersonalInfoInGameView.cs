/*
 * Shows a player's profile window with four tabs (ziliao, rongyu, designation, village). Each tab
 * has a button whose selected marker and right-hand panel are switched on while CloseAllTab hides
 * the others. initView locates the widgets, attaches the panel scripts, wires the buttons and
 * subscribes to refresh, user-info and decoration messages, then requests the designation list for
 * PersonalInfoMgr.CheckPersonalId. Data arrives asynchronously: the user-info path refreshes the
 * profile panel and closes the loading overlay, and the designation_list reply is cached and
 * pushed to the designation panel. A flag guards subscription, and OnDisable undoes it and resets
 * the manager's user switches.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using EvmeTia;
using DG.Tweening;

namespace DDZ.UI
{
    public class UIPersonalInfoInGameView : UIAniBaseView
    {
        Transform contentRoot;
        Transform BgRoot;

        Button ziliaoBtn, rongyuBtn, designationBtn, villageBtn, closeBtn;
        GameObject rongyuPanel, ziliaoPanel, designationPanel, villagePanel;

        PersonalInfoZiliao personalZiliaoScr;
        PersonalInfoGlory personalGloryScr;
        PersonalInfoDesignation personalDesignation;
        /// <summary>
        /// Latest designation data from a designation_list reply; null until one arrives, and reset
        /// to null on re-enable once initView has run.
        /// </summary>
        private DecorationDesignation creOtherDesignationData;
        PersonalInfoVillage personalVillage;
        Button maskBtn;

        /// <summary>
        /// Set true only at the end of AniFinsh; until then InitViewShow skips the table-data
        /// refresh.
        /// </summary>
        bool aniEnd = false;
        /// <summary>
        /// Prevents double subscription, since RegisterEvent is called from both initView and
        /// OnEnable; UnRegisterEvent clears it so the next enable subscribes again.
        /// </summary>
        bool eventsRegistered = false;

        public void RegisterEvent()
        {
            if (eventsRegistered)
            {
                return;
            }
            eventsRegistered = true;
            EventCenter.Instance.Register(GlobalEvent.PersonalInfoViewRefreshEvent, RefreshView);
            EventCenter.Instance.Register(GlobalEvent.UserInfoGetted, InitViewShow);
            QMsgService.Instance.RegisterMsg("decoration",ShowPersonalInfoPanelDesignation);
        }

        public void UnRegisterEvent()
        {
            eventsRegistered = false;
            EventCenter.Instance.Unregister(GlobalEvent.PersonalInfoViewRefreshEvent, RefreshView);
            EventCenter.Instance.Unregister(GlobalEvent.UserInfoGetted, InitViewShow);
            QMsgService.Instance.UnregisterMsg("decoration",ShowPersonalInfoPanelDesignation);
        }
        /// <summary>
        /// Handles PersonalInfoViewRefreshEvent, where the int names the tab to show and reload;
        /// tabs other than rongyu and designation are ignored.
        /// </summary>
        private void RefreshView(int refreshTab)
        {
            switch (refreshTab)
            {
                case (int)PersonalInfoTabs.rongyu:
                    ButtonTabControl((int)PersonalInfoTabs.rongyu);
                    personalGloryScr.InitView();
                    break;
                case (int)PersonalInfoTabs.designation:
                    ButtonTabControl((int)PersonalInfoTabs.designation);
                    if (creOtherDesignationData != null && creOtherDesignationData.designationList != null && creOtherDesignationData.designationList.items != null)
                    {
                        personalDesignation.InitView(creOtherDesignationData.designationList.items);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs after the opening animation. At a table, the profile is refreshed from table data,
        /// and the personal info view is shown if no decoration list is loaded yet. Away from a
        /// table, a user-info request is sent for CheckPersonalId, and InitViewShow is subscribed
        /// to UserInfoGetted to handle the reply.
        /// </summary>
        protected override void AniFinsh()
        {
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                DealWithTablePersonalInfo();
                if(Singleton<DecorationMgr>.Instance.decorationList == null)
                {
                    Singleton<PersonalInfoMgr>.Instance.ShowUiPersonalInfoView();
                }
            }
            else
            {
                Singleton<PersonalInfoMgr>.Instance.SendReqUserInfo(Singleton<PersonalInfoMgr>.Instance.CheckPersonalId);
            }
            base.AniFinsh();
            aniEnd = true;
        }

        public override void initView()
        {
            contentRoot = transform.Find("ContentRoot");
            BgRoot = transform.Find("BgRoot");
            maskBtn = BgRoot.Find("mask").GetComponent<Button>();
            ziliaoBtn = contentRoot.Find("left/ziliao").GetComponent<Button>();
            rongyuBtn = contentRoot.Find("left/rongyu").GetComponent<Button>();
            designationBtn = contentRoot.Find("left/designation").GetComponent<Button>();
            villageBtn = contentRoot.Find("left/village").GetComponent<Button>();
            personalZiliaoScr = contentRoot.Find("right/ziliao").gameObject.AddComponent<PersonalInfoZiliao>();
            personalGloryScr = contentRoot.Find("right/rongyu").gameObject.AddComponent<PersonalInfoGlory>();
            personalDesignation = contentRoot.Find("right/designation").gameObject.AddComponent<PersonalInfoDesignation>();
            personalVillage = contentRoot.Find("right/village").gameObject.TryAddComponent<PersonalInfoVillage>();
            ziliaoPanel = contentRoot.Find("right/ziliao").gameObject;
            rongyuPanel = contentRoot.Find("right/rongyu").gameObject;
            designationPanel = contentRoot.Find("right/designation").gameObject;
            villagePanel = contentRoot.Find("right/village").gameObject;
            closeBtn = contentRoot.Find("bgWindow/UIWindowBigBg/bg/btn_close").GetComponent<Button>();

            AddButtonsEventListener();

            // Set to WithWrongTip; GetDataRefreshZiliao removes the matching timer once data is
            // shown, and the tip button closes this window.
            winType = WinType.WithWrongTip;

            RegisterEvent();
            // The village tab button is visible only when the lobby reports the village icon as
            // shown.
            villageBtn.gameObject.SetActiveEx(MonoSingleton<LobbyMgr>.Instance.showVillageIcon);

            Singleton<PersonalInfoMgr>.Instance.SendReqDesignation(Singleton<PersonalInfoMgr>.Instance.CheckPersonalId);
        }

        private void Start()
        {

        }

        protected override void OnEnable()
        {
            base.OnEnable();
            MonoSingleton<GAManager>.Instance.track("UIPersonalInfoViewOpen");
            RegisterEvent();
            // ziliaoBtn is assigned only in initView, so this branch runs only after initView; it
            // drops the cached designation data and requests it again.
            if (ziliaoBtn != null)
            {
                creOtherDesignationData = null;
                Singleton<PersonalInfoMgr>.Instance.SendReqDesignation(Singleton<PersonalInfoMgr>.Instance.CheckPersonalId);
            }
            InitViewShow();
        }

        private void InitViewShow()
        {
            // The loading overlay opens on every call and is closed by GetDataRefreshZiliao. That
            // runs here only if user info is already flagged or table data applies; otherwise it
            // runs later through UserInfoGetted.
            MonoSingleton<UILoadingView>.Instance.ShowWinLoading(20, 0.04f, 1.0f, "正在加载中...", true);
            // The seat check against 1001 is the same test the glory tab uses to decide whether
            // table data can be shown directly.
            if (aniEnd && MonoSingleton<TableManager>.Instance.IsInTableGame() && Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition != 1001)
            {
                DealWithTablePersonalInfo();
            }
            // Every show starts on the profile tab.
            ButtonTabControl((int)PersonalInfoTabs.ziliao);
            if (Singleton<PersonalInfoMgr>.Instance.getUserInfo)
            {
                GetDataRefreshZiliao();
            }
        }

        /// <summary>
        /// Refreshes the profile panel only while a table game is active.
        /// </summary>
        void DealWithTablePersonalInfo()
        {
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                GetDataRefreshZiliao();
            }
        }

        void GetDataRefreshZiliao()
        {
            RemoveWrongTipTimer();
            personalZiliaoScr.InitView();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();

        }

        /// <summary>
        /// Pressing the wrong-tip button closes this window before the base handling runs.
        /// </summary>
        protected override void RegisteWrongTipButtonOnClicked()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>(true);
            base.RegisteWrongTipButtonOnClicked();
        }

        void AddButtonsEventListener()
        {
            // Existing onClick listeners are cleared first, so handlers added earlier to these
            // buttons are dropped before the new ones are registered.
            ziliaoBtn.onClick.RemoveAllListeners();
            rongyuBtn.onClick.RemoveAllListeners();
            designationBtn.onClick.RemoveAllListeners();
            villageBtn.onClick.RemoveAllListeners();
            closeBtn.onClick.RemoveAllListeners();
            maskBtn.onClick.RemoveAllListeners();
            GameCommon.RegisterButtonClickEvent(ziliaoBtn.transform, (UnityEngine.UI.Button func) =>
            {
                ButtonTabControl((int)PersonalInfoTabs.ziliao);
            });
            GameCommon.RegisterButtonClickEvent(rongyuBtn.transform, (UnityEngine.UI.Button func) =>
            {
                ButtonTabControl((int)PersonalInfoTabs.rongyu);
            });
            GameCommon.RegisterButtonClickEvent(designationBtn.transform, (UnityEngine.UI.Button func) =>
            {
                ButtonTabControl((int)PersonalInfoTabs.designation);
            });
            GameCommon.RegisterButtonClickEvent(villageBtn.transform, (UnityEngine.UI.Button func) =>
            {
                ButtonTabControl((int)PersonalInfoTabs.village);
            });
            
            // The close button and the background mask both close this window.
            GameCommon.RegisterButtonClickEvent(closeBtn.transform, (UnityEngine.UI.Button func) =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>(true);
            },true,false);
            GameCommon.RegisterButtonClickEvent(maskBtn.transform, (UnityEngine.UI.Button func) =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoInGameView>(true);
            },true,false);
        }
        /// <summary>
        /// 按钮活动
        /// </summary>
        /// <param name="tabSelected"></param>
        void ButtonTabControl(int tabSelected)
        {
            switch (tabSelected)
            {
                case (int)PersonalInfoTabs.ziliao:
                    ZiliaoTab();
                    break;
                // The glory tab opens at once when glory data is flagged as fetched, or at a table
                // when the checked seat position is not 1001. Otherwise
                // PersonalInfoViewRequestEvent is sent for rongyu and the current tab stays as it
                // is; RefreshView switches tabs when a refresh event for rongyu arrives.
                case (int)PersonalInfoTabs.rongyu:
                    if (Singleton<PersonalInfoMgr>.Instance.getUserGlory)
                    {
                        GloryTab();
                    }
                    else
                    {
                        if (MonoSingleton<TableManager>.Instance.IsInTableGame())
                        {
                            if (Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition != 1001)
                            {
                                GloryTab();
                            }
                            else
                            {
                                EventCenter.Instance.SendEvent(GlobalEvent.PersonalInfoViewRequestEvent, (int)PersonalInfoTabs.rongyu);
                            }
                        }
                        else
                        {
                            EventCenter.Instance.SendEvent(GlobalEvent.PersonalInfoViewRequestEvent, (int)PersonalInfoTabs.rongyu);
                        }
                    }
                    break;
                case (int)PersonalInfoTabs.designation:
                    DesignationTab();
                    break;
                case (int)PersonalInfoTabs.village:
                    VillageTab();
                    break;
            }
        }

        /// <summary>
        /// Deselects every tab and hides every panel, returning early before initView has assigned
        /// the buttons. Each tab method calls it first and then turns on only its own marker and
        /// panel.
        /// </summary>
        void CloseAllTab()
        {
            if (ziliaoBtn == null)
            {
                return;
            }
            ziliaoBtn.transform.Find("selected").gameObject.SetActive(false);
            rongyuBtn.transform.Find("selected").gameObject.SetActive(false);
            designationBtn.transform.Find("selected").gameObject.SetActive(false);
            villageBtn.transform.Find("selected").gameObject.SetActive(false);
            ziliaoPanel.SetActive(false);
            rongyuPanel.SetActive(false);
            designationPanel.SetActive(false);
            villagePanel.SetActive(false);
        }
        void ZiliaoTab()
        {
            CloseAllTab();
            if (ziliaoBtn == null)
            {
                return;
            }
            ziliaoBtn.transform.Find("selected").gameObject.SetActive(true);
            ziliaoPanel.SetActive(true);
        }
        void GloryTab()
        {
            CloseAllTab();
            rongyuBtn.transform.Find("selected").gameObject.SetActive(true);
            rongyuPanel.SetActive(true);
            personalGloryScr.InitView();
        }
        void DesignationTab()
        {
            CloseAllTab();
            if (designationBtn == null)
            {
                return;
            }
            designationBtn.transform.Find("selected").gameObject.SetActive(true);
            designationPanel.SetActive(true);
            // The panel is filled only from the cached reply; if the reply has not arrived, it is
            // shown without a new InitView, and ShowPersonalInfoPanelDesignation fills it when the
            // reply comes.
            if (creOtherDesignationData != null && creOtherDesignationData.designationList != null && creOtherDesignationData.designationList.items != null)
            {
                personalDesignation.InitView(creOtherDesignationData.designationList.items);
            }
        }

        void VillageTab()
        {
            CloseAllTab();
            if (villageBtn == null)
            {
                return;
            }
            villageBtn.transform.Find("selected").gameObject.SetActive(true);
            villagePanel.SetActive(true);
            personalVillage.InitView();
        }

        /// <summary>
        /// Leaving the view unsubscribes every handler and clears the registration flag, so the
        /// next OnEnable subscribes again; it also resets PersonalInfoMgr's user switches.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            MonoSingleton<GAManager>.Instance.track("UIPersonalInfoViewOpenClose");
            UnRegisterEvent();
            Singleton<PersonalInfoMgr>.Instance.ResetUserSwitches();
            OnClear();
        }

        void OnClear()
        {
        }

        /// <summary>
        /// Callback for decoration messages. Null payloads are ignored, and only the
        /// designation_list action is handled: its result is cached for later tab switches and,
        /// when it carries items, shown in the designation panel right away.
        /// </summary>
        public void ShowPersonalInfoPanelDesignation(TMsgBody netpackage)
        {
            if (netpackage.registerObj == null)
                return;
            switch (netpackage.ActionName)
            {
                case "designation_list":
                    creOtherDesignationData = (netpackage.registerObj as DecorationDesignationPackage).result;
                    if (creOtherDesignationData != null && creOtherDesignationData.designationList != null && creOtherDesignationData.designationList.items != null)
                    {
                        personalDesignation.InitView(creOtherDesignationData.designationList.items);
                    }
                    break;
            }
        }
    }
}

/*
 * Drives the personal-info window, a column of Toggle tabs (profile, honours, records, titles,
 * bag, village) that each show one panel under rightRoot. A panel's prefab is loaded with
 * ResourceMgr.LoadAsync the first time its tab is selected, and its script is attached then. On
 * later selections the existing panel is reused. OnEnable picks the opening tab in InitViewShow
 * from PersonalInfoMgr.personalInfoInitTag (0 opens the profile, 5 the bag) and subscribes to
 * refresh events, which RefreshView turns into tab switches. AniFinsh then requests or handles the
 * viewed player's data and resets the tag to 0. OnDisable unsubscribes and resets the manager's
 * user switches, while panels and curSelectTab survive to the next opening.
 */
using DDZ;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIPersonalInfoView : UIAniBaseView
    {
        /// <summary>
        /// Each prefab path is instantiated at most once under rightRoot; the load callbacks check
        /// the matching panel field before creating it.
        /// </summary>
        private string ZILIAO_PATH = "UI/Prefabs/View/personalInfo/ziliao.prefab";
        private string RONGYU_PATH = "UI/Prefabs/View/personalInfo/rongyu.prefab";
        private string ZHANJI_PATH = "UI/Prefabs/View/personalInfo/zhanji.prefab";

        private string CHENGHAO_PATH = "UI/Prefabs/View/personalInfo/designation.prefab";//称号面板

        private string BEIBAO_PATH = "UI/Prefabs/View/personalInfo/beibao.prefab";

        private string VILLAGE_PATH = "UI/Prefabs/View/personalInfo/village.prefab";//小村镇面板

        private Transform contentRoot;
        private Transform BgRoot;

        /// <summary>
        /// Every tab toggle has a "selected" child, stored in the matching *Select field, that is
        /// shown while the toggle is on and hidden when it turns off.
        /// </summary>
        private Toggle ziliaoBtn;
        private GameObject ziliaoSelect;

        private Toggle rongyuBtn;
        private GameObject rongyuSelect;

        private Toggle zhanjiBtn;
        private GameObject zhanjiSelect;

        private Toggle designationBtn;
        private GameObject designationSelect;

        private Toggle beibaoBtn;
        private GameObject beibaoSelect;

        private Toggle villageBtn;
        private GameObject villageSelect;

        private GameObject beibaoRed;

        /// <summary>
        /// The values the handlers actually use are 0 profile, 1 honours, 2 records, 4 titles, 5
        /// bag and 6 village; -1 means no tab has been chosen yet. It is not reset in OnDisable.
        /// </summary>
        private int curSelectTab = -1;//当前选择的tab 0资料  1荣誉  2战绩
        private Button closeBtn;
        private Transform rightRoot;

        /// <summary>
        /// Panels are created lazily in the load callbacks, so a null panel means its prefab has
        /// not loaded yet; a script field becomes non-null only together with its panel.
        /// </summary>
        private GameObject rongyuPanel;
        private GameObject ziliaoPanel;
        private GameObject zhanjiPanel;
        private GameObject beibaoPanel;
        private GameObject designationPanel;//称号
        private GameObject villagePanel;
        private PersonalInfoZiliao personalZiliaoScr;
        private PersonalInfoRecord personalRecordScr;
        private PersonalInfoGlory personalGloryScr;
        private PersonalInfoDesignation _personalInfoDesignation;

        private PersonalInfoVillage _personalInfoVillage;

        private Button maskBtn;
        /// <summary>
        /// InitViewShow handles table data itself only once this is true; before that, AniFinsh
        /// does it at the end of the opening animation.
        /// </summary>
        private bool aniEnd = false;//动画结束
        /// <summary>
        /// Set only when InitViewShow finds the profile script already present, which is on a
        /// reopening of the window; OnDisable checks it.
        /// </summary>
        private bool isZiliaoInit = false;//是否初始化资料信息
        /// <summary>
        /// Never reset, so only the first OnZiliaoToggleChange on this instance is silent, which is
        /// the one InitViewShow triggers on the first opening.
        /// </summary>
        private bool isPlayVoice = false;

        /// <summary>
        /// Called from OnEnable and paired with UnRegisterEvent in OnDisable, so handlers are not
        /// added twice across reopenings.
        /// </summary>
        public void RegisterEvent()
        {
            EventCenter.Instance.Register(EventEnum.RefreshPersonalInfoView, RefreshView);
            EventCenter.Instance.Register(EventEnum.PersonalInfoObtainResourceCallBack, InitViewShow);
        }

        public void UnRegisterEvent()
        {
            EventCenter.Instance.Unregister(EventEnum.RefreshPersonalInfoView, RefreshView);
            EventCenter.Instance.Unregister(EventEnum.PersonalInfoObtainResourceCallBack, InitViewShow);
        }

        /// <summary>
        /// Setting Toggle.isOn fires onValueChanged only when the value changes, which runs that
        /// tab's handler and may start a prefab load. Codes 1, 2 and 4 then call the panel script
        /// directly, so that script must already exist. Any other code is ignored.
        /// </summary>
        private void RefreshView(int refreshTab)//1荣誉  2战绩
        {
            switch (refreshTab)
            {
                case 1://接收荣誉数据
                    rongyuBtn.isOn = true;
                    personalGloryScr.InitView();
                    break;
                case 2://接收战绩数据
                    zhanjiBtn.isOn = true;
                    personalRecordScr.InitView();
                    break;
                case 5:
                    beibaoBtn.isOn = true;
                    break;
                case 4:
                    designationBtn.isOn = true;
                    _personalInfoDesignation.InitView(Singleton<PersonalInfoMgr>.Instance.userProfileDesignation.designationList.items);
                    break;
            }
        }

        /// <summary>
        /// Runs after the opening animation. With init tag 0, a player at the table (seat not 1001)
        /// is handled locally, and any other player's profile is requested by id.
        /// </summary>
        protected override void AniFinsh()
        {
            if (Singleton<PersonalInfoMgr>.Instance.personalInfoInitTag == 0)
            {
                // At the table (seats other than 1001) the player's data is handled locally;
                // elsewhere the profile of CheckPersonalId is requested from the server.
                if (MonoSingleton<TableManager>.Instance.IsInTableGame() && Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition != 1001) //牌桌上查看玩家信息
                {
                    DealWithTablePersonalInfo();
                    // When DecorationMgr has no decoration list yet, control goes back to
                    // PersonalInfoMgr.ShowUiPersonalInfoView.
                    if (Singleton<DecorationMgr>.Instance.decorationList == null)
                    {
                        Singleton<PersonalInfoMgr>.Instance.ShowUiPersonalInfoView();
                    }
                }
                else
                {
                    Singleton<PersonalInfoMgr>.Instance.SendReqUserInfo(Singleton<PersonalInfoMgr>.Instance.CheckPersonalId);
                }
            }

            base.AniFinsh();
            // Reset after every animation, so the next opening defaults to the profile tab unless
            // a caller sets the tag again.
            Singleton<PersonalInfoMgr>.Instance.personalInfoInitTag = 0;
            aniEnd = true;
        }

        /// <summary>
        /// Looks up children by fixed hierarchy paths, so renaming a node in the prefab makes the
        /// matching Find return null. Toggle listeners are added once here, not on every enable.
        /// </summary>
        public override void initView()
        {
            contentRoot = transform.Find("ContentRoot");
            BgRoot = transform.Find("BgRoot");
            maskBtn = BgRoot.Find("mask").GetComponent<Button>();
            rightRoot = contentRoot.Find("right");

            ziliaoBtn = contentRoot.Find("left/ziliao").GetComponent<Toggle>();
            rongyuBtn = contentRoot.Find("left/rongyu").GetComponent<Toggle>();
            zhanjiBtn = contentRoot.Find("left/zhanji").GetComponent<Toggle>();
            designationBtn = contentRoot.Find("left/designation").GetComponent<Toggle>();
            beibaoBtn = contentRoot.Find("left/beibao").GetComponent<Toggle>();
            villageBtn = contentRoot.Find("left/village").GetComponent<Toggle>();

            ziliaoSelect = ziliaoBtn.transform.Find("selected").gameObject;
            rongyuSelect = rongyuBtn.transform.Find("selected").gameObject;
            zhanjiSelect = zhanjiBtn.transform.Find("selected").gameObject;
            designationSelect = designationBtn.transform.Find("selected").gameObject;
            beibaoSelect = beibaoBtn.transform.Find("selected").gameObject;
            villageSelect = villageBtn.transform.Find("selected").gameObject;

            beibaoRed = contentRoot.Find("left/beibao/redpoint").gameObject;

            closeBtn = contentRoot.Find("bgWindow/UIWindowBigBg/bg/btn_close").GetComponent<Button>();

            AddButtonsEventListener();
            // The wrong-tip mode is used only for the profile opening. GetDataRefreshZiliao
            // removes its timer, and RegisteWrongTipButtonOnClicked closes the window.
            if (Singleton<PersonalInfoMgr>.Instance.personalInfoInitTag == 0)
                winType = WinType.WithWrongTip;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            MonoSingleton<EvmeTia.GAManager>.Instance.track("UIPersonalInfoViewOpen");
            // InitViewShow runs before RegisterEvent, so the opening tab switch happens before
            // refresh events are received.
            InitViewShow();
            RegisterEvent();
            // The custom-avatar request is sent on every opening, not only the first.
            Singleton<PersonalInfoMgr>.Instance.SendReqGetCustomAvatar();
        }

        /// <summary>
        /// Also the handler for PersonalInfoObtainResourceCallBack, so the same opening logic can
        /// run again after resources arrive.
        /// </summary>
        private void InitViewShow()
        {
            if (Singleton<PersonalInfoMgr>.Instance.personalInfoInitTag == 0)
            {
                // The loading indicator stays up until GetDataRefreshZiliao closes it, or until
                // the wrong-tip timer fires.
                MonoSingleton<UILoadingView>.Instance.ShowWinLoading(20, 0.04f, 1, "正在加载中...");

                if (aniEnd && MonoSingleton<TableManager>.Instance.IsInTableGame() && Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition != 1001)
                {
                    DealWithTablePersonalInfo();
                }
                // Uses UnityEngine.Object's bool conversion, so this is true only when the profile
                // script exists, i.e. on a reopening. On a first opening the script is created in
                // OnZiliaoToggleChange's load callback, which closes the loading itself.
                if (personalZiliaoScr != false)
                {
                    personalZiliaoScr.InitView();
                    GetDataRefreshZiliao();
                    isZiliaoInit = true;
                }


                // The records tab is offered only when the viewed id is the player's own.
                if (!GameCommon.IsSelf(Singleton<PersonalInfoMgr>.Instance.CheckPersonalId))
                {
                    zhanjiBtn.gameObject.SetActive(false);
                }
                else
                {
                    zhanjiBtn.gameObject.SetActive(true);
                }
                villageBtn.gameObject.SetActiveEx(MonoSingleton<LobbyMgr>.Instance.showVillageIcon);
                // Setting isOn raises no event if the toggle was already on, so the handler is
                // also called directly. Its curSelectTab guard keeps it from running twice.
                ziliaoBtn.isOn = true;
                OnZiliaoToggleChange(true);
            }
            else if (Singleton<PersonalInfoMgr>.Instance.personalInfoInitTag == 5)
            {
                beibaoBtn.isOn = true;
                OnBeibaoToggleChange(true);
            }
        }

        ///处理牌桌上个人信息事件
        private void DealWithTablePersonalInfo()
        {
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                GetDataRefreshZiliao();
            }
        }

        ///获取数据刷新数据
        private void GetDataRefreshZiliao()
        {
            RemoveWrongTipTimer();
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
        }

        /// <summary>
        /// Closes this window before the base class handles the wrong-tip button.
        /// </summary>
        protected override void RegisteWrongTipButtonOnClicked()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoView>(true);
            base.RegisteWrongTipButtonOnClicked();
        }

        private void AddButtonsEventListener()
        {
            ziliaoBtn.onValueChanged.AddListener(OnZiliaoToggleChange);
            rongyuBtn.onValueChanged.AddListener(OnRongyuToggleChange);
            zhanjiBtn.onValueChanged.AddListener(OnZhanjiToggleChange);
            designationBtn.onValueChanged.AddListener(OnDesignationToggleChange);
            beibaoBtn.onValueChanged.AddListener(OnBeibaoToggleChange);
            villageBtn.onValueChanged.AddListener(OnVillageToggleChange);

            // Existing listeners are cleared first, so the close and mask buttons each carry only
            // the handler registered here.
            closeBtn.onClick.RemoveAllListeners();
            maskBtn.onClick.RemoveAllListeners();
            GameCommon.RegisterButtonClickEvent(closeBtn.transform, (func) =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoView>(true);
                // Closing also drops the cached game record and resets the init tag, so the next
                // opening starts from the profile and reloads records.
                Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord = null;
                Singleton<PersonalInfoMgr>.Instance.personalInfoInitTag = 0;
            }, true, false);

            //mask按钮，屏蔽点击事件
            GameCommon.RegisterButtonClickEvent(maskBtn.transform, (func) =>
            {
            }, true, false);
        }

        /// <summary>
        /// 资料
        /// </summary>
        /// <param name="b"></param>
        private void OnZiliaoToggleChange(bool b)
        {
            // Re-selecting the active tab does nothing; turning the tab off still passes through.
            if (curSelectTab == 0 && b) return;

            // 音效
            if (isPlayVoice)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            }
            isPlayVoice = true;

            if (b)
            {
                curSelectTab = 0;
                ziliaoSelect.SetActiveEx(true);
                // Once loaded, the panel is re-initialised and shown on every selection.
                if (personalZiliaoScr)
                {
                    personalZiliaoScr.InitView();
                    ziliaoPanel.SetActiveEx(true);
                }
                else
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(ZILIAO_PATH, typeof(GameObject), (ziliao) =>
                    {
                        // Returns if the load failed, if the view has been torn down (rightRoot
                        // null), or if an earlier overlapping load already created the panel, so
                        // no duplicate panel is made.
                        if (ziliao == null || rightRoot == null || ziliaoPanel != null) return;

                        // If user info has not been fetched yet, the same table/seat branching as
                        // in AniFinsh decides between local handling and a server request.
                        if (!Singleton<PersonalInfoMgr>.Instance.getUserInfo)
                        {
                            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
                            {
                                if (Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition != 1001)
                                {
                                    DealWithTablePersonalInfo();
                                    if (Singleton<DecorationMgr>.Instance.decorationList == null)
                                    {
                                        Singleton<PersonalInfoMgr>.Instance.ShowUiPersonalInfoView();
                                    }
                                }
                                else
                                {
                                    Singleton<PersonalInfoMgr>.Instance.SendReqUserInfo(Singleton<PersonalInfoMgr>.Instance.CheckPersonalId);
                                }
                            }
                            else
                            {
                                Singleton<PersonalInfoMgr>.Instance.SendReqUserInfo(Singleton<PersonalInfoMgr>.Instance.CheckPersonalId);
                            }
                        }

                        // The panel's PersonalInfoZiliao script is added at runtime rather than
                        // coming with the prefab.
                        ziliaoPanel = Instantiate(ziliao as GameObject, rightRoot);
                        personalZiliaoScr = ziliaoPanel.AddComponent<PersonalInfoZiliao>();
                        GetDataRefreshZiliao();

                        // Asks the window's UICanvas to reset its order array now that a new panel
                        // is under it.
                        this.transform.GetComponent<UICanvas>().ResetOrderArrayAfterInitView();
                    });
                }
            }
            else
            {
                ziliaoSelect.SetActiveEx(false);
                if (ziliaoPanel) ziliaoPanel.SetActiveEx(false);
            }
        }

        /// <summary>
        /// 荣誉
        /// </summary>
        /// <param name="b"></param>
        private void OnRongyuToggleChange(bool b)
        {
            //点击音效相同处理
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // Unlike the profile tab, the click sound plays before the guard, so re-selecting this
            // tab still plays it.
            if (curSelectTab == 1 && b) return;
            if (b)
            {
                curSelectTab = 1;
                rongyuSelect.SetActiveEx(true);
                // Fast path when honour data has been fetched and the panel already exists.
                if (Singleton<PersonalInfoMgr>.Instance.getUserGlory && personalGloryScr)
                {
                    rongyuPanel.SetActiveEx(true);
                    personalGloryScr.InitView();
                }
                else
                {
                    if (MonoSingleton<TableManager>.Instance.IsInTableGame())
                    {
                        if (Singleton<PersonalInfoMgr>.Instance.tableCheckPlayerSeatPosition != 1001 && personalGloryScr)
                        {
                            // This branch is only taken once personalGloryScr already exists;
                            // otherwise the panel is loaded below.
                            rongyuPanel.SetActiveEx(true);
                            personalGloryScr.InitView();
                        }
                        else
                        {
                            // Reached at the table when the seat is 1001 or the panel does not
                            // exist yet.
                            MonoSingleton<ResourceMgr>.Instance.LoadAsync(RONGYU_PATH, typeof(GameObject), (rongyu) =>
                            {
                                if (rongyu == null || rightRoot == null) return;
                                // The panel is created once. It is shown without InitView here;
                                // RefreshView case 1 fills it. The event carries 1, the same
                                // number this tab uses in curSelectTab.
                                if (rongyuPanel == null)
                                {
                                    rongyuPanel = Instantiate(rongyu as GameObject, rightRoot);
                                    personalGloryScr = rongyuPanel.AddComponent<PersonalInfoGlory>();
                                }
                                EventCenter.Instance.SendEvent(EventEnum.PersonalInfoPanelLoaded, 1);
                                rongyuPanel.SetActiveEx(true);
                            });
                        }
                    }
                    else
                    {
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(RONGYU_PATH, typeof(GameObject), (rongyu) =>
                        {
                            if (rongyu == null || rightRoot == null) return;
                            if (rongyuPanel == null)
                            {
                                rongyuPanel = Instantiate(rongyu as GameObject, rightRoot);
                                personalGloryScr = rongyuPanel.AddComponent<PersonalInfoGlory>();
                            }
                            EventCenter.Instance.SendEvent(EventEnum.PersonalInfoPanelLoaded, 1);
                            rongyuPanel.SetActiveEx(true);
                        });
                    }
                    
                }
            }
            else
            {
                rongyuSelect.SetActiveEx(false);
                if (rongyuPanel) rongyuPanel.SetActiveEx(false);
            }
        }

        /// <summary>
        /// 战绩
        /// </summary>
        /// <param name="b"></param>
        private void OnZhanjiToggleChange(bool b)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (curSelectTab == 2 && b) return;
            if (b)
            {
                curSelectTab = 2;
                zhanjiSelect.SetActiveEx(true);
                // Fast path shows the existing panel without re-initialising it.
                if (Singleton<PersonalInfoMgr>.Instance.getUserRecord && personalRecordScr)
                {
                    zhanjiPanel.SetActiveEx(true);
                }
                else
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(ZHANJI_PATH, typeof(GameObject), (zhanji) =>
                    {
                        if (zhanji == null || rightRoot == null) return;
                        if (zhanjiPanel == null)
                        {
                            zhanjiPanel = Instantiate(zhanji as GameObject, rightRoot);
                            personalRecordScr = zhanjiPanel.AddComponent<PersonalInfoRecord>();
                            // InitRoot runs once, right after creation. InitView runs only when a
                            // game record is already cached, since the close button clears it.
                            personalRecordScr.InitRoot();
                        }
                        if (Singleton<PersonalInfoMgr>.Instance.userProfileGameRecord != null)
                        {
                            personalRecordScr.InitView();
                        }
                        // Notifies listeners that the records panel (tab number 2) is ready, even
                        // when the record was not there to fill it.
                        EventCenter.Instance.SendEvent(EventEnum.PersonalInfoPanelLoaded, 2);
                        zhanjiPanel.SetActiveEx(true);
                    });
                }
            }
            else
            {
                zhanjiSelect.SetActiveEx(false);
                if (zhanjiPanel) zhanjiPanel.SetActiveEx(false);
            }
        }

        /// <summary>
        /// 称号
        /// </summary>
        /// <param name="b"></param>
        private void OnDesignationToggleChange(bool b)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (curSelectTab == 4 && b) return;
            if (b)
            {
                curSelectTab = 4;
                designationSelect.SetActiveEx(true);
                // Re-initialises from the cached designationList items each time the tab is
                // selected with data present.
                if (Singleton<PersonalInfoMgr>.Instance.getUserDesignation && _personalInfoDesignation)
                {
                    designationPanel.SetActiveEx(true);
                    _personalInfoDesignation.InitView(Singleton<PersonalInfoMgr>.Instance.userProfileDesignation.designationList.items);
                }
                else
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(CHENGHAO_PATH, typeof(GameObject), (chenghao) =>
                    {
                        if (chenghao == null || rightRoot == null) return;
                        if (designationPanel == null)
                        {
                            designationPanel = Instantiate(chenghao as GameObject, rightRoot);
                            _personalInfoDesignation = designationPanel.AddComponent<PersonalInfoDesignation>();
                            // InitRoot runs only on creation; filling comes later through
                            // RefreshView case 4 or the fast path above.
                            _personalInfoDesignation.InitRoot();
                        }
                        EventCenter.Instance.SendEvent(EventEnum.PersonalInfoPanelLoaded, 4);
                        designationPanel.SetActiveEx(true);
                    });
                }
            }
            else
            {
                designationSelect.SetActiveEx(false);
                if (designationPanel) designationPanel.SetActiveEx(false);
            }
        }

        /// <summary>
        /// 背包
        /// </summary>
        /// <param name="b"></param>
        private void OnBeibaoToggleChange(bool b)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (curSelectTab == 5 && b) return;
            if (b)
            {
                curSelectTab = 5;
                beibaoSelect.SetActiveEx(true);
                // The bag panel gets no script from this class; it is only shown or hidden here.
                if (beibaoPanel)
                {
                    beibaoPanel.SetActiveEx(true);
                }
                else
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(BEIBAO_PATH, typeof(GameObject), (beibao) =>
                    {
                        // Same guards as the profile load: a failed load, a torn-down view, or an
                        // already created panel stops the callback.
                        if (beibao == null || rightRoot == null || beibaoPanel != null) return;
                        beibaoPanel = Instantiate(beibao as GameObject, rightRoot);

                    });
                }
            }
            else
            {
                beibaoSelect.SetActiveEx(false);
                if (beibaoPanel) beibaoPanel.SetActiveEx(false);
            }
        }

        /// <summary>
        /// 小乡镇
        /// </summary>
        /// <param name="b"></param>
        private void OnVillageToggleChange(bool b)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (curSelectTab == 6 && b) return;
            if (b)
            {
                curSelectTab = 6;
                villageSelect.SetActiveEx(true);
                // The village panel is re-initialised on every selection, not only on creation.
                if (_personalInfoVillage)
                {
                    villagePanel.SetActiveEx(true);
                    _personalInfoVillage.InitView();
                }
                else
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(VILLAGE_PATH, typeof(GameObject), (village) =>
                    {
                        // Returns if the view is gone or another load already created the panel.
                        if (rightRoot == null || villagePanel != null) return;
                        villagePanel = Instantiate(village as GameObject, rightRoot);
                        _personalInfoVillage = villagePanel.AddComponent<PersonalInfoVillage>();
                        // Sends tab number 6, then shows and initialises the panel right away.
                        EventCenter.Instance.SendEvent(EventEnum.PersonalInfoPanelLoaded, 6);
                        villagePanel.SetActiveEx(true);
                        _personalInfoVillage.InitView();
                    });
                }
            }
            else
            {
                villageSelect.SetActiveEx(false);
                if (villagePanel) villagePanel.SetActiveEx(false);
            }
        }

        /// <summary>
        /// Unsubscribes before resetting the manager's switches, so no refresh event arrives
        /// between the two steps.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            MonoSingleton<EvmeTia.GAManager>.Instance.track("UIPersonalInfoViewOpenClose");
            UnRegisterEvent();
            Singleton<PersonalInfoMgr>.Instance.ResetUserSwitches();
            if (isZiliaoInit) OnClear();
        }

        private void OnClear()
        {

        }
    }
}

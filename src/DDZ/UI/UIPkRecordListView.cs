/*
 * Builds an anchor profile panel from the result object held on the ZhuBoPkMgr singleton. The
 * panel has three parts: a pk record list, a profile section (name, avatar, stats, a 2D role and a
 * title prefab), and a paged sponsor ranking with the viewer's own rank pinned above it. InitUi
 * binds the m_ fields from UIRuntimeComponents, and InitView fills all three parts from the shared
 * result. Both lists use MScrollView.InitForLoop with row callbacks that read that same result by
 * index. Tab buttons route through OnButtonClick, an update event rebuilds the sponsor list,
 * SendPageReq asks for further pages, and OnDestroy sets the shared result to null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 抢主播荣耀列表面板
    /// </summary>
    public class UIPkRecordListView : UIAniBaseView
    {
        /// <summary>
        /// These values must equal the eventID set on each MButton, because OnButtonClick casts
        /// them to int and compares them against mButton.eventID to choose the action.
        /// </summary>
        private enum MButtonEventID
        {
            btn_close = 1,
            toggle_ziliao = 2,
            toggle_record = 3,
            toggle_help = 4,
        }

        /// <summary>
        /// Public but hidden from the Inspector; InitUi assigns every one of them in the order
        /// UIRuntimeComponents returns its stored objects.
        /// </summary>
        [HideInInspector] public GameObject m_noData_GameObject;
        [HideInInspector] public MScrollView m_lisAnchor_MScrollView;
        [HideInInspector] public GameObject m_itemNode_GameObject;
        [HideInInspector] public Text m_topTitle_Text;
        [HideInInspector] public GameObject m_record_GameObject;
        [HideInInspector] public GameObject m_noDataHelp_GameObject;
        [HideInInspector] public MScrollView m_lisHelp_MScrollView;
        [HideInInspector] public GameObject m_rankPre_GameObject;
        [HideInInspector] public GameObject m_MyHelpIndex_GameObject;
        [HideInInspector] public GameObject m_helpRecord_GameObject;
        [HideInInspector] public GameObject m_ziliao_GameObject;
        [HideInInspector] public URLRawImage m_guajian_URLRawImage;
        [HideInInspector] public Text m_userName_Text;
        [HideInInspector] public URLRawImage m_userAvatar_URLRawImage;
        [HideInInspector] public RectTransform m_role_RectTransform;
        [HideInInspector] public URLRawImage m_touxiangkuang_URLRawImage;
        [HideInInspector] public MText m_playCount_MText;
        [HideInInspector] public MText m_winrate_MText;
        [HideInInspector] public MText m_assistedCount_MText;
        [HideInInspector] public RectTransform m_chenghao_RectTransform;
        [HideInInspector] public CanvasGroup m_MyHelpIndex_CanvasGroup;
        [HideInInspector] public RectTransform m_lisHelp_RectTransform;

        /// <summary>
        /// 登场记录资源匹配
        /// </summary>

        private readonly string jingdianPath = "UI/Atlas/personalInfo/personal_result/personal_result_jigndian.png";
        /// <summary>
        /// Badge sprite paths chosen by RefreshItem from each record's playMode; several playModes
        /// share one path, and all_path sits in a different atlas folder from the rest.
        /// </summary>
        private readonly string bisaiPath = "UI/Atlas/personalInfo/personal_result/personal_result_bisai.png";
        private readonly string haoyouPath = "UI/Atlas/personalInfo/personal_result/personal_result_haoyou.png";
        private readonly string paiweiPath = "UI/Atlas/personalInfo/personal_result/personal_result_paiwei.png";
        private readonly string paodekuaiPath = "UI/Atlas/personalInfo/personal_result/personal_result_paodekuai.png";
        private readonly string normal4Path = "UI/Atlas/personalInfo/personal_result/personal_result_normal4.png";
        private readonly string qixingPath = "UI/Atlas/personalInfo/personal_result/personal_result_qixing.png";
        private readonly string bombPath = "UI/Atlas/personalInfo/personal_result/personal_result_bomb.png";
        private readonly string gdyPath = "UI/Atlas/personalInfo/personal_result/personal_result_gdy.png";
        private readonly string gdy_xlPath = "UI/Atlas/personalInfo/personal_result/personal_result_zhy.png";
        private readonly string talvario_Path = "UI/Atlas/personalInfo/personal_result/personal_result_7w.png";
        private readonly string bdk_Path = "UI/Atlas/personalInfo/personal_result/personal_result_bdk.png";
        private readonly string lwd_Path = "UI/Atlas/personalInfo/personal_result/personal_result_longwang.png";
        private readonly string darkcard_path = "UI/Atlas/personalInfo/personal_result/personal_result_anpai.png";
        private readonly string all_path = "UI/Atlas/ZhuBoPK/personal_result_suoyou.png";

        /// <summary>
        /// 控件List
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();


        #region 生命周期          
        /// <summary>
        /// Set by RefreshHelpList once it has seen a non-null assistRank, whether empty or not; the
        /// help tab then sends no first-page request.
        /// </summary>
        private bool hasInitHelpList = false;
        /// <summary>
        /// Runs the base setup, then binds the m_ fields through InitUi; InitView and all row
        /// callbacks read those fields.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// 初始化UI变量
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents _UIRT = gameObject.GetComponent<UIRuntimeComponents>();
            // Reset is called first so the sequence of CurrentObject calls starts at the first
            // stored object; each assignment below takes the next one in turn, so reordering these
            // lines shifts every field and the as-casts would yield null.
            _UIRT.Reset();
            m_noData_GameObject = _UIRT.CurrentObject() as GameObject;
            m_lisAnchor_MScrollView = _UIRT.CurrentObject() as MScrollView;
            m_itemNode_GameObject = _UIRT.CurrentObject() as GameObject;
            m_topTitle_Text = _UIRT.CurrentObject() as Text;
            m_record_GameObject = _UIRT.CurrentObject() as GameObject;
            m_noDataHelp_GameObject = _UIRT.CurrentObject() as GameObject;
            m_lisHelp_MScrollView = _UIRT.CurrentObject() as MScrollView;
            m_rankPre_GameObject = _UIRT.CurrentObject() as GameObject;
            m_MyHelpIndex_GameObject = _UIRT.CurrentObject() as GameObject;
            m_helpRecord_GameObject = _UIRT.CurrentObject() as GameObject;
            m_ziliao_GameObject = _UIRT.CurrentObject() as GameObject;
            m_guajian_URLRawImage = _UIRT.CurrentObject() as URLRawImage;
            m_userName_Text = _UIRT.CurrentObject() as Text;
            m_userAvatar_URLRawImage = _UIRT.CurrentObject() as URLRawImage;
            m_role_RectTransform = _UIRT.CurrentObject() as RectTransform;
            m_touxiangkuang_URLRawImage = _UIRT.CurrentObject() as URLRawImage;
            m_playCount_MText = _UIRT.CurrentObject() as MText;
            m_winrate_MText = _UIRT.CurrentObject() as MText;
            m_assistedCount_MText = _UIRT.CurrentObject() as MText;
            m_chenghao_RectTransform = _UIRT.CurrentObject() as RectTransform;
            // The CanvasGroup and RectTransform bound last are used by ScrollValueChange to hide
            // or show the pinned own-rank row.
            m_MyHelpIndex_CanvasGroup = _UIRT.CurrentObject() as CanvasGroup;
            m_lisHelp_RectTransform = _UIRT.CurrentObject() as RectTransform;
        }

        /// <summary>
        /// ButtonList is replaced with the component's own list instance, so the Contains check in
        /// AddButtonListener finds each button already present and only rebinds its click handler.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents _UIRT = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = _UIRT.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// 反注册按钮点击事件
        /// </summary>
        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes each button from ButtonList; a
            // forward loop would skip entries as the indices shift down.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            // Since RegisterButton made ButtonList the same instance as
            // UIRuntimeComponents.ButtonList, Clear and TrimExcess empty that component's list as
            // well.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// 按钮点击监听事件
        /// </summary>
        /// <param name="mButton"></param>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Listeners are cleared before adding so that a button passed in twice still calls
                // OnButtonClick only once per click.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// 反注册按钮点击事件
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// Content is built from whatever result ZhuBoPkMgr holds at this point. The buttons are
        /// hooked afterwards. Later sponsor pages arrive through the update event rather than
        /// through Awake.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            // The shared profile result is dropped together with the panel, so any reader of
            // AnchorProfileInfoResult after this sees null.
            MonoSingleton<ZhuBoPkMgr>.Instance.AnchorProfileInfoResult = null;
        }

        public override void OnAddListener()
        {
            // Whenever UI_ZHUBOPK_UPDATE_HELPRECORD is raised while registered, RefreshHelpList
            // rebuilds the sponsor list from the current shared result.
            EventCenter.Instance.Register(UIEventType.UI_ZHUBOPK_UPDATE_HELPRECORD, RefreshHelpList);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_ZHUBOPK_UPDATE_HELPRECORD, RefreshHelpList);
        }
        #endregion

        /// <summary>
        /// Reads the shared result in three steps: pk records, anchor basics, then the sponsor
        /// ranking. When the result itself is null, only the sponsor no-data marker is turned on,
        /// and the record no-data marker keeps whatever state the prefab gave it.
        /// </summary>
        private void InitView()
        {
            //赋值
            if (MonoSingleton<ZhuBoPkMgr>.Instance.AnchorProfileInfoResult != null)
            {
                //0、pk记录列表
                if (MonoSingleton<ZhuBoPkMgr>.Instance.AnchorProfileInfoResult.pkRecord != null)
                {
                    // A null or empty pkRecord shows the record no-data marker instead of a list.
                    // Otherwise InitForLoop builds rows from m_itemNode_GameObject and calls
                    // RefreshItem for each row index, up to pkRecord.Count.
                    if (MonoSingleton<ZhuBoPkMgr>.Instance.AnchorProfileInfoResult.pkRecord.Count == 0)
                    {
                        m_noData_GameObject.SetActiveEx(true);
                    }
                    else
                        m_lisAnchor_MScrollView.InitForLoop(m_itemNode_GameObject, 1, MonoSingleton<ZhuBoPkMgr>.Instance.AnchorProfileInfoResult.pkRecord.Count, RefreshItem);
                }
                else
                {
                    m_noData_GameObject.SetActiveEx(true);
                }

                //1、主播资料
                if (MonoSingleton<ZhuBoPkMgr>.Instance.AnchorProfileInfoResult.basic != null)
                {
                    AnchorProfileBasicInfo anchor = MonoSingleton<ZhuBoPkMgr>.Instance.AnchorProfileInfoResult.basic;
                    m_userName_Text.text = anchor.name;
                    m_userAvatar_URLRawImage.ImgUrl = anchor.avatar;
                    m_playCount_MText.text = anchor.playCount.ToString();
                    m_winrate_MText.text = $"{anchor.winrate}%";
                    // The current rank goes into the m_assistedCount_MText field. A curRank of -1
                    // becomes the not-ranked label; any other value is printed as a number, e.g. 5
                    // shows "5".
                    m_assistedCount_MText.text = anchor.curRank == -1 ? "未上榜" : anchor.curRank.ToString();
                    // The role is loaded only when the holder has no child yet, so running
                    // InitView again does not stack a second role. The load callback calls
                    // ResetOrderArrayAfterInitView and adds a ParentEventDispatcher to the
                    // holder's parent.
                    if (m_role_RectTransform.childCount == 0)
                    {
                        var roleId = anchor.roleId;
                        GameCommon.LoadRole2D(m_role_RectTransform, roleId, (go) =>
                        {
                            ResetOrderArrayAfterInitView();
                            m_role_RectTransform.parent.gameObject.AddComponent<ParentEventDispatcher>();  //添加事件派发器
                        });
                    }

                    // Uses the same childCount guard for the title prefab, which is also skipped
                    // when pkKing is null or empty; pkKing is passed to LoadPrefabByItemId as the
                    // item id.
                    if (m_chenghao_RectTransform.childCount == 0 && !string.IsNullOrEmpty(anchor.pkKing))
                    {
                        GameCommon.LoadPrefabByItemId(m_chenghao_RectTransform, "item", anchor.pkKing, "prefabPath");
                    }
                }

                // The sponsor list is built here as well, so hasInitHelpList is already true when
                // the result arrived with an assistRank list.
                RefreshHelpList();
            }
            else
            {
                m_noDataHelp_GameObject.SetActiveEx(true);
            }
        }

        /// <summary>
        /// 刷新赞助列表
        /// </summary>
        private void RefreshHelpList()
        {
            //2、赞助排行榜
            if (MonoSingleton<ZhuBoPkMgr>.Instance.AnchorProfileInfoResult.assistRank != null)
            {
                // An empty assistRank only shows the no-data marker but still marks the list as
                // initialised. A null assistRank leaves the flag false, so opening the help tab
                // can request page 0.
                if (MonoSingleton<ZhuBoPkMgr>.Instance.AnchorProfileInfoResult.assistRank.Count == 0)
                {
                    m_noDataHelp_GameObject.SetActiveEx(true);
                }
                else
                {
                    m_noDataHelp_GameObject.SetActiveEx(false);
                    //2.1 我的排名
                    if (MonoSingleton<ZhuBoPkMgr>.Instance.AnchorProfileInfoResult.myRank != null && MonoSingleton<ZhuBoPkMgr>.Instance.AnchorProfileInfoResult.myRank.rank > -2)
                    {
                        // The pinned row is shown when myRank exists and its rank is above -2. For
                        // example, rank -2 hides the row, rank -1 shows it with the not-ranked
                        // label, and rank 3 shows "3".
                        RefreshItemMyHelpRecord(m_MyHelpIndex_GameObject, MonoSingleton<ZhuBoPkMgr>.Instance.AnchorProfileInfoResult.myRank);
                        m_MyHelpIndex_GameObject.SetActiveEx(true);
                    }
                    else
                    {
                        m_MyHelpIndex_GameObject.SetActiveEx(false);
                    }
                    // ScrollValueChange is removed before the rebuild and added back afterwards.
                    // This keeps a single listener across repeated refreshes, and the rebuild
                    // itself cannot run it.
                    m_lisHelp_MScrollView.onValueChanged.RemoveListener(ScrollValueChange);
                    // Rows come from m_rankPre_GameObject and are filled by RefreshItemHelpRecord;
                    // SendPageReq is handed over as the callback this view uses to fetch the next
                    // sponsor page.
                    m_lisHelp_MScrollView.InitForLoop(m_rankPre_GameObject, 1, MonoSingleton<ZhuBoPkMgr>.Instance.AnchorProfileInfoResult.assistRank.Count, RefreshItemHelpRecord, false, SendPageReq);
                    m_lisHelp_MScrollView.onValueChanged.AddListener(ScrollValueChange);
                }
                hasInitHelpList = true;
            }
            else
            {
                m_noDataHelp_GameObject.SetActiveEx(true);
            }
        }

        /// <summary>
        /// Asks for page + 1 only while that page does not pass maxPage. For example, page 2 with
        /// maxPage 3 requests page 3, and page 3 requests nothing. The request carries the anchor's
        /// userId and the local user's id.
        /// </summary>
        private void SendPageReq()
        {
            var anchorInfo = MonoSingleton<ZhuBoPkMgr>.Instance.AnchorProfileInfoResult;
            if (anchorInfo != null && anchorInfo.assistRank != null)
            {
                if (anchorInfo.page + 1 <= anchorInfo.maxPage)
                {
                    MonoSingleton<ZhuBoPkMgr>.Instance.SendAnchorHelpInfoReq(anchorInfo.basic.userId, UserData.Instance.userId, anchorInfo.page + 1);
                }
            }
        }

        /// <summary>
        /// At the bottom end (normalized y below 0.001), an active pinned row is hidden by setting
        /// its alpha to 0. In every other case it is shown again, but only when the content is
        /// taller than the list rect; with short content the alpha is left as it was.
        /// </summary>
        private void ScrollValueChange(Vector2 ve2)
        {
            if (ve2.y < 0.001f && m_MyHelpIndex_GameObject.activeSelf)
            {
                m_MyHelpIndex_CanvasGroup.alpha = 0;
            }
            else if (m_lisHelp_RectTransform.sizeDelta.y < m_lisHelp_MScrollView.content.sizeDelta.y)
            {
                m_MyHelpIndex_CanvasGroup.alpha = 1;
            }
        }
        /// <summary>
        /// 刷新登场列表
        /// </summary>
        /// <param name="itemInfo"></param>
        private void RefreshItem(MScrollView.ItemInfo itemInfo)
        {
            int index = itemInfo.itemIndex;
            // Rows at or past pkRecord.Count, and rows without UIRuntimeComponents, are left
            // untouched. The six CurrentObject reads must follow the row prefab's stored order.
            if (index < MonoSingleton<ZhuBoPkMgr>.Instance.AnchorProfileInfoResult.pkRecord.Count && itemInfo.itemGO.TryGetComponent<UIRuntimeComponents>(out UIRuntimeComponents _uirt))
            {
                _uirt.Reset();
                var typeImg = _uirt.CurrentObject() as Image;//1.1 类型图片
                var title = _uirt.CurrentObject() as Text;//1.2 标题
                var rivalName = _uirt.CurrentObject() as Text;//1.3 对手昵称
                var winGameObject = _uirt.CurrentObject() as GameObject;//1.4 胜利标记
                var failedGameObject = _uirt.CurrentObject() as GameObject;//1.5 失败标记
                var time = _uirt.CurrentObject() as Text;//1.6 时间
                AnchorPkRecordInfo dateInfo = MonoSingleton<ZhuBoPkMgr>.Instance.AnchorProfileInfoResult.pkRecord[index];
                // A mode of 0 picks the first match title, and any other mode picks the second.
                title.text = dateInfo.mode == 0 ? "金币竞速赛" : "金币夺旗赛";
                rivalName.text = dateInfo.rivalName;
                // win 1 shows the win mark and 0 shows the fail mark; any other value hides both.
                winGameObject.SetActiveEx(dateInfo.win == 1);
                failedGameObject.SetActiveEx(dateInfo.win == 0);
                time.text = dateInfo.time;
                //图片路径匹配
                var imgPath = "";
                // Maps playMode to a badge sprite, with some modes sharing one sprite, e.g.
                // appRank and segment both use paiweiPath. An unmatched playMode leaves imgPath as
                // the empty string it started with, and that is what gets passed to LoadImage.
                switch (dateInfo.playMode)
                {
                    case "classic": imgPath = jingdianPath; break;
                    case "appRank": imgPath = paiweiPath; break;
                    case "segment": imgPath = paiweiPath; break;
                    case "match": imgPath = bisaiPath; break;
                    case "friend": imgPath = haoyouPath; break;
                    case "normal4": imgPath = normal4Path; break;
                    case "all": imgPath = all_path; break;
                    case "pdk": imgPath = paodekuaiPath; break;
                    case "xueliubabao": imgPath = qixingPath; break;
                    case "xueliubabao_baihua": imgPath = qixingPath; break;
                    case "BigBang": imgPath = bombPath; break;
                    case "combo_bomb": imgPath = bombPath; break;
                    case "gandengyan": imgPath = gdyPath; break;
                    case "zhahongyan": imgPath = gdy_xlPath; break;
                    case "qiwangwuersan": imgPath = talvario_Path; break;
                    case "bdk": imgPath = bdk_Path; break;
                    case "chip_bdk": imgPath = bdk_Path; break;
                    case "dragon_king": imgPath = lwd_Path; break;
                    case "dark_cards": imgPath = darkcard_path; break;
                }
                GameCommon.LoadImage(typeImg, imgPath);
            }
        }

        /// <summary>
        /// 刷新赞助列表
        /// </summary>
        /// <param name="itemInfo"></param>
        private void RefreshItemHelpRecord(MScrollView.ItemInfo itemInfo)
        {
            int index = itemInfo.itemIndex;
            // Uses the same index and component guard as RefreshItem, checked against assistRank.
            // The five reads must match the ranking row prefab's stored order.
            if (index < MonoSingleton<ZhuBoPkMgr>.Instance.AnchorProfileInfoResult.assistRank.Count && itemInfo.itemGO.TryGetComponent<UIRuntimeComponents>(out UIRuntimeComponents _uirt))
            {
                _uirt.Reset();
                var nickName = _uirt.CurrentObject() as Text;//1.1 昵称
                var playCount = _uirt.CurrentObject() as Text;//1.2 牌局数量
                var winrate = _uirt.CurrentObject() as Text;///1.3 消费筹码
                var assistedRank = _uirt.CurrentObject() as Text;///1.3 助力排名
                var avatar = _uirt.CurrentObject() as URLRawImage;///1.3 头像
                AnchorPkHelpRecordInfo dateInfo = MonoSingleton<ZhuBoPkMgr>.Instance.AnchorProfileInfoResult.assistRank[index];
                nickName.text = dateInfo.name;
                playCount.text = GameCommon.ConvertLongNum2DisplayStrNew(dateInfo.count);
                // The Text read into winrate receives the chip amount, formatted by
                // ConvertLongNum2DisplayStrNew like the count.
                winrate.text = GameCommon.ConvertLongNum2DisplayStrNew(dateInfo.chip);
                // The rank is printed as-is here; only the pinned own-rank row maps -1 to the
                // not-ranked label.
                assistedRank.text = dateInfo.rank.ToString();
                avatar.ImgUrl = dateInfo.avatar;
            }
        }

        /// <summary>
        /// Fills the pinned own-rank row using the same five-object layout as a ranking row; if the
        /// object has no UIRuntimeComponents it is left unchanged.
        /// </summary>
        private void RefreshItemMyHelpRecord(GameObject go, AnchorPkHelpRecordInfo record)
        {
            if (go.TryGetComponent<UIRuntimeComponents>(out UIRuntimeComponents _uirt))
            {
                _uirt.Reset();
                var nickName = _uirt.CurrentObject() as Text;//1.1 昵称
                var playCount = _uirt.CurrentObject() as Text;//1.2 牌局数量
                var winrate = _uirt.CurrentObject() as Text;///1.3 消费筹码
                var assistedRank = _uirt.CurrentObject() as Text;///1.3 助力排名
                var avatar = _uirt.CurrentObject() as URLRawImage;///1.3 头像
                nickName.text = record.name;
                playCount.text = GameCommon.ConvertLongNum2DisplayStrNew(record.count);
                winrate.text = GameCommon.ConvertLongNum2DisplayStrNew(record.chip);
                assistedRank.text = record.rank == -1 ? "未上榜" : record.rank.ToString();
                avatar.ImgUrl = record.avatar;
            }
        }



        /// <summary>
        /// 按钮点击事件
        /// </summary>
        /// <param name="mButton"></param>
        public override void OnButtonClick(MButton mButton)
        {
            // Null buttons and clicks rejected by HasBeenClicked are ignored. Every other click is
            // dispatched on eventID, and an id not listed below does nothing.
            if (mButton == null || mButton.HasBeenClicked()) return;
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.btn_close:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPkRecordListView>();
                    break;
                case (int)MButtonEventID.toggle_ziliao:
                    // Each tab case activates one of the three panels, hides the other two and
                    // sets the header title text.
                    m_ziliao_GameObject.SetActiveEx(true);
                    m_record_GameObject.SetActiveEx(false);
                    m_helpRecord_GameObject.SetActiveEx(false);
                    m_topTitle_Text.text = "主播资料";
                    break;
                case (int)MButtonEventID.toggle_record:
                    m_ziliao_GameObject.SetActiveEx(false);
                    m_record_GameObject.SetActiveEx(true);
                    m_helpRecord_GameObject.SetActiveEx(false);
                    m_topTitle_Text.text = "比赛记录";
                    break;
                case (int)MButtonEventID.toggle_help:
                    //假如有缓存数据则不进行刷新
                    if (!hasInitHelpList)
                    {
                        if (MonoSingleton<ZhuBoPkMgr>.Instance.AnchorProfileInfoResult != null)
                        {
                            // Page 0 is requested only when the result exists and has no
                            // assistRank yet. A null result, or one that already has assistRank,
                            // sends nothing.
                            if (MonoSingleton<ZhuBoPkMgr>.Instance.AnchorProfileInfoResult.assistRank == null)
                            {
                                MonoSingleton<ZhuBoPkMgr>.Instance.SendAnchorHelpInfoReq(MonoSingleton<ZhuBoPkMgr>.Instance.AnchorProfileInfoResult.basic.userId, UserData.Instance.userId, 0);
                            }
                        }
                    }
                    // The tab switches straight away, without waiting for the page request.
                    m_ziliao_GameObject.SetActiveEx(false);
                    m_record_GameObject.SetActiveEx(false);
                    m_helpRecord_GameObject.SetActiveEx(true);
                    m_topTitle_Text.text = "助力记录";
                    break;
            }
        }
    }
}

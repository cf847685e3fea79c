/*
 * A live-streaming window with two tabs: a list of entries that are live now, and an anchor list
 * shown three entries per row. Awake calls InitView, which reads LiveStreamingMgr's
 * liveInfoResult, hides the templates and placeholders, makes this object the delegate of both
 * EnhancedScrollers, and selects the live tab if isLiving is set, otherwise the anchor tab.
 * Selecting a tab sets toggleIndex and calls SetView, which rebuilds the filtered live list and
 * the anchor pages in the manager, sets the shared listCount and reloads the active scroller. The
 * scrollers then pull cell counts, sizes and views through the delegate methods. While the window
 * is enabled, the UI_LIVESTREAMING_REFRESH event runs RefreshView; the refresh button requests new
 * data and is locked for five seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    /// <summary>
    /// 直播界面
    /// </summary>
    public class UILiveStreaming : UIAniBaseView, IEnhancedScrollerDelegate
    {
        #region 组件

        public UISoundButton m_btn_close_UISoundButton;
        public Toggle m_live_Toggle;
        public Toggle m_anchor_Toggle;
        public RectTransform m_liveView_RectTransform;
        public EnhancedScroller m_liveList_EnhancedScroller;
        public RectTransform m_anchorView_RectTransform;
        public EnhancedScroller m_anchorList_EnhancedScroller;
        public LiveItem m_liveItemPre_LiveItem;
        public LiveAnchorListItem m_anchorItemPre_LiveAnchorListItem;
        public UISoundButton m_refresh_UISoundButton;
        public RectTransform m_notRefresh_RectTransform;
        public RectTransform m_liveSelected_RectTransform;
        public RectTransform m_anchorSelected_RectTransform;
        public RectTransform m_liveEmpty_RectTransform;

        /// <summary>
        /// Starts false so that the first tab selection, made by InitView, plays no click sound;
        /// every later selection plays one.
        /// </summary>
        private bool isPlayVoice;
        /// <summary>
        /// Cleared when a refresh is sent and set back by DelayedFunction five seconds later.
        /// </summary>
        private bool isCanRefresh = true;

        #endregion

        #region 系统函数

        public override void initView()
        {
            base.initView();

            InitUi();
        }

        public void InitUi()
        {
            // After Reset, each CurrentObject call yields the next stored component, so these
            // assignments must follow the exact order in which components are stored on
            // UIRuntimeComponents; a new field has to be inserted at its matching position.
            UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();


            this.m_btn_close_UISoundButton = uiRuntimeComponents.CurrentObject() as UISoundButton;
            this.m_live_Toggle = uiRuntimeComponents.CurrentObject() as Toggle;
            this.m_anchor_Toggle = uiRuntimeComponents.CurrentObject() as Toggle;
            this.m_liveView_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            this.m_liveList_EnhancedScroller = uiRuntimeComponents.CurrentObject() as EnhancedScroller;
            this.m_anchorView_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            this.m_anchorList_EnhancedScroller = uiRuntimeComponents.CurrentObject() as EnhancedScroller;
            this.m_liveItemPre_LiveItem = uiRuntimeComponents.CurrentObject() as LiveItem;
            this.m_anchorItemPre_LiveAnchorListItem = uiRuntimeComponents.CurrentObject() as LiveAnchorListItem;
            this.m_refresh_UISoundButton = uiRuntimeComponents.CurrentObject() as UISoundButton;
            this.m_notRefresh_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            this.m_liveSelected_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            this.m_anchorSelected_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            this.m_liveEmpty_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
        }

        /// <summary>
        /// Calls the data-building InitView, which is separate from the initView override that
        /// binds the components.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            InitView();
        }

        /// <summary>
        /// 界面注册事件
        /// </summary>
        public void RegisterEventHandler()
        {
            // Registered in OnEnable and removed in OnDisable, so RefreshView runs only while the
            // window is active.
            EventCenter.Instance.Register(UIEventType.UI_LIVESTREAMING_REFRESH, RefreshView);
        }

        /// <summary>
        /// 界面反注册事件
        /// </summary>
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_LIVESTREAMING_REFRESH, RefreshView);
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // 全局事件注册
            RegisterEventHandler();
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            // 全局事件反注册
            UnRegisterEventHandler();
        }


        #endregion

        #region UI事件

        public override void OnAddListener()
        {
            this.m_btn_close_UISoundButton.RemoveAllListeners();
            this.m_btn_close_UISoundButton.AddListener(() =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILiveStreaming>();

            }, true, false);

            this.m_refresh_UISoundButton.RemoveAllListeners();
            this.m_refresh_UISoundButton.AddListener(() =>
            {
                // While the lock is set, a click only shows a wait tip and sends no request.
                if(isCanRefresh == true)
                {
                    GameObjectEx.SetActiveEx(this.m_notRefresh_RectTransform.gameObject, true);
                    MonoSingleton<LiveStreamingMgr>.Instance.SendMsgLiveInfo();
                    isCanRefresh = false;
                    // Invoke looks the method up by its name string, so renaming DelayedFunction
                    // would leave the button locked with no compile error.
                    Invoke("DelayedFunction", 5f);

                    string[] tags1 = new string[]
                    {
                        "card1", "refresh_btn"
                    };
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "broadcast_btn", tags1);
                }
                else
                {
                    GameCommon.ShowTips("请稍后再试");
                }

            }, true, false);

            // Listeners are cleared first so that repeated OnAddListener calls do not run the tab
            // handlers twice.
            m_live_Toggle.onValueChanged.RemoveAllListeners();
            m_live_Toggle.onValueChanged.AddListener(LiveToggleSelect);

            m_anchor_Toggle.onValueChanged.RemoveAllListeners();
            m_anchor_Toggle.onValueChanged.AddListener(AnchorToggleSelect);
        }

        public override void OnRemoveListener()
        {

        }
        #endregion

        #region 工具函数

        public void DelayedFunction()
        {
            isCanRefresh = true;
            GameObjectEx.SetActiveEx(this.m_notRefresh_RectTransform.gameObject, false);
        }

        //直播页签
        public int toggleIndex = 1;
        /// <summary>
        /// When isOn is false, only the selected marker is hidden; the panels are switched only by
        /// the toggle that turns on.
        /// </summary>
        public void LiveToggleSelect(bool isOn)
        {
            if(isOn)
            {
                if (isPlayVoice)
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                }
                isPlayVoice = true;

                // toggleIndex 1 is the live tab; SetView and RefreshView treat any other value as
                // the anchor tab.
                this.toggleIndex = 1;
                SetView();
            }
            
            GameObjectEx.SetActiveEx(this.m_liveSelected_RectTransform.gameObject, isOn);
        }

        public void AnchorToggleSelect(bool isOn)
        {
            if (isOn)
            {
                if (isPlayVoice)
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                }
                isPlayVoice = true;

                this.toggleIndex = 2;
                SetView();
            }
            
            GameObjectEx.SetActiveEx(this.m_anchorSelected_RectTransform.gameObject, isOn);
        }

        #endregion

        #region 业务函数

        public LiveInfoResult liveInfoResult;

        public void InitView()
        {
            liveInfoResult = MonoSingleton<LiveStreamingMgr>.Instance.liveInfoResult;

            GameObjectEx.SetActiveEx(this.m_notRefresh_RectTransform.gameObject, false);
            GameObjectEx.SetActiveEx(this.m_liveView_RectTransform.gameObject, false);
            GameObjectEx.SetActiveEx(this.m_anchorView_RectTransform.gameObject, false);
            GameObjectEx.SetActiveEx(this.m_liveItemPre_LiveItem.gameObject, false);
            GameObjectEx.SetActiveEx(this.m_anchorItemPre_LiveAnchorListItem.gameObject, false);
            GameObjectEx.SetActiveEx(this.m_liveEmpty_RectTransform.gameObject, false);

            this.m_liveList_EnhancedScroller.Delegate = this;
            this.m_anchorList_EnhancedScroller.Delegate = this;
            
            // The tab handler is also called directly because setting isOn to a value the toggle
            // already holds raises no change event; this way the chosen tab is always built.
            if (liveInfoResult.isLiving)
            {
                m_live_Toggle.isOn = true;
                LiveToggleSelect(true);
            }
            else
            {
                m_anchor_Toggle.isOn = true;
                AnchorToggleSelect(true);
            }
        }

        public List<LiveInfoData> liveInfoDatas;
        public void SetView()
        {
            //刷新数据
            SetLiveInfoDatas();
            SetCommonShowData();

            // Exactly one of the two panels stays visible, and it follows toggleIndex.
            GameObjectEx.SetActiveEx(this.m_liveView_RectTransform.gameObject, this.toggleIndex == 1);
            GameObjectEx.SetActiveEx(this.m_anchorView_RectTransform.gameObject, this.toggleIndex == 2);

            if (this.toggleIndex == 1)
            {
                // listCount is the single count that GetNumberOfCells returns for both scrollers,
                // so it must be set before ReloadData.
                listCount = liveInfoDatas.Count;
                GameObjectEx.SetActiveEx(m_liveList_EnhancedScroller.gameObject, listCount > 0);
                GameObjectEx.SetActiveEx(this.m_liveEmpty_RectTransform.gameObject, listCount <= 0);

                if (listCount > 0)
                {
                    this.m_liveList_EnhancedScroller.ReloadData();
                }
            }
            else
            {
                // On the anchor tab, listCount counts pages of up to three entries, not single
                // entries. With no pages, the scroller is not reloaded and no empty placeholder is
                // shown.
                listCount = MonoSingleton<LiveStreamingMgr>.Instance.liveAnchor_ShowInfo.Count;
                if (listCount > 0)
                {
                    this.m_anchorList_EnhancedScroller.ReloadData();
                }
            }
        }

        /// <summary>
        /// Reacts to fresh server data without changing the tab. The active list is reloaded, so a
        /// change in entry or page count is shown at once.
        /// </summary>
        public void RefreshView()
        {
            // Keeps the current tab and panel visibility. Unlike SetView, it reloads the anchor
            // scroller even when there are no pages, so stale rows are rebuilt against a count of
            // zero.
            liveInfoResult = MonoSingleton<LiveStreamingMgr>.Instance.liveInfoResult;

            //刷新数据
            SetLiveInfoDatas();
            SetCommonShowData();

            if (this.toggleIndex == 1)
            {
                listCount = liveInfoDatas.Count;
                GameObjectEx.SetActiveEx(m_liveList_EnhancedScroller.gameObject, listCount > 0);
                GameObjectEx.SetActiveEx(this.m_liveEmpty_RectTransform.gameObject, listCount <= 0);

                if (listCount > 0)
                {
                    this.m_liveList_EnhancedScroller.ReloadData();
                }
            }
            else
            {
                listCount = MonoSingleton<LiveStreamingMgr>.Instance.liveAnchor_ShowInfo.Count;
                this.m_anchorList_EnhancedScroller.ReloadData();
            }
        }

        /// <summary>
        /// 设置直播数据
        /// </summary>
        public void SetLiveInfoDatas()
        {
            // The live tab lists only entries whose state is 1; the same list is also stored on
            // the manager.
            liveInfoDatas = liveInfoResult.liveInfo.FindAll((LiveInfoData data) =>
            {
                return (data.state == 1);
            });

            MonoSingleton<LiveStreamingMgr>.Instance.liveInfoDatas = liveInfoDatas;
        }

        /// <summary>
        /// 设置主播分页数据
        /// </summary>
        public void SetCommonShowData()
        {
            // This local variable shadows the field and holds every entry, with no state filter.
            List<LiveInfoData> liveInfoDatas = liveInfoResult.liveInfo;
            List<LiveInfoData> LiveInfoDatas = new List<LiveInfoData>();

            //清除数据
            MonoSingleton<LiveStreamingMgr>.Instance.liveAnchor_ShowInfo.Clear();

            for (int i = 0; i < liveInfoDatas.Count; i++)
            {
                LiveInfoDatas.Add(liveInfoDatas[i]);
            }

            //分页
            int num = 3;
            List<LiveInfoData> LiveShowDatas = new List<LiveInfoData>();
            for (int i = 0; i < LiveInfoDatas.Count; i++)
            {
                LiveShowDatas.Add(LiveInfoDatas[i]);
                // A page is flushed when it reaches three entries or when the last entry is added,
                // which keeps a shorter final page.
                if (i == LiveInfoDatas.Count - 1 || LiveShowDatas.Count == num)
                {
                    // The page is copied into a new list because LiveShowDatas is cleared and
                    // reused for the next page.
                    List<LiveInfoData> itemShowDatas = new List<LiveInfoData>();
                    foreach (var item in LiveShowDatas)
                    {
                        LiveInfoData data = item;
                        itemShowDatas.Add(data);
                    }
                    MonoSingleton<LiveStreamingMgr>.Instance.liveAnchor_ShowInfo.Add(itemShowDatas);
                    LiveShowDatas.Clear();
                }
            }

            LiveInfoDatas.Clear();
        }


        /// <summary>
        /// 滑动栏中Cell提供的数据总数
        /// </summary>
        /// <param name="scroller"></param>
        /// <returns></returns>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // Returns the same count whichever scroller asks, so only the active tab's scroller
            // gives a correct answer.
            return listCount;
        }

        private int listCount = 0;

        /// <summary>
        /// EnhancedScrollerCellView的大小，根据所属的滚动条决定
        /// </summary>
        /// <param name="scroller"></param>
        /// <param name="dataIndex"></param>
        /// <returns></returns>
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Live rows are 326 units and anchor rows 294 units along the scroll axis, whatever
            // the index.
            if (scroller == m_liveList_EnhancedScroller)
            {
                return 326f;
            }
            else
            {
                return 294f;
            }
        }

        /// <summary>
        /// 获取指定索引对应的cell，加载并初始化
        /// </summary>
        /// <param name="scroller">调用该回调的滚动条</param>
        /// <param name="dataIndex">Cell所对应要显示的数据的索引(也就是外接的datasource的索引)</param>
        /// <param name="cellIndex">要复用的Cell所在的索引(也就是这个Cell之前所在的索引)</param>
        /// <returns></returns>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // For the live scroller, dataIndex selects one entry from liveInfoDatas. For the
            // anchor scroller, it selects a whole page, which is passed along with its index.
            if (scroller == m_liveList_EnhancedScroller)
            {
                LiveItem cellView = scroller.GetCellView(m_liveItemPre_LiveItem) as LiveItem;
                // Recycled cells are renamed on every reuse, so a cell's name always matches the
                // data it currently shows.
                cellView.transform.name = string.Format("cellView_{0}", dataIndex);

                cellView.SetDate(liveInfoDatas[dataIndex]);
                // The templates are hidden in InitView, so each cell taken from them is activated
                // here.
                GameObjectEx.SetActiveEx(cellView.gameObject, true);

                return cellView;
            }
            else
            {
                LiveAnchorListItem cellView = scroller.GetCellView(m_anchorItemPre_LiveAnchorListItem) as LiveAnchorListItem;
                cellView.transform.name = string.Format("cellView_{0}", dataIndex);

                cellView.SetDate(dataIndex, MonoSingleton<LiveStreamingMgr>.Instance.liveAnchor_ShowInfo[dataIndex]);
                GameObjectEx.SetActiveEx(cellView.gameObject, true);

                return cellView;
            }
        }

        #endregion
    }
}

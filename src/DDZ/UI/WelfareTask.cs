/*
 * Shows the task welfare window. On Awake it hides the row template and the claim-all button,
 * makes itself the scroller's data source and asks WelfareMgr for the task list. While it is
 * enabled it listens for UI_WELFARE_TASK_INFO; SetView then copies WelfareMgr's cached result,
 * sets the claim-all and empty-state objects, and either rebuilds or refreshes the list. The
 * scroller calls the three delegate methods to learn the row count and size and to fill recycled
 * WelfareTaskItem rows from the task at each index.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    public class WelfareTask : UIAniBaseView, IEnhancedScrollerDelegate
    {

        #region Members
       
        public UISoundButton m_closeBtn;
        public EnhancedScroller m_list;
        public UISoundButton m_getAllBtn;
        public RectTransform m_ItemPre;
        public WelfareTaskItem m_ItemPreCellView;
        public UISoundButton m_hideTipBtn2;
        public GameObject m_notGetObj;


        #endregion
        /// <summary>
        /// Stays null until the first SetView, which uses that to detect its first run.
        /// </summary>
        public WelfareTaskResult welfareTaskResult;
        /// <summary>
        /// Row count reported to the scroller; only SetView updates it.
        /// </summary>
        public int listCount = 0;
        private EnhancedScroller scrollList;

        #region UIView
        public override void initView()
        {
            base.initView();
            // Binds the fields that InitView and the button listeners rely on.
            InitUi();
        }
        public void InitUi()
        {
            UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            m_closeBtn = uiRuntimeComponents.CurrentObject() as UISoundButton;
            m_list = uiRuntimeComponents.CurrentObject() as EnhancedScroller;
            m_getAllBtn = uiRuntimeComponents.CurrentObject() as UISoundButton;
            m_ItemPre = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_ItemPreCellView = uiRuntimeComponents.CurrentObject() as WelfareTaskItem;
            m_hideTipBtn2 = uiRuntimeComponents.CurrentObject() as UISoundButton;
            m_notGetObj = uiRuntimeComponents.CurrentObject() as GameObject;
        }
        #endregion
        public EnhancedScrollerCellView enCellViewComponent1;

        #region Unity Functions

        /// <summary>
        /// Awake is called when the script instance is being loaded.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            // InitView uses m_ItemPre, m_getAllBtn and m_list, so InitUi must already have bound
            // them.
            this.InitView();
        }
        #endregion
        #region 2. Event

        //注册事件
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_WELFARE_TASK_INFO, SetView);
        }

        //反注册事件
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_WELFARE_TASK_INFO, SetView);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // The handler is registered only while the window is enabled, so a hidden window
            // ignores task replies.
            RegisterEventHandler();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        #endregion

        #region Button

        public override void OnAddListener()
        {
            m_closeBtn.RemoveAllListeners();
            m_closeBtn.AddListener(() =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<WelfareTask>();
            }, true, false);
            m_getAllBtn.RemoveAllListeners();
            m_getAllBtn.AddListener(() =>
            {
                MonoSingleton<WelfareMgr>.Instance.SendMsgTaskGetAllReward();
            }, true, true);

            m_hideTipBtn2.RemoveAllListeners();
            // Refreshing the active rows makes each WelfareTaskItem hide its reward tips and
            // redraw from the cached data.
            m_hideTipBtn2.AddListener(() =>
            {
                RefreshCellView();
            }, true, true);

        }

        public override void OnRemoveListener()
        {

        }
        #endregion

        #region Private(私有方法)
        public void InitView()
        {
            m_ItemPre.gameObject.SetActiveEx(false);
            m_getAllBtn.gameObject.SetActiveEx(false);
            m_list.Delegate = this;
            // The reply arrives later through the UI_WELFARE_TASK_INFO event, which calls SetView.
            MonoSingleton<WelfareMgr>.Instance.SendMsgTaskList();
        }

        public void SetView()
        {
            bool isFirstRefresh = welfareTaskResult == null;
            welfareTaskResult = MonoSingleton<WelfareMgr>.Instance.welfareTaskResult;
             
            m_getAllBtn.gameObject.SetActiveEx(welfareTaskResult.taskList.Any(data => data.state == 1));
            
            // m_notGetObj is shown exactly when no task has state 1, read from the active flag
            // just set on the button. The button is then made active whatever the tasks are.
            m_notGetObj.SetActiveEx(!m_getAllBtn.gameObject.activeSelf);
            m_getAllBtn.gameObject.SetActiveEx(true);
            
            int previousCount = listCount;
            listCount = welfareTaskResult.taskList.Count;
            // Example: 5 rows before and 5 now only redraws the visible rows. 5 before and 6 now,
            // or the first call, rebuilds with ReloadData so the scroller learns the new count.
            if (isFirstRefresh || previousCount != listCount)
            {
                m_list.ReloadData();
            }
            else
            {
                m_list.RefreshActiveCellViews();
            }
        }
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return listCount;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row gets the same fixed size of 120, whatever its index.
            return 120;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The scroller recycles rows made from m_ItemPreCellView, so each row it hands out is
            // renamed, refilled for this index and activated explicitly.
            WelfareTaskItem cellView = scroller.GetCellView(m_ItemPreCellView) as WelfareTaskItem;

            cellView.name = string.Format("cellView_{0}", dataIndex);
            cellView.SetDate(welfareTaskResult.taskList[dataIndex]);
            cellView.gameObject.SetActiveEx(true);
            return cellView;
        }

        public void RefreshCellView()
        {
            m_list.RefreshActiveCellViews();
        }
        #endregion
    }
}

/*
 * Runs the fan-match window: a horizontal EnhancedScroller of FansMatchItem cells for which this
 * view is the delegate, plus info, close, create and paging buttons. Enabling the view registers
 * the refresh and sign-cancel events and asks FansMatchManager for the anchor list. Each refresh
 * event lands in SetView, which rebinds the cells and decides whether the create button can be
 * used. A sign cancel starts a polling coroutine that requests the list every five seconds, ten
 * times at most. Forward and back buttons step the scroll by cellItemWidth, and SetPaddersCallback
 * keeps curActiveCellIndex and the arrow visibility in step with where the scroller ends up.
 */
namespace DDZ.UI
{
    using DG.Tweening;
    using EnhancedUI.EnhancedScroller;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class FansMatchList : UIAniBaseView, IEnhancedScrollerDelegate
    {
        public EnhancedScroller m_list_EnhancedScroller;
        public GameObject m_itemPre_GameObject;
        public FansMatchItem m_itemPre_FansMatchItem;
        public UISoundButton m_btn_info_UISoundButton;
        public UISoundButton m_closeBtn_UISoundButton;
        public UISoundButton m_createBtn_UISoundButton;
        public UISoundButton m_forwardBtn_UISoundButton;
        public UISoundButton m_backBtn_UISoundButton;
        public RectTransform m_list_RectTransform;


        public RectTransform m_canCreateTitle_RectTransform;
        public RectTransform m_noCreateTitle_RectTransform;
        #region UI

        /// <summary>
        /// After each SetView this is the same object as
        /// FansMatchManager.Instance.anchorLsitResult; while it is null no reply has been shown
        /// yet, and SetView uses that to force a full reload.
        /// </summary>
        public FansMatchListResult anchorLsitResult;
        /// <summary>
        /// Set in InitView to half the difference between Screen.width and the list rect width,
        /// e.g. 1920 and 1600 give 160; added to the forward step near the end of the list.
        /// </summary>
        public float leftSpace = 0;
        /// <summary>
        /// Index of the cell the paging buttons treat as current; the buttons move it by one and
        /// SetPaddersCallback pulls it back toward the visible range.
        /// </summary>
        public int curActiveCellIndex = 0;
        /// <summary>
        /// ScrollPosX saved at the end of the last SetPaddersCallback, used there to tell which way
        /// the list moved.
        /// </summary>
        public float scrollPosX;
        /// <summary>
        /// Requests made by the current LoopRefreshList chain; reset to 0 on each sign cancel.
        /// </summary>
        private int sendCount = 0;
        private Coroutine _coroutine;
        /// <summary>
        /// Match count of the last reply; GetNumberOfCells returns it, so it must be updated before
        /// ReloadData runs.
        /// </summary>
        public int listCount = 0;
        private EnhancedScroller scrollList;
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Width of one cell, used both as the cell size and as the step of every paging scroll.
        /// </summary>
        public float cellItemWidth = 295f;

        public override void initView()
        {
            base.initView();
            InitUi();
        }
        public void InitUi()
        {
            /// 首先获取组件
            UIRuntimeComponents mComponents = gameObject.GetComponent<UIRuntimeComponents>();
            /// 重置一下循环使用的一个下标
            mComponents.Reset();
            /// 依次进行获取
            m_list_EnhancedScroller = mComponents.CurrentObject() as EnhancedScroller;
            m_itemPre_GameObject = mComponents.CurrentObject() as GameObject;
            m_itemPre_FansMatchItem = mComponents.CurrentObject() as FansMatchItem;
            m_btn_info_UISoundButton = mComponents.CurrentObject() as UISoundButton;
            m_closeBtn_UISoundButton = mComponents.CurrentObject() as UISoundButton;
            m_createBtn_UISoundButton = mComponents.CurrentObject() as UISoundButton;
            m_forwardBtn_UISoundButton = mComponents.CurrentObject() as UISoundButton;
            m_backBtn_UISoundButton = mComponents.CurrentObject() as UISoundButton;
            m_list_RectTransform = mComponents.CurrentObject() as RectTransform;
            m_canCreateTitle_RectTransform = mComponents.CurrentObject() as RectTransform;
            m_noCreateTitle_RectTransform = mComponents.CurrentObject() as RectTransform;
        }

        #endregion UI

        #region 按钮事件

        private void RegisterButton()
        {
            // ButtonList becomes the component's own list, so AddButtonListener's Contains check
            // finds each button already present and adds nothing.
            ButtonList = gameObject.GetComponent<UIRuntimeComponents>().ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var m_BtnClose = ButtonList[i];
                AddButtonListener(m_BtnClose);
            }
        }
        private void UnRegisterButton()
        {
            // Walks from the end because RemoveButtonListener removes each button from this same
            // list, which would shift later indexes in a forward loop.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var m_BtnClose = ButtonList[i];
                RemoveButtonListener(m_BtnClose);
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
                // Old listeners are dropped first so a button reached twice still ends up with a
                // single OnButtonClick handler.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                ///注销开关按钮的点击事件
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        protected override void Awake()
        {
            base.Awake();
        }

        #endregion
        #region 各种事件的注册和反注册

        // 各种事件的注册和反注册
        public void RegisterEventHandler()
        {
            // Both handlers are removed again in OnDisable, so refresh and cancel events only
            // reach an enabled window.
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH_ANCHORLIST_REFRESH, SetView);
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH_SIGNCANCEL, CancleSignRefresh);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH_ANCHORLIST_REFRESH, SetView);
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH_SIGNCANCEL, CancleSignRefresh);
        }
        #endregion

        protected override void OnEnable()
        {
            base.OnEnable();

            // Events are registered before InitView sends the request, so SetView is already
            // listening when the reply's refresh event fires.
            RegisterEventHandler();
            InitView();
        }
        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }
        }
        /// <summary>
        /// 在该方法中实现各种事件的注册
        /// Function:这个函数用于注册监听的事件
        /// Input:None
        /// Output:None
        /// </summary>
        public override void OnAddListener()
        {
            m_btn_info_UISoundButton.RemoveAllListeners();
            m_btn_info_UISoundButton.AddListener(() => { 
                BaseConfigItem configItem;
                // The rule window opens only when the "rule" config has a "friendlyMatch" item; a
                // missing title or content leaves that field of viewData at its default.
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out configItem, "friendlyMatch"))
                {
                    var viewData = new CommonRuleViewData();

                    string title;
                    if (configItem.TryGetString(out title, "title"))
                        viewData.title = title;

                    string content;
                    if (configItem.TryGetString(out content, "content"))
                        viewData.content = content;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, viewData);
                }
            }, playSfx: true);


            m_closeBtn_UISoundButton.RemoveAllListeners();
            m_closeBtn_UISoundButton.AddListener(() => { DDZUIMgr.Instance.CloseWindow<FansMatchList>(true, null); }, playSfx: true);
            m_createBtn_UISoundButton.RemoveAllListeners();
            m_createBtn_UISoundButton.AddListener(() => { FansMatchManager.Instance.SendMsgMatchSetting(); }, playSfx: true);
            m_forwardBtn_UISoundButton.RemoveAllListeners();
            m_forwardBtn_UISoundButton.AddListener(() =>
            {
                curActiveCellIndex++;
                // When the last visible cell is at listCount - 2, the step is taken from the first
                // visible cell plus leftSpace; otherwise the target is curActiveCellIndex *
                // cellItemWidth, e.g. index 3 with width 295 gives 885.
                if (m_list_EnhancedScroller.EndCellViewIndex == listCount - 2)
                {
                    m_list_EnhancedScroller.ScrollPosition = (m_list_EnhancedScroller.StartCellViewIndex + 1) * cellItemWidth + leftSpace;
                }
                else
                {
                    m_list_EnhancedScroller.ScrollPosition = curActiveCellIndex * cellItemWidth;
                }
            }, playSfx: true);
            m_backBtn_UISoundButton.RemoveAllListeners();
            m_backBtn_UISoundButton.AddListener(() =>
            {
                curActiveCellIndex--;
                // When the last visible cell is index 1, the list jumps to its very start instead
                // of stepping.
                if (m_list_EnhancedScroller.EndCellViewIndex == 1)
                {
                    m_list_EnhancedScroller.ScrollPosition = 0;
                }
                else
                {
                    m_list_EnhancedScroller.ScrollPosition = curActiveCellIndex * cellItemWidth;
                }
            }, playSfx: true);
        }

        public override void OnRemoveListener()
        { }

        #region  数据处理
        public void InitView()
        {
            // Paging and create buttons start hidden; SetPaddersCallback and SetView show them
            // once the scroller and the reply decide.
            m_forwardBtn_UISoundButton.gameObject.SetActiveEx(false);
            m_backBtn_UISoundButton.gameObject.SetActiveEx(false);
            m_createBtn_UISoundButton.gameObject.SetActiveEx(false);
            m_itemPre_GameObject.SetActiveEx(false);
            // Delegate and padder callback are wired before the request so the reply can fill the
            // list and update the arrows.
            m_list_EnhancedScroller.Delegate = this;
            m_list_EnhancedScroller.SetPaddersCallback = SetPaddersCallback;
            leftSpace = (Screen.width - m_list_RectTransform.rect.width) / 2;
            FansMatchManager.Instance.SendMsgAnchorListInfo();
        }

        public void SetView()
        {
            // Checked before anchorLsitResult is overwritten. The first reply, or one whose match
            // count differs, does a full ReloadData; other replies only rebind the cells already visible.
            var isEmpty = (anchorLsitResult == null);
            anchorLsitResult = FansMatchManager.Instance.anchorLsitResult;
            var countChanged = listCount != anchorLsitResult.matchList.Count;
            listCount = anchorLsitResult.matchList.Count;
            if (isEmpty || countChanged)
            {
                m_list_EnhancedScroller.ReloadData();
            }
            else
            {
                m_list_EnhancedScroller.RefreshActiveCellViews();
            }
            // The create button is visible whenever the reply allows anchor setting, but clickable
            // only if canSign ends up true.
            m_createBtn_UISoundButton.gameObject.SetActiveEx(anchorLsitResult.anchorSetting);
            bool canSign = false;
            // Find returns the first match whose anchorId is this user, or null when there is
            // none; in that case canSign stays false.
            var item = anchorLsitResult.matchList.Find(data => { return data.anchorId == UserData.Instance.userId; });
            if (anchorLsitResult.anchorSetting && item != null)
            {
                // The user's own match must be in state 0, 4 or 5; e.g. state 1 leaves the button
                // disabled and shows the no-create title.
                if (item.matchInfo.state == 0 || item.matchInfo.state == 4 || item.matchInfo.state == 5)
                {
                    canSign = true;
                }
            }
            m_createBtn_UISoundButton.interactable = canSign;
            m_canCreateTitle_RectTransform.gameObject.SetActiveEx(canSign);
            m_noCreateTitle_RectTransform.gameObject.SetActiveEx(!canSign);
        }

        public void CancleSignRefresh()
        {
            // Restarts polling with a fresh count; stopping the old handle first keeps only one
            // chain running.
            sendCount = 0;
            if (_coroutine != null)
            {
                StopCoroutine(_coroutine);
            }
            _coroutine = StartCoroutine(LoopRefreshList());
        }



        IEnumerator LoopRefreshList()
        {
            // Each run waits 5 seconds, sends one request and starts the next run, whose handle
            // replaces _coroutine. Starting from 0 this sends 10 requests, at 5, 10 … 50 seconds,
            // and the eleventh run stops here.
            if (sendCount >= 10)
                yield break;
            yield return new WaitForSeconds(5);
            sendCount++;
            FansMatchManager.Instance.SendMsgAnchorListInfo();
            _coroutine = StartCoroutine(LoopRefreshList());
        }
        #endregion


        #region 滚动条数据绑定
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return listCount;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return cellItemWidth;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // EnhancedScroller hands back a recycled cell when one is free, or else creates one
            // from the template; it is renamed after its data index and bound to that match.
            FansMatchItem cellView = scroller.GetCellView(m_itemPre_FansMatchItem) as FansMatchItem;
            cellView.transform.name = string.Format("cellView_{0}", dataIndex);
            cellView.gameObject.SetActiveEx(true);
            cellView.SetDate(anchorLsitResult.matchList[dataIndex]);
            return cellView;
        }
        #endregion

        public void SetPaddersCallback()
        {
            // The arrows follow the padders: an active first padder shows the back button and an
            // active last padder shows the forward one.
            m_backBtn_UISoundButton.gameObject.SetActiveEx(m_list_EnhancedScroller._firstPadder.gameObject.activeSelf);
            m_forwardBtn_UISoundButton.gameObject.SetActiveEx(m_list_EnhancedScroller._lastPadder.gameObject.activeSelf);
            // Before the last visible cell the index is pulled toward the first visible cell: if
            // ScrollPosX dropped since the last call it rises to at least StartCellViewIndex,
            // otherwise it falls to at most that; e.g. index 3, start 4 and a smaller ScrollPosX
            // give 4. Otherwise it jumps to the first visible cell.
            if (curActiveCellIndex < m_list_EnhancedScroller.EndCellViewIndex)
            {
                if (scrollPosX > m_list_EnhancedScroller.ScrollPosX)
                {
                    curActiveCellIndex = Math.Max(curActiveCellIndex, m_list_EnhancedScroller.StartCellViewIndex);
                }
                else
                {
                    curActiveCellIndex = Math.Min(curActiveCellIndex, m_list_EnhancedScroller.StartCellViewIndex);
                }
            }
            else
            {
                curActiveCellIndex = m_list_EnhancedScroller.StartCellViewIndex;
            }
            // Saved for the direction comparison on the next callback.
            scrollPosX = m_list_EnhancedScroller.ScrollPosX;
        }
    }
}

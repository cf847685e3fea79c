/*
 * Drives a seven-day newcomer activity panel. It reads shared state from
 * NewcomerGuideActMgr.Instance: actInfo holds points, milestone rewards, remaining time and
 * unlocked days, and taskInfo holds the selected day's tasks. It renders that state into milestone
 * reward slots, a progress slider, day tabs and a scrolling task list. Awake builds the helper
 * items and wires the buttons, OnEnable fills the view and selects day 1, and EventCenter events
 * registered in OnAddListener redraw tasks, score and reward states as the manager's data changes.
 * User actions become requests on the manager, such as claiming a milestone or loading a day's
 * tasks, rather than direct edits of the view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    /// <summary>
    /// Also serves as the EnhancedScroller delegate for the task list, supplying the cell count,
    /// cell size and cell views from taskInfo.
    /// </summary>
    public class NewPlayerBookFuXingView : UIAniBaseView, IEnhancedScrollerDelegate
    {
        public MButton m_ui_btn_close_MButton;
        public MButton m_ui_btn_help_MButton;
        public QUICountdown m_ui_timeout_QUICountdown;
        public Text m_ui_cur_score_Text;
        public Slider m_ui_Slider;
        public GameObject m_specialTask_GameObject;
        public EnhancedScroller m_lisTask_EnhancedScroller;
        public GameObject m_tipNode_GameObject;
        public GameObject m_bubbleTips_GameObject;
        public GameObject m_days_GameObject;
        public NewPlayerActTaskItem m_taskItem_NewPlayerActTaskItem;
        public GameObject m_bg_GameObject;
        public GameObject m_pointReward_GameObject;
        public GameObject m_rolePos_GameObject;
        public Image itemNode;
        /// <summary>
        /// Button for the last milestone; UpdateTotalProgress gives it a claim listener only once
        /// points reach the last reward's target.
        /// </summary>
        public UISoundButton reward7;
        /// <summary>
        /// Shows the target of the last entry in actInfo.rewards.
        /// </summary>
        public Text midtext7;

        /// <summary>
        /// Values are compared against MButton.eventID in OnButtonClick.
        /// </summary>
        enum MButtonEventID
        {
            ui_btn_close = 1,
            ui_btn_help = 2,
        }

        /// <summary>
        /// RegisterButton points this at the same list object as UIRuntimeComponents.ButtonList, so
        /// clearing it in UnRegisterButton also empties that component's list.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        List<PointRewardItem> pointRewardItems = new List<PointRewardItem>();
        List<DayTabItem> dayTabItems = new List<DayTabItem>();
        /// <summary>
        /// The selected day, counted from 1. A value of 0 means no tab is selected yet, so the
        /// first day click has no previous tab to deselect.
        /// </summary>
        int curSelectDay = 0;
        /// <summary>
        /// Slider positions of the seven milestones, matched by index to actInfo.rewards;
        /// UpdateTotalProgress interpolates between neighbouring entries.
        /// </summary>
        readonly float[] sliderNode = new float[]{0.12f, 0.275f, 0.423f, 0.571f, 0.725f ,0.87f ,1.0f};
        /// <summary>
        /// The small bubble opened by reward clicks inside task rows; tipNew is the larger detail
        /// panel opened from milestone slots.
        /// </summary>
        BubbleTips tip;
        TipNode tipNew;

        #region 初始化

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// Fills the fields by position. After Reset, each CurrentObject call yields the next
        /// registered entry, so these assignments must stay in the order the prefab lists its
        /// objects. A type mismatch makes the as-cast return null.
        /// </summary>
        public void InitUi()
        {
            var uIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uIRuntimeComponents.Reset();

            m_ui_btn_close_MButton = uIRuntimeComponents.CurrentObject() as MButton;
            m_ui_btn_help_MButton = uIRuntimeComponents.CurrentObject() as MButton;
            m_ui_timeout_QUICountdown = uIRuntimeComponents.CurrentObject() as QUICountdown;
            m_ui_cur_score_Text = uIRuntimeComponents.CurrentObject() as Text;
            m_ui_Slider = uIRuntimeComponents.CurrentObject() as Slider;
            m_specialTask_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_lisTask_EnhancedScroller = uIRuntimeComponents.CurrentObject() as EnhancedScroller;
            m_tipNode_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_bubbleTips_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_days_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_taskItem_NewPlayerActTaskItem = uIRuntimeComponents.CurrentObject() as NewPlayerActTaskItem;
            m_bg_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_pointReward_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            itemNode = uIRuntimeComponents.CurrentObject() as Image;
            reward7 = uIRuntimeComponents.CurrentObject() as UISoundButton;
            midtext7 = uIRuntimeComponents.CurrentObject() as Text;
            m_rolePos_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
        }

        /// <summary>
        /// Takes over the component's button list and attaches OnButtonClick to each button.
        /// </summary>
        private void RegisterButton()
        {
            var uIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uIRuntimeComponents.ButtonList;

            // AddButtonListener finds each button already in the list, so nothing is appended
            // while iterating.
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// Walks backwards because RemoveButtonListener removes each button from the list being
        /// iterated; a forward loop would skip every second entry.
        /// </summary>
        private void UnRegisterButton()
        {
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }

            // Null entries are skipped by RemoveButtonListener and stay in the list, so Clear
            // empties whatever remains.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        
        /// <summary>
        /// Removing all listeners before adding OnButtonClick keeps repeated registration from
        /// stacking handlers, but it also drops any other listener on that button.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }

                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// Clears listeners through onClick directly, whereas AddButtonListener goes through the
        /// MButton wrapper.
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
        /// Returns early on a null button or when HasBeenClicked reports true, then dispatches by
        /// the button's eventID.
        /// </summary>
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

            var eventId = mButton.eventID;

            switch ((MButtonEventID) eventId)
            {
                case MButtonEventID.ui_btn_close:
                    OnbtnCloseClicked();
                    break;
            }
        }

        /// <summary>
        /// InitView must run before OnEnable, which Unity calls after Awake. OnEnable indexes
        /// dayTabItems[0] and SetView walks pointRewardItems, and both lists are filled by
        /// InitView.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
        }

        
        public void RegisterEventHandler()
        {
        }

        
        public void UnRegisterEventHandler()
        {
        }

        
        protected override void OnDisable()
        {
            base.OnDisable();
        }

        /// <summary>
        /// Button listeners are released here rather than in OnDisable, so they survive the panel
        /// being hidden and shown again.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }

        /// <summary>
        /// Each event maps to one redraw: task data, a claimed milestone, the ONFLYSCOREEND event,
        /// a task reward that changes the score, and a reward icon clicked in a task row.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_NEWCOMERGUIDEACT_UPDATETASK, new EventCenter.EventNoneHandler(UpdateTask));
            EventCenter.Instance.Register(UIEventType.UI_NEWCOMERGUIDEACT_ONPOINTREWARD, new EventCenter.EventIntHandler(OnPointReward));
            EventCenter.Instance.Register(UIEventType.UI_NEWCOMERGUIDEACT_ONFLYSCOREEND, new EventCenter.EventNoneHandler(OnFlyScoreEnd));
            EventCenter.Instance.Register(UIEventType.UI_NEWCOMERGUIDEACT_ONTASKREWARD, new EventCenter.EventObjectHandler(UpdateCurScore));
            EventCenter.Instance.Register(UIEventType.UI_NEWCOMERGUIDEACT_ONREWARDCLICKED, new EventCenter.EventObjectHandler(OnRewardClicked));
        }

        /// <summary>
        /// Mirrors OnAddListener event for event, with the same handler methods.
        /// </summary>
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_NEWCOMERGUIDEACT_UPDATETASK, new EventCenter.EventNoneHandler(UpdateTask));
            EventCenter.Instance.Unregister(UIEventType.UI_NEWCOMERGUIDEACT_ONPOINTREWARD, new EventCenter.EventIntHandler(OnPointReward));
            EventCenter.Instance.Unregister(UIEventType.UI_NEWCOMERGUIDEACT_ONFLYSCOREEND, new EventCenter.EventNoneHandler(OnFlyScoreEnd));
            EventCenter.Instance.Unregister(UIEventType.UI_NEWCOMERGUIDEACT_ONTASKREWARD, new EventCenter.EventObjectHandler(UpdateCurScore));
            EventCenter.Instance.Unregister(UIEventType.UI_NEWCOMERGUIDEACT_ONREWARDCLICKED, new EventCenter.EventObjectHandler(OnRewardClicked));
        }
        #endregion

        #region 显示

        /// <summary>
        /// Runs on every show, so points, countdown, milestones and tabs are redrawn from the
        /// manager's current actInfo each time.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            transform.Find("bg").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,0,1000);
            SetView();
            // Simulates a click on day 1. The first time, this selects the tab and requests its
            // tasks. If day 1 is already selected, nothing is requested; if it is locked, a tip is
            // shown. Either way, both tip popups are closed.
            dayTabItems[0].onClick?.Invoke();
            // The role and the image are loaded for the same item id into separate nodes.
            LoadRole("item:17062");
            GameCommon.LoadImageByItemId(this.itemNode, "item", "item:17062", "paintingPath", null, ImageSizeType.NativeSize, false);
        }

        /// <summary>
        /// Added to a reward slot's world position when placing the detail tip; at zero the tip
        /// sits on the slot.
        /// </summary>
        Vector3 tipOffset = new Vector3(0,0,0);

        /// <summary>
        /// Sets up the countdown text, the tip popups, one PointRewardItem per child of
        /// m_pointReward_GameObject and one DayTabItem per child of m_days_GameObject.
        /// </summary>
        public void InitView()
        {
            m_ui_timeout_QUICountdown.InitUI("","",3);
            m_ui_timeout_QUICountdown.SetLeftAndRightStr("距结束还有","","...");

            // A click on the background or a press on the task list dismisses both popups.
            EventTriggerListener.GetListener(m_bg_GameObject).onPointerClick += (go, e) =>
            {
                m_bubbleTips_GameObject.SetActiveEx(false);
                m_tipNode_GameObject.SetActiveEx(false);
            };
            EventTriggerListener.GetListener(m_lisTask_EnhancedScroller.gameObject).onPointerDown += (go, e) =>
            {
                m_bubbleTips_GameObject.SetActiveEx(false);
                m_tipNode_GameObject.SetActiveEx(false);
            };

            tip = new BubbleTips(m_bubbleTips_GameObject);
            tipNew = m_tipNode_GameObject.AddComponent<TipNode>();
            tipNew.Init(this.gameObject);
            // Slot i is later paired with actInfo.rewards[i] by UpdatePointRewards and by the
            // click handler below.
            for (int i = 0; i < m_pointReward_GameObject.transform.childCount; i++)
            {
                var item = new PointRewardItem(m_pointReward_GameObject.transform.GetChild(i).gameObject);
                // A copy is needed because a for-loop variable is shared by every closure. Without
                // it, each handler would read the final value of i.
                int index = i;
                item.onClick = () =>
                {
                    var actInfo = NewcomerGuideActMgr.Instance.actInfo;
                    // A claimable slot has state 0 and a reached target, and clicking it sends a
                    // claim request. Any other slot shows its item details instead. Example:
                    // target 100, points 120 and state 0 claims; points 80 opens the detail tip.
                    if (actInfo.rewards[index].state == 0 && actInfo.rewards[index].target <= actInfo.points)
                    {
                        m_tipNode_GameObject.SetActiveEx(false);
                        m_bubbleTips_GameObject.SetActiveEx(false);
                        NewcomerGuideActMgr.Instance.ReqAdvancedGuideActPointReward(actInfo.rewards[index].id);
                        return;
                    }
                    m_bubbleTips_GameObject.SetActiveEx(false);
                    tipNew.ShowItemDetail(actInfo.rewards[index].reward, item.GetPosition() + tipOffset);
                };
                pointRewardItems.Add(item);
            }

            for (int i = 0; i < m_days_GameObject.transform.childCount; i++)
            {
                var item = new DayTabItem(m_days_GameObject.transform.GetChild(i).gameObject);
                // Days count from 1, so tab index i is day i + 1.
                int day = i + 1;
                // dayStringList has seven entries, so this needs at most seven tab children.
                item.SetText($"第{dayStringList[i]}天");
                item.Select(false);
                item.onClick = () =>
                {
                    var actInfo1 = NewcomerGuideActMgr.Instance.actInfo;
                    // Example: with unlockedDay 3, tabs for days 1 to 3 switch days and the others
                    // only show the tip.
                    if (day <= actInfo1.unlockedDay)
                    {
                        if (curSelectDay != day)
                        {
                            if (curSelectDay > 0)
                            {
                                dayTabItems[curSelectDay - 1].Select(false);
                            }
                            curSelectDay = day;
                            dayTabItems[curSelectDay - 1].Select(true);
                            // Clearing refreshTask makes the next UpdateTask rebuild the list with
                            // ReloadData, because the rows now belong to a different day.
                            refreshTask = false;
                            NewcomerGuideActMgr.Instance.ReqAdvancedGuideActTaskInfo(curSelectDay);
                        }
                    }
                    else
                    {
                        GameCommon.ShowTips("未解锁");
                    }
                    m_bubbleTips_GameObject.SetActiveEx(false);
                    m_tipNode_GameObject.SetActiveEx(false);
                };
                dayTabItems.Add(item);
            }

            // The component shows the pinned first task above the list when UpdateTask finds one.
            specialTask = m_specialTask_GameObject.AddComponent<NewPlayerBookActSpecialTaskItem>();
        }

        /// <summary>
        /// Writes the score and countdown, then redraws the milestone slots, the progress bar and
        /// the tab lock and red-point states.
        /// </summary>
        public void SetView()
        {
            var actInfo = NewcomerGuideActMgr.Instance.actInfo;
            m_ui_cur_score_Text.text = actInfo.points.ToString();

            // More than a day left shows a whole-day count rounded up by one. Example: leftTime
            // 90000 gives 90000 / 86400 + 1 = 2 days. Exactly 86400 or less runs a live HHMM
            // countdown instead.
            if (actInfo.leftTime > 86400)
            {
                int day = actInfo.leftTime / 86400 + 1;
                m_ui_timeout_QUICountdown.lblCountdown.text = $"距结束还有{day}天";
            }
            else
            {
                m_ui_timeout_QUICountdown.Play(actInfo.leftTime, CountdownFormat.HHMM);
            }

            UpdatePointRewards();
            UpdateTotalProgress();
            UpdateDayTabs();
        }

        /// <summary>
        /// Pairs slot i with actInfo.rewards[i], so rewards needs at least as many entries as there
        /// are slot children.
        /// </summary>
        private void UpdatePointRewards()
        {
            var actInfo = NewcomerGuideActMgr.Instance.actInfo;
            for (int i = 0; i < pointRewardItems.Count; i++)
            {
                pointRewardItems[i].SetData(actInfo.rewards[i], actInfo.points);
            }
        }

        /// <summary>
        /// Places the slider by linear interpolation between the milestone positions in sliderNode,
        /// and enables the last milestone's button once it is reached.
        /// </summary>
        private void UpdateTotalProgress()
        {
            var actInfo = NewcomerGuideActMgr.Instance.actInfo;

            // Index becomes the first reward whose target is at or above the points. If points
            // exceed every target, it stays 0 and the else branch handles it.
            int index = 0;
            for (int i = 0; i < actInfo.rewards.Count; i++)
            {
                if (actInfo.rewards[i].target >= actInfo.points)
                {
                    index = i;
                    break;
                }
            }

            midtext7.text = actInfo.rewards[actInfo.rewards.Count - 1].target.ToString();

            // The listener captures this actInfo and claims the last reward by id.
            if (actInfo.points >= actInfo.rewards[actInfo.rewards.Count - 1].target)
            {
                reward7.RemoveAllListeners();
                reward7.AddListener(() =>
                {
                    m_tipNode_GameObject.SetActiveEx(false);
                    m_bubbleTips_GameObject.SetActiveEx(false);
                    NewcomerGuideActMgr.Instance.ReqAdvancedGuideActPointReward(actInfo.rewards[actInfo.rewards.Count - 1].id);
                });
            }

            if (index > 0)
            {
                // Example: sliderNode gives 0.12 and 0.275, targets are 100 and 200, and points
                // are 150. Index becomes 1, so the value is 0.12 + 0.155 * 50 / 100 = 0.1975. The
                // float factor comes first, so the division is not integer division.
                m_ui_Slider.value =  sliderNode[index-1] + (sliderNode[index] - sliderNode[index-1])*(actInfo.points - actInfo.rewards[index - 1].target)/(actInfo.rewards[index].target -actInfo.rewards[index - 1].target);
            }
            else
            {
                // Used below the first milestone and also when the points exceed every target; in
                // the second case the bar is shown full.
                // A first target of zero divides by zero here.
                m_ui_Slider.value = actInfo.points > actInfo.rewards[actInfo.rewards.Count - 1].target ? m_ui_Slider.maxValue : sliderNode[0]*actInfo.points/actInfo.rewards[0].target;
            }
        }

        /// <summary>
        /// Tab i stands for day i + 1. It is unlocked when i &lt; unlockedDay and shows a red point
        /// when redPointDays contains i + 1.
        /// </summary>
        private void UpdateDayTabs()
        {
            var actInfo = NewcomerGuideActMgr.Instance.actInfo;
            for (int i = 0; i < dayTabItems.Count; i++)
            {
                var redPoint = actInfo.redPointDays != null && actInfo.redPointDays.Contains(i + 1);
                if (i < actInfo.unlockedDay)
                {
                    dayTabItems[i].SetData(true, redPoint);
                }
                else
                {
                    dayTabItems[i].SetData(false, redPoint);
                }
            }
        }

        /// <summary>
        /// Selects how UpdateTask redraws: false rebuilds with ReloadData, and true only refreshes
        /// the visible cells with RefreshActiveCellViews.
        /// </summary>
        bool refreshTask = false;
        /// <summary>
        /// Labels for the day tabs, indexed by tab position.
        /// </summary>
        List<string> dayStringList = new List<string>()
        {
            "一","二","三","四","五","六","七"
        };

        NewPlayerBookActSpecialTaskItem specialTask;

        /// <summary>
        /// Redraws the day red points and the task list from taskInfo.
        /// </summary>
        private void UpdateTask()
        {
            var taskInfo = NewcomerGuideActMgr.Instance.taskInfo;

            for (int i = 0; i < dayTabItems.Count; i++)
            {
                // Uses taskInfo's red-point days here, while UpdateDayTabs uses actInfo's.
                var redPoint = taskInfo.redPointDays != null && taskInfo.redPointDays.Contains(i + 1);
                dayTabItems[i].SetRedPoint(redPoint);
            }

            // When the first task has pinned > 0, it is shown in the special task panel. The list
            // is moved down and shortened to make room for it, and GetNumberOfCells leaves one row
            // out.
            if (taskInfo.tasks != null && taskInfo.tasks.Count > 0 && taskInfo.tasks[0].pinned > 0)//如果开了固定任务
            {
                m_specialTask_GameObject.SetActiveEx(true);
                specialTask.SetData(0);
                (m_lisTask_EnhancedScroller.transform as RectTransform).anchoredPosition = new Vector2(165f, -165f);
                (m_lisTask_EnhancedScroller.transform as RectTransform).sizeDelta = new Vector2(750f, 317.99f);
            }
            else
            {
                m_specialTask_GameObject.SetActiveEx(false);
                (m_lisTask_EnhancedScroller.transform as RectTransform).anchoredPosition = new Vector2(155f, -118f);
                (m_lisTask_EnhancedScroller.transform as RectTransform).sizeDelta = new Vector2(750f, 437.19f);
            }

            // The first update only attaches this view as delegate. Later updates reload or
            // refresh depending on refreshTask.
            if (m_lisTask_EnhancedScroller.Delegate == null)
            {
                m_lisTask_EnhancedScroller.Delegate = this;
            }
            else
            {
                if (!refreshTask)
                {
                    m_lisTask_EnhancedScroller.ReloadData();
                }
                else
                {
                    m_lisTask_EnhancedScroller.RefreshActiveCellViews();
                    // The refresh flag is one-shot: it is set by the score handlers and cleared
                    // after the first task update that follows them, or when another day is selected.
                    refreshTask = false;
                }
            }
        }

        /// <summary>
        /// Uses rewardId directly as a slot index. Ids above 5 return without changing any slot.
        /// </summary>
        private void OnPointReward(int rewardId)
        {
            if (rewardId > 5)
                return;
            pointRewardItems[rewardId].SetLight(false);
            pointRewardItems[rewardId].SetClaimed(true);
        }

        /// <summary>
        /// Same redraw as UpdateCurScore, but it also requests the selected day's task info again.
        /// Because refreshTask is set, the update that follows refreshes the visible rows instead
        /// of rebuilding them.
        /// </summary>
        private void OnFlyScoreEnd()
        {
             m_ui_cur_score_Text.text = NewcomerGuideActMgr.Instance.actInfo.points.ToString();
            UpdatePointRewards();
            UpdateTotalProgress();
            refreshTask = true;
            NewcomerGuideActMgr.Instance.ReqAdvancedGuideActTaskInfo(curSelectDay);
        }

        /// <summary>
        /// Updates the score, slots and bar, and arms refreshTask without requesting tasks.
        /// </summary>
        private void UpdateCurScore(object obj)
        {
            m_ui_cur_score_Text.text = NewcomerGuideActMgr.Instance.actInfo.points.ToString();
            UpdatePointRewards();
            UpdateTotalProgress();
            refreshTask = true;
        }

        /// <summary>
        /// Expects a NewPlayerActTaskItem.EventData. It opens the bubble at the event's position
        /// and closes the detail tip so only one popup shows.
        /// </summary>
        private void OnRewardClicked(object obj)
        {
            var item = obj as NewPlayerActTaskItem.EventData;
            tip.SetData(item.itemId, item.pos,item.count);
            m_bubbleTips_GameObject.SetActiveEx(true);
            m_tipNode_GameObject.SetActiveEx(false);
        }
        #endregion

        #region 事件处理

        /// <summary>
        /// Besides closing the window, it raises UI_PUSH_WINDOW_CLOSED and asks RedPointMgr for
        /// fresh hall red-point state.
        /// </summary>
        private void OnbtnCloseClicked()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<NewPlayerBookFuXingView>();
            EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
            MonoSingleton<RedPointMgr>.Instance.SendRedPointHallQueryRedPointStateReqMsg();
        }

        #endregion

        /// <summary>
        /// When the role object arrives, the callback resets the canvas order, fixes its scale and
        /// rotation, and enables the ParentEventDispatcher on the role node's parent.
        /// </summary>
        void LoadRole(string roleId)
        {
            GameCommon.LoadRole2D(this.m_rolePos_GameObject.transform, roleId, delegate (GameObject obj)
            {
                base.gameObject.GetComponent<UICanvas>().ResetOrderArrayAfterInitView();
                obj.transform.localScale = new Vector3(210, 210, 210);
                obj.transform.localEulerAngles = new Vector3(0, 0, 0);
                this.m_rolePos_GameObject.transform.parent.GetComponent<ParentEventDispatcher>().enabled = true;
            }, false, true);
        }

        #region EnhancedScollerListner

        /// <summary>
        /// Returns one row less than the task count when the first task is pinned, because that
        /// task is drawn by the special task panel. It returns 0 when taskInfo or its tasks are
        /// null.
        /// </summary>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            var taskInfo = NewcomerGuideActMgr.Instance.taskInfo;
            if (taskInfo != null && taskInfo.tasks != null)
            {
                var taskId = (taskInfo.tasks.Count > 0 ? taskInfo.tasks[0].pinned : 0);
                if (taskId > 0)
                    return taskInfo.tasks.Count - 1;
                else
                    return taskInfo.tasks.Count;
            }
            return 0;
        }

        /// <summary>
        /// Every row uses the template item's height.
        /// </summary>
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return (m_taskItem_NewPlayerActTaskItem.transform as RectTransform).sizeDelta.y;
        }

        /// <summary>
        /// Reuses or creates a row from the template, activates it and hands it the data index.
        /// </summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            NewPlayerActTaskItem itemView = scroller.GetCellView(m_taskItem_NewPlayerActTaskItem) as NewPlayerActTaskItem;
            itemView.gameObject.SetActiveEx(true);
            itemView.SetData(dataIndex);
            return itemView;
        }

        #endregion

        #region Item

        /// <summary>
        /// Wraps one milestone slot prefab. It shows the slot's reached, claimable and claimed
        /// states and forwards clicks to onClick.
        /// </summary>
        public class PointRewardItem
        {
            public System.Action onClick;
            private GameObject resGo;
            private UISoundButton btnBg;
            private GameObject objLight;
            private Image icon;
            private Text rewardNum;
            private Text lightRewardNum;
            private GameObject grey;
            private GameObject lockObj;
            private GameObject onObj;
            private GameObject offObj;
            private Text lightValueNum;
            private GameObject got;

            private NewcomerGuideActReward reward;
            private long curPoint;
            

            /// <summary>
            /// Fields are read by position from UIRuntimeComponents. The icon starts transparent,
            /// so no placeholder is visible before SetData loads the image.
            /// </summary>
            public PointRewardItem(GameObject obj)
            {
                resGo = obj;
                var runtimeComponent = obj.GetComponent<UIRuntimeComponents>();
                runtimeComponent.Reset();
                btnBg = runtimeComponent.CurrentObject() as UISoundButton;
                btnBg.AddListener(OnbtnBgClicked);
                objLight = runtimeComponent.CurrentObject() as GameObject;
                icon = runtimeComponent.CurrentObject() as Image;
                rewardNum = runtimeComponent.CurrentObject() as Text;
                lightRewardNum = runtimeComponent.CurrentObject() as Text;
                got = runtimeComponent.CurrentObject() as GameObject;
                grey = runtimeComponent.CurrentObject() as GameObject;
                lockObj = runtimeComponent.CurrentObject() as GameObject;
                onObj = runtimeComponent.CurrentObject() as GameObject;
                offObj = runtimeComponent.CurrentObject() as GameObject;
                lightValueNum = runtimeComponent.CurrentObject() as Text;
                icon.color = Color.clear;
            }

            /// <summary>
            /// The visuals depend only on target versus points and on state. A reached target shows
            /// the on state, an unreached one shows grey, lock and off, state 0 with a reached
            /// target lights the slot, and state 1 shows it as claimed.
            /// </summary>
            public void SetData(NewcomerGuideActReward reward, long curPoint)
            {
                this.reward = reward;
                this.curPoint = curPoint;
                rewardNum.text = reward.display;
                GameCommon.LoadImageByItemId(icon, "item", reward.reward.itemId, "imagePath",null, ImageSizeType.NativeSizeScale,false);
                objLight.SetActiveEx( reward.state == 0 && reward.target <= curPoint);
                grey.SetActiveEx(reward.target > curPoint);
                lockObj.SetActiveEx(reward.target > curPoint);
                offObj.SetActiveEx(reward.target > curPoint);
                onObj.SetActiveEx(reward.target <= curPoint);
                lightValueNum.text = reward.target.ToString();
                got.SetActiveEx(reward.state == 1);
            }

            /// <summary>
            /// Lets OnPointReward update a slot right after a claim without waiting for a full
            /// SetData.
            /// </summary>
            public void SetLight(bool light)
            {
                objLight.SetActiveEx(light);
            }

            public void SetClaimed(bool claimed)
            {
                got.SetActiveEx(claimed);
            }

            public Vector3 GetPosition()
            {
                return resGo.transform.position;
            }

            private void OnbtnBgClicked()
            {
                onClick?.Invoke();
            }
        }

        /// <summary>
        /// Wraps one day tab prefab, with selected and unselected visuals, a lock icon and a red
        /// point.
        /// </summary>
        public class DayTabItem
        {
            public System.Action onClick;

            private GameObject resGo;
            private UISoundButton btnTab;
            private GameObject objSelect;
            private Text selectTxt;
            private GameObject objUnselect;
            private Text unselectTxt;
            private GameObject objSuo;
            private GameObject redPoint;

            private bool unlocked;

            /// <summary>
            /// The button is taken from the root object, and the other parts are taken by position
            /// from UIRuntimeComponents.
            /// </summary>
            public DayTabItem(GameObject obj)
            {
                resGo = obj;
                btnTab = obj.GetComponent<UISoundButton>();
                btnTab.AddListener(OnbtnTabClicked);

                var runtimeComponent = obj.GetComponent<UIRuntimeComponents>();
                runtimeComponent.Reset();
                objSelect = runtimeComponent.CurrentObject() as GameObject;
                selectTxt = runtimeComponent.CurrentObject() as Text;
                objUnselect = runtimeComponent.CurrentObject() as GameObject;
                unselectTxt = runtimeComponent.CurrentObject() as Text;
                redPoint = runtimeComponent.CurrentObject() as GameObject;
                objSuo = runtimeComponent.CurrentObject() as GameObject;
            }

            /// <summary>
            /// Only toggles the lock icon and red point; selection is handled separately by Select.
            /// </summary>
            public void SetData(bool unlocked, bool hasRed)
            {
                this.unlocked = unlocked;
                objSuo.SetActiveEx(!unlocked);
                redPoint.SetActiveEx(hasRed);
            }

            public void SetRedPoint(bool hasRed)
            {
                redPoint.SetActiveEx(hasRed);
            }

            private void OnbtnTabClicked()
            {
                onClick?.Invoke();
            }

            /// <summary>
            /// The selected and unselected objects are shown one at a time, never both.
            /// </summary>
            public void Select(bool select)
            {
                objSelect.SetActiveEx(select);
                objUnselect.SetActiveEx(!select);
            }

            /// <summary>
            /// Both text objects get the same label so it reads the same in either state.
            /// </summary>
            public void SetText(string txt)
            {
                selectTxt.text = txt;
                unselectTxt.text = txt;
            }
        }

        /// <summary>
        /// Small popup showing an item's quality background, icon, name and description.
        /// </summary>
        public class BubbleTips
        {
            GameObject resGo;
            Image imgBg;
            Image imgIcon;
            Text txtName;
            Text txtDesc;

            public BubbleTips(GameObject obj)
            {
                resGo = obj;
                var runtimeComponent = obj.GetComponent<UIRuntimeComponents>();
                runtimeComponent.Reset();
                imgBg = runtimeComponent.CurrentObject() as Image;
                imgIcon = runtimeComponent.CurrentObject() as Image;
                txtName = runtimeComponent.CurrentObject() as Text;
                txtDesc = runtimeComponent.CurrentObject() as Text;
            }

            /// <summary>
            /// Loads the visuals for itemId and moves the popup to pos in world space.
            /// </summary>
            public void SetData(string itemId, Vector3 pos,long count)
            {
                GameCommon.LoadItemQualityBgByItemId(imgBg, itemId,count);
                GameCommon.LoadImageByItemId(imgIcon, "item", itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
                // Name and description are written only when the item config has them; otherwise
                // the text from an earlier call stays.
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out var configItem, itemId))
                {
                    if (configItem.TryGetString(out var name, "name"))
                    {
                        txtName.text = name;
                    }
                    if (configItem.TryGetString(out var desc, "desc"))
                    {
                        txtDesc.text = desc;
                    }
                }
                resGo.transform.position = pos;
            }
        }

        /// <summary>
        /// Detail popup for milestone rewards. It can show a loaded prefab, a config image or a
        /// remote picture, plus a sample text overlay for some tabIds.
        /// </summary>
        public class TipNode : MonoBehaviour
        {
            GameObject uiRoot;
            URLRawImage tipPic;
            Text tipName;
            Text tipDesc;
            Text tip_txt_inPic;

            /// <summary>
            /// Root is the owning view's object; its UICanvas is found from there after a prefab
            /// loads.
            /// </summary>
            public void Init(GameObject root)
            {
                uiRoot = root;
                var runtimeComponent = this.gameObject.GetComponent<UIRuntimeComponents>();
                runtimeComponent.Reset();
                tipPic = runtimeComponent.CurrentObject() as URLRawImage;
                tipName = runtimeComponent.CurrentObject() as Text;
                tipDesc = runtimeComponent.CurrentObject() as Text;
                tip_txt_inPic = runtimeComponent.CurrentObject() as Text;
            }

            /// <summary>
            /// Places the tip at pos and fills it according to rewardItem.tabId. TabId 1 opens
            /// another window instead of showing this tip.
            /// </summary>
            public void ShowItemDetail(NewcomerGuideActRewardItem rewardItem, Vector3 pos)
            {
                // Stops any LoopPlayEffect left from a previous item before the preview children
                // are destroyed.
                StopAllCoroutines();
                tipPic.transform.localScale = Vector3.one;
                this.transform.position = pos;

                if (rewardItem.tabId == 1)//话费卡
                {
                    MonoSingleton<CumulativeRechargeMgr>.Instance.tableItemId = rewardItem.itemId;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICumulativeRechargeTableShowView>();
                    this.gameObject.SetActiveEx(false);
                    return;
                }

                this.gameObject.SetActiveEx(true);
                Transform tipNode = tipPic.transform;
                // Old preview children and the old remote picture are cleared so earlier content
                // does not stay visible.
                GameCommon.DestroyAllChild(tipNode);
                tipPic.ClearImgUrl();
                string itemId = rewardItem.itemId;
                // A config prefabPath is used unless tabId is 13. Otherwise the config imagePath
                // is tried, and then the reward's own picture URL.
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var prefabPath, itemId, "prefabPath") && rewardItem.tabId != 13)
                {
                    tipPic.gameObject.SetActiveEx(true);
                    GameCommon.LoadPrefab(tipNode, prefabPath, (go) =>
                    {
                        // The loaded prefab adds renderers under the canvas, so the canvas's order
                        // array is reset after it arrives.
                        var gr = uiRoot.GetComponentInParent<UICanvas>();
                        if (gr != null)
                        {
                            gr.ResetOrderArrayAfterInitView();
                        }
                        // For tabId 9, the object at xia_baozha/BG_an is hidden when present, and
                        // the prefab is toggled in a loop by LoopPlayEffect.
                        if (rewardItem.tabId == 9)//如果是表情逻辑
                        {
                            var particalObj = go.transform.Find("xia_baozha/BG_an");
                            if(particalObj != null)
                            {
                                particalObj.gameObject.SetActiveEx(false);
                            }
                            StartCoroutine(LoopPlayEffect(go));
                        }
                    }, false);
                }
                else
                {
                    tipPic.gameObject.SetActiveEx(true);
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var imagePath, itemId, "imagePath"))
                    {
                        GameCommon.LoadRawImage(tipPic.GetComponent<RawImage>(), imagePath, ImageSizeType.NativeSizeScale);
                    }
                    else
                    {
                        tipPic.ImgUrl = rewardItem.pic;
                        tipPic.imgSizeType = ImageSizeType.NativeSize;
                    }
                }

                // Config text wins over the reward's own displayName and desc.
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var tipTxtNoCut, itemId, "noUnitName"))
                {
                    tipName.text = tipTxtNoCut;
                }
                else
                {
                    tipName.text = rewardItem.displayName;
                }

                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var tipDescStr, itemId, "desc"))
                {
                    tipDesc.text = tipDescStr;
                }
                else
                {
                    tipDesc.text = rewardItem.desc;
                }

                // TabIds 4 and 2 overlay sample text in the reward's textColor at their own
                // position and font size; any other tabId clears the overlay.
                if (rewardItem.tabId == 4)//表情
                {
                    tip_txt_inPic.text = "<color=" + rewardItem.textColor + ">" + "哈喽" + "</color>";
                    tip_txt_inPic.transform.localPosition = new Vector2(0, 0);
                    tip_txt_inPic.fontSize = 50;
                }
                else if (rewardItem.tabId == 2)//昵称
                {
                    tip_txt_inPic.text = "<color=" + rewardItem.textColor + ">" + "08" + "</color>";
                    tip_txt_inPic.transform.localPosition = new Vector2(0, -2);
                    tip_txt_inPic.fontSize = 56;
                }
                else
                {
                    tip_txt_inPic.text = "";  
                }

                // TabId 9 previews are shown at 0.6 scale, and all others at full size.
                if (rewardItem.tabId == 9)
                {
                    tipPic.transform.localScale = Vector3.one * 0.6f;
                }
                else
                {
                    tipPic.transform.localScale = Vector3.one;
                }
            }

            /// <summary>
            /// Shows the effect for two seconds, hides it, then starts itself again.
            /// </summary>
            private IEnumerator LoopPlayEffect(GameObject effect)
            {
                effect.SetActiveEx(true);
                yield return new WaitForSeconds(2);
                effect.SetActiveEx(false);
                Debug.LogError($"=======LoopPlayEffect========");
                // The new coroutine runs up to its first yield at once, so the effect is shown
                // again in the same frame. The loop ends only through StopAllCoroutines or when
                // this object is deactivated.
                StartCoroutine(LoopPlayEffect(effect));
            }
        }

        #endregion
    }
}

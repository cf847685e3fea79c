/*
 * Runs a seven-day newcomer activity window: a points bar with milestone rewards, day tabs, a
 * pinned special task and a scrolling task list, all drawn from NewcomerGuideActMgr's actInfo and
 * taskInfo. Awake binds the children, wires buttons and builds the reward-slot and day-tab
 * helpers. OnEnable then draws the activity state and taps day one, which asks the manager for
 * that day's tasks. Event-center handlers registered in OnAddListener redraw score, milestones and
 * tasks as results arrive, and the class feeds cells to the EnhancedScroller. Nested helper
 * classes wrap each reward slot, each day tab and the two tooltip popups, and most clicks close
 * both tooltips again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Implements IEnhancedScrollerDelegate, so the task list asks this view for its cell count,
    /// cell size and cell views.
    /// </summary>
    public class NewPlayerBookDalleLorView : UIAniBaseView, IEnhancedScrollerDelegate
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
        public UISoundButton reward7;
        public Text midtext7;

        /// <summary>
        /// RegisterButton replaces this with the list held by UIRuntimeComponents, so later adds
        /// and removes change that shared list.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        private List<PointRewardItem> pointRewardItems = new List<PointRewardItem>();
        private List<DayTabItem> dayTabItems = new List<DayTabItem>();

        /// <summary>
        /// One-based selected day, or 0 before any tab has been chosen; that is why deselecting the
        /// previous tab is guarded by curSelectDay &gt; 0.
        /// </summary>
        private int curSelectDay;
        /// <summary>
        /// Slider value at each reward milestone, indexed like data.rewards. UpdateTotalProgress
        /// interpolates between neighbouring entries, so the rewards list must not be longer than
        /// these seven values.
        /// </summary>
        private float[] sliderNode = new[] { 0.12f, 0.275f, 0.423f, 0.571f, 0.725f, 0.87f, 1f };

        private BubbleTips tip;
        private TipNode tipNew;
        private Vector3 tipOffset = new Vector3(0, 0, 0);

        /// <summary>
        /// Set after a score change, so the next UpdateTask refreshes only the visible cells
        /// instead of calling ReloadData.
        /// </summary>
        private bool refreshTask;

        private NewPlayerBookActSpecialTaskItem specialTask;
        
        /// <summary>
        /// Day-tab labels indexed by child position in InitView, so m_days_GameObject must not have
        /// more than seven children.
        /// </summary>
        private List<string> dayStringList = new List<string>
        {
            "一", "二", "三", "四", "五", "六", "七"
        };

        /// <summary>
        /// Matched against MButton.eventID in OnButtonClick.
        /// </summary>
        private enum MButtonEventID : int
        {
            ui_btn_close = 1,
            ui_btn_help = 2
        }
        /// <summary>
        /// Runs the base initialisation, then binds the serialized fields through InitUi.
        /// </summary>
        public override void initView()
        {
            base.initView();
            this.InitUi();
        }
        
        /// <summary>
        /// After Reset, each CurrentObject call returns the next stored object, so the order of
        /// these assignments must match the order the components are stored in. Reordering them
        /// binds the wrong objects, and the as casts turn a mismatch into a null field rather than
        /// an error.
        /// </summary>
        public void InitUi()
        {
            var uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            m_ui_btn_close_MButton = uiRuntimeComponents.CurrentObject() as MButton;
            m_ui_btn_help_MButton = uiRuntimeComponents.CurrentObject() as MButton;
            m_ui_timeout_QUICountdown = uiRuntimeComponents.CurrentObject() as QUICountdown;
            m_ui_cur_score_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_ui_Slider = uiRuntimeComponents.CurrentObject() as Slider;
            m_specialTask_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_lisTask_EnhancedScroller = uiRuntimeComponents.CurrentObject() as EnhancedScroller;
            m_tipNode_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_bubbleTips_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_days_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_taskItem_NewPlayerActTaskItem = uiRuntimeComponents.CurrentObject() as NewPlayerActTaskItem;
            m_bg_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_pointReward_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            itemNode = uiRuntimeComponents.CurrentObject() as Image;
            reward7 = uiRuntimeComponents.CurrentObject() as UISoundButton;
            midtext7 = uiRuntimeComponents.CurrentObject() as Text;
            m_rolePos_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
        }

        /// <summary>
        /// Each button is already in the list, so the Contains check in AddButtonListener stops it
        /// being added a second time while the list is walked.
        /// </summary>
        private void RegisterButton()
        {
            var uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uiRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var btn = ButtonList[i];
                this.AddButtonListener(btn);
            }
        }

        /// <summary>
        /// Each RemoveButtonListener call removes the current element, so walking from the end
        /// keeps the remaining indexes valid.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var btn = ButtonList[i];
                this.RemoveButtonListener(btn);
            }
            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }

        /// <summary>
        /// Existing listeners are removed before OnButtonClick is added, so registering the same
        /// button twice still fires the handler only once per click.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            if (!ButtonList.Contains(mButton))
            {
                ButtonList.Add(mButton);
            }
            mButton.RemoveAllListeners();
            mButton.AddListener(OnButtonClick);
        }

        public  void RemoveButtonListener(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            mButton.onClick.RemoveAllListeners();
            ButtonList.Remove(mButton);
        }
        
        /// <summary>
        /// Only the close id has a case; ui_btn_help and any other id do nothing. A button whose
        /// HasBeenClicked reports true is ignored.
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

            MButtonEventID eventId = (MButtonEventID) mButton.eventID;
            switch (eventId)
            {
                case MButtonEventID.ui_btn_close:
                    this.OnbtnCloseClicked();
                    break;
            }
        }
        /// <summary>
        /// InitView (capital I) fills pointRewardItems and dayTabItems here. Unity runs Awake
        /// before OnEnable, and OnEnable indexes dayTabItems[0].
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            InitView();
            this.RegisterButton();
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
        /// Unregisters buttons only when the view is destroyed; disabling the view leaves them
        /// wired.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.UnRegisterButton();
        }

        /// <summary>
        /// Five activity events; OnRemoveListener must unregister the same event and handler pairs.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_NEWCOMERGUIDEACT_UPDATETASK, UpdateTask);
            EventCenter.Instance.Register(UIEventType.UI_NEWCOMERGUIDEACT_ONPOINTREWARD, OnPointReward);
            EventCenter.Instance.Register(UIEventType.UI_NEWCOMERGUIDEACT_ONFLYSCOREEND, OnFlyScoreEnd);
            EventCenter.Instance.Register(UIEventType.UI_NEWCOMERGUIDEACT_ONTASKREWARD, UpdateCurScore);
            EventCenter.Instance.Register(UIEventType.UI_NEWCOMERGUIDEACT_ONREWARDCLICKED, OnRewardClicked);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_NEWCOMERGUIDEACT_UPDATETASK, UpdateTask);
            EventCenter.Instance.Unregister(UIEventType.UI_NEWCOMERGUIDEACT_ONPOINTREWARD, OnPointReward);
            EventCenter.Instance.Unregister(UIEventType.UI_NEWCOMERGUIDEACT_ONFLYSCOREEND, OnFlyScoreEnd);
            EventCenter.Instance.Unregister(UIEventType.UI_NEWCOMERGUIDEACT_ONTASKREWARD, UpdateCurScore);
            EventCenter.Instance.Unregister(UIEventType.UI_NEWCOMERGUIDEACT_ONREWARDCLICKED, OnRewardClicked);
        }
        
        protected override void OnEnable()
        {
            base.OnEnable();
            
            //解决动画结束的回归位置不正确问题
            transform.Find("bg")
                .GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 1000);
            // Draws score, countdown, reward slots, bar and tab locks from actInfo before any tab
            // is selected.
            SetView();
            // Invokes day one's click handler as if it were tapped, which selects it and requests
            // its tasks. On a later enable curSelectDay is still 1 if no other day was chosen, so
            // no new request is sent.
            dayTabItems[0].onClick?.Invoke();
            
            // The role model and the painting image are both loaded for the same item id.
            LoadRole("item:17057");
            GameCommon.LoadImageByItemId(itemNode, "item", "item:17057", "paintingPath", null,
                ImageSizeType.NativeSize, false);
        }

        /// <summary>
        /// Must run only once: it adds components and appends to pointRewardItems and dayTabItems,
        /// so a second call would duplicate slots and tabs.
        /// </summary>
        public void InitView()
        {
            m_ui_timeout_QUICountdown.InitUI("", "", 3);
            m_ui_timeout_QUICountdown.SetLeftAndRightStr("距结束还有", "", "...");

            // Tapping the background, or pressing on the task list, closes both tooltips.
            EventTriggerListener.GetListener(m_bg_GameObject).onPointerClick += delegate (GameObject go, PointerEventData e)
            {
                m_bubbleTips_GameObject.SetActiveEx(false);
                m_tipNode_GameObject.SetActiveEx(false);
            };
            
            EventTriggerListener.GetListener(m_lisTask_EnhancedScroller.gameObject).onPointerDown += delegate (GameObject go, PointerEventData e)
            {
                m_bubbleTips_GameObject.SetActiveEx(false);
                m_tipNode_GameObject.SetActiveEx(false);
            };

            // BubbleTips is a plain wrapper, while TipNode is added as a component so it can run
            // coroutines for its effects.
            tip = new BubbleTips(m_bubbleTips_GameObject);
            tipNew = m_tipNode_GameObject.AddComponent<TipNode>();
            tipNew.Init(this.gameObject);
            //积分奖励
            for (int i = 0; i < m_pointReward_GameObject.transform.childCount; i++)
            {
                // Each child of m_pointReward_GameObject becomes a reward slot whose position
                // matches its index in data.rewards.
                var item = new PointRewardItem(m_pointReward_GameObject.transform.GetChild(i).gameObject);
                // The closure captures this per-iteration copy; capturing the loop variable itself
                // would leave every handler with its final value.
                var index = i;
                item.onClick = () =>
                {
                    var data = Singleton<NewcomerGuideActMgr>.Instance.actInfo;
                    // State 0 with the target reached requests the claim. Every other case,
                    // whether already claimed or not yet reached, shows the item detail tooltip at
                    // the slot's position.
                    if (data.rewards[index].state == 0 && data.rewards[index].target <= data.points)
                    {
                        m_tipNode_GameObject.SetActiveEx(false);
                        m_bubbleTips_GameObject.SetActiveEx(false);
                        Singleton<NewcomerGuideActMgr>.Instance.ReqExcellentGuideActPointReward(data.rewards[index].id);
                    }
                    else
                    {
                        m_bubbleTips_GameObject.SetActiveEx(false);
                        tipNew.ShowItemDetail(data.rewards[index].reward,
                            item.GetPosition() + tipOffset);
                    }
                };
                pointRewardItems.Add(item);
            }
            //天数
            for (int i = 0; i < m_days_GameObject.transform.childCount; i++)
            {
                var item = new DayTabItem(m_days_GameObject.transform.GetChild(i).gameObject);
                // One-based day, matching unlockedDay and the task request.
                var day = i + 1;
                item.SetText($"第{dayStringList[i]}天");
                item.Select(false);
                item.onClick = () =>
                {
                    var data = Singleton<NewcomerGuideActMgr>.Instance.actInfo;
                    // A locked day shows a tip and keeps the current selection. Tapping the day
                    // that is already selected sends no new request.
                    if (day <= data.unlockedDay)
                    {
                        if (curSelectDay != day)
                        {
                            if (curSelectDay > 0)
                            {
                                dayTabItems[curSelectDay - 1].Select(false);
                            }
                            curSelectDay = day;
                            dayTabItems[curSelectDay-1].Select(true);
                            Singleton<NewcomerGuideActMgr>.Instance.ReqExcellentGuideActTaskInfo(curSelectDay);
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
            specialTask = m_specialTask_GameObject.AddComponent<NewPlayerBookActSpecialTaskItem>();
        }

        public void SetView()
        {
            var data = Singleton<NewcomerGuideActMgr>.Instance.actInfo;
            m_ui_cur_score_Text.text = data.points.ToString();

            // With more than one day left, a fixed label shows whole days plus one; for example,
            // leftTime 90000 gives 90000 / 86400 = 1 with whole-second integers, shown as 2 days.
            // With one day or less, a live HH:MM countdown runs instead.
            if (data.leftTime > 1 * 24 * 3600)
            {
                var day = data.leftTime / (1 * 24 * 3600) + 1;
                m_ui_timeout_QUICountdown.lblCountdown.text = $"距结束还有{day}天";
            }
            else
            {
                m_ui_timeout_QUICountdown.Play(data.leftTime, CountdownFormat.HHMM);
            }
            
            this.UpdatePointRewards();
            this.UpdateTotalProgress();
            this.UpdateDayTabs();
        }

        /// <summary>
        /// Assumes data.rewards has at least as many entries as there are reward slots.
        /// </summary>
        void UpdatePointRewards()
        {
            var data = Singleton<NewcomerGuideActMgr>.Instance.actInfo;
            for (var i = 0; i < pointRewardItems.Count; i++)
            {
                pointRewardItems[i].SetData(data.rewards[i], data.points);
            }
        }

        /// <summary>
        /// Maps points to the slider by piecewise-linear interpolation between the sliderNode
        /// values of the milestones on either side.
        /// </summary>
        void UpdateTotalProgress()
        {
            var data = Singleton<NewcomerGuideActMgr>.Instance.actInfo;
            var i = -1;
            // Finds the first milestone whose target is at or above the current points. If points
            // exceed every target, i stays -1 and the bar is shown full.
            for (var c = 0; c < data.rewards.Count; c++)
            {
                if (data.rewards[c].target >= data.points)
                {
                    i = c;
                    break;
                }
            }

            // The last milestone's label and claim button, reward7, are handled here rather than
            // by a PointRewardItem slot.
            midtext7.text = data.rewards[data.rewards.Count - 1].target.ToString();
            // reward7 only gets its claim handler once points reach the final target. The handler
            // captures the actInfo read at that moment.
            if (data.points >= data.rewards[data.rewards.Count - 1].target)
            {
                reward7.RemoveAllListeners();
                reward7.AddListener(() =>
                {
                    m_tipNode_GameObject.SetActiveEx(false);
                    m_bubbleTips_GameObject.SetActiveEx(false);
                    Singleton<NewcomerGuideActMgr>.Instance.ReqExcellentGuideActPointReward(
                        data.rewards[data.rewards.Count - 1].id);
                }, true, true);
            }
            
            // Between milestones i-1 and i. For example, targets 100 and 200 with 150 points give
            // i = 1 and 0.12 + (0.275 - 0.12) * 50 / 100 = 0.1975. Points equal to a target land
            // exactly on that target's node.
            if (i > 0)
            {
                m_ui_Slider.value = sliderNode[i - 1] + (sliderNode[i] - sliderNode[i - 1]) *
                    (data.points - data.rewards[i - 1].target) / (data.rewards[i].target - data.rewards[i - 1].target);
            }
            else if (i == 0)
            {
                // Below the first milestone the bar scales from 0 to sliderNode[0]; for example,
                // 50 points against a first target of 100 gives 0.12 * 50 / 100 = 0.06.
                m_ui_Slider.value = sliderNode[0] * data.points / data.rewards[0].target;
            }
            else
            {
                m_ui_Slider.value = m_ui_Slider.maxValue;
            }
        }

        /// <summary>
        /// Tab i stands for day i + 1, and the first unlockedDay tabs are unlocked. A null
        /// redPointDays means no tab shows a red dot.
        /// </summary>
        void UpdateDayTabs()
        {
            var info = Singleton<NewcomerGuideActMgr>.Instance.actInfo;
            for(int i = 0; i < dayTabItems.Count; i++)
            {
                var hasRed = info.redPointDays != null && info.redPointDays.Contains(i + 1);
                if (i < info.unlockedDay)
                {
                    dayTabItems[i].SetData(true, hasRed);
                }
                else
                {
                    dayTabItems[i].SetData(false, hasRed);
                }
            }
        }

        /// <summary>
        /// Handles UPDATETASK. Red dots here come from taskInfo rather than actInfo, and the list
        /// layout depends on whether the first task is pinned.
        /// </summary>
        void UpdateTask()
        {
            var info = Singleton<NewcomerGuideActMgr>.Instance.taskInfo;
            for(int i = 0; i < dayTabItems.Count; i++)
            {
                var hasRed = info.redPointDays != null && info.redPointDays.Contains(i + 1);
                dayTabItems[i].SetRedPoint(hasRed);
            }

            // A pinned first task goes into the separate special-task slot, and the list is moved
            // down and shortened to make room. GetNumberOfCells leaves that task out of the count
            // to match.
            if (info.tasks != null && info.tasks.Count > 0 && info.tasks[0].pinned > 0)
            {
                m_specialTask_GameObject.SetActiveEx(true);
                specialTask.SetData(0);
                (m_lisTask_EnhancedScroller.transform as RectTransform).anchoredPosition =
                    new Vector2(165f, -165f);
                (m_lisTask_EnhancedScroller.transform as RectTransform).sizeDelta =
                    new Vector2(750f, 317.99f);
            }
            else
            {
                m_specialTask_GameObject.SetActiveEx(false);
                (m_lisTask_EnhancedScroller.transform as RectTransform).anchoredPosition =
                    new Vector2(155f, -118f);
                (m_lisTask_EnhancedScroller.transform as RectTransform).sizeDelta =
                    new Vector2(750f, 437.19f);
            }
            
            // The first call only attaches this view as the scroller's delegate. Later calls
            // refresh the visible cells once after a score change, and otherwise reload all data.
            if (m_lisTask_EnhancedScroller.Delegate == null)
            {
                m_lisTask_EnhancedScroller.Delegate = this;
            }
            else
            {
                if (refreshTask)
                {
                    m_lisTask_EnhancedScroller.RefreshActiveCellViews();
                    refreshTask = false;
                }
                else
                {
                    m_lisTask_EnhancedScroller.ReloadData();
                }
            }
        }

        /// <summary>
        /// rewardId is used directly as an index into pointRewardItems; values above 5 are ignored.
        /// The slot is marked claimed at once, without a full SetData.
        /// </summary>
        private void OnPointReward(int rewardId)
        {
            if (rewardId > 5)
            {
                return;
            }
            pointRewardItems[rewardId].SetLight(false);
            pointRewardItems[rewardId].SetClaimed(true);
        }

        /// <summary>
        /// Redraws score, slots and bar, then requests tasks for the current day again; refreshTask
        /// makes the UpdateTask that follows refresh the visible cells instead of reloading.
        /// </summary>
        private void OnFlyScoreEnd()
        {
            m_ui_cur_score_Text.text = Singleton<NewcomerGuideActMgr>.Instance.actInfo.points.ToString();
            this.UpdatePointRewards();
            this.UpdateTotalProgress();
            refreshTask = true;
            Singleton<NewcomerGuideActMgr>.Instance.ReqExcellentGuideActTaskInfo(curSelectDay);
        }

        /// <summary>
        /// Same redraw as OnFlyScoreEnd but with no task request; the flag waits for whichever
        /// UpdateTask comes next.
        /// </summary>
        private void UpdateCurScore(object obj)
        {
            m_ui_cur_score_Text.text = Singleton<NewcomerGuideActMgr>.Instance.actInfo.points.ToString();
            this.UpdatePointRewards();
            this.UpdateTotalProgress();
            refreshTask = true;
        }

        /// <summary>
        /// Expects a NewPlayerActTaskItem.EventData payload. Shows the bubble tip for that item and
        /// hides the other tooltip, so only one is visible at a time.
        /// </summary>
        private void OnRewardClicked(object obj)
        {
            var data = obj as NewPlayerActTaskItem.EventData;
            tip.SetData(data.itemId, data.pos, data.count);
            m_bubbleTips_GameObject.SetActiveEx(true);
            m_tipNode_GameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Closes this window, announces the close, and asks the red-point manager to query the
        /// hall red-point state.
        /// </summary>
        private void OnbtnCloseClicked()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<NewPlayerBookDalleLorView>();
            EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
            MonoSingleton<RedPointMgr>.Instance.SendRedPointHallQueryRedPointStateReqMsg();
        }
        /// <summary>
        /// A pinned first task is left out of the count. For example, 5 tasks with tasks[0].pinned
        /// &gt; 0 give 4 cells; a null taskInfo or task list gives 0.
        /// </summary>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            var info = Singleton<NewcomerGuideActMgr>.Instance.taskInfo;
            return info?.tasks == null ? 0 : info.tasks.Count > 0 && info.tasks[0].pinned > 0 ? info.tasks.Count - 1 : info.tasks.Count;
        }

        /// <summary>
        /// Every row uses the template item's height.
        /// </summary>
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return (m_taskItem_NewPlayerActTaskItem.transform as RectTransform).sizeDelta.y;
        }

        /// <summary>
        /// Takes a recycled cell from the scroller's pool for the template, activates it and passes
        /// it the scroller's data index.
        /// </summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            NewPlayerActTaskItem cellView = scroller.GetCellView(m_taskItem_NewPlayerActTaskItem) as NewPlayerActTaskItem;
            cellView.gameObject.SetActiveEx(true);
            cellView.SetData(dataIndex);
            return cellView;
        }

        /// <summary>
        /// Once the model has loaded, the callback re-sorts the canvas order, sets the model's
        /// scale to 210 with no rotation, and enables the ParentEventDispatcher on rolePos's
        /// parent.
        /// </summary>
        private void LoadRole(string roleId)
        {
            GameCommon.LoadRole2D(m_rolePos_GameObject.transform, roleId,(obj=> {
                gameObject.GetComponent<UICanvas>().ResetOrderArrayAfterInitView();
                obj.transform.localScale = new Vector3(210, 210, 210);
                obj.transform.localEulerAngles = new Vector3(0, 0, 0);
                m_rolePos_GameObject.transform.parent.GetComponent<ParentEventDispatcher>().enabled = true;
            }), false, true, true);
        }

        /// <summary>
        /// Wraps one milestone slot: it shows reached, claimable and claimed states and forwards
        /// clicks to the onClick set in InitView.
        /// </summary>
        public class PointRewardItem
        {
            public Action onClick;
            private GameObject resGo;
            
            private UISoundButton btnBg;
            private GameObject objLight;
            private Image icon;
            private Text rewardNum;
            private Text lightRewardNum;
            private GameObject got;
            private GameObject grey;
            private GameObject lockObj;
            private GameObject onObj;
            private GameObject offObj;
            private Text lightValueNum;

            private NewcomerGuideActReward reward;
            private long curPoint;

            /// <summary>
            /// Binds the children in their stored order. The icon starts transparent and gets its
            /// image in SetData.
            /// </summary>
            public PointRewardItem(GameObject obj)
            {
                resGo = obj;
                var comp = obj.GetComponent<UIRuntimeComponents>();
                comp.Reset();
                btnBg = comp.CurrentObject() as UISoundButton;
                btnBg.AddListener(OnbtnBgClicked);
                objLight = comp.CurrentObject() as GameObject;
                icon = comp.CurrentObject() as Image;
                rewardNum = comp.CurrentObject() as Text;
                lightRewardNum = comp.CurrentObject() as Text;
                got = comp.CurrentObject() as GameObject;
                grey = comp.CurrentObject() as GameObject;
                lockObj = comp.CurrentObject() as GameObject;
                onObj = comp.CurrentObject() as GameObject;
                offObj = comp.CurrentObject() as GameObject;
                lightValueNum = comp.CurrentObject() as Text;
                icon.color = Color.clear;
            }

            public void SetData(NewcomerGuideActReward reward, long curPoint)
            {
                this.reward = reward;
                this.curPoint = curPoint;
                
                rewardNum.text = reward.display;
                GameCommon.LoadImageByItemId(icon, "item", reward.reward.itemId, "imagePath", null,
                    ImageSizeType.NativeSizeScale, false);
                // The light shows only in the claimable case (state 0, target reached). grey,
                // lockObj and offObj show while the target is above curPoint, onObj shows once it
                // is reached, and got shows for state 1.
                objLight.SetActiveEx(reward.state == 0 && !(reward.target > curPoint));
                grey.SetActiveEx(reward.target > curPoint);
                lockObj.SetActiveEx(reward.target > curPoint);
                offObj.SetActiveEx(reward.target > curPoint);
                onObj.SetActiveEx(reward.target <= curPoint);
                lightValueNum.text = reward.target.ToString();
                got.SetActiveEx(reward.state == 1);
            }

            /// <summary>
            /// Used by OnPointReward to turn off the highlight right after a claim.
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
        /// Wraps one day tab: selected and unselected looks, a lock mark and a red dot.
        /// </summary>
        public class DayTabItem
        {
            public Action onClick;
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
            /// The click button sits on the tab's root, and the child parts are bound through
            /// UIRuntimeComponents in stored order.
            /// </summary>
            public DayTabItem(GameObject obj)
            {
                resGo = obj;
                btnTab = obj.GetComponent<UISoundButton>();
                btnTab.AddListener(OnbtnTabClicked);
                var comp = obj.GetComponent<UIRuntimeComponents>();
                comp.Reset();
                objSelect = comp.CurrentObject() as GameObject;
                selectTxt = comp.CurrentObject() as Text;
                objUnselect = comp.CurrentObject() as GameObject;
                unselectTxt = comp.CurrentObject() as Text;
                redPoint = comp.CurrentObject() as GameObject;
                objSuo = comp.CurrentObject() as GameObject;
            }

            /// <summary>
            /// The lock mark shows when the day is not unlocked.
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
            /// Exactly one of the selected and unselected objects is active.
            /// </summary>
            public void Select(bool select)
            {
                objSelect.SetActiveEx(select);
                objUnselect.SetActiveEx(!select);
            }

            /// <summary>
            /// Both looks carry the same label, so switching selection does not change the text.
            /// </summary>
            public void SetText(string txt)
            {
                selectTxt.text = txt;
                unselectTxt.text = txt;
            }
        }

        /// <summary>
        /// Popup for an item clicked inside a task row, showing its quality background, icon, name
        /// and description.
        /// </summary>
        public class BubbleTips
        {
            private GameObject resGo;
            private Image imgBg;
            private Image imgIcon;
            private Text txtName;
            private Text txtDesc;

            public BubbleTips(GameObject obj)
            {
                resGo = obj;
                var comp = obj.GetComponent<UIRuntimeComponents>();
                comp.Reset();
                imgBg = comp.CurrentObject() as Image;
                imgIcon = comp.CurrentObject() as Image;
                txtName = comp.CurrentObject() as Text;
                txtDesc = comp.CurrentObject() as Text;
            }

            /// <summary>
            /// The name and description are read from the item config. If a key is missing, the
            /// previous item's text stays. The position is set in world space.
            /// </summary>
            public void SetData(string itemId, Vector3 pos, long count)
            {
                GameCommon.LoadItemQualityBgByItemId(imgBg, itemId, count);
                GameCommon.LoadImageByItemId(imgIcon, "item", itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out var config, itemId))
                {
                    if (config.TryGetString(out string nameStr, "name"))
                    {
                        txtName.text = nameStr;
                    }
                    if (config.TryGetString(out string descStr, "desc"))
                    {
                        txtDesc.text = descStr;
                    }
                }

                resGo.transform.position = pos;
            }
        }

        /// <summary>
        /// Detail tooltip for milestone rewards; it is a MonoBehaviour so it can run the looping
        /// effect coroutine.
        /// </summary>
        public class TipNode : MonoBehaviour
        {
            private GameObject uiRoot;
            private URLRawImage tipPic;

            private Text tipName;
            private Text tipDesc;
            private Text tip_txt_inPic;
            
            /// <summary>
            /// root is the window's GameObject; a later prefab load uses it to find the UICanvas to
            /// re-sort.
            /// </summary>
            public void Init(GameObject root)
            {
                uiRoot = root;
                var comp = gameObject.GetComponent<UIRuntimeComponents>();
                comp.Reset();
                tipPic = comp.CurrentObject() as URLRawImage;
                tipName = comp.CurrentObject() as Text;
                tipDesc = comp.CurrentObject() as Text;
                tip_txt_inPic = comp.CurrentObject() as Text;
            }

            public void ShowItemDetail(NewcomerGuideActRewardItem rewardItem, Vector3 pos)
            {
                // Stops any effect loop left from a previous tip and resets the scale before the
                // node is reused.
                StopAllCoroutines();
                tipPic.transform.localScale = Vector3.one;
                transform.position = pos;
                // tabId 1 opens the cumulative recharge window for this item and hides the tooltip
                // instead of showing it.
                if (rewardItem.tabId == 1)
                {
                    //跳转月卡福利界面
                    MonoSingleton<CumulativeRechargeMgr>.Instance.tableItemId = rewardItem.itemId;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICumulativeRechargeTableShowView>();
                    gameObject.SetActiveEx(false);
                }
                else
                {
                    gameObject.SetActiveEx(true);
                    Transform parent = tipPic.transform;
                    // Removes any prefab and image URL left from a previous item before loading
                    // the new picture.
                    GameCommon.DestroyAllChild(parent);
                    tipPic.ClearImgUrl();
                    var itemId = rewardItem.itemId;
                    // A configured prefab is loaded unless tabId is 13; tabId 13, and items with
                    // no prefabPath, use the image branch.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var result, itemId,"prefabPath") && rewardItem.tabId != 13)
                    {
                        tipPic.gameObject.SetActiveEx(true);
                        GameCommon.LoadPrefab(parent, result, go =>
                        {
                            // Re-sorts canvas order after the loaded prefab is added under the
                            // picture.
                            var canvas = uiRoot.GetComponentInParent<UICanvas>();
                            if (canvas != null)
                            {
                                canvas.ResetOrderArrayAfterInitView();
                            }
                                
                            //月卡兑换券特效
                            if (rewardItem.tabId == 9)
                            {
                                // For tabId 9, hides this child of the effect if it exists, then
                                // starts the looping effect.
                                var bg = go.transform.Find("xia_baozha/BG_an");
                                if (bg != null)
                                {
                                    bg.gameObject.SetActiveEx(false);
                                }

                                StartCoroutine(LoopPlayEffect(go));
                            }
                        }, false);
                    }
                    else
                    {
                        tipPic.gameObject.SetActiveEx(true);
                        // The config's image path is used when present; otherwise the reward's own
                        // pic URL is shown at native size.
                        if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string path, itemId,"imagePath"))
                        {
                            GameCommon.LoadRawImage(tipPic.GetComponent<RawImage>(), path,
                                ImageSizeType.NativeSizeScale);
                        }
                        else
                        {
                            tipPic.ImgUrl = rewardItem.pic;
                            tipPic.imgSizeType = ImageSizeType.NativeSize;
                        }
                    }
                    // A config value overrides the server-supplied displayName and desc.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var result2, itemId,"noUnitName"))
                    {
                        tipName.text = result2;
                    }
                    else
                    {
                        tipName.text = rewardItem.displayName;
                    }
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var result3, itemId,"desc"))
                    {
                        tipDesc.text = result3;
                    }
                    else
                    {
                        tipDesc.text = rewardItem.desc;
                    }

                    // tabIds 4 and 2 overlay coloured text on the picture, each with its own
                    // position and font size; every other tab clears the overlay.
                    if (rewardItem.tabId == 4) 
                    {
                        tip_txt_inPic.text = "<color=" + rewardItem.textColor + ">" + "哈喽" + "</color>";
                        tip_txt_inPic.transform.localPosition = new Vector2(0,0);
                        tip_txt_inPic.fontSize = 50;
                    }
                    else if (rewardItem.tabId == 2) 
                    {
                        tip_txt_inPic.text = "<color=" + rewardItem.textColor + ">" + "08" + "</color>";
                        tip_txt_inPic.transform.localPosition= new Vector2(0,-2);
                        tip_txt_inPic.fontSize = 56;
                    }
                    else
                    {
                        tip_txt_inPic.text = "";
                    }
                
                    //月卡兑换券特效
                    if (rewardItem.tabId == 9)
                    {
                        // tabId 9 pictures are shown at 0.6 scale.
                        tipPic.transform.localScale = Vector3.one * 0.6f;
                    }
                    else
                    {
                        tipPic.transform.localScale = Vector3.one;
                    }
                }
            }
            
            /// <summary>
            /// Shows the effect for two seconds, hides it, then starts itself again, so the effect
            /// replays until StopAllCoroutines runs or the tooltip's GameObject is deactivated.
            /// </summary>
            IEnumerator LoopPlayEffect(GameObject effect)
            {
                effect.SetActiveEx(true);
                yield return new WaitForSeconds(2f);
                effect.SetActiveEx(false);
                Debug.LogError("=======LoopPlayEffect========");
                StartCoroutine(LoopPlayEffect(effect));
            }
        }
    }
}

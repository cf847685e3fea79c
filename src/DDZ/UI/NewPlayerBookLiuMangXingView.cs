/*
 * Runs a seven-day newcomer activity window. It reads activity and task state from
 * NewcomerGuideActMgr and shows the total points, a segmented progress slider, point-reward items,
 * day tabs and a task list. It sends reward and task-info requests back through that manager.
 * Awake binds the widgets and builds helper objects for reward items, day tabs and two tip popups,
 * and OnEnable repaints from actInfo and then taps the first day tab. EventCenter events then
 * drive partial refreshes, with curSelectDay and the refreshTask flag carried between handlers.
 * The view is also the scroller's delegate and fills task cells from taskInfo, leaving out a
 * pinned first task, which is shown on its own.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    /// <summary>
    /// Implements IEnhancedScrollerDelegate so that UpdateTask can install this instance as the
    /// task scroller's data source the first time task data arrives.
    /// </summary>
    public class NewPlayerBookLiuMangXingView: UIAniBaseView, IEnhancedScrollerDelegate
    {
        #region UI对象声明
        public MButton m_ui_btn_close_MButton;
        public MButton m_ui_btn_help_MButton;
        /// <summary>
        /// InitView configures the countdown's labels, and SetView either writes a whole-day text
        /// into its label or plays a live countdown.
        /// </summary>
        public QUICountdown m_ui_timeout_QUICountdown;
        public Text m_ui_cur_score_Text;
        /// <summary>
        /// Set only in UpdateTotalProgress, which maps points onto the uneven anchor positions in
        /// sliderNode.
        /// </summary>
        public Slider m_ui_Slider;
        public GameObject m_specialTask_GameObject;
        /// <summary>
        /// UpdateTask moves and resizes this scroller, depending on whether a pinned task takes the
        /// slot above it.
        /// </summary>
        public EnhancedScroller m_lisTask_EnhancedScroller;
        public GameObject m_tipNode_GameObject;
        public GameObject m_bubbleTips_GameObject;
        /// <summary>
        /// Each child becomes a DayTabItem in child order, and child i is labelled from
        /// dayStringList[i], so this node can have at most seven children.
        /// </summary>
        public GameObject m_days_GameObject;
        /// <summary>
        /// Serves as the template for the list: GetCellViewSize reads its height and GetCellView
        /// recycles copies of it.
        /// </summary>
        public NewPlayerActTaskItem m_taskItem_NewPlayerActTaskItem;
        public GameObject m_bg_GameObject;
        /// <summary>
        /// Each child becomes a PointRewardItem, and child i is bound to actInfo.rewards[i] by
        /// position.
        /// </summary>
        public GameObject m_pointReward_GameObject;
        public GameObject m_rolePos_GameObject;
        public GameObject itemNode;
        /// <summary>
        /// Shows the target of the last reward in actInfo.rewards, which has no PointRewardItem of
        /// its own.
        /// </summary>
        public Text midtext7;
        /// <summary>
        /// Button for the last reward; it is wired to send a claim request only once the points
        /// reach that reward's target.
        /// </summary>
        public UISoundButton reward7;
        #endregion
        #region view预制体命名
        public void InitUi()
        {
            // Each CurrentObject result is cast to a different type, so the order of these
            // assignments is tied to the order of the entries read after Reset; reordering the
            // lines would bind the wrong objects.
            UIRuntimeComponents components = gameObject.GetComponent<UIRuntimeComponents>();
            components.Reset();
			m_ui_btn_close_MButton = components.CurrentObject() as MButton;
			m_ui_btn_help_MButton = components.CurrentObject() as MButton;
			m_ui_timeout_QUICountdown = components.CurrentObject() as QUICountdown;
			m_ui_cur_score_Text = components.CurrentObject() as Text;
			m_ui_Slider = components.CurrentObject() as Slider;
			m_specialTask_GameObject = components.CurrentObject() as GameObject;
			m_lisTask_EnhancedScroller = components.CurrentObject() as EnhancedScroller;
			m_tipNode_GameObject = components.CurrentObject() as GameObject;
			m_bubbleTips_GameObject = components.CurrentObject() as GameObject;
			m_days_GameObject = components.CurrentObject() as GameObject;
			m_taskItem_NewPlayerActTaskItem = components.CurrentObject() as NewPlayerActTaskItem;
			m_bg_GameObject = components.CurrentObject() as GameObject;
			m_pointReward_GameObject = components.CurrentObject() as GameObject;
			m_rolePos_GameObject = components.CurrentObject() as GameObject;
			itemNode = components.CurrentObject() as GameObject;
			midtext7 = components.CurrentObject() as Text;
			reward7 = components.CurrentObject() as UISoundButton;

        }

        /// <summary>
        /// RegisterButton replaces this list with the components' own ButtonList instance.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        private void RegisterButton()
        {
            UIRuntimeComponents components = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = components.ButtonList;
            // The list being walked is the same one AddButtonListener checks with Contains, so no
            // button is appended twice.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes each button from this same
            // list; a forward walk would skip every other element.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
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
                // Clearing first means repeated registration leaves exactly one OnButtonClick
                // handler on the button instead of stacking duplicates.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// Every registered button routes here, and the switch on eventID picks the action.
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            // A button that reports it has already been clicked is ignored, so a fast repeat tap
            // cannot run the action twice.
            if (mButton.HasBeenClicked())
            {
                return;
            }
            // Only the close id has a case, so clicks carrying any other eventID end without any
            // action.
            switch(mButton.eventID)
            {
                case (int)MButtonEventID.ui_btn_close:
                    OnbtnCloseClicked();
                    break;
            }
        }

        /// <summary>
        /// These values are compared as integers against each button's eventID, so they must match
        /// the ids assigned to the buttons.
        /// </summary>
        private enum MButtonEventID
        {
            ui_btn_close = 1 ,
            ui_btn_help = 2 ,
        }
        /// <summary>
        /// Binds the serialized widget fields through InitUi after the base setup.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        protected override void Awake()
        {
            base.Awake();
            // InitView dereferences the bound widget fields, such as m_bg_GameObject and
            // m_pointReward_GameObject, so they must already be assigned when Awake runs. Button
            // registration follows.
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

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Buttons are unregistered only on destroy, not on disable, so their listeners survive
            // the window being hidden and shown again.
            UnRegisterButton();
        }

        /// <summary>
        /// Registers five EventCenter handlers; OnRemoveListener must unregister the same
        /// delegates, or handlers outlive the view.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(QuickEvent.QE_UPDATE_NEWCOMER_GUIDE_ACT_TASK, UpdateTask); // 更新任务列表
            EventCenter.Instance.Register(QuickEvent.QE_UPDATE_NEWCOMER_GUIDE_ACT_POINT_REWARD, OnPointReward); // 积分奖励
            EventCenter.Instance.Register(QuickEvent.QE_UPDATE_NEWCOMER_GUIDE_ACT_FLY_SCORE_END, OnFlyScoreEnd); // 积分飞行结束
            EventCenter.Instance.Register(QuickEvent.DEBUG_NEWCOMER_GUIDE_ACT_ADD_CUR_SCORE, UpdateCurScore); // debug增加当前积分
            EventCenter.Instance.Register(QuickEvent.QE_ON_NEWCOMER_GUIDE_ITEM_CLICKED, OnRewardClicked); // item点击
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(QuickEvent.QE_UPDATE_NEWCOMER_GUIDE_ACT_TASK, UpdateTask); // 更新任务列表
            EventCenter.Instance.Unregister(QuickEvent.QE_UPDATE_NEWCOMER_GUIDE_ACT_POINT_REWARD, OnPointReward); // 积分奖励
            EventCenter.Instance.Unregister(QuickEvent.QE_UPDATE_NEWCOMER_GUIDE_ACT_FLY_SCORE_END, OnFlyScoreEnd); // 积分飞行结束
            EventCenter.Instance.Unregister(QuickEvent.DEBUG_NEWCOMER_GUIDE_ACT_ADD_CUR_SCORE, UpdateCurScore); // debug增加当前积分
            EventCenter.Instance.Unregister(QuickEvent.QE_ON_NEWCOMER_GUIDE_ITEM_CLICKED, OnRewardClicked); // item点击
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Pushes the background's z position to 1000 each time the window is enabled.
            transform.Find("bg").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 1000);
            SetView();
            // Runs the same path as tapping the day-1 tab, so at least one day tab must exist. If
            // day 1 is already selected from an earlier opening, the handler sends no new task
            // request.
            dayTabItems[0].onClick?.Invoke();
            // LoadRole receives this fixed role id string and places the loaded role under
            // m_rolePos_GameObject.
            LoadRole("item:17065");
        }
        #endregion
        #region UI视图图层、初始化等实现
        #endregion
        #region 业务逻辑处理

        private List<PointRewardItem> pointRewardItems = new List<PointRewardItem>();
        private List<DayTabItem> dayTabItems = new List<DayTabItem>();
        private int curSelectDay;
        /// <summary>
        /// Seven slider anchor positions; sliderNode[i] is the slider value at which the points
        /// equal rewards[i].target, so the slider supports at most seven rewards.
        /// </summary>
        private float[] sliderNode = new float[] { 0.12f, 0.275f, 0.423f, 0.571f, 0.725f, 0.87f, 1 };
        private BubbleTips tip;
        private TipNode tipNew;
        /// <summary>
        /// Zero offset added to a reward item's world position when placing the detail tip.
        /// </summary>
        private Vector3 tipOffset = new Vector3(0, 0, 0);
        /// <summary>
        /// Set by the score handlers and consumed by the next UpdateTask, which then refreshes the
        /// visible cells in place instead of reloading the list.
        /// </summary>
        private bool refreshTask = false;
        private NewPlayerBookActSpecialTaskItem specialTask;

        /// <summary>
        /// Labels for day tabs 1 to 7, indexed by tab position.
        /// </summary>
        private List<string> dayStringList = new List<string>() { "一", "二", "三", "四", "五", "六", "七" };

        public void InitView()
        {
            m_ui_timeout_QUICountdown.InitUI("", "", 3);
            m_ui_timeout_QUICountdown.SetLeftAndRightStr("距结束还有", "", "...");

            // A tap on the background and a press on the task list both call SetActiveEx(false) on
            // the two tip popups.
            EventTriggerListener.GetListener(m_bg_GameObject).onPointerClick += delegate (GameObject go, PointerEventData e) {
                m_bubbleTips_GameObject.SetActiveEx(false);
                m_tipNode_GameObject.SetActiveEx(false);
            };

            EventTriggerListener.GetListener(m_lisTask_EnhancedScroller.gameObject).onPointerDown += delegate (GameObject go, PointerEventData e) {
                m_bubbleTips_GameObject.SetActiveEx(false);
                m_tipNode_GameObject.SetActiveEx(false);
            };

            tip = new BubbleTips(m_bubbleTips_GameObject);
            // TipNode is added as a component at runtime so that it can run coroutines, and it
            // gets the view root to find the canvas later.
            tipNew = m_tipNode_GameObject.AddComponent<TipNode>();
            tipNew.Init(gameObject);

            for (int i = 0; i < m_pointReward_GameObject.transform.childCount; i++)
            {
                PointRewardItem item = new PointRewardItem(m_pointReward_GameObject.transform.GetChild(i).gameObject);
                // Copies the loop variable so that each closure keeps its own reward index rather
                // than the loop's final value.
                int index = i;
                item.onClick = () =>
                {
                    var actInfo = Singleton<NewcomerGuideActMgr>.Instance.actInfo;
                    // A reward is claimable when its state is 0 and its target is within the
                    // current points. For example, with target 300 and 320 points this sends a
                    // claim request; with 250 points it shows the detail tip instead.
                    if (actInfo.rewards[index].state == 0 && actInfo.rewards[index].target <= actInfo.points)
                    {
                        m_tipNode_GameObject.gameObject.SetActiveEx(false);
                        m_bubbleTips_GameObject.gameObject.SetActiveEx(false);
                        Singleton<NewcomerGuideActMgr>.Instance.ReqNewcomerGuideActPointReward(actInfo.rewards[index].id);
                        return;
                    }
                    m_bubbleTips_GameObject.gameObject.SetActiveEx(false);
                    tipNew.ShowItemDetail(actInfo.rewards[index].reward, item.GetPosition() + tipOffset);
                };
                pointRewardItems.Add(item);
            }

            for (int i = 0; i < m_days_GameObject.transform.childCount; i++)
            {
                DayTabItem item = new DayTabItem(m_days_GameObject.transform.GetChild(i).gameObject);
                // Days are 1-based: tab index 0 is day 1, which matches curSelectDay and
                // unlockedDay.
                int day = i + 1;
                item.SetText(string.Format("第{0}天", dayStringList[i]));
                item.Select(false);
                item.onClick = () =>
                {
                    var actInfo = Singleton<NewcomerGuideActMgr>.Instance.actInfo;
                    // A day counts as unlocked when it is at most unlockedDay; with unlockedDay 3,
                    // days 1 to 3 respond and day 4 shows the locked tip.
                    if (day <= actInfo.unlockedDay)
                    {
                        if (curSelectDay != day)
                        {
                            // curSelectDay starts at 0, so the first selection has no earlier tab
                            // to clear.
                            if (curSelectDay > 0)
                            {
                                dayTabItems[curSelectDay - 1].Select(false);
                            }
                            curSelectDay = day;
                            dayTabItems[curSelectDay - 1].Select(true);
                            // Only requests that day's tasks; the list is repainted by UpdateTask,
                            // which is registered for the task-update event.
                            Singleton<NewcomerGuideActMgr>.Instance.ReqNewcomerGuideActTaskInfo(curSelectDay);
                        }
                    }
                    else
                    {
                        GameCommon.ShowTips("未解锁");
                    }
                    // Both tips are hidden after every tab tap, whether or not the day is
                    // unlocked.
                    m_bubbleTips_GameObject.SetActiveEx(false);
                    m_tipNode_GameObject.SetActiveEx(false);
                };
                dayTabItems.Add(item);
            }

            // The component is added at runtime; UpdateTask fills it with task 0 when that task is
            // pinned.
            specialTask = m_specialTask_GameObject.AddComponent<NewPlayerBookActSpecialTaskItem>();
        }

        public void SetView()
        {
            var actInfo = Singleton<NewcomerGuideActMgr>.Instance.actInfo;
            m_ui_cur_score_Text.text = actInfo.points.ToString();
            // leftTime is compared against 86400 seconds. With 90000 left the label reads 2 days
            // (90000 / 86400 = 1, plus 1). Exactly 86400 is not greater, so it takes the countdown
            // branch.
            if (actInfo.leftTime > (60 * 60 * 24))
            {
                int day = actInfo.leftTime / (60 * 60 * 24) + 1;
                m_ui_timeout_QUICountdown.lblCountdown.text = string.Format("距结束还有{0}天", day);
            }
            else
            {
                // With a day or less remaining, the countdown runs in hours and minutes.
                m_ui_timeout_QUICountdown.Play(actInfo.leftTime, CountdownFormat.HHMM, -1, null, null, null, null, false);
            }

            // Points, slider and tabs are repainted from actInfo; the task list is not touched
            // until the first-tab tap asks for task data.
            UpdatePointRewards();
            UpdateTotalProgress();
            UpdateDayTabs();
        }

        private void UpdatePointRewards()
        {
            var actInfo = Singleton<NewcomerGuideActMgr>.Instance.actInfo;
            for (int i = 0; i < pointRewardItems.Count; i++)
            {
                // Indexes actInfo.rewards by item position, so rewards needs at least as many
                // entries as there are reward items.
                pointRewardItems[i].SetData(actInfo.rewards[i], actInfo.points);
            }
        }

        private void UpdateTotalProgress()
        {
            var actInfo = Singleton<NewcomerGuideActMgr>.Instance.actInfo;
            // Defaults to the last reward so that the search below has a fallback.
            int index = actInfo.rewards.Count - 1;
            // Finds the first reward whose target is at or above the current points. If points
            // exceed every target, index stays at the last reward and the interpolation below
            // passes 1, which the Slider clamps.
            for (int i = 0; i < actInfo.rewards.Count; i++)
            {
                if (actInfo.rewards[i].target >= actInfo.points)
                {
                    index = i;
                    break;
                }
            }

            midtext7.text = actInfo.rewards[actInfo.rewards.Count - 1].target.ToString();
            // When the points fall short, reward7's listeners are left as they were. When the
            // points are reached, its listeners are cleared before one is added, so repeated
            // refreshes do not stack claim requests.
            if (actInfo.points >= actInfo.rewards[actInfo.rewards.Count - 1].target)
            {
                reward7.RemoveAllListeners();
                reward7.AddListener(() =>
                {
                    m_tipNode_GameObject.gameObject.SetActiveEx(false);
                    m_bubbleTips_GameObject.gameObject.SetActiveEx(false);
                    Singleton<NewcomerGuideActMgr>.Instance.ReqNewcomerGuideActPointReward(actInfo.rewards[actInfo.rewards.Count - 1].id);
                });
            }

            if (index > 0)
            {
                // Interpolates linearly between two anchors. With targets 100 and 200, 150 points
                // and index 1: 0.12 + (0.275 - 0.12) * 50 / 100 = 0.1975. The float anchor term
                // keeps the long point values out of integer division.
                m_ui_Slider.value = sliderNode[index - 1] + (sliderNode[index] - sliderNode[index - 1]) * (actInfo.points - actInfo.rewards[index - 1].target) / (actInfo.rewards[index].target - actInfo.rewards[index - 1].target);
            }
            else
            {
                // Below the first target the bar fills proportionally up to the first anchor, for
                // example 50 of 100 points gives 0.12 * 0.5 = 0.06. A first target of zero would
                // divide by zero.
                m_ui_Slider.value = sliderNode[0] * actInfo.points / actInfo.rewards[0].target;
            }
        }
        
        private void UpdateDayTabs()
        {
            var actInfo = Singleton<NewcomerGuideActMgr>.Instance.actInfo;
            for (int i = 0; i < dayTabItems.Count; i++)
            {
                // redPointDays holds 1-based day numbers, so tab i checks for i + 1; a null list
                // means no tab has a red point.
                bool red = actInfo.redPointDays == null ? false : actInfo.redPointDays.Contains(i + 1);
                // Tabs with index below unlockedDay are unlocked; with unlockedDay 2, tabs 0 and 1
                // are open and the rest show the lock.
                if (i < actInfo.unlockedDay)
                {
                    dayTabItems[i].SetData(true, red);
                }
                else
                {
                    dayTabItems[i].SetData(false, red);
                }
            }
        }

        private void UpdateTask()
        {
            var taskInfo = Singleton<NewcomerGuideActMgr>.Instance.taskInfo;
            for (int i = 0; i < dayTabItems.Count; i++)
            {
                // Task data carries its own red-point days, which replace those set from actInfo
                // in UpdateDayTabs.
                bool red = taskInfo.redPointDays == null ? false : taskInfo.redPointDays.Contains(i + 1);
                dayTabItems[i].SetRedPoint(red);
            }

            // Only the first task is checked for being pinned; an empty or null task list counts
            // as not pinned.
            int pinned = (taskInfo.tasks != null && taskInfo.tasks.Count > 0) ? taskInfo.tasks[0].pinned : 0;
            if (pinned > 0)
            {
                m_specialTask_GameObject.SetActiveEx(true);
                // A pinned first task is shown in the separate special item, and the scroller is
                // moved down and made shorter to leave room for it.
                specialTask.SetData(0);
                (m_lisTask_EnhancedScroller.transform as RectTransform).anchoredPosition = new Vector2(165, -165);
                (m_lisTask_EnhancedScroller.transform as RectTransform).sizeDelta = new Vector2(750, 317.99f);
            }
            else
            {
                m_specialTask_GameObject.SetActiveEx(false);
                (m_lisTask_EnhancedScroller.transform as RectTransform).anchoredPosition = new Vector2(155, -118);
                (m_lisTask_EnhancedScroller.transform as RectTransform).sizeDelta = new Vector2(750, 437.19f);
            }

            // The delegate is installed on the first task update; later updates repaint through
            // the branches below.
            if (m_lisTask_EnhancedScroller.Delegate == null)
            {
                m_lisTask_EnhancedScroller.Delegate = this;
            }
            else
            {
                // After a points change, the visible cells are refreshed in place and the flag is
                // reset; otherwise, such as after a day switch, the whole list is reloaded.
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

        private void OnPointReward(int rewardId)
        {
            // rewardId is used directly as an index into pointRewardItems, and ids above 5 are
            // ignored, so only items 0 to 5 are updated here.
            if (rewardId > 5)
            {
                return; // 屏蔽max奖励
            }
            // The item's light is switched off and the claimed marker is shown straight away,
            // without a full SetData repaint.
            pointRewardItems[rewardId].SetLight(false);
            pointRewardItems[rewardId].SetClaimed(true);
        }

        private void OnFlyScoreEnd()
        {
            // 刷新当前积分
            m_ui_cur_score_Text.text = Singleton<NewcomerGuideActMgr>.Instance.actInfo.points.ToString();
            // 刷新积分奖励
            UpdatePointRewards();
            // 刷新积分进度条
            UpdateTotalProgress();
            // 刷新任务list
            refreshTask = true;
            // The flag is set before the request, so the UpdateTask that follows for the current
            // day refreshes cells instead of reloading the list.
            Singleton<NewcomerGuideActMgr>.Instance.ReqNewcomerGuideActTaskInfo(curSelectDay);
        }

        /// <summary>
        /// Repaints the score, rewards and slider, and sets refreshTask without requesting tasks,
        /// so the flag waits for the next UpdateTask.
        /// </summary>
        private void UpdateCurScore(object obj)
        {
            m_ui_cur_score_Text.text = Singleton<NewcomerGuideActMgr>.Instance.actInfo.points.ToString();
            // 刷新积分奖励
            UpdatePointRewards();
            // 刷新积分进度条
            UpdateTotalProgress();
            // 刷新任务list
            refreshTask = true;
        }

        private void OnRewardClicked(object obj)
        {
            // The event payload is cast to the task item's EventData, so a payload of any other
            // type gives null and the next line throws.
            var data = obj as NewPlayerActTaskItem.EventData;
            tip.SetData(data.itemId, data.pos, data.itemPic, data.count);
            m_bubbleTips_GameObject.SetActiveEx(true);
            m_tipNode_GameObject.SetActiveEx(false);
        }

        private void OnbtnCloseClicked()
        {
            // The window is closed first, then a close event is sent on EventCenter and the
            // red-point state request goes out.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<NewPlayerBookLiuMangXingView>();
            // 窗口关闭埋点
            EventCenter.Instance.SendEvent(QuickEvent.AIHELPAS_WINDOWS_CLOSE);
            // 刷新红点
            MonoSingleton<RedPointMgr>.Instance.SendRedPointHallQueryRedPointStateReqMsg();
        }

        private void LoadRole(string roleId)
        {
            // Once the role has loaded, the callback resets the canvas sort order, sizes and
            // straightens the role and enables the parent's event dispatcher.
            GameCommon.LoadRole2D(m_rolePos_GameObject.transform, roleId, (obj) =>
            {
                gameObject.GetComponent<UICanvas>().ResetOrderArrayAfterInitView();
                // The loaded role is scaled by 210 on every axis and its rotation is reset to
                // zero.
                obj.transform.localScale = new Vector3(210, 210, 210);
                obj.transform.localEulerAngles = new Vector3(0, 0, 0);
                m_rolePos_GameObject.transform.parent.GetComponent<ParentEventDispatcher>().enabled = true;
            }, false, true, true);
        }

        /// <summary>
        /// Wraps one reward slot: it binds the slot's widgets, repaints them from a reward and the
        /// current points, and forwards taps to onClick.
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

            public PointRewardItem(GameObject obj)
            {
                resGo = obj;

                // The fields are bound in the order their entries are read after Reset, so this
                // sequence must match the slot's component list.
                UIRuntimeComponents components = obj.GetComponent<UIRuntimeComponents>();
                components.Reset();
                btnBg = components.CurrentObject() as UISoundButton;
                btnBg.AddListener(OnbtnBgClicked, true);
                objLight = components.CurrentObject() as GameObject;
                icon = components.CurrentObject() as Image;
                rewardNum = components.CurrentObject() as Text;
                lightRewardNum = components.CurrentObject() as Text;
                got = components.CurrentObject() as GameObject;
                grey = components.CurrentObject() as GameObject;
                lockObj = components.CurrentObject() as GameObject;
                onObj = components.CurrentObject() as GameObject;
                offObj = components.CurrentObject() as GameObject;
                lightValueNum = components.CurrentObject() as Text;
                // The icon starts transparent; SetData then loads the reward's image into it.
                icon.color = Color.clear;
            }

            public void SetData(NewcomerGuideActReward reward, long curPoint)
            {
                this.reward = reward;
                this.curPoint = curPoint;

                rewardNum.text = reward.display;
                GameCommon.LoadImageByItemId(icon, "item", reward.reward.itemId, "imagePath", null, ImageSizeType.NativeSizeScale);

                // The light shows only for a reached reward whose state is 0, the same test the
                // view uses to decide whether a tap sends a claim.
                objLight.SetActiveEx(reward.state == 0 && reward.target <= curPoint);

                // With target 300 and 250 points, grey, lock and off are shown and on is hidden;
                // at 300 points or more this flips.
                grey.SetActiveEx(reward.target > curPoint);
                lockObj.SetActiveEx(reward.target > curPoint);
                offObj.SetActiveEx(reward.target > curPoint);
                onObj.SetActiveEx(reward.target <= curPoint);
                lightValueNum.text = reward.target.ToString();
                // The claimed marker follows state 1 alone, whatever the points are.
                got.SetActiveEx(reward.state == 1);

                // 按品质加载框背景
                GameCommon.LoadItemQualityBgByItemId(btnBg.GetComponent<Image>(), reward.reward.itemId, reward.reward.count);
                // The amount text is built from the reward's item id and count through GameCommon.
                GameCommon.SetItemCountByItemId(lightRewardNum, reward.reward.itemId, reward.reward.count);
            }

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
        /// Wraps one day tab: selected and unselected halves share one label, and there is a lock
        /// and a red point.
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

            public DayTabItem(GameObject obj)
            {
                resGo = obj;

                // The button sits on the tab root itself, while the other widgets come from the
                // component list in order.
                btnTab = obj.GetComponent<UISoundButton>();
                btnTab.AddListener(OnbtnTabClicked, true);

                UIRuntimeComponents components = obj.GetComponent<UIRuntimeComponents>();
                components.Reset();
                objSelect = components.CurrentObject() as GameObject;
                selectTxt = components.CurrentObject() as Text;
                objUnselect = components.CurrentObject() as GameObject;
                unselectTxt = components.CurrentObject() as Text;
                redPoint = components.CurrentObject() as GameObject;
                objSuo = components.CurrentObject() as GameObject;
            }

            public void SetData(bool unlocked, bool hasRed)
            {
                this.unlocked = unlocked;
                // The lock marker is shown exactly when the day is not unlocked.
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
            /// Exactly one of the selected and unselected halves is active at a time.
            /// </summary>
            public void Select(bool select)
            {
                objSelect.SetActiveEx(select);
                objUnselect.SetActiveEx(!select);
            }

            public void SetText(string txt)
            {
                selectTxt.text = txt;
                unselectTxt.text = txt;
            }
        }

        /// <summary>
        /// Popup showing an item's icon, quality frame, name and description, filled when a task
        /// item's reward is tapped.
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

                UIRuntimeComponents components = obj.GetComponent<UIRuntimeComponents>();
                components.Reset();
                imgBg = components.CurrentObject() as Image;
                imgIcon = components.CurrentObject() as Image;
                txtName = components.CurrentObject() as Text;
                txtDesc = components.CurrentObject() as Text;
            }

            public void SetData(string itemId, Vector3 pos, string pic, long count)
            {
                // This one item id loads its icon from the given pic path; every other id loads
                // the icon through the item table.
                if (itemId.Equals("newcomerGuide:exp"))
                {
                    GameCommon.LoadImage(imgIcon, pic);
                }
                else
                {
                    GameCommon.LoadImageByItemId(imgIcon, "item", itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
                }

                // 按品质加载框背景
                GameCommon.LoadItemQualityBgByItemId(imgBg, itemId, count);

                BaseConfigItem config;
                // Name and description are overwritten only if the item table has them, so a
                // missing entry leaves the previous item's text in place.
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out config, itemId))
                {
                    string name;
                    if (config.TryGetString(out name, "name"))
                    {
                        txtName.text = name;
                    }
                    string desc;
                    if (config.TryGetString(out desc, "desc"))
                    {
                        txtDesc.text = desc;
                    }
                }

                // pos is applied as a world position, so the popup moves to the point the event
                // reported.
                resGo.transform.position = pos;
            }
        }

        /// <summary>
        /// Detail popup for point rewards; it is a MonoBehaviour so that it can run the looping
        /// effect coroutine.
        /// </summary>
        public class TipNode : MonoBehaviour
        {
            private GameObject uiRoot;
            private URLRawImage tipPic;
            private Text tipName;
            private Text tipDesc;
            private Text tip_txt_inPic;

            public void Init(GameObject root)
            {
                uiRoot = root;

                UIRuntimeComponents components = gameObject.GetComponent<UIRuntimeComponents>();
                components.Reset();
                tipPic = components.CurrentObject() as URLRawImage;
                tipName = components.CurrentObject() as Text;
                tipDesc = components.CurrentObject() as Text;
                tip_txt_inPic = components.CurrentObject() as Text;
            }

            public void ShowItemDetail(NewcomerGuideActRewardItem rewardItem, Vector3 pos)
            {
                // Stops any effect loop from a previously shown item before showing the new one.
                StopAllCoroutines();
                tipPic.transform.localScale = Vector3.one;
                transform.position = pos;
                // Tab id 1 opens a separate window for the item, and this popup is hidden instead
                // of shown.
                if (rewardItem.tabId == 1)//卡包
                {
                    MonoSingleton<CumulativeRechargeMgr>.Instance.tableItemId = rewardItem.itemId;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICumulativeRechargeTableShowView>();
                    gameObject.SetActiveEx(false);
                    return;
                }
                gameObject.SetActiveEx(true);
                var parent = tipPic.transform;
                GameCommon.DestroyAllChild(parent);
                tipPic.ClearImgUrl();

                var itemId = rewardItem.itemId;
                string prefabPath;
                //itemid在配置文件item中配置如果有预制体 优先加载预制体
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out prefabPath, itemId, "prefabPath")
                    && rewardItem.tabId != 13)
                {
                    // The prefab path is used unless tabId is 13. Fallbacks run in order: prefab,
                    // then the table's imagePath, then the reward's own pic.
                    tipPic.gameObject.SetActiveEx(true);
                    GameCommon.LoadPrefab(parent, prefabPath, (go) =>
                    {
                        var uiCanvas = uiRoot.GetComponentInParent<UICanvas>();
                        if (uiCanvas != null)
                        {
                            uiCanvas.ResetOrderArrayAfterInitView();
                        }

                        // For tab 9, the child effect at this path is switched off and then pulsed
                        // by LoopPlayEffect; the lookup expects that child to exist in the prefab.
                        if (rewardItem.tabId == 9)
                        {
                            Transform particle = go.transform.Find("xia_baozha/BG_an");
                            particle.gameObject.SetActiveEx(false); //因为土豪大界面里面没有关闭 临时处理下
                            StartCoroutine(LoopPlayEffect(particle.gameObject));
                        }
                    });
                }
                else
                {
                    tipPic.gameObject.SetActiveEx(true);
                    string imagePath;
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out imagePath, itemId, "imagePath"))
                    {
                        GameCommon.LoadRawImage(tipPic.GetComponent<RawImage>(), imagePath, ImageSizeType.NativeSizeScale);
                    }
                    else
                    {
                        tipPic.ImgUrl = rewardItem.pic;
                        tipPic.imgSizeType = ImageSizeType.NativeSize;
                    }
                }

                string noUnitName;
                // The table's noUnitName takes priority over the reward's displayName, and the
                // table's desc takes priority over the reward's desc.
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out noUnitName, itemId, "noUnitName"))
                {
                    tipName.text = noUnitName;
                }
                else
                {
                    tipName.text = rewardItem.displayName;
                }

                string desc;
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out desc, itemId, "desc"))
                {
                    tipDesc.text = desc;
                }
                else
                {
                    tipDesc.text = rewardItem.desc;
                }

                // Tab ids 4 and 2 get fixed overlay text coloured with textColor, along with a
                // position and font size; other tabs clear the overlay.
                if (rewardItem.tabId == 4)//气泡机器人
                {
                    tip_txt_inPic.text = "<color=" + rewardItem.textColor + ">哈喽</color>";
                    tip_txt_inPic.transform.localPosition = new Vector2(0, 0f);
                    tip_txt_inPic.fontSize = 50;
                }
                else if (rewardItem.tabId == 2)//宝箱
                {
                    tip_txt_inPic.text = "<color=" + rewardItem.textColor + ">08</color>";
                    tip_txt_inPic.transform.localPosition = new Vector2(0, -2f);
                    tip_txt_inPic.fontSize = 56;
                }
                else
                {
                    tip_txt_inPic.text = "";
                }

                // Tab-9 images are drawn at 60% scale; every other tab resets to full scale.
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
            /// Keeps the effect on for two seconds, then switches it off and starts a new run,
            /// which switches it straight back on, so the effect restarts every two seconds. The
            /// chain ends when StopAllCoroutines runs or the popup's GameObject is deactivated.
            /// </summary>
            private IEnumerator LoopPlayEffect(GameObject effect)
            {
                effect.SetActiveEx(true);
                yield return new WaitForSeconds(2.0f);
                effect.SetActiveEx(false);
                StartCoroutine(LoopPlayEffect(effect));
            }
        }
        #endregion
        #region ScrollView

        #region  EnhancedScroller 后台滑动

        /// <summary>
        /// 返回大小
        /// </summary>
        /// <param name="scroller"></param>
        /// <param name="dataIndex"></param>
        /// <returns></returns>
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every cell has the template's height, whatever its data index.
            return (m_taskItem_NewPlayerActTaskItem.transform as RectTransform).sizeDelta.y;
        }

        /// <summary>
        /// 如何加载一个cell视图，用 dataIndex 我们可以看到我们正在加载哪个数据。 
        /// 我们只需要实例化视图，设置游戏对象, 然后传入数据，EnhancedScroller类型的PrefabControllerBase来处理渲染。
        /// </summary>
        /// <param name="scroller"></param>
        /// <param name="dataIndex"></param>
        /// <param name="cellIndex"></param>
        /// <returns></returns>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // A cell is taken from the scroller's recycled copies of the template, activated and
            // given the raw dataIndex.
            NewPlayerActTaskItem cellView = scroller.GetCellView(m_taskItem_NewPlayerActTaskItem) as NewPlayerActTaskItem;
            cellView.gameObject.SetActiveEx(true);
            cellView.SetData(dataIndex);

            return cellView;
        }

        /// <summary>
        /// 让scroller知道一共是多少个显示的cell
        /// </summary>
        /// <param name="scroller"></param>
        /// <returns></returns>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // With no task data or task list, the scroller shows no cells.
            var taskInfo = Singleton<NewcomerGuideActMgr>.Instance.taskInfo;
            if (taskInfo == null || taskInfo.tasks == null)
            {
                return 0;
            }
            int pinned = taskInfo.tasks.Count > 0 ? taskInfo.tasks[0].pinned : 0;
            if (pinned > 0)
            {
                // A pinned first task is shown outside the list, so five tasks with the first
                // pinned give four cells.
                return taskInfo.tasks.Count - 1;
            }
            return taskInfo.tasks.Count;
        }
        #endregion
        
        #endregion
    }
}

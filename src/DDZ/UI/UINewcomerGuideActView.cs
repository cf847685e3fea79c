/*
 * Drives a newcomer activity window. It shows a points total with a segmented progress slider,
 * claimable milestone rewards, a row of day tabs and a scrolling task list for the selected day.
 * It reads its data from the NewcomerGuideActMgr singleton's actInfo and taskInfo, and sends claim
 * and task requests back through the same manager. InitUi, called from initView, binds the nodes.
 * Awake relies on those fields to build the helper items and their click handlers, and OnEnable
 * fills the view and selects day one. UpdateTask runs on the task-update event, lays out the
 * pinned special task and feeds the EnhancedScroller through the delegate methods near the end.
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
    /// Implements IEnhancedScrollerDelegate, so the task scroller pulls its cell count, cell sizes
    /// and cell views from this class.
    /// </summary>
    public class UINewcomerGuideActView : UIAniBaseView, IEnhancedScrollerDelegate
    {
        GameObject mask;
        UISoundButton btnClose;
        GameObject rolePos;
        QUICountdown leftTime;
        Text txtScore;
        Slider totalProgress;
        GameObject iconScore;
        GameObject pointReward;
        EnhancedScroller lisTask;
        NewcomerGuideActTaskItem taskItem; 
        GameObject dayTab;
        GameObject bubbleTips;
        GameObject tipNode;
        GameObject objSpecialTask;
        /// <summary>
        /// Holds one wrapper per child of pointReward, in child order, and slot i is paired with
        /// actInfo.rewards[i].
        /// </summary>
        List<PointRewardItem> pointRewardItems = new List<PointRewardItem>();
        List<DayTabItem> dayTabItems = new List<DayTabItem>();

        /// <summary>
        /// Holds the selected day, counted from 1; 0 means none is selected yet, so
        /// dayTabItems[curSelectDay - 1] is only touched when the value is above 0.
        /// </summary>
        int curSelectDay;
        /// <summary>
        /// Holds the slider positions of the reward milestones by reward index; UpdateTotalProgress
        /// interpolates between neighbouring entries, so it expects no more rewards than entries.
        /// </summary>
        float[] sliderNode = new float[7]{ 0.12f, 0.275f, 0.423f, 0.571f, 0.725f, 0.87f, 1f};
        /// <summary>
        /// Is added to a reward slot's world position to place the detail panel; it is zero here,
        /// so the panel sits on the slot.
        /// </summary>
        Vector3 tipOffset = new Vector3(0, 0, 0);
        BubbleTips tip;
        TipNode tipNew;
        /// <summary>
        /// Is set by OnFlyScoreEnd so that the next UpdateTask refreshes the visible cells instead
        /// of reloading the whole list.
        /// </summary>
        bool refreshTask;
        NewcomerGuideActSpecialTaskItem specialTask;

        public override void initView()
        {
            base.initView();

            InitUi();
        }
    //          +-----------------+---------------------------------+
    // | UI节点名        | UI节点类型                         |
    // +-----------------+---------------------------------+
    // | mask           | GameObject                      |
    // | btnClose       | UISoundButton                   |
    // | rolePos        | GameObject                      |
    // | leftTime       | QUICountdown                    |
    // | txtScore       | Text                            |
    // | totalProgress  | Slider                          |
    // | iconScore      | GameObject                      |
    // | pointReward    | GameObject                      |
    // | lisTask        | EnhancedScroller                |
    // | taskItem       | NewcomerGuideActTaskItem        |
    // | dayTab         | GameObject                      |
    // | bubbleTips     | GameObject                      |
    // | tipNode        | GameObject                      |
    // | objSpecialTask | GameObject                      |
    // +-----------------+---------------------------------+

    public void InitUi()
    {
        // CurrentObject hands back the registered nodes one after another, so Reset rewinds the
        // cursor and the assignments below must follow the prefab's registration order; reordering
        // them binds the wrong objects.
        UIRuntimeComponents runtime = gameObject.GetComponent<UIRuntimeComponents>();
        runtime.Reset();


						mask							=	runtime.CurrentObject() as GameObject;
						btnClose						=	runtime.CurrentObject() as UISoundButton;
						rolePos							=	runtime.CurrentObject() as GameObject;
						leftTime						=	runtime.CurrentObject() as QUICountdown;
						txtScore						=	runtime.CurrentObject() as Text;
						totalProgress					=	runtime.CurrentObject() as Slider;
						iconScore						=	runtime.CurrentObject() as GameObject;
						pointReward						=	runtime.CurrentObject() as GameObject;
						lisTask							=	runtime.CurrentObject() as EnhancedScroller;
						taskItem						=	runtime.CurrentObject() as NewcomerGuideActTaskItem;
						dayTab							=	runtime.CurrentObject() as GameObject;
						bubbleTips						=	runtime.CurrentObject() as GameObject;
						tipNode							=	runtime.CurrentObject() as GameObject;
						objSpecialTask					=	runtime.CurrentObject() as GameObject;
    
    }

    protected override void Awake()
    {
        base.Awake();
        btnClose.AddListener(OnbtnCloseClicked);
        leftTime.InitUI("", "", 3);
        leftTime.SetLeftAndRightStr("距结束还有", "", "...");
        // Clicking the mask or pressing on the task list dismisses both tip popups.
        EventTriggerListener.GetListener(mask).onPointerClick += delegate (GameObject _go, PointerEventData _e)
        {
            bubbleTips.SetActiveEx(false);
            tipNode.SetActiveEx(false);
        };
        EventTriggerListener.GetListener(lisTask.gameObject).onPointerDown += delegate (GameObject _go, PointerEventData _e)
        {
            bubbleTips.SetActiveEx(false);
            tipNode.SetActiveEx(false);
        };
        tip = new BubbleTips(bubbleTips);
        tipNew = tipNode.AddComponent<TipNode>();
        tipNew.Init(gameObject);
        for (int i = 0; i < pointReward.transform.childCount; i++)
        {
            PointRewardItem item = new PointRewardItem(pointReward.transform.GetChild(i).gameObject);
            // Copies i so that each closure captures its own slot index rather than the loop
            // variable's final value.
            int index = i;
            item.onClick = () =>
            {
                var info = Singleton<NewcomerGuideActMgr>.Instance.actInfo;
                // A reward is claimable when it is unclaimed (state 0) and its target is reached;
                // for example, target 50 with 60 points sends a claim request, while anything else
                // is previewed in the detail panel at the slot.
                if (info.rewards[index].state == 0 && info.rewards[index].target <= info.points)
                {
                    tipNode.SetActiveEx(false);
                    bubbleTips.SetActiveEx(false);
                    Singleton<NewcomerGuideActMgr>.Instance.ReqNewcomerGuideActPointReward(info.rewards[index].id);
                }
                else
                {
                    bubbleTips.SetActiveEx(false);
                    tipNew.ShowItemDetail(info.rewards[index].reward, item.GetPosition() + tipOffset);
                }
            };
            pointRewardItems.Add(item);
        }
        for (int i = 0; i < dayTab.transform.childCount; i++)
        {
            DayTabItem item = new DayTabItem(dayTab.transform.GetChild(i).gameObject);
            // Days are counted from 1 while the list index starts at 0, so tab i is day i + 1.
            int day = i + 1;
            item.SetText($"第 <size=40>{day}</size> 天");
            item.Select(false);
            item.onClick = () =>
            {
                var info = Singleton<NewcomerGuideActMgr>.Instance.actInfo;
                // A locked day only shows a tip, and clicking the day that is already selected
                // does nothing, so no repeat request is sent.
                if (day <= info.unlockedDay)
                {
                    if (curSelectDay != day)
                    {
                        if (curSelectDay > 0)
                        {
                            dayTabItems[curSelectDay - 1].Select(false);
                        }                        
                        curSelectDay = day;
                        dayTabItems[curSelectDay - 1].Select(true);
                        // The list itself is only redrawn in UpdateTask, when the task-update
                        // event arrives.
                        Singleton<NewcomerGuideActMgr>.Instance.ReqNewcomerGuideActTaskInfo(curSelectDay);
                    }
                }
                else
                {
                    GameCommon.ShowTips("未解锁");
                }
                bubbleTips.SetActiveEx(false);
                tipNode.SetActiveEx(false);
            };
            dayTabItems.Add(item);
        }
        specialTask = objSpecialTask.AddComponent<NewcomerGuideActSpecialTaskItem>();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        SetView();
        // Simulates a click on the first tab; because curSelectDay keeps its value across enables,
        // this requests day one's tasks only when another day, or none, was selected and day one
        // is unlocked.
        dayTabItems[0].onClick?.Invoke();
        LoadRole("item:17066");
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// Pairs with OnRemoveListener; every handler registered here is unregistered there with the
    /// same delegate.
    /// </summary>
    public override void OnAddListener()
    {
        EventCenter.Instance.Register(UIEventType.UI_NEWCOMERGUIDEACT_UPDATETASK, UpdateTask);
        EventCenter.Instance.Register(UIEventType.UI_NEWCOMERGUIDEACT_ONPOINTREWARD, OnPointReward);
        EventCenter.Instance.Register(UIEventType.UI_NEWCOMERGUIDEACT_ONFLYSCOREEND, OnFlyScoreEnd);
        EventCenter.Instance.Register(UIEventType.UI_NEWCOMERGUIDEACT_ONREWARDCLICKED, OnRewardClicked);
    }

    public override void OnRemoveListener()
    {
        EventCenter.Instance.Unregister(UIEventType.UI_NEWCOMERGUIDEACT_UPDATETASK, UpdateTask);
        EventCenter.Instance.Unregister(UIEventType.UI_NEWCOMERGUIDEACT_ONPOINTREWARD, OnPointReward);
        EventCenter.Instance.Unregister(UIEventType.UI_NEWCOMERGUIDEACT_ONFLYSCOREEND, OnFlyScoreEnd);
        EventCenter.Instance.Unregister(UIEventType.UI_NEWCOMERGUIDEACT_ONREWARDCLICKED, OnRewardClicked);
    }

    void SetView()
    {
        // Refreshes everything derived from actInfo: the score, the remaining time, the
        // milestones, the progress and the tab states; the task list is handled separately in
        // UpdateTask.
        var info = Singleton<NewcomerGuideActMgr>.Instance.actInfo;

        txtScore.text = info.points.ToString();

        // leftTime is in seconds. Above one day it shows a day count computed by integer division
        // plus one, so 90000 gives 1 + 1 = 2 days; a day or less runs a live hours-and-minutes
        // countdown.
        if (info.leftTime > 86400)
        {
            int left = info.leftTime / 86400 + 1;
            leftTime.lblCountdown.text = string.Format("距结束还有{0}天", left);
        }
        else
        {
            leftTime.Play(info.leftTime, CountdownFormat.HHMM);
        }

        UpdatePointRewards();
        UpdateTotalProgress();
        UpdateDayTabs();
    }

    void UpdatePointRewards()
    {
        var info = Singleton<NewcomerGuideActMgr>.Instance.actInfo;
        // Expects rewards to hold at least as many entries as there are slots.
        for (int i = 0; i < pointRewardItems.Count; i++)
        {
            pointRewardItems[i].SetData(info.rewards[i], info.points);
        }
    }

    void UpdateTotalProgress()
    {
        var info = Singleton<NewcomerGuideActMgr>.Instance.actInfo;
        // Finds the first milestone whose target is at or above the current points; the segment
        // between that milestone and the one before it is used.
        int index = 0;
        for (int i = 0; i < info.rewards.Count; i++)
        {
            if (info.rewards[i].target >= info.points)
            {
                index = i;
                break;
            }
        }
        if (index > 0)
        {
            // Interpolates linearly inside the segment. For example, targets 10 and 30 with 20
            // points give index 1 and 0.12 + (0.275 - 0.12) * 10 / 20 = 0.1975, while exactly 30
            // points gives 0.275.
            totalProgress.value = (float)(sliderNode[index - 1] + (sliderNode[index] - sliderNode[index - 1]) * (info.points - info.rewards[index - 1].target) / (info.rewards[index].target - info.rewards[index - 1].target));
        }
        else
        {
            // Index 0 covers points up to the first target, scaled from 0 to sliderNode[0]; it
            // also covers the case where no target reaches the points, because index then stays 0.
            totalProgress.value = (float)(sliderNode[0] * info.points / info.rewards[0].target);
        }
    }

    void UpdateDayTabs()
    {
        var info = Singleton<NewcomerGuideActMgr>.Instance.actInfo;
        for (int i = 0; i < dayTabItems.Count; i++)
        {
            // redPointDays holds days counted from 1, hence i + 1, and a null list means no red
            // dots.
            bool hasRed = info.redPointDays != null && info.redPointDays.Contains(i + 1);
            // unlockedDay is a count of days, so a value of 3 unlocks tabs 0 to 2.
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

    void UpdateTask()
    {
        // Reads taskInfo rather than actInfo; its own redPointDays overwrite the tab dots set by
        // UpdateDayTabs.
        var info = Singleton<NewcomerGuideActMgr>.Instance.taskInfo;
        for (int i = 0; i < dayTabItems.Count; i++)
        {
            bool hasRed = info.redPointDays != null && info.redPointDays.Contains(i + 1);
            dayTabItems[i].SetRedPoint(hasRed);
        }
        // A first task with pinned above 0 goes to the separate special-task node, and the list is
        // moved and shrunk to make room; GetNumberOfCells leaves that task out of the count.
        if ((info.tasks != null && info.tasks.Count > 0 ? info.tasks[0].pinned : 0) > 0)
        {
            objSpecialTask.SetActiveEx(true);
            specialTask.SetData(0);
            (lisTask.transform as RectTransform).anchoredPosition = new Vector2(103.2583f, -159f);
            (lisTask.transform as RectTransform).sizeDelta = new Vector2(750, 317.99f);
        }
        else
        {
            objSpecialTask.SetActiveEx(false);
            (lisTask.transform as RectTransform).anchoredPosition = new Vector2(103.2583f, -99.40405f);
            (lisTask.transform as RectTransform).sizeDelta = new Vector2(750, 437.19f);
        }
        // The first call only attaches this view as the delegate. Later calls either refresh the
        // visible cells (after a score fly-in) or reload all data, and refreshTask is cleared once
        // it has been used.
        if (lisTask.Delegate == null)
        {
            this.lisTask.Delegate = this;
        }
        else if (refreshTask)
        {
            this.lisTask.RefreshActiveCellViews();
            refreshTask = false;
        }
        else
        {
            this.lisTask.ReloadData();
        }
    }

    void OnPointReward(int rewardId)
    {
        // rewardId is used directly as the slot index, so it is read as a position in
        // pointRewardItems.
        pointRewardItems[rewardId].SetLight(false);
        pointRewardItems[rewardId].SetClaimed(true);
    }

    void OnFlyScoreEnd()
    {
        // Runs after the score animation: it redraws the score-dependent parts, then requests the
        // selected day's tasks with refreshTask set, so that update refreshes cells in place.
        txtScore.text = Singleton<NewcomerGuideActMgr>.Instance.actInfo.points.ToString();
        UpdatePointRewards();
        UpdateTotalProgress();
        refreshTask = true;
        Singleton<NewcomerGuideActMgr>.Instance.ReqNewcomerGuideActTaskInfo(curSelectDay);
    }

    void OnRewardClicked(object obj)
    {
        // Expects a NewcomerGuideActTaskItem.EventData carrying the item id and a world position.
        var evtData = obj as NewcomerGuideActTaskItem.EventData;
        tip.SetData(evtData.itemId, evtData.pos);
        bubbleTips.SetActiveEx(true);
        // Keeps only one popup visible at a time: the bubble for task rewards or the detail panel
        // for milestone rewards.
        tipNode.SetActiveEx(false);
    }

    void OnbtnCloseClicked()
    {
        // After closing, it notifies listeners that a pushed window closed and asks the red-point
        // manager for fresh hall states.
        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UINewcomerGuideActView>();
        EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
        MonoSingleton<RedPointMgr>.Instance.SendRedPointHallQueryRedPointStateReqMsg();
    }

    void LoadRole(string roleId)
    {
        // The callback runs once the role is loaded under rolePos; it resets the canvas sort
        // order, scales the role by 210 and turns it 180 degrees about Y.
        GameCommon.LoadRole2D(rolePos.transform, roleId, (obj) =>
        {
            gameObject.GetComponent<UICanvas>().ResetOrderArrayAfterInitView();
            obj.transform.localScale = new Vector3(210, 210, 210);
            obj.transform.localEulerAngles = new Vector3(0, 180, 0);
        });
    }

    #region EnhancedScroller
    /// <summary>
    /// Returns 0 until taskInfo and its tasks exist; with a pinned first task the count is one
    /// less, so 5 tasks give 4 cells.
    /// </summary>
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        var info = Singleton<NewcomerGuideActMgr>.Instance.taskInfo;
        if (info != null && info.tasks != null)
        {
            if ((info.tasks.Count > 0 ? info.tasks[0].pinned : 0) > 0)
            {
                return info.tasks.Count - 1;
            }
            else
            {
                return info.tasks.Count;
            }
        }
        return 0;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Gives every cell the template item's height.
        return (this.taskItem.transform as RectTransform).sizeDelta.y;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // Gets a cell built from the taskItem template, and the cell resolves its own task from
        // dataIndex.
        var cell = scroller.GetCellView(taskItem) as NewcomerGuideActTaskItem;
        cell.gameObject.SetActiveEx(true);
        cell.SetData(dataIndex);
        return cell;
    }
    #endregion

    /// <summary>
    /// Wraps one milestone slot; the view sets onClick, and the slot's background button fires it.
    /// </summary>
    public class PointRewardItem
    {
        public Action onClick;
        GameObject resGo;
        UISoundButton btnBg;//背景
        DDZMirrorImage imgBg;
        GameObject objLight;
        Image icon;
        Text rewardNum, lightRewardNum;
        GameObject objValue;
        Text valueNum, lightValueNum;
        GameObject objLightValue;
        GameObject got;

        NewcomerGuideActReward reward;
        long curPoint;

        public PointRewardItem(GameObject obj)
        {
            resGo = obj;

            UIRuntimeComponents runtime = obj.GetComponent<UIRuntimeComponents>();
            runtime.Reset();
            btnBg = runtime.CurrentObject() as UISoundButton;
            btnBg.AddListener(OnbtnBgClicked);
            imgBg = runtime.CurrentObject() as DDZMirrorImage;
            objLight = runtime.CurrentObject() as GameObject;
            icon = runtime.CurrentObject() as Image;
            rewardNum = runtime.CurrentObject() as Text;
            lightRewardNum = runtime.CurrentObject() as Text;
            objValue = runtime.CurrentObject() as GameObject;
            valueNum = runtime.CurrentObject() as Text;
            objLightValue = runtime.CurrentObject() as GameObject;
            lightValueNum = runtime.CurrentObject() as Text;
            got = runtime.CurrentObject() as GameObject;
            icon.color = Color.clear;
        }

        /// <summary>
        /// A slot glows only when it is claimable (state 0 and target reached). It shows the plain
        /// or the highlighted target number depending on whether the target is reached, and the
        /// claimed mark when state is 1. For example, target 100 with 80 points shows the plain
        /// number and no glow.
        /// </summary>
        public void SetData(NewcomerGuideActReward reward, long curPoint)
        {
            this.reward = reward;
            this.curPoint = curPoint;
            rewardNum.text = reward.display;
            GameCommon.LoadImageByItemId(icon, "item",reward.reward.itemId);
            objLight.SetActiveEx(reward.state == 0 && reward.target <= curPoint);
            objValue.SetActiveEx(reward.target > curPoint);
            objLightValue.SetActiveEx(reward.target <= curPoint);
            valueNum.text = reward.target.ToString();
            lightValueNum.text = reward.target.ToString();
            got.SetActiveEx(reward.state == 1);
        }

        /// <summary>
        /// Used with SetClaimed by OnPointReward to mark a slot as claimed before fresh data
        /// arrives.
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

        void OnbtnBgClicked()
        {
            onClick?.Invoke();            
        }
    }

    /// <summary>
    /// Wraps one day tab: the button sits on the root, and the child nodes are bound through
    /// UIRuntimeComponents in a fixed order.
    /// </summary>
    public class DayTabItem
    {
        public Action onClick;
        GameObject resGo;
        UISoundButton btnTab;
        GameObject objSelect;
        Text selectTxt;
        GameObject objUnselect;
        Text unselectTxt;
        GameObject objSuo;
        GameObject redPoint;
        bool unlocked;

        public DayTabItem(GameObject obj)
        {
            resGo = obj;
            btnTab = obj.GetComponent<UISoundButton>();
            btnTab.AddListener(OnbtnTabClicked);
            UIRuntimeComponents runtime = obj.GetComponent<UIRuntimeComponents>();
            runtime.Reset();
            objSelect = runtime.CurrentObject() as GameObject;
            selectTxt = runtime.CurrentObject() as Text;
            objUnselect = runtime.CurrentObject() as GameObject;
            unselectTxt = runtime.CurrentObject() as Text;
            objSuo = runtime.CurrentObject() as GameObject;
            redPoint = runtime.CurrentObject() as GameObject;
        }

        /// <summary>
        /// Shows the lock node when the day is not unlocked, and sets the red dot.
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

        void OnbtnTabClicked()
        {
            onClick?.Invoke();
        }

        /// <summary>
        /// Switches between the selected and the unselected nodes, which carry the same text set by
        /// SetText.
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
    /// Bubble popup for task reward items: it loads the icon, and the name and description from the
    /// item config table; a field missing from the config keeps its previous text.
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
            UIRuntimeComponents runtime = obj.GetComponent<UIRuntimeComponents>();
            runtime.Reset();
            imgBg = runtime.CurrentObject() as Image;
            imgIcon = runtime.CurrentObject() as Image;
            txtName = runtime.CurrentObject() as Text;
            txtDesc = runtime.CurrentObject() as Text;
        }

        /// <summary>
        /// pos is a world position.
        /// </summary>
        public void SetData(string itemId, Vector3 pos)
        {
            GameCommon.LoadImageByItemId(imgIcon, "item", itemId);
            if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out var item, itemId))
            {
                if (item.TryGetString(out var name, "name"))
                {
                    txtName.text = name;
                }
                if (item.TryGetString(out var desc, "desc"))
                {
                    txtDesc.text = desc;
                }
            }
            resGo.transform.position = pos;
        }
    }

    /// <summary>
    /// Detail panel for milestone rewards, added as a component in Awake; Init must run before
    /// ShowItemDetail because it binds the child nodes.
    /// </summary>
    public class TipNode : MonoBehaviour
    {
        GameObject uiRoot;
        URLRawImage tipPic;
        Text tipName;
        Text tipDesc;
        Text tip_txt_inPic;

        //面板初始化
        public void Init(GameObject root)
        {
            uiRoot = root;
            var runtime = gameObject.GetComponent<UIRuntimeComponents>();
            runtime.Reset();
            tipPic = runtime.CurrentObject() as URLRawImage;
            tipName = runtime.CurrentObject() as Text;
            tipDesc = runtime.CurrentObject() as Text;
            tip_txt_inPic = runtime.CurrentObject() as Text;
        }

        //显示物品预览信息
        public void ShowItemDetail(NewcomerGuideActRewardItem rewardItem, Vector3 pos)
        {
            // Stops any looping effect from a previous preview and resets the scale before showing
            // a new item.
            StopAllCoroutines();
            tipPic.transform.localScale = Vector3.one;
            transform.position = pos;
            // Role previews (tabId 1) open a separate window and hide this panel instead.
            if (rewardItem.tabId == 1)//1表示预览角色
            {
                MonoSingleton<CumulativeRechargeMgr>.Instance.tableItemId = rewardItem.itemId;
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICumulativeRechargeTableShowView>();
                gameObject.SetActiveEx(false);
            }
            else
            {
                gameObject.SetActiveEx(true);
                var parent = tipPic.transform;
                // Clears the prefab and the image loaded for the previous preview.
                GameCommon.DestroyAllChild(parent);
                tipPic.ClearImgUrl();

                var itemId = rewardItem.itemId;
                // An item with a prefabPath loads that prefab, except for tabId 13; otherwise it
                // uses the configured image path or, failing that, the reward's picture URL at
                // native size.
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var path, itemId, "prefabPath") && rewardItem.tabId != 13)
                {
                    tipPic.gameObject.SetActiveEx(true);
                    GameCommon.LoadPrefab(parent, path, go =>
                    {
                        var cum = uiRoot.GetComponentInParent<UICanvas>();
                        //设置面板上的Sprite图片使其正常显示
                        if (cum != null) cum.ResetOrderArrayAfterInitView();
                        // Avatar-frame previews (tabId 9) hide one child node of the loaded prefab
                        // and start the looping effect.
                        if (rewardItem.tabId == 9)//9表示预览头像框
                        {
                            var av = go.transform.Find("xia_baozha/BG_an");
                            if (av != null)
                                av.gameObject.SetActiveEx(false);
                            StartCoroutine(LoopPlayEffect(go));
                        }
                    });
                }
                else
                {
                    tipPic.gameObject.SetActiveEx(true);
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var imgPath, itemId, "imagePath"))
                    {
                        GameCommon.LoadRawImage(tipPic.GetComponent<RawImage>(), imgPath);
                    }
                    else
                    {
                        tipPic.ImgUrl = rewardItem.pic;
                        tipPic.imgSizeType = ImageSizeType.NativeSize;
                    }
                }

                // Config values take precedence, and the reward's own displayName and desc are the
                // fallbacks.
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var noUnitName, itemId, "noUnitName"))
                {
                    tipName.text = noUnitName;
                }
                else
                {
                    tipName.text = rewardItem.displayName;
                }
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var desc, itemId, "desc"))
                {
                    tipDesc.text = desc;
                }
                else
                {
                    tipDesc.text = rewardItem.desc;
                }
                // Emotes (tabId 4) and chat bubbles (tabId 2) show sample text in the reward's
                // text colour, and other kinds clear it.
                if (rewardItem.tabId == 4)//表情,显示文字
                {
                    tip_txt_inPic.text = "<color=" + rewardItem.textColor + ">哈喽</color>";
                    tip_txt_inPic.transform.localPosition = new Vector2(0, 0);
                    tip_txt_inPic.fontSize = 50;
                }
                else if (rewardItem.tabId == 2)//2表示聊天气泡
                {
                    tip_txt_inPic.text = "<color=" + rewardItem.textColor + ">08</color>";
                    tip_txt_inPic.transform.localPosition = new Vector2(0, -2);
                    tip_txt_inPic.fontSize = 56;
                }
                else//不显示文字
                {
                    tip_txt_inPic.text = "";
                }

                // Avatar frames are shown at 0.6 scale and everything else at full size.
                if (rewardItem.tabId == 9)//9表示预览头像框
                {
                    tipPic.transform.localScale = Vector3.one * 0.6f;
                }
                else
                {
                    tipPic.transform.localScale = Vector3.one;
                }
            }
        }

        //让动效循环播放
        IEnumerator LoopPlayEffect(GameObject effect)
        {
            // Shows the effect for 2 seconds, hides it, then starts a new copy of itself that
            // shows it again in the same frame. The loop ends when ShowItemDetail calls
            // StopAllCoroutines or the component's object is deactivated.
            effect.SetActiveEx(true);
            yield return new WaitForSeconds(2.0f);
            effect.SetActiveEx(false);
            Debug.LogError("=======LoopPlayEffect========");
            StartCoroutine(LoopPlayEffect(effect));
        }
    }
}
}

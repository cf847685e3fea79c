using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    /// <summary>
    /// Every handler reads the task fresh from the manager's list through taskIndex, so the row
    /// always reflects whichever entry it is currently bound to.
    /// </summary>
    public class NewcomerGuideActTaskItem : EnhancedScrollerCellView
    {
        private Text desc;
        private Text progressTxt;
        private Slider progress;
        private GameObject reward1;
        private Image icon1;
        private Text num1;
        private GameObject reward2;
        private Image icon2;
        private Text num2;
        private UISoundButton btnClaim;
        private UISoundButton btnGoto;
        private GameObject imgGot;
        /// <summary>
        /// Position in NewcomerGuideActMgr's task list, already shifted for a pinned first task. It
        /// is not the scroller's row index.
        /// </summary>
        private int taskIndex;
        
        private void Awake()
        {
            // The fields are filled by successive CurrentObject calls after Reset, so their
            // meaning depends purely on call order. Inserting, removing or reordering a line here
            // binds every later field to the wrong object.
            UIRuntimeComponents components = gameObject.GetComponent<UIRuntimeComponents>();
            components.Reset();
            desc = components.CurrentObject() as Text;
            progressTxt = components.CurrentObject() as Text;
            progress = components.CurrentObject() as Slider;
            reward1 = components.CurrentObject() as GameObject;
            icon1 = components.CurrentObject() as Image;
            num1 = components.CurrentObject() as Text;
            reward2 = components.CurrentObject() as GameObject;
            icon2 = components.CurrentObject() as Image;
            num2 = components.CurrentObject() as Text;
            btnClaim = components.CurrentObject() as UISoundButton;
            btnClaim.AddListener(OnbtnClaimClicked);
            btnGoto = components.CurrentObject() as UISoundButton;
            btnGoto.AddListener(OnbtnGotoClicked);
            imgGot = components.CurrentObject() as GameObject;

            // The delegates read taskIndex when clicked, not when Awake runs. A recycled cell
            // therefore opens the tip for the task it shows now. Slot 0 and slot 1 of rewards
            // correspond to reward1 and reward2.
            EventTriggerListener.GetListener(reward1).onPointerClick += delegate (GameObject go, PointerEventData e)
            {
                OnRewardClicked(Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex].rewards[0].itemId,go.transform.position);
            };
            EventTriggerListener.GetListener(reward2).onPointerClick += delegate (GameObject go, PointerEventData e)
            {
                OnRewardClicked(Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex].rewards[1].itemId, go.transform.position);
            };
        }

        private void OnEnable()
        {
            // Registration is paired with OnDisable so that only active cells answer reward
            // events. Every active cell receives each event and filters it in OnTaskReward.
            EventCenter.Instance.Register(EventType.NEWCOMER_GUIDE_ACT_TASK_SINGLE_REWARD, OnTaskReward);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(EventType.NEWCOMER_GUIDE_ACT_TASK_SINGLE_REWARD, OnTaskReward);
        }

        private void OnDestroy()
        {
            
        }
        
        /// <summary>
        /// If the first task is pinned, rows are shifted by one so tasks[0] is never drawn by this
        /// list. For example, with pinned = 1, row 0 draws tasks[1] and row 3 draws tasks[4]. With
        /// pinned = 0, row 3 draws tasks[3].
        /// </summary>
        public void SetData(int index)
        {
            int pinned = Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[0].pinned;
            taskIndex = pinned > 0 ? index + 1 : index;
            // SetView is only safe after Awake has bound the UI fields.
            SetView();
        }

        private void SetView()
        {
            
            NewcomerGuideActTask task = Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex];
            desc.text = task.desc;
            // Shows the counts in the form (progress/total), for example (3/5), with both numbers
            // passed through the game's display formatter.
            progressTxt.text = "(" + GameCommon.ConvertLongNum2DisplayStrStore(task.progress) + "/" + GameCommon.ConvertLongNum2DisplayStrStore(task.totalProgress) + ")";
            // Multiplying by 1f makes the division floating-point, so 3 of 5 gives 0.6 on the
            // slider instead of an integer result.
            progress.value = task.progress * 1f / task.totalProgress;
            // When rewards is null both reward objects are hidden so a recycled cell shows none.
            if (task.rewards != null)
            {
                // With one reward only reward1 is visible; with two or more both are visible.
                // Rewards past the second are not shown.
                reward1.SetActiveEx(task.rewards.Count > 0);
                reward2.SetActiveEx(task.rewards.Count > 1);
                if (task.rewards.Count > 0)
                {
                    GameCommon.LoadImageByItemId(icon1, "item", task.rewards[0].itemId, "imagePath");
                    num1.text = GameCommon.ConvertLongNum2DisplayStrStore(task.rewards[0].count);
                }
                if (task.rewards.Count > 1)
                {
                    GameCommon.LoadImageByItemId(icon2, "item", task.rewards[1].itemId, "imagePath");
                    num2.text = GameCommon.ConvertLongNum2DisplayStrStore(task.rewards[1].count);
                }
            }
            else
            {
                reward1.SetActiveEx(false);
                reward2.SetActiveEx(false);
            }
            
            // State selects exactly one of three controls. At 0 the go-to button shows, at 1 the
            // claim button shows, and at 2 the already-claimed image shows. Any other value hides
            // all three.
            btnGoto.gameObject.SetActiveEx(task.state == 0);
            btnClaim.gameObject.SetActiveEx(task.state == 1);
            imgGot.SetActiveEx(task.state == 2);
        }

        /// <summary>
        /// Runs when the manager reports a single-task reward. Both taskId and subTaskId must
        /// match, because several rows can share a taskId.
        /// </summary>
        private void OnTaskReward(object obj)
        {
            NewcomerGuideActTaskSingleReward cbData = obj as NewcomerGuideActTaskSingleReward;
            NewcomerGuideActTask task = Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex];
            if (cbData.taskId == task.taskId && cbData.subTaskId == task.subTaskId)
            {
                // The row is switched to the claimed look directly, without waiting for task.state
                // to change and SetView to run again.
                this.ShowReward();
                btnClaim.gameObject.SetActiveEx(false);
                imgGot.SetActiveEx(true);
            }
        }
       
        /// <summary>
        /// Opens the standard reward popup with the task's full reward list. Its callback closes
        /// that same popup. The refresh event is sent right away, without waiting for the popup to
        /// close.
        /// </summary>
        private void ShowReward()
        {
            NewcomerGuideActTask task = Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex];
            UIRewardPopupsMgr.Instance.OpenWindowNormal(task.rewards, delegate ()
            {
                UIRewardPopupsMgr.Instance.CloseWindowNormal();
            });
            //刷新页面
            EventCenter.Instance.SendEvent(EventType.NEWCOMER_GUIDE_ACT_TASK_FRESH);
        }

        /// <summary>
        /// Sends only the claim request and changes nothing on screen. The visible result comes
        /// later through OnTaskReward, if the manager raises the single-reward event.
        /// </summary>
        private void OnbtnClaimClicked()
        {
            NewcomerGuideActTask task = Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex];
            Singleton<NewcomerGuideActMgr>.Instance.ReqNewcomerGuideActTaskSingleReward(task.taskId,task.subTaskId);
        }
        /// <summary>
        /// Payload for the prop-info tip event: the clicked reward's item id and the world position
        /// of its object, so the tip can be placed near it.
        /// </summary>
        public class EventData
        {
            public string itemId;
            public Vector3 pos;
        }
        private void OnRewardClicked(string itemId,Vector3 pos)
        {
            EventData eventData = new EventData();
            eventData.itemId = itemId;
            eventData.pos = pos;
            EventCenter.Instance.SendEvent(EventType.NEWCOMER_GUIDE_ACT_PROP_INFO_TIP_OPEN, eventData);
        }
        
        /// <summary>
        /// Before routing, the guide view and the three book views are closed if they are open, so
        /// the destination does not open underneath them.
        /// </summary>
        private void OnbtnGotoClicked()
        {
            NewcomerGuideActTask task = Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex];
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UINewcomerGuideActView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UINewcomerGuideActView>();
            }
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<NewPlayerBookLiuMangXingView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<NewPlayerBookLiuMangXingView>();
            }
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<NewPlayerBookDalleLorView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<NewPlayerBookDalleLorView>();
            }
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<NewPlayerBookFuXingView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<NewPlayerBookFuXingView>();
            }
            
            switch (task.todo)
            {
                case "hall":
                    break;
                case "subHall:quickstart":
                    MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall(QuickStartLogicCtrl.Instance.quickStartPlayMode);
                    break;
                case "icon:hyll":
                    MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconLock("hyll");
                    break;
                case "icon:pokerUnion":
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<VillageOfAnchorList>();
                    break;
                case "icon:signin":
                    MonoSingleton<UICheckInMgr>.Instance.SendMsgGetInfo();
                    break;
                case "icon:privilege":
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIPrivilege>();
                    break;
                case "subHall:bdk":
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGoFastMain>();
                    break;
                case "icon:dou_shen_token":
                    Singleton<DoushenMgr>.Instance.SendReqDoushenInfo();
                    break;
                case "icon:firstCharge":
                    // The first-charge window opens only when the manager already holds a result;
                    // otherwise the click just closes the guide windows.
                    if (MonoSingleton<UIFirstChargeMgr>.Instance.actfirstchargeResult != null)
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFirstChargeView>();
                    }
                    break;
                case "icon:accumulatePay":
                    Singleton<ActivityLeiChongMgr>.Instance.OpenView();
                    break;
                case "subHall:xueliubabao":
                    MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("xueliubabao");
                    break;
                case "subHall:combo_bomb":
                    MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("combo_bomb");
                    break;
                case "subHall:guandan":
                    MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("guandan");
                    break;
                case "subHall:bxp_guandan":
                    MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("bxp_guandan");
                    break;
                case "icon:blindBox":
                    // The decoration store tab is assigned before OpenDecorationStore is called,
                    // so the choice is already in place when the store opens. The same order is
                    // used in the other decoration store cases.
                    Singleton<DecorationMgr>.Instance.willShowTabInDecorationStore = (int)DecorationType.SupremeBlindBox;
                    Singleton<DecorationMgr>.Instance.OpenDecorationStore(false);
                    break;
                case "icon:cumulative_recharge":
                    MonoSingleton<CumulativeRechargeMgr>.Instance.SendBaseReq();
                    break;
                case "icon:lucky_hunt":
                    MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconLock("luckyHunt");

                    break;
                case "icon:infinite_play_card":
                    Singleton<YueKaMgr>.Instance.TableOpenView();
                    break;
                case "icon:fan_collect":
                    MonoSingleton<UICardTypeCollectMgr>.Instance.playMode = "xueliubabao";
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICardTypeCollect>();
                    break;
                case "bag:hu":
                    // The bag's default tab id is set before UIBagMain opens. The bag cases differ
                    // only in this number.
                    MonoSingleton<BagMgr>.Instance.bagDefaultTabId = 9;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBagMain>();
                    break;
                case "bag:role":
                    MonoSingleton<BagMgr>.Instance.bagDefaultTabId = 13;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBagMain>();
                    break;
                case "icon:welfare":
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<WelfareLobby>();
                    break;
                case "bag:avatar":
                    MonoSingleton<BagMgr>.Instance.bagDefaultTabId = 8;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBagMain>();
                    break;
                case "decorationStore:avatar":
                    Singleton<DecorationMgr>.Instance.willShowTabInDecorationStore = (int)DecorationType.UserHead;
                    Singleton<DecorationMgr>.Instance.OpenDecorationStore(false);
                    break;
                case "bag:table":
                    MonoSingleton<BagMgr>.Instance.bagDefaultTabId = 1;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBagMain>();
                    break;
                case "decorationStore:blindBox":
                    Singleton<DecorationMgr>.Instance.willShowTabInDecorationStore = (int)DecorationType.SupremeBlindBox;
                    Singleton<DecorationMgr>.Instance.OpenDecorationStore(false);
                    break;
                case "store:exchange":
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
                    break;
                case "store:diamond":
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
                    break;
                case "icon:monthlyCard":
                    Singleton<YueKaMgr>.Instance.SendYueKaMsg();
                    break;
                case "icon:activityCollection":
                    Singleton<ActivityCollectionMgr>.Instance.OpenView();
                    break;
                default:
                    break;
            }
        }
        
        /// <summary>
        /// Redraws from the manager's current list using the stored taskIndex. The pinned offset is
        /// not recomputed here; only SetData does that.
        /// </summary>
        public override void RefreshCellView()
        {
            base.RefreshCellView();
            SetView();
        }
    }
}

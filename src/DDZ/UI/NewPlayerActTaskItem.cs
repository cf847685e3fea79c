/*
 * Shows one task from the shared NewcomerGuideActMgr task list in an enhanced scroller cell: its
 * description, progress text and bar, up to two reward slots, and a button or badge chosen by the
 * task's state. Awake binds the UI references in a fixed order from UIRuntimeComponents and hooks
 * up the clicks. SetData maps the scroller row to a task index, skipping the first task when it is
 * pinned, and SetView draws that task. Claiming sends a reward request chosen by which book window
 * is open. The reply comes back as UI_NEWCOMERGUIDEACT_ONTASKREWARD, and each enabled cell checks
 * it against its own task and subtask ids.
 */
using DDZ;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class NewPlayerActTaskItem : EnhancedScrollerCellView
    {
        /// <summary>
        /// Payload sent with UI_NEWCOMERGUIDEACT_ONREWARDCLICKED when a reward slot is tapped: item
        /// id, the slot's world position, picture path and amount. NewPlayerBookActSpecialTaskItem
        /// reuses this type but leaves itemPic unset.
        /// </summary>
        public class EventData
        {
            public string itemId;
            public Vector3 pos;
            public string itemPic;
            public long count;
        }

        //任务描述
        private Text desc;
        //任务进度
        private Text progressTxt;
        private Slider progress;

        //奖励1父节点
        private GameObject reward1;
        //奖励1icon
        private Image icon1;
        //奖励1数量
        private Text num1;
        
        //奖励2父节点
        private GameObject reward2;
        //奖励2icon
        private Image icon2;
        //奖励2数量
        private Text num2;
        
        
        //领取
        private UISoundButton btnClaim;
        //前往
        private UISoundButton btnGoto;
        
        //已领取
        private GameObject imgGot;
        
        //当前任务index
        private int taskIndex;


        /// <summary>
        /// After Reset, each CurrentObject call is cast to a different type, so the fields are read
        /// from the stored objects in sequence. The assignment order must match the order stored on
        /// this object's UIRuntimeComponents, and inserting or swapping a line shifts every field
        /// after it.
        /// </summary>
        private void Awake()
        {
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            desc = uiRuntimeComponents.CurrentObject() as Text;
            progressTxt = uiRuntimeComponents.CurrentObject() as Text;
            progress = uiRuntimeComponents.CurrentObject() as Slider;
            reward1 = uiRuntimeComponents.CurrentObject() as GameObject;
            icon1 = uiRuntimeComponents.CurrentObject() as Image;
            num1 = uiRuntimeComponents.CurrentObject() as Text;
            reward2 = uiRuntimeComponents.CurrentObject() as GameObject;
            icon2 = uiRuntimeComponents.CurrentObject() as Image;
            num2 = uiRuntimeComponents.CurrentObject() as Text;
            
            btnClaim = uiRuntimeComponents.CurrentObject() as UISoundButton;
            btnClaim.AddListener(OnbtnClaimClicked);
            btnGoto = uiRuntimeComponents.CurrentObject() as UISoundButton;
            btnGoto.AddListener(OnbtnGotoClicked);

            imgGot = uiRuntimeComponents.CurrentObject() as GameObject;
            
            // The lambda reads taskIndex when clicked, not when added. After SetData recycles the
            // cell, a tap therefore reports the reward of the task now shown. SetView hides this
            // slot when the task has no rewards.
            reward1.GetComponent<UISoundButton>().AddListener( () =>
                    OnRewardClicked(Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex].rewards[0].itemId, reward1.transform.position,
                        Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex].rewards[0].pic, Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex].rewards[0].count)
            );
            // Same as the first slot, using rewards[1]; SetView shows this slot only when the task
            // has at least two rewards.
            reward2.GetComponent<UISoundButton>().AddListener( () =>
                    OnRewardClicked(Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex].rewards[1].itemId, reward2.transform.position,
                        Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex].rewards[1].pic, Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex].rewards[1].count)
            );
        }

        /// <summary>
        /// The cell listens for claim replies only while it is active; OnDisable removes the same
        /// handler, so hidden cells don't react.
        /// </summary>
        private void OnEnable()
        {
            EventCenter.Instance.Register(UIEventType.UI_NEWCOMERGUIDEACT_ONTASKREWARD,OnTaskReward);
        }
        
        private void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_NEWCOMERGUIDEACT_ONTASKREWARD,OnTaskReward);
        }

        private void OnDestroy()
        {
            
        }

        /// <summary>
        /// index is the scroller row. When tasks[0].pinned is positive, row 0 maps to tasks[1]; for
        /// example, row 3 shows tasks[4] with a pinned first task and tasks[3] without. Only
        /// tasks[0] is checked, and the task list must not be empty.
        /// </summary>
        public void SetData(int index)
        {
            int pinned = Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[0].pinned;
            if (pinned > 0)
            {
                //存在置顶
                this.taskIndex = index +1; 
            }
            else
            {
                this.taskIndex = index;
            }

            this.SetView();
        }


        /// <summary>
        /// Always reads tasks[taskIndex] from the manager, so calling this again after the list
        /// changes redraws the cell in place.
        /// </summary>
        private void SetView()
        {
            NewcomerGuideActTask data = Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex];
            this.desc.text = data.desc;
            this.progressTxt.text = "(" + GameCommon.ConvertLongNum2DisplayStrStore(data.progress) + "/" + GameCommon.ConvertLongNum2DisplayStrStore(data.totalProgress) + ")";
            // Multiplying by 1.0f forces float division; integer division of 3 by 10 would give 0,
            // while this gives 0.3 for the slider.
            this.progress.value = (data.progress*1.0f / data.totalProgress);

            // With null rewards both reward nodes are hidden.
            if (data.rewards != null)
            {
                // A slot is visible only if the list has an entry for it: a count of 1 shows
                // reward1 alone, a count of 0 hides both, and rewards past the second are not
                // shown by this cell.
                this.reward1.SetActiveEx(data.rewards.Count>0);
                this.reward2.SetActiveEx(data.rewards.Count>1);
                if (data.rewards.Count>0)
                {
                    // A reward with its own picture uses that picture. Otherwise the icon is
                    // loaded by item id, passing "item" and "imagePath".
                    if(string.IsNullOrEmpty(data.rewards[0].pic))
                        GameCommon.LoadImageByItemId(this.icon1, "item", data.rewards[0].itemId, "imagePath");
                    else
                    {
                        GameCommon.LoadImage(this.icon1, data.rewards[0].pic);
                    }
                    // The slot's own Image gets a quality background chosen from the item id and
                    // count, and the amount text is set from the same pair.
                    GameCommon.LoadItemQualityBgByItemId(reward1.GetComponent<Image>(), data.rewards[0].itemId, data.rewards[0].count);
                    GameCommon.SetItemCountByItemId(this.num1, data.rewards[0].itemId, data.rewards[0].count);
                }
                if (data.rewards.Count>1)
                {
                    if(string.IsNullOrEmpty(data.rewards[1].pic))
                        GameCommon.LoadImageByItemId(this.icon2, "item", data.rewards[1].itemId, "imagePath");
                    else
                    {
                        GameCommon.LoadImage(this.icon2, data.rewards[1].pic);
                    }
                    GameCommon.LoadItemQualityBgByItemId(reward2.GetComponent<Image>(), data.rewards[1].itemId, data.rewards[1].count);
                    GameCommon.SetItemCountByItemId(this.num2, data.rewards[1].itemId, data.rewards[1].count);
                }
            }
            else
            {
                this.reward1.SetActiveEx(false);
                this.reward2.SetActiveEx(false);
            }
            
            //任务状态 0:进行中 1:可以领取 2:已领取   
            this.btnGoto.gameObject.SetActiveEx(data.state==0);
            // Exactly one of goto, claim and the got badge shows for states 0, 1 and 2; any other
            // state hides all three.
            this.btnClaim.gameObject.SetActiveEx(data.state==1);
            this.imgGot.SetActiveEx(data.state == 2);
            
        }
        
        /// <summary>
        /// The reply is broadcast to every enabled cell, and this cell acts only when both taskId
        /// and subTaskId match its current task. It then switches the claim button to the got badge
        /// directly instead of re-running SetView.
        /// </summary>
        void OnTaskReward(object obj)
        {
            NewcomerGuideActTaskSingleReward data = obj as NewcomerGuideActTaskSingleReward;
            NewcomerGuideActTask TaskData = Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex];
            if (data.taskId == TaskData.taskId && data.subTaskId == TaskData.subTaskId)
            {
                ShowReward();
                this.btnClaim.gameObject.SetActiveEx(false);
                this.imgGot.SetActiveEx(true);
            }
        }
        
        void ShowReward()
        {
            // The popup lists all of the task's rewards, and its callback closes it. The fly-score
            // event is then sent with no payload.
            NewcomerGuideActTask TaskData = Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex];
            UIRewardPopupsMgr.Instance.OpenWindowNormal(TaskData.rewards, delegate() { UIRewardPopupsMgr.Instance.CloseWindowNormal(); }, "确定", null, "", null, null);
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWCOMERGUIDEACT_ONFLYSCOREEND);
        }


        //领取
        void OnbtnClaimClicked()
        {
            NewcomerGuideActTask data =Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex];
            // Each request is tied to an open window: the FuXing view sends the Advanced request,
            // the DalleLor view the Excellent one, and the LiuMangXing view or
            // UINewcomerGuideActView the Newcomer one. These are separate ifs, so each matching
            // request is sent, and none is sent when no such window is open.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<NewPlayerBookFuXingView>()) 
            {
                Singleton<NewcomerGuideActMgr>.Instance.ReqAdvancedGuideActTaskSingleReward(data.taskId, data.subTaskId);
            }
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<NewPlayerBookDalleLorView>())
            {
                Singleton<NewcomerGuideActMgr>.Instance.ReqExcellentGuideActTaskSingleReward(data.taskId, data.subTaskId);
            }
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<NewPlayerBookLiuMangXingView>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UINewcomerGuideActView>())
            {
                Singleton<NewcomerGuideActMgr>.Instance.ReqNewcomerGuideActTaskSingleReward(data.taskId, data.subTaskId);
            }
        }

        //奖励物品相关弹框
        void OnRewardClicked(string itemId, Vector3 pos, string pic,long count)
        {
            // Packs the tapped reward into EventData and broadcasts it; this cell does nothing
            // else with the tap.
            EventData data = new EventData();
            data.itemId = itemId;
            data.pos = pos;
            data.itemPic = pic;
            data.count = count;
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWCOMERGUIDEACT_ONREWARDCLICKED, data);
        }

        //前往对应玩法
        void OnbtnGotoClicked()
        {
            // The task is read before any window is closed, and the switch below uses only this
            // local.
            NewcomerGuideActTask data =Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex];

            // Each of the four activity windows is closed if it is open, before the destination is
            // opened.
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

            switch (data.todo)
            {
                case "hall":
                    break;
                case "icon:hyll":
                    MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconLock("hyll");
                    break;
                case "subHall:quickstart"://快速开始（进入快速开始的玩法）
                    // Opens the secondary hall for the play mode currently held by
                    // QuickStartLogicCtrl.
                    MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall(QuickStartLogicCtrl.Instance.quickStartPlayMode);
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
                case "subHall:bdk"://比赛场
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGoFastMain>();
                    break;
                case "icon:dou_shen_token":
                    Singleton<DoushenMgr>.Instance.SendReqDoushenInfo();
                    break;
                case "icon:firstCharge":
                    // The first-charge window opens only when actfirstchargeResult is set;
                    // otherwise the goto just closes the windows.
                    if (MonoSingleton<UIFirstChargeMgr>.Instance.actfirstchargeResult != null)
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFirstChargeView>();
                    }
                    break;
                case "icon:accumulatePay":
                    Singleton<ActivityLeiChongMgr>.Instance.OpenView();
                    break;
                case "subHall:xueliubabao"://血流八宝场
                    MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("xueliubabao");
                    break;
                case "subHall:combo_bomb"://连对炸弹场
                    MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("combo_bomb");
                    break;
                case "subHall:darkCard":
                    MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("dark_cards");
                    break;
                case "subHall:guandan":
                    MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("guandan");
                    break;
                case "subHall:bxp_guandan":
                    MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("bxp_guandan");
                    break;
                case "icon:blindBox":
                    // Sets the same tab as the decorationStore:blindBox case below before opening
                    // the store.
                    Singleton<DecorationMgr>.Instance.willShowTabInDecorationStore = 15;
                    Singleton<DecorationMgr>.Instance.OpenDecorationStore();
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
                    // playMode is assigned before OpenWindow, so it is already in place when the
                    // window opens.
                    MonoSingleton<UICardTypeCollectMgr>.Instance.playMode = "xueliubabao";
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICardTypeCollect>();
                    break;
                case "bag:hu":
                    // Each bag case sets bagDefaultTabId before opening UIBagMain: hu uses 9, role
                    // 13, avatar 8 and table 1.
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
                    Singleton<DecorationMgr>.Instance.willShowTabInDecorationStore = 8; // 跳转到装扮的头像tab
                    Singleton<DecorationMgr>.Instance.OpenDecorationStore();
                    break;
                case "bag:table":
                    MonoSingleton<BagMgr>.Instance.bagDefaultTabId = 1;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBagMain>();
                    break;
                case "decorationStore:blindBox":
                    Singleton<DecorationMgr>.Instance.willShowTabInDecorationStore = 15; // 跳转到商店的盲盒tab
                    Singleton<DecorationMgr>.Instance.OpenDecorationStore();
                    break;
                case "store:exchange"://兑换中心(目前用的金币接口)
                    // store:exchange and store:diamond both open the store through
                    // ShowStoreViewInGameOutSide, passing "coin" or "diamond".
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
                    break;
                case "store:diamond"://钻石商店
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
                    break;
                case "icon:monthlyCard":
                     Singleton<YueKaMgr>.Instance.SendYueKaMsg();
                     break;
                case "icon:activityCollection":
                    Singleton<ActivityCollectionMgr>.Instance.OpenView();
                    break;
            }
        }


        public override void RefreshCellView()
        {
            // The scroller calls this on refresh; it keeps the current taskIndex and redraws from
            // the manager's current data.
            base.RefreshCellView();
            this.SetView();
        }

    }
}

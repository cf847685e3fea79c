/*
 * Shows one task from NewcomerGuideActMgr's list on a plain MonoBehaviour: description, progress
 * text, up to three reward slots, and a button or badge chosen by the task's state. Awake binds
 * references in order from UIRuntimeComponents and adds pointer-click handlers to the reward
 * slots. SetData takes the task index as given, with no pinned offset, and SetView draws that
 * task. Claim requests and their replies work as in NewPlayerActTaskItem: the request is chosen by
 * the open book window, and the reply is matched on task and subtask ids. Reward taps send
 * NewPlayerActTaskItem.EventData.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class NewPlayerBookActSpecialTaskItem : DDZMonoBehaviour
    {


        //任务描述
        private Text desc;
        //任务进度
        private Text progressTxt;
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
        
        //奖励3父节点
        private GameObject reward3;
        //奖励3icon
        private Image icon3;
        //奖励3数量
        private Text num3;
        
        //当前任务index
        private int taskIndex;
        

        /// <summary>
        /// CurrentObject is read in sequence after Reset, so this order must match the stored
        /// objects. The reward3 group comes after imgGot in that sequence.
        /// </summary>
        private void Awake()
        {
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            desc = uiRuntimeComponents.CurrentObject() as Text;
            progressTxt = uiRuntimeComponents.CurrentObject() as Text;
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
            
            reward3 = uiRuntimeComponents.CurrentObject() as GameObject;
            icon3 = uiRuntimeComponents.CurrentObject() as Image;
            num3 = uiRuntimeComponents.CurrentObject() as Text;
            
            // Clicks arrive through EventTriggerListener pointer events. go is the clicked slot,
            // which supplies the position, and taskIndex is read at click time.
            EventTriggerListener.GetListener(reward1).onPointerClick += (go, e) =>
            {
                OnRewardClicked(Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex].rewards[0].itemId, go.transform.position, Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex].rewards[0].count);
            };
            EventTriggerListener.GetListener(reward2).onPointerClick += (go, e) =>
            {
                OnRewardClicked(Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex].rewards[1].itemId, go.transform.position, Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex].rewards[1].count);
            };
            EventTriggerListener.GetListener(reward3).onPointerClick += (go, e) =>
            {
                OnRewardClicked(Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex].rewards[2].itemId, go.transform.position, Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex].rewards[2].count);
            };
        }
        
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
        /// tasks[index] is used directly, so the caller must pass an index that is in range for the
        /// manager's list.
        /// </summary>
        public void SetData(int index)
        {
            this.taskIndex = index;
            this.SetView();
        }
        
        
        /// <summary>
        /// Unlike the scroller cell, this view has no progress slider; progress is text only.
        /// </summary>
        private void SetView()
        {
            NewcomerGuideActTask data = Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex];
            //任务描述
            this.desc.text = data.desc;
            //任务进度
            this.progressTxt.text = "(" + GameCommon.ConvertLongNum2DisplayStrStore(data.progress) + "/" + GameCommon.ConvertLongNum2DisplayStrStore(data.totalProgress) + ")";

            if (data.rewards != null)
            {
                // A count of 2 shows reward1 and reward2 and hides reward3; rewards past the third
                // are not shown.
                this.reward1.SetActiveEx(data.rewards.Count>0);
                this.reward2.SetActiveEx(data.rewards.Count>1);
                this.reward3.SetActiveEx(data.rewards.Count>2);
                if (data.rewards.Count>0)
                {
                    if(string.IsNullOrEmpty(data.rewards[0].pic))
                        GameCommon.LoadImageByItemId(this.icon1, "item", data.rewards[0].itemId, "imagePath");
                    else
                    {
                        GameCommon.LoadImage(this.icon1, data.rewards[0].pic);
                    }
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
                // The third slot uses the same icon rule as the first two: its own picture if set,
                // otherwise a lookup by item id.
                if (data.rewards.Count>2)
                {
                    if(string.IsNullOrEmpty(data.rewards[2].pic))
                        GameCommon.LoadImageByItemId(this.icon3, "item", data.rewards[2].itemId, "imagePath");
                    else
                    {
                        GameCommon.LoadImage(this.icon3, data.rewards[2].pic);
                    }
                    GameCommon.LoadItemQualityBgByItemId(reward3.GetComponent<Image>(), data.rewards[2].itemId, data.rewards[2].count);
                    GameCommon.SetItemCountByItemId(this.num3, data.rewards[2].itemId, data.rewards[2].count);
                }
            }
            
            //任务状态 0:进行中 1:可以领取 2:已领取   
            this.btnGoto.gameObject.SetActiveEx(data.state==0);
            // Exactly one of goto, claim and the got badge shows for states 0, 1 and 2; any other
            // state hides all three.
            this.btnClaim.gameObject.SetActiveEx(data.state==1);
            this.imgGot.SetActiveEx(data.state == 2);
            
        }
        
        void OnTaskReward(object obj)
        {
            NewcomerGuideActTaskSingleReward data = obj as NewcomerGuideActTaskSingleReward;
            NewcomerGuideActTask TaskData = Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex];
            // Only the cell whose task matches both ids reacts. It swaps the claim button for the
            // got badge without redrawing the rest.
            if (data.taskId == TaskData.taskId && data.subTaskId == TaskData.subTaskId)
            {
                ShowReward();
                this.btnClaim.gameObject.SetActiveEx(false);
                this.imgGot.SetActiveEx(true);
            }
        }
        
        void ShowReward()
        {
            NewcomerGuideActTask TaskData = Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex];
            // The popup lists every reward of the task, and its callback closes it; the fly-score
            // event follows with no payload.
            UIRewardPopupsMgr.Instance.OpenWindowNormal(TaskData.rewards, delegate() { UIRewardPopupsMgr.Instance.CloseWindowNormal(); }, "确定", null, "", null, null);
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWCOMERGUIDEACT_ONFLYSCOREEND);
        }

        //领取
        void OnbtnClaimClicked()
        {
            NewcomerGuideActTask data =Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex];
            // Each request is tied to an open window: the FuXing view sends the Advanced request,
            // the DalleLor view the Excellent one, and the LiuMangXing view or
            // UINewcomerGuideActView the Newcomer one. Each matching if sends its own request.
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
        void OnRewardClicked(string itemId, Vector3 pos, long count)
        {
            // Only itemId, pos and count are filled; itemPic stays null in the event sent from
            // this view.
            NewPlayerActTaskItem.EventData data = new NewPlayerActTaskItem.EventData();
            data.itemId = itemId;
            data.pos = pos;
            data.count = count;
            EventCenter.Instance.SendEvent(UIEventType.UI_NEWCOMERGUIDEACT_ONREWARDCLICKED, data);
        }

        void OnbtnGotoClicked()
        {
        }
    }
}

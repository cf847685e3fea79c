using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DualDanNewYearChallengeItem : EnhancedScrollerCellView
    {
        private Image rewardIcon;
        private Text rewardNum;
        private Text taskDesc;
        private Slider progressBar;
        private Text progressTxt;
        private Text rewardTxt;
        private UISoundButton button;
        private GameObject objGoto;
        private GameObject objClaim;

        private GameObject notFinish;
        private GameObject hasFinished;
        
        /// <summary>
        /// Sub-task picked by the last UpdateInfo call. It is null when no sub-task qualified or
        /// UpdateInfo has not run yet, and OnbtnClicked then does nothing.
        /// </summary>
        private DualDanDailyTask task;

        private void Awake()
        {
            var uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // Reset followed by repeated CurrentObject calls reads the components in their
            // configured order. Reordering the lines below shifts every binding by one.
            uiRuntimeComponents.Reset();
            rewardIcon = uiRuntimeComponents.CurrentObject() as Image;
            rewardNum = uiRuntimeComponents.CurrentObject() as Text;
            taskDesc = uiRuntimeComponents.CurrentObject() as Text;
            progressBar = uiRuntimeComponents.CurrentObject() as Slider;
            progressTxt = uiRuntimeComponents.CurrentObject() as Text;
            button = uiRuntimeComponents.CurrentObject() as UISoundButton;
            // The click handler is attached as soon as the button is bound, so one handler is
            // wired for the life of the cell.
            button.AddListener(OnbtnClicked);
            objGoto = uiRuntimeComponents.CurrentObject() as GameObject;
            objClaim = uiRuntimeComponents.CurrentObject() as GameObject;
            rewardTxt = uiRuntimeComponents.CurrentObject() as Text;
            notFinish = uiRuntimeComponents.CurrentObject() as GameObject;
            hasFinished = uiRuntimeComponents.CurrentObject() as GameObject;
	        
        }

        public void UpdateInfo(DualDanTaskMgr.TaskItem taskItem)
        {
            // Cleared first so a cell that is rebound to other data does not keep an older
            // sub-task when none qualifies.
            task = null;
            for (int i = 0; i < taskItem.subTasks.Count; i++)
            {
                // States 0, 1 and 2 all qualify and the first match in list order wins. For
                // example, with sub-task states [3, 1, 0] the second sub-task is shown.
                if (taskItem.subTasks[i].state <= 2)
                {
                    task = taskItem.subTasks[i];
                    break;
                }
            }

            // When no sub-task qualifies, every label, the icon and the buttons keep whatever they
            // showed before.
            if (task != null)
            {
                // Only the first reward is displayed, and the icon and name below use the same
                // entry.
                rewardNum.text = $"x{task.rewards[0].count}";
                taskDesc.text = task.desc;
                string itemName;
                // rewardTxt changes only when the config lookup succeeds. Otherwise it keeps its
                // previous text.
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out itemName, task.rewards[0].itemId,
                        "noUnitName"))
                {
                    rewardTxt.text = $"获得" + itemName;
                }

                GameCommon.LoadImageByItemId(rewardIcon, "item", task.rewards[0].itemId, "imagePath");
	            // The float cast avoids integer division. For example, progress 3 of 10 gives 0.3
	            // rather than 0.
	            progressBar.value = (float)task.progress / task.totalProgress;
	            string unit = task.todo switch
	            {
		            "quickstart:default" or "subHall" => task.totalProgress <= 10000000 ? "局" : "金币",
		            "store.diamond" => "笔",
		            "store.exchange" => "钻石",
		            _ => ""
	            };
	            progressTxt.text = $"{GameCommon.ConvertLongNum2DisplayStrStore(task.progress)}/{GameCommon.ConvertLongNum2DisplayStrStore(task.totalProgress)}{unit}";

                // Only states 0 and 1 switch the go-to and claim objects. A state-2 sub-task
                // leaves both as they were.
                switch (task.state)
                {
	                case 0:
		                objGoto.SetActiveEx(true);
		                objClaim.SetActiveEx(false);
		                break;
	                
	                case 1:
		                objGoto.SetActiveEx(false);
		                objClaim.SetActiveEx(true);
		                break;
                }

                // The finished markers follow the parent task item's flag, not the chosen
                // sub-task's state.
                notFinish.SetActiveEx(!taskItem.finished);
	            hasFinished.SetActiveEx(taskItem.finished);
            }
        }
        
        private void OnbtnClicked()
        {
	        if (task == null)
	        {
		        return;
	        }
	        if (task.state == 0)
	        {
		        JumpTo(task.todo);
	        }
	        else if (task.state == 1)
	        {
		        // Claims exactly the displayed sub-task, identified by both its task id and its
		        // sub-task id.
		        Singleton<DualDanTaskMgr>.Instance.SendDualDanTaskSingleRewardVo(task.taskId, task.subTaskId);
	        }
        }

        /// <summary>
        /// Any type without a matching case does nothing.
        /// </summary>
        private void JumpTo(string type)
        {
	        switch (type)
	        {
		        // 跳转开始游戏
		        case "quickstart:default":
			        
					// The session is chosen from the quick-start play mode currently stored.
					Sessions session = MonoSingleton<RoomMgr>.Instance.GetSessionFromStr(QuickStartLogicCtrl.Instance.quickStartPlayMode);
					RoomInfo rightRoomInfo = null;
					if (session.rooms != null)
					{
						long currentCoins = UserData.Instance.chip;
						foreach (RoomInfo roomInfo in session.rooms)
						{
							// A room fits when coins are at least minCoin and either at most
							// maxCoin or maxCoin is negative, which means no upper limit. For
							// example, 5,000 coins fits a room with min 1,000 and max -1. The
							// first fitting room in list order is taken.
							if (currentCoins >= roomInfo.minCoin && (currentCoins <= roomInfo.maxCoin || roomInfo.maxCoin < 0L))
							{
								rightRoomInfo = roomInfo;
								break;
							}
						}
					}
					// When rooms is null or no room fits, the jump stops here and no quick start
					// happens.
					if (rightRoomInfo == null)
					{
						break;
					}

					// The matched room only acts as a gate. Quick start itself is called without
					// it.
					QuickStartLogicCtrl.Instance.QuickStartBtnFunction("quickStart");
					Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
					break;
		        
		        // 跳转到钻石商店
		        case "store.diamond":
			        MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
			        break;
		        
		        // 跳转到金币商店
		        case "store.exchange":
			        MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
			        break;
		        
		        // 跳转到二级大厅 
		        case "subHall":
			        SoundMgr.Instance.PlayBGAudio("bgm_hall", false, true);
			        MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall(QuickStartLogicCtrl.Instance.quickStartPlayMode);
			        break;
	        }
        }
    }
}

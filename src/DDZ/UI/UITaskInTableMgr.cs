/*
 * Keeps the client side of the table task feature. It listens for "dizhu" server messages, stores
 * the latest task snapshot in TaskInTableInfo, and opens or refreshes UITaskInTableView and the
 * push tips window from the replies. SendBaseInfo requests a snapshot and SendMsgGet claims a
 * reward. Every claim reply, success or failure, triggers a new SendBaseInfo, so the stored
 * snapshot and the open view follow each claim. The queryIsJoinTaskInTable flag is set by the
 * request and read by its reply; when set, the reply only raises hall preview events. Handlers are
 * registered in Init and removed in OnDestroy, which also drops the snapshot.
 */
using UnityEngine;
using EvmeTia;

namespace DDZ.UI
{
    public class UITaskInTableMgr: MonoSingleton<UITaskInTableMgr>
    {

        /// <summary>
        /// Latest snapshot from a successful reply in normal mode. UITaskInTableView reads it
        /// directly, so it must be set before that view opens or refreshes. It is null until the
        /// first such reply and after OnDestroy.
        /// </summary>
        public TaskInTableInfo TaskInTableInfo;
        /// <summary>
        /// Set by SendBaseInfo and cleared by the next center info reply. Only one flag is kept, so
        /// each reply is read in the mode of the most recent request.
        /// </summary>
        private bool queryIsJoinTaskInTable;

        protected override void Init()
        {
            RegisterMsgHandler();
        }
        protected override void OnDestroy()
        {
            UnRegisterMsgHandler();
            TaskInTableInfo = null;
            base.OnDestroy();
        }

        void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", MsgHandle);
        }

        void UnRegisterMsgHandler()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", MsgHandle);
        }

        /// <summary>
        /// Dispatches on ActionName and ignores any other action. Each reply payload is cast from
        /// registerObj to its package type, and its result is used.
        /// </summary>
        void MsgHandle(TMsgBody netPackage)
        {
            string actName = netPackage.ActionName;
            switch (actName)
            {
                case "table_task_center_info":
                    TaskInTablePackage mm1 = netPackage.registerObj as TaskInTablePackage;
                    TaskInTableInfo mm = mm1.result;
                    // Preview mode only raises hall events. The reply is not stored and the view
                    // is not opened.
                    if (queryIsJoinTaskInTable)
                    {
                        if(mm.isOk == 1)
                        {
                            EventCenter.Instance.SendEvent(EventID.UI_HALL_SHOW_TABLE_TASK_PREVIEW, 1);
                            // Set to 1 if any task has progress at or above its total, else 0. For
                            // example, tasks at 3/5 and 5/5 give 1, and an empty list gives 0.
                            int taskInTableIsOver = 0;
                            for (int i = 0; i < mm.taskList.Count; i++) {
                                TaskItemInfo taskInTableSubInfo = mm.taskList[i];
                                if (taskInTableSubInfo.progress >= taskInTableSubInfo.totalProgress)
                                {
                                    taskInTableIsOver = 1;
                                    break;
                                }
                            }
                            EventCenter.Instance.SendEvent(EventID.UI_HALL_TABLE_TASK_OVER, taskInTableIsOver);
                        } else
                        {
                            EventCenter.Instance.SendEvent(EventID.UI_HALL_SHOW_TABLE_TASK_PREVIEW, 0);
                            EventCenter.Instance.SendEvent(EventID.UI_HALL_TABLE_TASK_OVER, 0);
                        }
                        // Cleared before returning so the next reply is handled in normal mode.
                        queryIsJoinTaskInTable = false;
                        return;
                    }
                    if (mm.isOk == 1)
                    {
                        // Stored before the window opens or the update event fires, since both
                        // read this snapshot.
                        TaskInTableInfo = mm;
                        if (DDZUIMgr.Instance.GetWindowActive<UITaskInTableView>())
                        {
                            EventCenter.Instance.SendEvent(UIEventID.TABLE_TASK_UPDATE);
                        } else
                        {
                            DDZUIMgr.Instance.OpenWindow<UITaskInTableView>();
                        }
                        int taskInTableIsOver2 = 0;
                        for (int i = 0; i < mm.taskList.Count; i++)
                        {
                            TaskItemInfo taskInTableSubInfo = mm.taskList[i];
                            if (taskInTableSubInfo.progress >= taskInTableSubInfo.totalProgress)
                            {
                                taskInTableIsOver2 = 1;
                                break;
                            }
                        }
                        EventCenter.Instance.SendEvent(EventID.UI_HALL_TABLE_TASK_OVER, taskInTableIsOver2);
                    } else
                    {
                        // On failure the server text is shown and the hall is told no task is
                        // finished. The stored snapshot is left unchanged.
                        GameCommon.ShowTips(mm.tips);
                        EventCenter.Instance.SendEvent(EventID.UI_HALL_TABLE_TASK_OVER, 0);
                    }
                    
                    break;
                case "table_task_push":
                    TaskInTablePushPackage pushPkg = netPackage.registerObj as TaskInTablePushPackage;
                    TaskInTablePushInfo pushInfo = pushPkg.result;
                    //更新  新的推送时，需要将当前正在显示的推送移除
                    if (pushInfo.isOk == 1)
                    {
                        if (DDZUIMgr.Instance.GetWindowActive<UITaskInTableTipsView>())
                        {
                            DDZUIMgr.Instance.CloseWindow<UITaskInTableTipsView>();
                        }
                        // The tips window receives the pushed task list through the open callback.
                        DDZUIMgr.Instance.OpenWindow<UITaskInTableTipsView>(b => ((UITaskInTableTipsView)b).SetData(pushInfo.taskList));
                    } else
                    {
                        GameCommon.ShowTips(pushInfo.tips);
                    }

                    break;
                case "table_task_reward":
                    TaskInTableGetPackage getPkg = netPackage.registerObj as TaskInTableGetPackage;
                    TaskInTableGetInfo getInfo = getPkg.result;
                    if (getInfo.isOk == 1)
                    {
                        // The popup opens only when there is at least one reward.
                        if (getInfo.rewards != null && getInfo.rewards.Count > 0)
                        {

                            UIRewardPopupsMgr.Instance.OpenWindowNormal(getInfo.rewards);
                        }
                    }
                    else
                    {
                        GameCommon.ShowTips(getInfo.tips);
                    }

                    // Runs on success and failure alike, re-querying in normal mode so the view
                    // shows the claimed state. This also records the click_btn analytics event.
                    SendBaseInfo();
                    break;

            }
        }
        /// <summary>
        /// 桌面任务 基础消息
        /// </summary>
        public void SendBaseInfo(bool queryIsJoinTaskInTable = false)
        {
            // Stored before sending so the matching reply is read in the requested mode.
            this.queryIsJoinTaskInTable = queryIsJoinTaskInTable;
            var baseSendPackage = QMessageTools.GetBaseSendPackage<TaskInTableInfoActionVo>("dizhu", "table_task_center_info");
            (baseSendPackage.@params as TaskInTableInfoActionVo).roomId = MonoSingleton<RoomMgr>.Instance.curRoomId;
            QMsgService.Instance.SendMsg(baseSendPackage);
            // Preview queries are not tracked as a button click.
            if(!queryIsJoinTaskInTable)
            {
                string[] des = new string[] { "card1", "click_btn" };
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "table_task", des);
            }
            
        }
        /// <summary>
        /// 任务领取 基础消息
        /// <param name="act"></param>
        /// <param name="taskId"></param>
        /// <param name="subTaskId"></param>
        public void SendMsgGet(string act, int taskId, int subTaskId)
        {
            // The reply arrives as table_task_reward in MsgHandle, which shows the rewards and
            // re-queries the snapshot.
            var baseSendPackage = QMessageTools.GetBaseSendPackage<TaskInTableGetActionVo>("dizhu", "table_task_reward");
            TaskInTableGetActionVo subVo = baseSendPackage.@params as TaskInTableGetActionVo;
            subVo.act = act;
            subVo.taskId = taskId;
            subVo.subTaskId = subTaskId;
            QMsgService.Instance.SendMsg(baseSendPackage);
            string[] des = new string[] { "card1", "click_reward" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "table_task", des);
        }
    }
}

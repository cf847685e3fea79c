/*
 * Requests the task list on the "dizhu" channel and caches the reply in taskInfo. When the request
 * was made to open the achievement view, UITaskView opens once the reply succeeds. Other code
 * looks up the cached list by typeId to decide whether a task shows and whether it has a red dot.
 * The table checks look at which card-table windows are active and what their game managers
 * report. The view to open is stored before the request is sent, so the reply handler acts on
 * whatever the latest OpenTaskView(openView) call set.
 */
using UnityEngine;
using DDZ;
using DDZ.UI;

namespace DDZ
{
    public class UITaskMgr : MonoSingleton<UITaskMgr>
    {

        /// <summary>
        /// Last task_list reply; it stays null until one arrives, and the typeId lookups below
        /// treat null as having no tasks.
        /// </summary>
        public GetTaskInfoVo taskInfo = null;

        //界面打开位置
        public TaskOpenView taskOpenView;
        public const string TASK_TYPEID_ACHIEVEMENT = "achievementSystem";        //成就任务ID

        //活动任务
        public bool hasNewTaskComplete;     //是否有新的任务完成

        protected override void Init()
        {
            RegisterMsgHandler();
        }

        protected override void OnDestroy()
        {
            // The channel subscription is removed before the base teardown runs.
            UnRegisterMsgHandler();
            base.OnDestroy();
        }

        void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", ParseMsgTaskInfo);
        }

        void UnRegisterMsgHandler()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", ParseMsgTaskInfo);
        }

        //解析服务端返回的任务信息
        void ParseMsgTaskInfo(TMsgBody netpackage)
        {
            var actionName = netpackage.ActionName;

            switch (actionName)
            {
                case "task_list":
                    // The reply is cached before errcode is checked, so a failed reply also
                    // replaces taskInfo and the lookups then see its list.
                    taskInfo = (netpackage.registerObj as TaskInfoPackage).result;
                    if (taskInfo.errcode == (int)ReqResult.Success)
                    {
                        if (taskInfo != null)
                        {
                            // Opening the view waits for a successful reply, so the window opens
                            // with the fresh list already in taskInfo.
                            GetTaskListFunc();
                        }
                    }
                    else
                    {
                        // On failure only the server's errmsg is shown, and no view opens.
                        GameCommon.ShowTips(taskInfo.errmsg);
                    }
                    break;

                //成就系统
                case "table_get_achieve":
                    // The achievement action is accepted, but nothing is done with it here.
                    break;
            }
        }

        //服务器返回任务数据，判断是否打开成就界面
        private void GetTaskListFunc()
        {
            // Only TaskOpenView.Achievement opens a window; any other stored value leaves the
            // reply cached without opening anything.
            switch (taskOpenView)
            {
                case TaskOpenView.Achievement:
                    OpenTaskView();
                    break;
            }
        }

        /// <summary>
        ///     去开哪个界面
        /// </summary>
        /// <returns></returns>
        public TaskOpenView GetShouldOpenView()
        {
            // Both paths return Achievement; taskInfo must be non-null here, because it is read
            // without a check.
            if (taskInfo.taskList.Count > 0)
            {
                //Task就是成就
                if (taskInfo.taskList[0].typeId == TASK_TYPEID_ACHIEVEMENT)
                {
                    return TaskOpenView.Achievement;
                }
            }
            //默认是成就，没法时只有成就打开
            return TaskOpenView.Achievement;
        }

        void ShowAchievement(int redPoint )
        {
        }

        private void ShowTaskNormal()
        {
            // Sends an event carrying the flag as an int, telling table UI to switch its task
            // button to the normal popup.
            SwitchTableBtn((int)TaskOpenType.PopupNormal);
        }

        /// <summary>
        /// 发送任务信息请求
        /// </summary>
        public void SendGetTaskInfoMsg()
        {
            BaseNetSendPackage data = QMessageTools.GetBaseSendPackage("dizhu", "task_list");
            QMsgService.Instance.SendMsg(data);
        }

        /// <summary>
        /// 打开任务界面
        /// </summary>
        /// <param name="openView">请求返回后要打开的界面</param>
        public void OpenTaskView(TaskOpenView openView)
        {
            taskOpenView = openView;
            // The view is stored before the request, so the reply handler, which reads
            // taskOpenView, acts on this call's choice.
            SendGetTaskInfoMsg();
        }

        //task信息中是否含有有对应的typeId.用于判断某些站点是否显示任务
        public bool TaskInfoFindOpenedTypeId(string openTypeId)
        {
            // Without a cached list, every typeId counts as absent.
            if (taskInfo == null)
            {
                return false;
            }

            for (int i = 0; i < taskInfo.taskList.Count; i++)
            {
                if (taskInfo.taskList[i].typeId == openTypeId)
                {
                    //有对应的typeId
                    return true;
                }
            }
            //范围查找没有，没有对应的typeId
            return false;
        }

        //查找对应的typeId 奖励是否需要显示红点
        public int TaskInfoFindTypeIdRedPoint(string openTypeId)
        {
            if (taskInfo == null)
            {
                return 0;
            }

            for (int i = 0; i < taskInfo.taskList.Count; i++)
            {
                // The first entry with this typeId decides the result; later duplicates are not
                // checked.
                if (taskInfo.taskList[i].typeId == openTypeId)
                {
                    //有对应的typeId 判断奖励是否需要显示红点（是否领取）
                    return taskInfo.taskList[i].redDot;
                }
            }
            //范围查找没有，没有任何的红点,0：不显示;1:显示
            return 0;
        }

        public void OpenTaskView()
        {
            // The active-state check stops a second reply from opening the window again.
            if (!DDZUIMgr.Instance.GetWindowActive<UITaskView>())
            {
                DDZUIMgr.Instance.OpenWindow<UITaskView>();
            }
        }

        /// <summary>
        /// 判断是否在具备任务开启正常牌桌
        /// 显示条件 【经典/癞子/二斗/跑得快/无王炸/四人】
        /// </summary>
        /// <returns></returns>
        public bool IsInTaskLegalTabel()
        {
            // True if any one of the six table windows is active, whatever state its game is in.
            return (DDZUIMgr.Instance.GetWindowActive<UITableRun>() ||                       //跑得快牌桌
                    DDZUIMgr.Instance.GetWindowActive<UITableJD>() ||                        //经典场牌桌
                    DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>() ||                 //无王炸场景
                    DDZUIMgr.Instance.GetWindowActive<UITableErdou>() ||                     //二斗场景
                    DDZUIMgr.Instance.GetWindowActive<UITableNormal4>() ||                  //四人牌桌
                    DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>());                       //癞子玩法
        }

        /// <summary>
        /// 判断是否在正常牌桌, 有对局展示的新手指引
        /// </summary>
        /// <returns></returns>
        public bool IsInTabelShowGuide()
        {
            // Each window check comes first, so a table's manager is consulted only when that
            // table's window is active; a table qualifies when its manager's inGame is false.
            return (DDZUIMgr.Instance.GetWindowActive<UITableRun>() && !PaodekuaiManager.Instance.inGame) ||                        //跑的快牌桌
                   (DDZUIMgr.Instance.GetWindowActive<UITableJD>() && !JingdianManager.Instance.inGame) ||                     //经典场牌桌
                   (DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>() && !WuWangZhaManager.Instance.inGame) ||             //无王炸场景
                   (DDZUIMgr.Instance.GetWindowActive<UITableErdou>() && !ErDouManager.Instance.inGame) ||                //二斗场景
                   (DDZUIMgr.Instance.GetWindowActive<UITableNormal4>() && !Normal4Manager.Instance.inGame) ||           //四人牌桌
                   (DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>() && !TiandilaiziManager.Instance.inGame);               //癞子玩法
        }

        /// <summary>
        /// 判断是否在有对局玩法
        /// </summary>
        /// <returns></returns>
        public bool IsInTabelPlayed()
        {
            // Same pattern, but a table counts only while its manager's innerTable equals
            // InnerTableFlag.Playing.
            return (DDZUIMgr.Instance.GetWindowActive<UITableRun>() && PaodekuaiManager.Instance.innerTable == InnerTableFlag.Playing) ||                        //跑的快牌桌
                   (DDZUIMgr.Instance.GetWindowActive<UITableJD>() && JingdianManager.Instance.innerTable == InnerTableFlag.Playing) ||                     //经典场牌桌
                   (DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>() && WuWangZhaManager.Instance.innerTable == InnerTableFlag.Playing) ||             //无王炸场景
                   (DDZUIMgr.Instance.GetWindowActive<UITableErdou>() && ErDouManager.Instance.innerTable == InnerTableFlag.Playing) ||                //二斗场景
                   (DDZUIMgr.Instance.GetWindowActive<UITableNormal4>() && Normal4Manager.Instance.innerTable == InnerTableFlag.Playing) ||           //四人牌桌
                   (DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>() && TiandilaiziManager.Instance.innerTable == InnerTableFlag.Playing);               //癞子玩法
        }

        void SwitchTaskAchievementTableView(bool open)
        {
        }

        //切换牌桌任务按钮
        void SwitchTableBtn(int flag)
        {
            EventCenter.Instance.SendEvent(EventID.TaskAchievement_Popup_table, flag);
        }
    }
}

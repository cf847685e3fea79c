using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;

namespace DDZ.UI
{
    public class ItemTaskDragonPalace : DDZMonoBehaviour
    {
        public Text m_num_Text; // m_num_Text
        public Text m_taskName_Text;//m_taskName_Text 
        public Text m_taskProgress_Text;//m_taskProgress_Text 
        public GameObject m_unCompleted_GameObject;// m_unCompleted_GameObject
        public GameObject m_completed_GameObject; //m_completed_GameObject
        public GameObject m_goBtn_GameObject;// m_goBtn_GameObject
        public GameObject m_getBtn_GameObject;// m_getBtn_GameObject
        public Image m_icon_Image; //m_icon_Image

        /// <summary>
        /// The handlers below read this field. They ignore an event that arrives before SetData has
        /// run.
        /// </summary>
        private DragonPalaceSupplyTaskInfo taskInfo;

        /// <summary>
        /// InitUi runs only through this method; Awake does not call it.
        /// </summary>
        public void initView()
        {
            InitUi();
        }

        public void InitUi()
        {
            // Fields are taken in a fixed sequence after Reset, so this order must match how the
            // component list was set up.
            UIRuntimeComponents uiComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            UIRuntimeComponents uiComponents1 = uiComponents;
            uiComponents1.Reset();
            m_num_Text = uiComponents1.CurrentObject() as Text;
            m_taskName_Text = uiComponents1.CurrentObject() as Text;
            m_taskProgress_Text = uiComponents1.CurrentObject() as Text;
            m_unCompleted_GameObject = uiComponents1.CurrentObject() as GameObject;
            m_completed_GameObject = uiComponents1.CurrentObject() as GameObject;
            m_goBtn_GameObject = uiComponents1.CurrentObject() as GameObject;
            m_getBtn_GameObject = uiComponents1.CurrentObject() as GameObject;
            m_icon_Image = uiComponents1.CurrentObject() as Image;
        }

        private enum MButtonEventID
        {
            /// <summary>
            /// OnButtonClick compares these values against MButton.eventID.
            /// </summary>
            _goBtn_GameObject = 1,
            _getBtn_GameObject = 2,
        }

        List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// 注册按钮
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents uiComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uiComponents.ButtonList;
            // AddButtonListener does not add a button already in the list, so this loop only
            // attaches the click handler.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // The loop walks backwards because RemoveButtonListener removes from this same list,
            // which keeps lower indexes valid.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
            ButtonList = null;
        }

        /// <summary>
        /// 添加按钮监听器
        /// </summary>
        /// <param name="mButton"></param>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Clearing first leaves exactly one OnButtonClick listener per button.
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


        protected void Awake()
        {
            RegisterEventHandler();
            RegisterButton();
        }
        protected void OnDestroy()
        {
            UnRegisterEventHandler();
            UnRegisterButton();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_DRAGONPALACE_TASK_GETSINGLEREWARD, new EventCenter.EventIntHandler(GetSingleTaskRewardSuccess));
            EventCenter.Instance.Register(UIEventType.UI_DRAGONPALACE_TASK_GETALLREWARD, new EventCenter.EventNoneHandler(GetAllTaskRewardSuccess));
        }

        public void UnRegisterEventHandler()
        {
            // A new delegate over the same method and instance compares equal to the one
            // registered in Awake.
            EventCenter.Instance.Unregister(UIEventType.UI_DRAGONPALACE_TASK_GETSINGLEREWARD, new EventCenter.EventIntHandler(GetSingleTaskRewardSuccess));
            EventCenter.Instance.Unregister(UIEventType.UI_DRAGONPALACE_TASK_GETALLREWARD, new EventCenter.EventNoneHandler(GetAllTaskRewardSuccess));
        }


        /// <summary>
        /// 按钮点击回调
        /// </summary>
        /// <param name="mButton"></param>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            // Clicks that HasBeenClicked reports are dropped.
            if (mButton.HasBeenClicked())
            {
                return;
            }
            var eventID = (MButtonEventID)mButton.eventID;
            switch (eventID)
            {
                case MButtonEventID._goBtn_GameObject:
                    onJump();
                    break;
                case MButtonEventID._getBtn_GameObject:
                    // The request sends both task and sub-task ids, but the success event matches
                    // rows by task id alone.
                    Singleton<DragonPalaceMgr>.Instance.SendReqTaskSingleReward(taskInfo.taskId, taskInfo.subTaskId);
                    break;
                default:
                    break;
            }
        }

        public void SetData(DragonPalaceSupplyTaskInfo taskInfo)
        {
            // A task with no rewards returns before taskInfo is stored, so the row keeps its
            // previous task, or none.
            if (taskInfo.rewards.Count<=0)
            {
                return;
            }
            this.taskInfo = taskInfo;
            m_taskName_Text.text = taskInfo.desc;
            // The progress number is wrapped in a colour tag. For example, progress 3 of 5 gives
            // "（<color=#DD3417>3</color>/5）".
            m_taskProgress_Text.text = "（<color=#DD3417>" + taskInfo.progress.ToString() + "</color>/" + taskInfo.totalProgress.ToString() + "）";
            var reward = taskInfo.rewards[0];
            // Only the first reward is shown; a count of 200 gives "x200".
            m_num_Text.text = "x" + reward.count.ToString();
            GameCommon.LoadImageByItemId(m_icon_Image, "item", reward.itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
            refreshState();
        }

        private void refreshState()
        {
            // All four widgets are hidden first, so states 0, 1 and 2 each show exactly one. Any
            // other state leaves all four hidden.
            m_goBtn_GameObject.SetActive(false);
            m_getBtn_GameObject.SetActive(false);
            m_completed_GameObject.SetActive(false);
            m_unCompleted_GameObject.SetActive(false);

            if (taskInfo.state == 0)
            {
                if (string.IsNullOrEmpty(taskInfo.todo))
                {
                    m_unCompleted_GameObject.SetActive(true);
                }
                else
                {
                    m_goBtn_GameObject.SetActive(true);
                }
            }
            else if(taskInfo.state == 1)
            {
                m_getBtn_GameObject.SetActive(true);
            }
            else if (taskInfo.state == 2)
            {
                m_completed_GameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 领取单个任务奖励回调
        /// </summary>
        /// <param name="taskId"></param>
        private void GetSingleTaskRewardSuccess(int taskId)
        {
            // refreshState re-reads taskInfo.state, and the matched row then moves to the end of
            // its parent.
            if (taskInfo != null && taskId == taskInfo.taskId)
            {
                refreshState();
                transform.SetAsLastSibling();
            }
        }

        /// <summary>
        /// 刷新领取全部奖励回调
        /// </summary>
        private void GetAllTaskRewardSuccess()
        {
            if (taskInfo == null)
            {
                return;
            }
            refreshState();
            // Only rows now in state 2 move to the end, so completed tasks collect below the rest.
            if(taskInfo.state == 2)
            {
                transform.SetAsLastSibling();
            }
        }


        /// <summary>
        /// 跳转
        /// </summary>
        private void onJump()
        {
            // These two values are set before the refresh check, so they are in place whether this
            // method navigates now or the refresh request is sent instead.
            Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
            HallInfo.Instance.roomList.selectModeInit = RoomModeLaizi.RoomModeType_Normal;

            // When title data needs a refresh, only the refresh request is sent and this method
            // navigates nowhere.
            if (UserData.Instance.userTitleInfo.needRefresh)
            {//需要刷新数据先请求数据然后跳转
                Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();
                return;
            }
            string[] todoList = taskInfo.todo.Split(':');
            if (todoList.Length < 2)
            {
                return;
            }
            string todo = todoList[0];
            string todoValue = todoList[1];
            if (todo == "store")
            {
                // The store opens on "coin" whatever the value is, and the Dragon Palace window
                // stays open.
                MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
            }
            else if (todo == "second_view")
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDragonPalaceView>(true);
                if (todoValue == "default")
                {
                    QuickStartLogicCtrl.Instance.QuickStartBtnFunction("quickStart");
                }
                else
                {
                    // The value "bdk" opens UIGoFastMain instead of a secondary hall.
                    if (todoValue.Equals("bdk"))
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGoFastMain>();
                        return;
                    }
                    // Any other value is used as a play mode: the session is prepared first, then
                    // the secondary hall for that mode opens.
                    MonoSingleton<RoomMgr>.Instance.IniteSelectedSessionByPlayMode(todoValue);
                    MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall(todoValue);
                }
            }
        }
    }
}

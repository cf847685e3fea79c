#region Model
using System.Collections.Generic;
using DDZ;
using UnityEngine;
using UnityEngine.UI;
#endregion
namespace DDZ.UI
{
    public class UIUserBackTaskItem : DDZMonoBehaviour
    {
        public Text m_count_Text;
        public Text m_description_Text;
        public Text m_currCount_Text; //当前进度
        public GameObject m_btn_go_GameObject;
        public GameObject m_btn_receive_GameObject;
        public GameObject m_received_GameObject;
        public Slider m_SliderCount_Slider;

        private int state;
        private int taskId;
        private int subId;
        private string todo;
        //Ui Control ********************************************************************
        public void InitUi()
        {
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            m_count_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_description_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_currCount_Text = uiRuntimeComponents.CurrentObject() as Text; //当前进度
            m_btn_go_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_btn_receive_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_received_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_SliderCount_Slider = uiRuntimeComponents.CurrentObject() as Slider;
        }

        #region Button
        private List<MButton> ButtonList = new List<MButton>();


        //btn_go
        //btn_receive
        private enum MButtonEventID
        {
            btn_go = 1,
            btn_receive = 2,
        }

        private void RegisterButton()
        {
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();

            // ButtonList now refers to the component's own list object, not a copy.
            ButtonList = uiRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                AddButtonListener(button);
            }
        }

        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                RemoveButtonListener(button);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
            ButtonList = null;
        }
        /// <summary>
        /// MButton的添加事件
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }
        /// <summary> MButton的移除事件
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// MButton的回调事件
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked()) { return; }
            MButtonEventID eventID = (MButtonEventID)mButton.eventID;
            switch (eventID)
            {
                case MButtonEventID.btn_go:
                    {
                        if (todo.Equals("quickstart:default"))
                        {
                            QuickStartLogicCtrl.Instance.QuickStartBtnFunction("quickStart");
                        }
                        else if (todo.Equals("subHall:comboBomb"))
                        {
                            // Each sub-hall branch keeps the same order: set the room list's
                            // selectModeInit, close the lobby window, open the secondary hall by
                            // key, then request that hall's pop-up windows under the same key.
                            HallInfo.Instance.roomList.selectModeInit = 11;
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILobbyView>();
                            MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("combo_bomb");
                            Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "combo_bomb");
                        }
                        else if (todo.Equals("subHall:gandengyan"))
                        {
                            HallInfo.Instance.roomList.selectModeInit = 13;
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILobbyView>();
                            MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("gandengyan");
                            Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "gandengyan");
                        }
                        else if (todo.Equals("subHall:xueliubabao"))
                        {
                            HallInfo.Instance.roomList.selectModeInit = 9;
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILobbyView>();
                            MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("xueliubabao");
                            Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "xueliubabao");
                        }
                        else if (todo.Equals("store:exchange"))
                        {
                            MonoSingleton<StoreMgr>.Instance.ShowStoreView("coin", StoreReturnView.Lobby);
                        }
                        break;
                    }
                case MButtonEventID.btn_receive:
                    {
                        // Sends the stored task and sub-task ids; the row itself changes nothing
                        // here and redraws only when RefrashData is called again.
                        MonoSingleton<UIUserBackActivityMgr>.Instance.SendMsgUserBackTaskReward(taskId, subId);
                        break;
                    }
            }
        }
        #endregion
        protected void Awake()
        {
            // InitUi runs first so the references RefrashData writes to are set.
            InitUi();
            InitView();
            RegisterButton();
        }

        #region Notification
        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {

        }
        #endregion

        protected void OnEnable()
        {
            RegisterEventHandler();
            SetView();
        }

        protected void OnDisable()
        {
            UnRegisterEventHandler();
        }
        protected void OnDestroy()
        {

        }

        public void OnAddListener()
        {

        }

        public void OnRemoveListener()
        {
        }

        /// <summary>
        /// 资源初始化入口
        /// </summary>
        public void InitView()
        {
            
        }

        /// <summary>
        /// 每次进入页面执行
        /// </summary>
        public void SetView()
        {
            
        }

        public void RefrashData(UserBackTaskInfoData data)
        {
            todo = data.todo;
            taskId = data.taskId;
            subId = data.subTaskId;
            state = data.state;
            // Shows the amount with an x prefix, so an expCount of 50 displays as x50.
            m_count_Text.text = $"x{data.expCount}";
            // Progress 3 of totalProgress 5 displays as 3/5.
            m_currCount_Text.text = $"{data.progress}/{data.totalProgress}";

            m_description_Text.text = data.desc;
            // State 0 shows the go button, 1 the receive button and 2 the received mark; any other
            // value hides all three.
            GameObjectEx.SetActiveEx(m_btn_go_GameObject, state == 0);
            GameObjectEx.SetActiveEx(m_btn_receive_GameObject, state == 1);
            GameObjectEx.SetActiveEx(m_received_GameObject, state == 2);
            // Multiplying by 1d makes the division floating-point, so progress 3 of totalProgress
            // 5 gives 0.6. A totalProgress of 0 gives infinity or NaN rather than an exception.
            m_SliderCount_Slider.value = (float)(data.progress * 1d / data.totalProgress);
        }
    }

}

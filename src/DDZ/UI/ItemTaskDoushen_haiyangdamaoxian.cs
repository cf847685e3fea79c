using DDZ.UI;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 斗神答题活动任务子项
    /// </summary>
    public class ItemTaskDoushen_haiyangdamaoxian : DDZMonoBehaviour
    {
        public Text m_taskNameTxt_Text;

        public Text m_taskProgressTxt_Text;

        public GameObject m_completed_GameObject;

        public GameObject m_goBtn_GameObject;

        public GameObject m_getBtn_GameObject;

        public RectTransform m_itemPanel_RectTransform;

        public Text m_expNumTxt_Text;

        public GameObject m_expAdditionImg_GameObject;

        public Text m_expAdditionTxt_Text;

        public GameObject m_unCompleted_GameObject;

        public Image m_item_bg1_Image;

        public Image m_item_bg2_Image;

        private DoushenTaskInfo taskInfo;

        /// <summary>
        /// SetData writes to the bound fields, so this binding has to run before it.
        /// </summary>
        public void initView()
        {
            InitUi();
        }

        /// UI数据初始化
        public void InitUi()
        {
            UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            this.m_taskNameTxt_Text = uiRuntimeComponents.CurrentObject() as Text;
            this.m_taskProgressTxt_Text = uiRuntimeComponents.CurrentObject() as Text;
            this.m_completed_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            this.m_goBtn_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            this.m_getBtn_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            this.m_itemPanel_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            this.m_expNumTxt_Text = uiRuntimeComponents.CurrentObject() as Text;
            this.m_expAdditionImg_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            this.m_expAdditionTxt_Text = uiRuntimeComponents.CurrentObject() as Text;
            this.m_unCompleted_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            this.m_item_bg1_Image = uiRuntimeComponents.CurrentObject() as Image;
            this.m_item_bg2_Image = uiRuntimeComponents.CurrentObject() as Image;
        }

        #region Unity MButton Button

        //按钮缓存
        private System.Collections.Generic.List<MButton> ButtonList = new System.Collections.Generic.List<MButton>();

        /// <summary>
        /// Values must match each MButton's eventID; unmatched ids fall to default and are ignored.
        /// </summary>
        private enum MButtonEventID
        {
            _goBtn = 1,
            _getBtn = 2,
        };

        void RegisterButton()
        {
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = runtimeComponents.ButtonList;
            //自动注册
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                AddButtonListener(btn);
            }
        }

        //取消注册按钮事件
        void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes entries from the list being
            // iterated.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                RemoveButtonListener(btn);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
            // After teardown ButtonList is null, and the list it shared with UIRuntimeComponents
            // has been emptied by Clear.
            ButtonList = null;
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                    ButtonList.Add(mButton);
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
        #endregion

        #region 事件处理函数
        // Use this for initialization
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
            // Every task row registers both events; the single-claim handler filters by task id,
            // while claim-all redraws every row.
            EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_TASK_GETSINGLEREWARD, GetSingleReward);
            EventCenter.Instance.Register(UIEventType.UI_DOUSHEN_TASK_GETALLREWARD, GetAllReward);            
        }

        public void UnRegisterEventHandler()
        {           
            EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_TASK_GETSINGLEREWARD, GetSingleReward);
            EventCenter.Instance.Unregister(UIEventType.UI_DOUSHEN_TASK_GETALLREWARD, GetAllReward);           
        }

        #endregion

        #region 事件处理函数
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;

            // A button reporting HasBeenClicked is ignored, so a repeat press triggers nothing.
            if (mButton.HasBeenClicked())
                return;
            MButtonEventID eventId = (MButtonEventID)mButton.eventID;
            switch (eventId)
            {
                case MButtonEventID._goBtn:
                    {
                        // Analytics payload is three fixed strings followed by the task id, sent
                        // before onJump, which may close the activity window.
                        string[] TGASTREnum = new string[] { "card1", "head_for", "card2", taskInfo.taskId.ToString() };
                        EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "doushen_btn", TGASTREnum);
                        onJump();
                        break;
                    }                   
                case MButtonEventID._getBtn:
                    // Only sends the request; the row changes when UI_DOUSHEN_TASK_GETSINGLEREWARD
                    // arrives carrying this task id.
                    Singleton<DoushenMgr>.Instance.SendReqTaskSingleReward(taskInfo.taskId);
                    break;
                default:
                    break;
            }
        }

        public void SetData(DoushenTaskInfo taskInfo)
        {
            // A task without rewards is skipped entirely, leaving the row and stored taskInfo as
            // they were, because the experience text reads rewards[0].
            if (taskInfo.rewards.Count <= 0)
            {
                return;
            }
            this.taskInfo = taskInfo;
            this.m_taskNameTxt_Text.text = taskInfo.desc;
            // Progress 3 of 5 gives （<color=#dd3600>3</color>/5）, colouring only the current count
            // through rich-text markup.
            this.m_taskProgressTxt_Text.text = "（<color=#dd3600>" + taskInfo.progress.ToString() + "</color>/" +
                taskInfo.totalProgress.ToString() + "）";
            this.m_expNumTxt_Text.text = taskInfo.rewards[0].count.ToString();           
            // The multiplier becomes a whole percentage: 1.25 gives 0.25 × 100 floored to 25 and
            // the text +25%; 1.0 gives +0% and hides the bonus image, which needs a value above 0.
            int expPlus = Mathf.FloorToInt((Singleton<DoushenMgr>.Instance.GetTasksExpPlus() - 1) * 100);
            this.m_expAdditionTxt_Text.text = string.Format("+{0}%", expPlus);
            if (expPlus > 0)
                m_expAdditionImg_GameObject.SetActive(true);
            else
                m_expAdditionImg_GameObject.SetActive(false);

            // All four markers are cleared first, so one state-specific marker remains, or none
            // for a state other than 0, 1 or 2.
            m_goBtn_GameObject.SetActive(false);
            m_getBtn_GameObject.SetActive(false);
            m_completed_GameObject.SetActive(false);
            m_unCompleted_GameObject.SetActive(false);
            if (taskInfo.state == 0)
            {
                if (string.IsNullOrEmpty(taskInfo.todo))
                {
                    m_goBtn_GameObject.SetActive(false);
                    m_unCompleted_GameObject.SetActive(true);
                    return;
                }
                m_goBtn_GameObject.SetActive(true);
            }
            else if (taskInfo.state == 1)
            {
                m_getBtn_GameObject.SetActive(true);
            }
            else if (taskInfo.state == 2)
            {
                m_completed_GameObject.SetActive(true);
            }
        }

        private void GetSingleReward(int taskId)
        {
            // Acts only for the matching task id: marks the row completed and moves it to the end
            // of its parent so claimed tasks list last; the uncompleted marker and stored taskInfo
            // are left unchanged.
            if (taskInfo != null && taskId == taskInfo.taskId)
            {
                m_goBtn_GameObject.SetActive(false);
                m_getBtn_GameObject.SetActive(false);
                m_completed_GameObject.SetActive(true);
                this.transform.SetAsLastSibling();
            }
        }

        private void GetAllReward()
        {
            // Rebuilds the buttons from the state held by the stored taskInfo without touching the
            // uncompleted marker; only state 2 moves the row to the end.
            m_goBtn_GameObject.SetActive(false);
            m_getBtn_GameObject.SetActive(false);
            m_completed_GameObject.SetActive(false);
            if (taskInfo.state == 0)
            {
                if (string.IsNullOrEmpty(taskInfo.todo))
                {
                    m_goBtn_GameObject.SetActive(false);
                    return;
                }
                m_goBtn_GameObject.SetActive(true);
            }
            else if (taskInfo.state == 1) 
            {
                m_getBtn_GameObject.SetActive(true);
            }
            else if (taskInfo.state == 2)
            {
                m_completed_GameObject.SetActive(true);
                this.transform.SetAsLastSibling();
            }
        }
        private void onJump()
        {
            string[] todoArray = taskInfo.todo.Split(':');
            if (todoArray.Length < 2)
            {
                return;
            }
            string skipType = todoArray[0];
            string skipId = todoArray[1];
            //执行跳转逻辑
            if (skipType == "store")
            {
                //筹码
                StoreMgr.Instance.ShowStoreViewInGameOutSide("coin");
            }
            else if (skipType == "subHall")
            {
                // The activity window closes first; default opens the secondary hall for the
                // selected session's play mode, bdk opens UIGoFastMain, and any other id goes
                // straight to OpenSecondaryHall.
                DDZUIMgr.Instance.CloseWindow<UIDoushenView_haiyangdamaoxian>(true, null);
                if (skipId == "default")
                {
                    SecondaryHallMgr.Instance.OpenSecondaryHall(RoomMgr.Instance.selectedSession.playMode);
                }
                else if (skipId.Equals("bdk"))
                {
                    //找牌局
                    DDZUIMgr.Instance.OpenWindow<UIGoFastMain>();
                }
                else
                {
                    SecondaryHallMgr.Instance.OpenSecondaryHall(skipId);
                }
            }
        }
        #endregion
    }
}

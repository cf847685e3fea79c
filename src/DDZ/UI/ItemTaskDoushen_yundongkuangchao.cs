using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

namespace DDZ.UI
{
    public class ItemTaskDoushen_yundongkuangchao : DDZMonoBehaviour
    {
        private enum MButtonEventID
        {
            _goBtn = 1,
            _getBtn = 2,
        }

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

        /// <summary>
        /// Set to null at the end of UnRegisterButton, so any later button call on this row would
        /// fail.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        private DoushenTaskInfo taskInfo;

        public void initView()
        {
            InitUi();
        }
        /// <summary>
        /// Assignment order must match the object order in UIRuntimeComponents; a mismatch makes
        /// the as casts return null.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents mComponents = gameObject.GetComponent<UIRuntimeComponents>();
            mComponents.Reset();
            m_taskNameTxt_Text = mComponents.CurrentObject() as Text;
            m_taskProgressTxt_Text = mComponents.CurrentObject() as Text;
            m_completed_GameObject = mComponents.CurrentObject() as GameObject;
            m_goBtn_GameObject = mComponents.CurrentObject() as GameObject;
            m_getBtn_GameObject = mComponents.CurrentObject() as GameObject;
            m_itemPanel_RectTransform = mComponents.CurrentObject() as RectTransform;
            m_expNumTxt_Text = mComponents.CurrentObject() as Text;
            m_expAdditionImg_GameObject = mComponents.CurrentObject() as GameObject;
            m_expAdditionTxt_Text = mComponents.CurrentObject() as Text;
            m_unCompleted_GameObject = mComponents.CurrentObject() as GameObject;
            m_item_bg1_Image = mComponents.CurrentObject() as Image;
            m_item_bg2_Image = mComponents.CurrentObject() as Image;
        }


        private void RegisterButton()
        {
            UIRuntimeComponents m_Components = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = m_Components.ButtonList;

            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton m_Btn = ButtonList[i];
                AddButtonListener(m_Btn);
            }

        }

        /// <summary>
        /// Loops backwards because each RemoveButtonListener call removes the entry from
        /// ButtonList.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton m_ButtonTmp = ButtonList[i];
                RemoveButtonListener(m_ButtonTmp);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
            ButtonList = null;

        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // Clearing before adding keeps exactly one OnButtonClick handler per button across
                // repeated calls.
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }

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

        /// <summary>
        /// 注册事件
        /// </summary>
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventDefine.GetSingleRewardOfTask_Doushen, GetSingleReward);
            EventCenter.Instance.Register(EventDefine.GetAllRewardOfTask_Doushen, GetAllReward);
        }

        /// <summary>
        /// 取消事件
        /// </summary>
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventDefine.GetSingleRewardOfTask_Doushen, GetSingleReward);
            EventCenter.Instance.Unregister(EventDefine.GetAllRewardOfTask_Doushen, GetAllReward);
        }


        /// <summary>
        /// 按钮事件
        /// </summary>
        /// <param name="mButton"></param>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            if (mButton.HasBeenClicked())
            {
                return;
            }

            switch (mButton.eventID)
            {
                case (int)MButtonEventID._goBtn:
                    {
                        // The analytics keys pair labels with values; the task id is the fourth
                        // entry.
                        string[] _lstKeys = new string[4] { "card1", "head_for", "card2", taskInfo.taskId.ToString() };
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "doushen_btn", _lstKeys);

                        onJump();
                        break;
                    }
                case (int)MButtonEventID._getBtn:
                    {
                        // The row does not change here; it updates when the matching
                        // GetSingleRewardOfTask event arrives.
                        Singleton<DoushenMgr>.Instance.SendReqTaskSingleReward(taskInfo.taskId);
                        break;
                    }
            }

        }

        public void SetData(DoushenTaskInfo taskInfo)
        {
            // A task with no rewards is ignored and taskInfo is not stored, because the experience
            // text reads rewards[0].
            if (taskInfo.rewards.Count <= 0)
            {
                return;
            }

            this.taskInfo = taskInfo;
            m_taskNameTxt_Text.text = taskInfo.desc;
            // The current progress is coloured inside full-width brackets; for 3 of 10 the label
            // reads （3/10） with 3 coloured.
            m_taskProgressTxt_Text.text = string.Format("（<color=#DD3417>{0}</color>/{1}）", taskInfo.progress, taskInfo.totalProgress);
            m_expNumTxt_Text.text = taskInfo.rewards[0].count.ToString();
            // Turns the experience multiplier into a whole percentage: 1.5 gives 50 and "+50%". A
            // multiplier of 1 gives 0 and hides the bonus badge, and the text still reads "+0%".
            int addPercent = Mathf.FloorToInt((Singleton<DoushenMgr>.Instance.GetTasksExpPlus() - 1f) * 100f);
            m_expAdditionTxt_Text.text = string.Format("+{0}%", addPercent);
            if (addPercent > 0)
            {
                m_expAdditionImg_GameObject.SetActive(true);
            }
            else
            {
                m_expAdditionImg_GameObject.SetActive(false);
            }

            // All four markers are cleared first, so only the one picked by the state below is
            // visible; a state other than 0, 1 or 2 shows none.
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
                }
                else
                {
                    m_goBtn_GameObject.SetActive(true);
                }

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

        /// <summary>
        /// Only the row whose stored task id matches reacts. taskInfo.state is not changed here,
        /// and moving the row to the last sibling pushes completed tasks to the bottom of the list.
        /// </summary>
        private void GetSingleReward(int taskId)
        {
            if (taskInfo != null && taskId == taskInfo.taskId)
            {
                m_goBtn_GameObject.SetActive(false);
                m_getBtn_GameObject.SetActive(false);
                m_completed_GameObject.SetActive(true);
                transform.SetAsLastSibling();
            }
        }

        /// <summary>
        /// Re-derives the buttons from the stored taskInfo.state. Unlike SetData, it leaves the
        /// not-completed marker as it was and moves state-2 rows to the end.
        /// </summary>
        private void GetAllReward()
        {
            m_goBtn_GameObject.SetActive(false);
            m_getBtn_GameObject.SetActive(false);
            m_completed_GameObject.SetActive(false);
            if (taskInfo.state == 0)
            {
                if (string.IsNullOrEmpty(taskInfo.todo))
                {
                    m_goBtn_GameObject.SetActive(false);
                }
                else
                {
                    m_goBtn_GameObject.SetActive(true);
                }
            }
            else if (taskInfo.state == 1)
            {
                m_getBtn_GameObject.SetActive(true);
            }
            else if (taskInfo.state == 2)
            {
                m_completed_GameObject.SetActive(true);
                transform.SetAsLastSibling();
            }
        }

        private void onJump()
        {
            string[] todoArr = taskInfo.todo.Split(':');
            if (todoArr.Length < 2)
            {
                return;
            }
            string type = todoArr[0];
            string key = todoArr[1];
            if (type == "store")
            {
                MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
            }
            else if (type == "subHall")
            {
                // The doushen view is closed before any hall is opened; the store branch leaves it
                // open.
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDoushenView_yundongkuangchao>(true, null);
                if (key == "default")
                {
                    MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall(MonoSingleton<RoomMgr>.Instance.selectedSession.playMode);
                }
                else if (key.Equals("bdk"))
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGoFastMain>();
                }
                else
                {
                    MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall(key);
                }

            }
        }
    }
}

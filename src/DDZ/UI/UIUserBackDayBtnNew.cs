/*
 * Renders one day button of the task panel and reports clicks back to it. The panel calls
 * RefrashData with the selected day and this button's position. That call stores the index and
 * sets the lock, highlight, label colour and red dot from the manager's dailyTasks entry; it also
 * enables clicks only when the day has tasks. Awake binds references and hooks the buttons once,
 * and a dayButton click sends REFRESH_USER_TASK with the stored index, which the panel answers by
 * showing that day's tasks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI {
	public class UIUserBackDayBtnNew : DDZMonoBehaviour
    {
        private enum MButtonEventID
        {
            dayButton = 1,
        }
        
		public GameObject m_ImageState_GameObject = null; public Text m_Text = null; public GameObject m_lock_GameObject = null; public GameObject m_redPoint_GameObject = null; public GameObject m_normal_GameObject = null; 
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Set by RefrashData; false for a day with no tasks, so its clicks are ignored.
        /// </summary>
        private bool CanClick = true;
        #region 初始化
        public void InitUi()
        {
            // References come out of UIRuntimeComponents in stored order, so these assignments
            // must keep that order; a wrong type yields null.
            UIRuntimeComponents UIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>(); if (UIRuntimeComponents != null) { UIRuntimeComponents.Reset(); m_ImageState_GameObject = UIRuntimeComponents.CurrentObject() as GameObject; m_Text = UIRuntimeComponents.CurrentObject() as Text; m_lock_GameObject = UIRuntimeComponents.CurrentObject() as GameObject; m_redPoint_GameObject = UIRuntimeComponents.CurrentObject() as GameObject; m_normal_GameObject = UIRuntimeComponents.CurrentObject() as GameObject; } 
        } 
        private void RegisterButton() {
            UIRuntimeComponents UIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // Shares the component's list rather than copying it, so removals here change the
            // component's list as well.
            ButtonList = UIRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton temp = ButtonList[i];
                AddButtonListener(temp);
            }
        }

        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton temp = ButtonList[i];
                RemoveButtonListener(temp);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                mButton.RemoveAllListeners();
                mButton.AddListener(this.OnButtonClick);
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

        #region UI事件
        public void OnButtonClick(MButton mButton)
        {
            // Stops clicks on days whose task list was empty at the last RefrashData.
            if (!CanClick)
            {
                return;
            }
            if (mButton == null)
                return;

            if (mButton.HasBeenClicked())
                return;

            switch (mButton.eventID)
            {
                case (int)MButtonEventID.dayButton:
                    // index is the value from the last RefrashData; before any call it is 0.
                    EventCenter.Instance.SendEvent(EventID.REFRESH_USER_TASK, index);
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region API
        #region 按钮点击
        protected void Awake()
        {
            InitUi();
            InitView();
            // Buttons are hooked in Awake rather than OnEnable, so their listeners survive disable
            // and enable.
            RegisterButton();
        }
        #endregion

        #region 事件
        public void RegisterEventHandler()
        {

        }
        public void UnRegisterEventHandler()
        {

        }
        #endregion


        #region 帧函数
        protected void OnEnable()
        {
            RegisterEventHandler();
            SetView();
        }
        protected void OnDisable()
        {
            UnRegisterEventHandler();
        }
        #endregion

        #region 更新
        #region 初始化界面
        public void InitView()
        {
        }
        #endregion

        #region 设置数据
        public void SetView()
        {


        }
        #endregion
        #endregion
        #endregion
        int index;
        public void RefrashData(int state = 0, int _index = 0)
        {
            index = _index;
            // A day with no tasks shows the lock and cannot be clicked.
            m_lock_GameObject.SetActiveEx(MonoSingleton<UIUserBackNewActivityMgr>.Instance.taskResult.dailyTasks[index].Count < 1);
            CanClick = MonoSingleton<UIUserBackNewActivityMgr>.Instance.taskResult.dailyTasks[index].Count > 0;
            // state carries the selected day; the highlight shows only when it equals this
            // button's index.
            m_ImageState_GameObject.SetActiveEx(state == _index);
            // The label is rebuilt on each call, so the colour tag added below wraps it once
            // instead of nesting. Index 0 puts the number 1 inside the size tag.
            m_Text.text = $"第<size=28>{index + 1}</size>天";

            // Locked days get white text and no colour tag.
            if (MonoSingleton<UIUserBackNewActivityMgr>.Instance.taskResult.dailyTasks[index].Count < 1)
            {

                m_lock_GameObject.SetActiveEx(true);
                m_Text.color = Color.white;
            }

            if (MonoSingleton<UIUserBackNewActivityMgr>.Instance.taskResult.dailyTasks[index].Count > 0)
            {

                // The selected day's text is wrapped in #DD5539, every other unlocked day in
                // #397410.
                if (state == _index)
                {

                    m_lock_GameObject.SetActiveEx(false);
                    m_Text.text = $"<color=#DD5539>{m_Text.text}</color>";
                }
                else
                {
                    m_lock_GameObject.SetActiveEx(false);
                    m_Text.text = $"<color=#397410>{m_Text.text}</color>";
                }
            }
            var redday = false;
            // The red dot shows when at least one task of the day has state 1; the loop stops at
            // the first match.
            foreach (var item in MonoSingleton<UIUserBackNewActivityMgr>.Instance.taskResult.dailyTasks[index])
            {
                if (item.state == 1)
                {
                    redday = true;
                    break;
                }

            }

            m_redPoint_GameObject.SetActiveEx(redday);
        }

    }
}

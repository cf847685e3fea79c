/*
 * Drives a task panel from the taskResult held by UIUserBackNewActivityMgr. Awake binds the
 * serialized references from UIRuntimeComponents. While the object is enabled, the
 * REFRESH_USER_TASK event passes a day index to RefrashTask. RefrashData sets the experience bar,
 * refreshes every reward-tier child and day-button child (adding their behaviours on first use),
 * and ends by calling RefrashTask for the stored day. RefrashTask redraws the count text, that
 * day's task rows and the bar, then re-marks the day buttons; currIndex is the state the two
 * methods share.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI {
	public class UIUserBack7DaysGiftNew : DDZMonoBehaviour
    {
		public Slider m_Slider_Slider = null; public RectTransform m_rewardsNode_RectTransform = null; public RectTransform m_Content_RectTransform = null; public RectTransform m_daysNode_RectTransform = null; public GameObject m_UIUserBackGift_GameObject = null; public GameObject m_UIUserBackDayBtn_GameObject = null; public GameObject m_UIUserBackTaskItem_GameObject = null; public Text m_currCount_Text = null; public GameObject m_jiesuan_glory_road_GameObject = null; 
        private List<MButton> ButtonList = new List<MButton>();
        #region 初始化
        public void InitUi()
        {
            // Reset rewinds UIRuntimeComponents and each CurrentObject call takes the next stored
            // object, so these assignments must follow the stored order. A mismatch makes the
            // as-cast give null rather than throw. Without the component, every reference keeps
            // its inspector value.
            UIRuntimeComponents UIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>(); if (UIRuntimeComponents != null) { UIRuntimeComponents.Reset(); m_Slider_Slider = UIRuntimeComponents.CurrentObject() as Slider; m_rewardsNode_RectTransform = UIRuntimeComponents.CurrentObject() as RectTransform; m_Content_RectTransform = UIRuntimeComponents.CurrentObject() as RectTransform; m_daysNode_RectTransform = UIRuntimeComponents.CurrentObject() as RectTransform; m_UIUserBackGift_GameObject = UIRuntimeComponents.CurrentObject() as GameObject; m_UIUserBackDayBtn_GameObject = UIRuntimeComponents.CurrentObject() as GameObject; m_UIUserBackTaskItem_GameObject = UIRuntimeComponents.CurrentObject() as GameObject; m_currCount_Text = UIRuntimeComponents.CurrentObject() as Text; m_jiesuan_glory_road_GameObject = UIRuntimeComponents.CurrentObject() as GameObject; } 
        } 
        private void RegisterButton() {
            UIRuntimeComponents UIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList becomes the very list the component holds, not a copy, so Contains in
            // AddButtonListener is already true and the Remove and Clear in UnRegisterButton also
            // empty the component's list.
            ButtonList = UIRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton temp = ButtonList[i];
                AddButtonListener(temp);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes each entry from ButtonList
            // during the loop; a forward loop would skip items.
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
                // Listeners are cleared before OnButtonClick is added, so calling this again
                // replaces the handler instead of stacking a second one.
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




        #region API
        #region 按钮点击
        protected void Awake()
        {

            InitUi();

        }
        #endregion

        #region 事件
        public void RegisterEventHandler()
        {
            // RefrashTask receives the day index sent with this event, for example by a day
            // button's click; the handler is held only between OnEnable and OnDisable.
            EventCenter.Instance.Register(EventID.REFRESH_USER_TASK, RefrashTask);

        }
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventID.REFRESH_USER_TASK, RefrashTask);

        }
        #endregion


        #region 帧函数
        protected void OnEnable()
        {
            RegisterEventHandler();

        }



        protected void OnDisable()
        {
            UnRegisterEventHandler();
        }


        protected void OnDestroy()
        {
        }
        #endregion

        #region 更新
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;

            // A click flagged by HasBeenClicked returns early; no eventID has a case of its own,
            // so any other click ends in default with no effect.
            if (mButton.HasBeenClicked())
                return;

            switch (mButton.eventID)
            {

                default:
                    break;
            }
        }
        #endregion
        #endregion

        public void RefrashData()
        {
            UserBackTaskInfo result = MonoSingleton<UIUserBackNewActivityMgr>.Instance.taskResult;

            // Fraction of the full bar: currentExp over the exp of the last expRewards entry,
            // computed in double. Example: 30 of 120 gives 0.25. An empty expRewards makes the
            // index throw.
            var pers = (float)(result.currentExp * 1.0 / result.expRewards[result.expRewards.Count - 1].exp);
            // The value shown is never below 0.02: 1 of 100 gives 0.01, which is raised to 0.02.
            // Values above the Slider's range are clamped by the Slider.
            float barValue = pers < 0.02f ? 0.02f : pers;

            // A positive expAdd on the manager's task_reward triggers the animated path. The glory
            // object is shown, and expAdd is zeroed so later refreshes skip the animation. The bar
            // then tweens over 0.5 seconds, and the object is hidden when the tween completes.
            if (MonoSingleton<UIUserBackNewActivityMgr>.Instance.task_reward != null && MonoSingleton<UIUserBackNewActivityMgr>.Instance.task_reward.expAdd > 0)
            {
                m_jiesuan_glory_road_GameObject.SetActive(true);
                MonoSingleton<UIUserBackNewActivityMgr>.Instance.task_reward.expAdd = 0;
                m_Slider_Slider.DOValue(barValue, 0.5f).OnComplete(() =>
                {
                    m_jiesuan_glory_road_GameObject.SetActive(false);
                });
            }
            else
            {
                m_Slider_Slider.value = barValue;
            }


            int i;

            for (i = 0; i < m_rewardsNode_RectTransform.childCount; i++)
            {
                // TryAddComponent gives each reward child its UIUserBackGiftNew on first use;
                // child i shows tier i and hides itself when i is past the last tier.
                m_rewardsNode_RectTransform.GetChild(i).gameObject.TryAddComponent<UIUserBackGiftNew>().RefrashData(i);
            }

            for (i = 0; i < m_daysNode_RectTransform.childCount; i++)
            {
                // currIndex is passed as the selected day, so only the button at that position
                // gets the highlight.
                m_daysNode_RectTransform.GetChild(i).gameObject.TryAddComponent<UIUserBackDayBtnNew>().RefrashData(currIndex, i);
            }

            // Redraws the rows for the stored day, which is 0 until a day button has been clicked.
            RefrashTask(currIndex);

        }
        int currIndex = 0;
        public void RefrashTask(int index = 0)
        {
            // Stored first so the day buttons redrawn at the end, and later RefrashData calls, use
            // this day.
            currIndex = index;
            UserBackTaskInfo result = MonoSingleton<UIUserBackNewActivityMgr>.Instance.taskResult;

            int maxCount = result.expRewards[result.expRewards.Count - 1].exp;
            // The text caps the current value at the total: 130 current with 100 total reads
            // 100/100.
            int currentCount = result.currentExp <= maxCount ? result.currentExp : maxCount;
            m_currCount_Text.text = string.Format("{0}/{1}", currentCount.ToString(), maxCount);

            // dailyTasks must have an entry at index.
            List<UserBackTaskInfoData> taskList = result.dailyTasks[index];
            // Loops to the larger of child count and task count so it can both fill missing rows
            // and hide surplus ones. Example: 3 children and 5 tasks reuse 3 rows and instantiate
            // 2; 5 children and 3 tasks fill 3 and hide 2.
            int length = m_Content_RectTransform.childCount > taskList.Count ? m_Content_RectTransform.childCount : taskList.Count;
            for (int i = 0; i < length; i++)
            {
                if (i < taskList.Count)
                {

                    if (i < m_Content_RectTransform.childCount)
                    {
                        Transform child = m_Content_RectTransform.GetChild(i);

                        child.gameObject.SetActiveEx(true);
                        // Reused rows are read with GetComponent, so they must already carry
                        // UIUserBackTaskItemNew, as rows created below do.
                        child.gameObject.GetComponent<UIUserBackTaskItemNew>().RefrashData(taskList[i]);
                        child.gameObject.GetComponent<UIUserBackTaskItemNew>().ShowHandler(i);
                    }
                    else
                    {
                        // New rows are cloned from the template under the content node and get the
                        // behaviour added; on later calls they are reused as children.
                        var go = UnityEngine.Object.Instantiate<GameObject>(m_UIUserBackTaskItem_GameObject, m_Content_RectTransform).AddComponent<UIUserBackTaskItemNew>();
                        go.RefrashData(taskList[i]);
                        go.ShowHandler(i);
                    }

                }
                else
                {
                    // Here i is always below childCount, because length exceeds taskList.Count
                    // only when childCount is the larger.
                    m_Content_RectTransform.GetChild(i).gameObject.SetActiveEx(false);
                }

            }


            // Same ratio as in RefrashData, but without the 0.02 floor.
            var pers = (float)(result.currentExp * 1.0 / result.expRewards[result.expRewards.Count - 1].exp);



            // When reached from RefrashData, expAdd has already been zeroed there, so the direct
            // assignment runs. A call from the event with a pending expAdd takes the tween branch
            // instead.
            if (MonoSingleton<UIUserBackNewActivityMgr>.Instance.task_reward != null && MonoSingleton<UIUserBackNewActivityMgr>.Instance.task_reward.expAdd > 0)
            {
                m_jiesuan_glory_road_GameObject.SetActive(true);
                MonoSingleton<UIUserBackNewActivityMgr>.Instance.task_reward.expAdd = 0;
                m_Slider_Slider.DOValue(pers, 0.5f).OnComplete(() =>
                {
                    m_jiesuan_glory_road_GameObject.SetActive(false);
                });
            }
            else
            {
                m_Slider_Slider.value = pers;
            }

            // Redrawn after currIndex changes so the highlight follows the chosen day.
            for (int i = 0; i < m_daysNode_RectTransform.childCount; i++)
            {
                m_daysNode_RectTransform.GetChild(i).gameObject.TryAddComponent<UIUserBackDayBtnNew>().RefrashData(currIndex, i);
            }
        }


    }
}

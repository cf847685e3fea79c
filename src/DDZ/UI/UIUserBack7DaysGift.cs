/*
 * Draws the progress panel for the user-back activity from UIUserBackActivityMgr.taskResult: an
 * experience slider, reward nodes, day buttons and the task list for the chosen day. Awake binds
 * the fields, and the flushUserBackTask event is hooked to RefrashTask only while the panel is
 * enabled. RefrashData updates the slider, refreshes each reward and day child with its own index,
 * and then redraws the tasks for currIndex. RefrashTask records the chosen day and reuses, creates
 * or hides children under the content node, so that the shown items match that day's tasks.
 */
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIUserBack7DaysGift : DDZMonoBehaviour
    {
        public UnityEngine.UI.Slider m_Slider;
        public RectTransform m_rewardsNode_RectTransform;
        public RectTransform m_Content_RectTransform;
        public RectTransform m_daysNode_RectTransform;
        public GameObject m_UIUserBackGift_GameObject;
        public GameObject m_UIUserBackDayBtn_GameObject;
        public GameObject m_UIUserBackTaskItem_GameObject;
        public UnityEngine.UI.Text m_currCount_Text;
        public GameObject m_jiesuan_glory_road_GameObject;
        /// <summary>
        /// The day index that RefrashTask last drew; RefrashData reuses it so that a full refresh
        /// keeps the chosen day.
        /// </summary>
        private int currIndex;

        public void InitUi()
        {
            var runtimeData = gameObject.GetComponent<UIRuntimeComponents>();
            // Fields are read in a fixed sequence after Reset, so the order below must match the
            // order of objects stored in UIRuntimeComponents.
            runtimeData.Reset();

            m_Slider = runtimeData.CurrentObject() as UnityEngine.UI.Slider;
            m_rewardsNode_RectTransform = runtimeData.CurrentObject() as RectTransform;
            m_Content_RectTransform = runtimeData.CurrentObject() as RectTransform;
            m_daysNode_RectTransform = runtimeData.CurrentObject() as RectTransform;
            m_UIUserBackGift_GameObject = runtimeData.CurrentObject() as GameObject;
            m_UIUserBackDayBtn_GameObject = runtimeData.CurrentObject() as GameObject;
            m_UIUserBackTaskItem_GameObject = runtimeData.CurrentObject() as GameObject;
            m_currCount_Text = runtimeData.CurrentObject() as UnityEngine.UI.Text;
            m_jiesuan_glory_road_GameObject = runtimeData.CurrentObject() as GameObject;
        }

        private void RegisterButton()
        {
            var runtimeData = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeData.ButtonList;
            for (int index = ButtonList.Count - 1; index >= 0; index--)
            {
                MButton mButton = ButtonList[index];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // The loop runs backward because RemoveButtonListener removes items from ButtonList
            // during the loop.
            for (int index = ButtonList.Count - 1; index >= 0; index--)
            {
                MButton mButton = ButtonList[index];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }


        private List<MButton> ButtonList = new List<MButton>();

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
            InitUi();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(GameEvent.flushUserBackTask, RefrashTask);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(GameEvent.flushUserBackTask, RefrashTask);
        }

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
            int buttonID = mButton.eventID;

        }

        public void RefrashData()
        {
            UserBackTaskInfo taskinfo = MonoSingleton<UIUserBackActivityMgr>.Instance.taskResult;
            // Progress is the current experience divided by the last tier's experience, which
            // serves as the total; for example 30 of 600 gives 0.05.
            double rate = taskinfo.currentExp * 1.0 / taskinfo.expRewards[taskinfo.expRewards.Count - 1].exp;
            // A minimum of 0.02 keeps the bar from looking empty; for example 5 of 600, about
            // 0.008, is shown as 0.02.
            var progress = (float)(rate < 0.02 ? 0.02 : rate);
            if (MonoSingleton<UIUserBackActivityMgr>.Instance.task_reward != null && MonoSingleton<UIUserBackActivityMgr>.Instance.task_reward.expAdd > 0)
            {
                //有进度增长,展示进度增长动画
                m_jiesuan_glory_road_GameObject.SetActive(true);
                // expAdd is reset before the tween starts, so the growth animation plays once and
                // later refreshes set the value directly.
                MonoSingleton<UIUserBackActivityMgr>.Instance.task_reward.expAdd = 0;
                // DOTween moves the slider over half a second and hides the glow object when the
                // tween ends.
                m_Slider.DOValue(progress, 0.5f).OnComplete(() =>
                {
                    m_jiesuan_glory_road_GameObject.SetActive(false);
                });
            }
            else
            {
                m_Slider.value = progress;
            }

            for (int i = 0; i < m_rewardsNode_RectTransform.childCount; i++)
            {
                // Each reward child gets the component (added when it is missing) and is refreshed
                // with its own position as the index.
                var comp = m_rewardsNode_RectTransform.GetChild(i).gameObject.TryAddComponent<UIUserBackGift>();
                comp.RefrashData(i);
            }

            for (int i = 0; i < m_daysNode_RectTransform.childCount; i++)
            {
                var comp = m_daysNode_RectTransform.GetChild(i).gameObject.TryAddComponent<UIUserBackDayBtn>();
                // Each day button gets the chosen day and its own index, so it can compare the
                // two.
                comp.RefrashData(currIndex, i);
            }

            RefrashTask(currIndex);
        }

        public void RefrashTask(int index = 0)
        {
            currIndex = index;

            UserBackTaskInfo taskinfo = MonoSingleton<UIUserBackActivityMgr>.Instance.taskResult;
            var expRewards = taskinfo.expRewards;
            // The total is the experience of the last tier, and the shown count is capped at it;
            // for example 700 of 600 shows 600.
            int total = expRewards[expRewards.Count - 1].exp;//总经验
            int curr = taskinfo.currentExp <= total ? taskinfo.currentExp : total;//当前经验

            m_currCount_Text.text = curr.ToString();

            // index must be a valid position in dailyTasks, or the lookup throws.
            int totalCount = taskinfo.dailyTasks[index].Count;
            List<UserBackTaskInfoData> list = taskinfo.dailyTasks[index];

            // The loop covers whichever is larger, the existing children or the tasks; for example
            // 3 children and 5 tasks reuse 3 and create 2, while 5 children and 2 tasks reuse 2
            // and hide 3.
            int childCount = m_Content_RectTransform.childCount > totalCount ? m_Content_RectTransform.childCount : totalCount;

            for (int i = 0; i < childCount; i++)
            {
                if (i < totalCount)
                {
                    if (i < m_Content_RectTransform.childCount)
                    {
                        var child = m_Content_RectTransform.GetChild(i);
                        child.gameObject.SetActiveEx(true);
                        // Reused children rely on the UIUserBackTaskItem that was added when they
                        // were created, or that they already had.
                        child.gameObject.GetComponent<UIUserBackTaskItem>().RefrashData(list[i]);
                    }
                    else
                    {
                        // A new copy of the item template is placed under the content node and
                        // given a UIUserBackTaskItem before its data is set.
                        GameObject.Instantiate(m_UIUserBackTaskItem_GameObject, m_Content_RectTransform).AddComponent<UIUserBackTaskItem>().RefrashData(list[i]);
                    }
                }
                else
                {
                    if (i < m_Content_RectTransform.childCount)
                    {
                        // Surplus children are hidden rather than destroyed, so a later day with
                        // more tasks can reuse them.
                        m_Content_RectTransform.GetChild(i).gameObject.SetActiveEx(false);
                    }
                }
            }
        }
    }
}

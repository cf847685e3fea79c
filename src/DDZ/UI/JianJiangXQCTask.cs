/*
 * Shows a task list window. Awake routes every MButton on the view's UIRuntimeComponents to
 * OnButtonClick. It then builds a looping scroll list with one row per task in the
 * JiangJiangXQCMgr singleton's task data. Each row reads its widgets in a fixed order and shows a
 * description, progress text and slider, and a state marker. It also builds a nested reward list
 * from the shared reward template. The single handled button closes the window, and OnDestroy
 * detaches the listeners.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class JianJiangXQCTask : UIBaseView
    {
        public MScrollView m_taskScroll_MScrollView;
        public GameObject m_taskItem_GameObject;
        public MButton m_closeTaskBtn_MButton;
        public GameObject m_item_GameObject;
        public override void initView()
        {
            base.initView();
            this.InitUi();
        }

        /// <summary>
        /// The four widgets are read in the order stored on UIRuntimeComponents; a mismatch leaves
        /// fields null through the as-cast.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents rc = this.gameObject.GetComponent<UIRuntimeComponents>();
            rc.Reset();
            this.m_taskScroll_MScrollView = rc.CurrentObject() as MScrollView;
            this.m_taskItem_GameObject = rc.CurrentObject() as GameObject;
            this.m_closeTaskBtn_MButton = rc.CurrentObject() as MButton;
            this.m_item_GameObject = rc.CurrentObject() as GameObject;
        }

        enum MButtonEventID
        {
            closeTaskBtn = 1,
        }
        List<MButton> ButtonList = new List<MButton>();
        private void RegisterButton()
        {
            UIRuntimeComponents rc = this.gameObject.GetComponent<UIRuntimeComponents>();
            // Each listed button is re-pointed at OnButtonClick; because each is already in the
            // list, the list keeps its size during the loop.
            this.ButtonList = rc.ButtonList;
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = this.ButtonList[i];
                this.AddButtonListener(button);
            }
        }
        private void UnRegisterButton()
        {
            // Goes backwards because RemoveButtonListener removes the element just visited.
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = this.ButtonList[i];
                this.RemoveButtonListener(button);
            }
            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }

        /// <summary>
        /// 添加按钮监听事件
        /// </summary>
        /// <param name="mButton">MButton组件</param>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (this.ButtonList.Contains(mButton) == false)
                {
                    this.ButtonList.Add(mButton);
                }
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// 移除按钮监听事件
        /// </summary>
        /// <param name="mButton">MButton组件</param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                this.ButtonList.Remove(mButton);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            //注册按钮事件
            RegisterButton();
            // Task rows are built once here from the manager's current data.
            RefreshTaskInfo();
        }
        public void RegisterEventHandler()
        {

        }
        public void UnRegisterEventHandler()
        {

        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }
        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.UnRegisterButton();
        }
        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {

        }

        #region 控件逻辑处理方法写在这里
        public void RefreshTaskInfo()
        {
            // The task list must be non-null when the window opens. Its count fixes the row count:
            // 4 tasks give item indices 0 to 3.
            m_taskScroll_MScrollView.InitForLoop(this.m_taskItem_GameObject, 1, Singleton<JiangJiangXQCMgr>.Instance.JianJiangTaskInfo.task.Count, refreshTaskItem);
            m_taskScroll_MScrollView.ScrollToForLoop(0, 0.5f);
        }
        private void refreshTaskItem(MScrollView.ItemInfo itemInfo)
        {
            GameObject go = itemInfo.itemGO;
            int itemIndex = itemInfo.itemIndex;

            // Indexes the manager's current task list, so it must keep at least as many entries as
            // the list was built with.
            MonsterTaskItemInfo info = Singleton<JiangJiangXQCMgr>.Instance.JianJiangTaskInfo.task[itemIndex];

            refreshTaskItemInfo(go, info);
        }
        private void refreshTaskItemInfo(GameObject go, MonsterTaskItemInfo data)
        {
            UIRuntimeComponents rc = go.GetComponent<UIRuntimeComponents>();
            rc.Reset();
            // Two widgets are read on this line. The order desc, num, slider, scroll view, then
            // the two state objects must match the row's component order.
            Text txtDesc = rc.CurrentObject() as Text; Text txtNum = rc.CurrentObject() as Text;
            Slider sliderProgress = rc.CurrentObject() as Slider;
            MScrollView sv = rc.CurrentObject() as MScrollView;
            GameObject goNoComplete = rc.CurrentObject() as GameObject;
            GameObject goComplete = rc.CurrentObject() as GameObject;
            txtDesc.text = data.desc;
            // The text and the slider use the same pair: progress 3 with total 5 shows "3/5". The
            // 1f factor makes the slider division floating-point, giving 0.6.
            txtNum.text = string.Format("{0}/{1}", data.progress, data.totalProgress);
            sliderProgress.value = data.progress*1f/ data.totalProgress;
            // State 2 shows goNoComplete and every other state shows goComplete, so exactly one of
            // the two is active.
            goNoComplete.SetActiveEx(data.state == 2);
            goComplete.SetActiveEx(data.state != 2);
            // The reward lambda captures this task's data, so each reward index reads from the
            // task the row was last filled with.
            sv.InitForLoop(m_item_GameObject, 1, data.rewards.Count, (itemInfo) => {
                GameObject go1 = itemInfo.itemGO;
                int itemIndex = itemInfo.itemIndex;
                UIRuntimeComponents rc = go1.GetComponent<UIRuntimeComponents>();
                rc.Reset();
                Image iconImg = rc.CurrentObject() as Image;
                Text numTxt = rc.CurrentObject() as Text;
                GameCommon.LoadImageByItemId(iconImg, "item", data.rewards[itemIndex].itemId, "imagePath");
                numTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(data.rewards[itemIndex].count);
            },
                false);
            // Called after the nested list is built, on the same scroll view.
            sv.ScrollToForLoop(0, 0.5f);
        }
        #endregion

        #region 按钮回调方法写在这里
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            var varHasBeenClicked = mButton.HasBeenClicked();
            if (varHasBeenClicked)
            {
                return;
            }
            switch (mButton.eventID)
            {
                // The value 1 from the button's eventID closes this window through the UI manager.
                case (int)MButtonEventID.closeTaskBtn:
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<JianJiangXQCTask>();
                    }
                    break;
            }
        }
        #endregion
    }
}

/*
 * Window that lists the PK assist records held in ZhuBoPkMgr.AnchorPkHelpInfoResult. Awake builds
 * the list through InitView, then hooks every MButton of the UIRuntimeComponents on this object to
 * OnButtonClick. OnDestroy unhooks them and clears the stored result. InitUi and RefreshItem both
 * read UIRuntimeComponents entries in a fixed order, so the order of entries on each prefab must
 * match the order of the reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    /// <summary>
    /// pk赛记录界面
    /// </summary>
    public class UIPkRecordHelpListView : UIAniBaseView
    {
        private enum MButtonEventID
        {
            /// <summary>
            /// 关闭按钮
            /// </summary>
            btn_close = 1,
        }

        public GameObject m_noData_GameObject;
        public MScrollView m_lisAnchor_MScrollView;

        public GameObject m_itemNode_GameObject;
        List<MButton> ButtonList = new List<MButton>();


        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // Reset, then successive CurrentObject calls hand out entries in order: the no-data
            // object, the scroll view, the item template.
            var component = gameObject.GetComponent<UIRuntimeComponents>();
            component.Reset();
            m_noData_GameObject = component.CurrentObject() as GameObject;
            m_lisAnchor_MScrollView = component.CurrentObject() as MScrollView;
            m_itemNode_GameObject = component.CurrentObject() as GameObject;
        }

        private void RegisterButton()
        {
            var component = gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList becomes the component's own list object, so AddButtonListener finds each
            // button already present, and the Clear in UnRegisterButton empties the component's
            // list as well.
            ButtonList = component.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mBtn = ButtonList[i];
                AddButtonListener(mBtn);
            }
        }

        private void UnRegisterButton()
        {
            // Walking from the end keeps the unvisited indices valid while RemoveButtonListener
            // removes entries during the loop.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mBtn = ButtonList[i];
                RemoveButtonListener(mBtn);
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
                // Removing first means OnButtonClick is attached once even if the button was
                // registered before.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// 动态控制按钮取消监听
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            // Clearing the result means a later open shows the no-data state until the manager
            // holds a new result.
            MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkHelpInfoResult = null;
        }

        private void InitView()
        {
            // A null result, a null list or an empty list shows the no-data object and builds no
            // list.
            if (MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkHelpInfoResult != null && MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkHelpInfoResult.assistList != null)
            {
                if (MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkHelpInfoResult.assistList.Count == 0)
                {
                    m_noData_GameObject.SetActiveEx(true);
                    return;
                }

                RefreshListView();

            }
            else
            {
                m_noData_GameObject.SetActiveEx(true);
            }
        }

        /// <summary>
        /// 刷新列表
        /// </summary>
        void RefreshListView()
        {
            // Asks the scroll view for one item per assist record, with RefreshItem filling each
            // item by its index.
            m_lisAnchor_MScrollView.InitForLoop(m_itemNode_GameObject, 1, MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkHelpInfoResult.assistList.Count, RefreshItem);
        }

        /// <summary>
        /// 刷新列表中每项元素
        /// </summary>
        /// <param name="itemInfo"></param>
        void RefreshItem(MScrollView.ItemInfo itemInfo)
        {
            var index = itemInfo.itemIndex;
            // Skips any index at or past the current list length.
            if (index < MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkHelpInfoResult.assistList.Count)
            {
                if (itemInfo.itemGO.TryGetComponent<UIRuntimeComponents>(out var item3))
                {
                    item3.Reset();
                    // Seven entries are read in prefab order: name, win icon, loss icon, chip
                    // text, avatar, date, time.
                    var nameText = item3.CurrentObject() as Text;
                    var winIcon = item3.CurrentObject() as GameObject;
                    var lossIcon = item3.CurrentObject() as GameObject;
                    var chipText = item3.CurrentObject() as Text;
                    var nameTag = item3.CurrentObject() as URLRawImage;
                    var dateText = item3.CurrentObject() as Text;
                    var timeText = item3.CurrentObject() as Text;

                    var anchor = MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkHelpInfoResult.assistList[index];

                    nameText.text = anchor.anchorName;
                    // A win value of 1 shows the win icon and 0 the loss icon; any other value
                    // hides both.
                    winIcon.SetActiveEx(anchor.win == 1);
                    lossIcon.SetActiveEx(anchor.win == 0);
                    chipText.text = GameCommon.ConvertLongNum2DisplayStrNew(anchor.chip);
                    nameTag.ImgUrl = anchor.avatar;
                    // A time value with exactly one space splits into date and clock text; any
                    // other shape leaves both texts as they were.
                    var arr = anchor.time.Split(' ');
                    if (arr.Length == 2)
                    {
                        dateText.text = arr[0];
                        timeText.text = arr[1];
                    }
                }
            }
        }

        public override void OnButtonClick(MButton mButton)
        {
            // Null buttons and buttons that report HasBeenClicked are ignored.
            if (mButton == null || mButton.HasBeenClicked())
            {
                return;
            }
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.btn_close:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPkRecordHelpListView>();
                    break;
            }
        }
    }
}

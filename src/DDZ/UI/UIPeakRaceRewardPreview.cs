/*
 * Reward preview window with one tab per reward group. Awake wraps each child of tabContent in a
 * GameToggle whose turning on calls SwitchTab. InitViewByData stores the rewards from ViewData,
 * labels the tabs and selects tab 0. SwitchTab records the tab index, which the scroller delegate
 * methods read to size and fill rows from that group's list, and puts the group's introduction in
 * the tip text.
 */
using System.Collections.Generic;
using DDZ;
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    public class UIPeakRaceRewardPreview : UIAniBaseView, IEnhancedScrollerDelegate
    {
        public class ViewData : UIBaseViewData
        {
            public List<PeakMatchRewardsItem> rewards;

            public override void ClearData()
            {
            }
        }

        //button object id, can f2 to rename
        private enum MButtonEventID
        {
            btn_close = 1,
        };

        #region 

        private GameObject tabContent;
        private EnhancedScroller lisAnchor;
        private PeakRaceRewardListItem itemNode;
        private Text txtTip;

        #endregion

        private List<MButton> ButtonList = new List<MButton>();

        private List<GameToggle> toggles = new List<GameToggle>();
        /// <summary>
        /// Starts at -1 so the first SwitchTab, for any index, is not skipped by the same-tab
        /// check.
        /// </summary>
        private int curTabIndex = -1;
        private List<PeakMatchRewardsItem> rewards;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents runtimeComps = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComps.Reset();
            // Filled in order from UIRuntimeComponents after Reset, so the assignment order must
            // match the prefab's component list.
            tabContent = runtimeComps.CurrentObject() as GameObject
            ; lisAnchor = runtimeComps.CurrentObject() as EnhancedScroller
            ; itemNode = runtimeComps.CurrentObject() as PeakRaceRewardListItem
            ; txtTip = runtimeComps.CurrentObject() as Text
;
        }
        //button response

        private void RegisterButton()
        {
            UIRuntimeComponents runtimeComps = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComps.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                AddButtonListener(btn);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backwards since RemoveButtonListener removes each button from ButtonList as it
            // goes.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                RemoveButtonListener(btn);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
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

        #region MonoBehaviour

        protected override void Awake()
        {
            base.Awake();
            RegisterButton();

            // Tab i is child i of tabContent; names are cleared here and set from the data in
            // UpdateTab.
            for (int i = 0; i < tabContent.transform.childCount; i++)
            {
                // Copied per iteration so each closure keeps its own tab index; the shared loop
                // variable would hold the final count by the time a toggle fires.
                int index = i;
                GameToggle toggle = new GameToggle(tabContent.transform.GetChild(i).gameObject);
                toggle.SetTabName(null);
                toggle.onValueChanged = isOn =>
                {
                    if(isOn) SwitchTab(index);
                };
                toggles.Add(toggle);
            }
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
            UnRegisterButton();
        }


        #endregion

        #region EventListener

        public override void OnAddListener()
        {
            
        }

        public override void OnRemoveListener()
        {
            
        }

        #endregion

        public override void InitViewByData(UIBaseViewData viewData)
        {
            base.InitViewByData(viewData);
            rewards = (viewData as ViewData).rewards;
            UpdateTab();
            OnShow(0);
        }

        private void OnShow(int index)
        {
            // Turning the toggle on runs its value-changed chain into SwitchTab; if it is already
            // on, a Unity Toggle raises no event for an unchanged value, so SwitchTab is called
            // directly.
            if (!toggles[index].IsOn)
            {
                toggles[index].IsOn = true;
                return;
            }

            SwitchTab(index);
        }

        private void UpdateTab()
        {
            if (rewards != null)
            {
                // Labels tab i with group i, so rewards must hold no more groups than tabContent
                // has children; tabs past the group count keep an empty name.
                for (int i = 0; i < rewards.Count; i++)
                {
                    toggles[i].SetTabName(rewards[i].name);
                }
            }
        }

        private void SwitchTab(int index)
        {
            if (curTabIndex == index) return;
            curTabIndex = index;
            // The first switch hands the scroller this view as its delegate; afterwards the
            // scroller is reloaded so it rebuilds rows for the new tab.
            if (lisAnchor.Delegate == null)
            {
                lisAnchor.Delegate = this;
            }
            else
            {
                lisAnchor.ReloadData();
            }
            txtTip.text = rewards[index].introduction;
        }

        #region Widget Event Handler

        public override void OnButtonClick(MButton mButton)
        {
            base.OnButtonClick(mButton);
            if (mButton == null || mButton.HasBeenClicked()) return;

            int id = mButton.eventID;
            switch(id)
            {
                case (int)MButtonEventID.btn_close:
                    {
                        // Closes this window, then asks Unity to unload assets no longer
                        // referenced.
                        DDZUIMgr.Instance.CloseWindow<UIPeakRaceRewardPreview>();
                        Resources.UnloadUnusedAssets();
                        return;
                    }
            }
        }

        #endregion

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // One row per PeakMatchRewardsItemReward in the current group, each 80 units tall.
            return rewards[curTabIndex].rewards.Count;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 80;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // Takes a cell built from the itemNode template and fills it with the range's start
            // and end and that range's rewards.
            PeakRaceRewardListItem cellView = scroller.GetCellView(itemNode) as PeakRaceRewardListItem;
            cellView.gameObject.SetActiveEx(true);
            PeakMatchRewardsItemReward data = rewards[curTabIndex].rewards[dataIndex];
            cellView.SetData(data.start, data.end, data.rewards);
            return cellView;
        }
    }
}

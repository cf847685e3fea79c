/*
 * Shows a task panel with one tab per round on the left, a reward strip for finishing the round,
 * and a scrolling list of task rows with progress bars and reward icons. Awake hides the three
 * templates and requests task details for the current map. The reply arrives as
 * ZNDFW_UPDATE_TASK_DETAIL_INFO, and UpdateUI then rebuilds the tabs, the reward strip and the
 * task rows from the manager's zndfwTaskDetailInfoResult. Clicking a tab requests that round, and
 * its reply redraws the panel through the same event. Reward icons show a preview tip while
 * pressed, and the close button and the close-all-popups event both close the window through
 * DDZUIMgr.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIZNDFWTaskView : UIAniBaseView
    {

        public UnityEngine.RectTransform m_tab_item_RectTransform;
        public UnityEngine.RectTransform m_tab_content_RectTransform;
        public UnityEngine.RectTransform m_total_task_RectTransform;
        public UnityEngine.GameObject m_btn_total_reward_GameObject;
        public UnityEngine.GameObject m_img_total_got_GameObject;
        public UnityEngine.RectTransform m_task_item_RectTransform;
        public UnityEngine.RectTransform m_taskContent_RectTransform;
        public UnityEngine.UI.Text m_total_tip_Text;
        public UnityEngine.RectTransform m_total_items_RectTransform;
        public UIRuntimeComponents m_rewardPreView_UIRuntimeComponents;
        public UnityEngine.UI.ScrollRect m_tab_task_ScrollRect;
        /// <summary>
        /// Buttons whose clicks go to OnButtonClick. RegisterButton replaces this initial list with
        /// the one held by the UIRuntimeComponents on this object.
        /// </summary>
        private System.Collections.Generic.List<MButton> ButtonList = new System.Collections.Generic.List<MButton>();
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        public void InitUi()
        {
            // Reset rewinds the cursor, and each CurrentObject call then yields the next recorded
            // object. The assignments must stay in exactly this order: inserting or moving one
            // shifts every later field onto the wrong object, and the as casts then leave those
            // fields null.
            UIRuntimeComponents mUIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            mUIRuntimeComponents.Reset();
            m_tab_item_RectTransform = mUIRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
            m_tab_content_RectTransform = mUIRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
            m_total_task_RectTransform = mUIRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
            m_btn_total_reward_GameObject = mUIRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
            m_img_total_got_GameObject = mUIRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
            m_task_item_RectTransform = mUIRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
            m_taskContent_RectTransform = mUIRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
            m_total_tip_Text = mUIRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
            m_total_items_RectTransform = mUIRuntimeComponents.CurrentObject() as UnityEngine.RectTransform;
            m_rewardPreView_UIRuntimeComponents = mUIRuntimeComponents.CurrentObject() as UIRuntimeComponents;
            m_tab_task_ScrollRect = mUIRuntimeComponents.CurrentObject() as UnityEngine.UI.ScrollRect;
        }
        private void RegisterButton()
        {
            UIRuntimeComponents mUIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = mUIRuntimeComponents.ButtonList;
            // Walks backward so a change to the list cannot skip entries. AddButtonListener
            // appends a button only when it is not already present.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }
        private void UnRegisterButton()
        {
            // Goes from the end because RemoveButtonListener removes each button from ButtonList,
            // and a forward loop would skip elements.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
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
                // Existing listeners are removed before OnButtonClick is added, so registering the
                // same button twice does not stack handlers.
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
        protected override void Awake()
        {
            base.Awake();
            // InitView dereferences the template fields, so they must already be filled by InitUi
            // before this point.
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }
        public void RegisterEventHandler()
        {
            // ZNDFW_UPDATE_TASK_DETAIL_INFO is raised by the reply to SendTaskDetailInfo and
            // redraws the whole panel. Both handlers are removed again in OnDestroy.
            EventCenter.Instance.Register(EEvents.ZNDFW_UPDATE_TASK_DETAIL_INFO, UpdateUI);
            EventCenter.Instance.Register(EEvents.CLOSE_ALL_POPUPS_EVENT, CloseView);
        }
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EEvents.ZNDFW_UPDATE_TASK_DETAIL_INFO, UpdateUI);
            EventCenter.Instance.Unregister(EEvents.CLOSE_ALL_POPUPS_EVENT, CloseView);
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
            // Drops click listeners and event handlers, so a destroyed view no longer gets task
            // updates or close events.
            base.OnDestroy();
            UnRegisterButton();
            UnRegisterEventHandler();
        }
        public override void OnAddListener()
        {

        }
        public override void OnRemoveListener()
        {

        }
        public void InitView()
        {
            // Requests details for the current map with 0 as the second argument, while the round
            // tabs send 1-based round numbers. The panel stays empty until the reply event runs
            // UpdateUI.
            ZhouNianDaFuWengMgr.Instance.SendTaskDetailInfo(ZhouNianDaFuWengMgr.Instance.curMapType, 0);
            //隐藏模板
            GameObjectEx.SetActiveEx(m_total_task_RectTransform.gameObject, false);
            // The tab and task-row templates stay hidden and are only cloned. The reward strip is
            // shown again by UpdateTotalRewards once data with finishRewards arrives.
            GameObjectEx.SetActiveEx(m_tab_item_RectTransform.gameObject, false);
            GameObjectEx.SetActiveEx(m_task_item_RectTransform.gameObject, false);

        }
        public void SetView()
        {

        }
        private enum MButtonEventID
        {
            btn_close = 1,
        }
        public override void OnButtonClick(MButton mButton)
        {

            if (mButton == null)
            {
                return;
            }
            // Clicks rejected by HasBeenClicked are dropped before dispatch. Only btn_close is
            // handled; any other event ID does nothing.
            if (mButton.HasBeenClicked())
            {
                return;
            }
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.btn_close:
                    CloseView();
                    break;
            }
        }

        private void CloseView()
        {
            // The active check keeps a close-all-popups event from closing this window when it is
            // not open, for example after the close button has already closed it.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIZNDFWTaskView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIZNDFWTaskView>(true, null);
            }
        }
        #region Update
        private void UpdateUI()
        {
            // All three read the same zndfwTaskDetailInfoResult. Each returns early when it is
            // null and leaves the earlier contents on screen.
            UpdateLeftTab();
            UpdateTotalRewards();
            UpdateTaskList();
        }
        private void UpdateLeftTab()
        {
            ZNDFWTaskDetailInfoResult result = ZhouNianDaFuWengMgr.Instance.zndfwTaskDetailInfoResult;
            if (result == null)
            {
                return;
            }
            int cur_round = result.round;
            int totalRound = result.totalRound;
            // DestroyImmediate removes the child at once, so childCount shrinks and the i-- keeps
            // the index at 0. With three tabs the loop destroys child 0 three times and ends with
            // none. A deferred Destroy would not shrink childCount, and the loop would never end.
            for (int i = 0; i < m_tab_content_RectTransform.childCount; i++)
            {
                UnityEngine.Object.DestroyImmediate(m_tab_content_RectTransform.GetChild(i).gameObject);
                i--;
            }
            for (int i = 0; i < totalRound; i++)
            {
                // One tab is made per round, numbered from 1. Only the tab whose number equals
                // result.round shows its selected state; for example, round 2 of totalRound 3
                // selects the second tab.
                RectTransform item = UnityEngine.Object.Instantiate(m_tab_item_RectTransform, m_tab_content_RectTransform);
                GameObjectEx.SetActiveEx(item.gameObject, true);
                GameObjectEx.SetActiveEx(item.Find("selected").gameObject, cur_round == i + 1);
                GameObjectEx.SetActiveEx(item.Find("unselected").gameObject, cur_round != i + 1);
                UnityEngine.UI.Text selectTxt = item.Find("selected/txt_select").GetComponent<UnityEngine.UI.Text>();
                UnityEngine.UI.Text unSelectTxt = item.Find("unselected/txt_unselect").GetComponent<UnityEngine.UI.Text>();
                selectTxt.text = $"第{i + 1}轮";
                unSelectTxt.text = $"第{i + 1}轮";
                // Copying i gives each click handler its own value. Capturing the shared loop
                // variable would make every tab send totalRound + 1.
                int index = i;
                item.GetComponent<UISoundButton>().AddListener(() =>
                {
                    // Requests the clicked round's details; the reply comes back through the same
                    // event and redraws the panel.
                    ZhouNianDaFuWengMgr.Instance.SendTaskDetailInfo(ZhouNianDaFuWengMgr.Instance.curMapType, index + 1);
                });
            }
        }
        private void UpdateTotalRewards()
        {
            ZNDFWTaskDetailInfoResult result = ZhouNianDaFuWengMgr.Instance.zndfwTaskDetailInfoResult;
            if (result == null || result.finishRewards == null)
            {
                return;
            }

            int round = result.round;
            int state = result.finishRewards.state;
            var rewards = result.finishRewards.rewards;
            // The reward strip becomes visible here, once data with finishRewards exists.
            GameObjectEx.SetActiveEx(m_total_task_RectTransform.gameObject, true);
            m_total_tip_Text.text = $"完成第{round}轮\n可获得";
            // At most three rewards fill the first slots already under m_total_items, and the
            // remaining slots are hidden. With two rewards, slots 0 and 1 show and slot 2 onward
            // is hidden. There must be at least showCount slots, or GetChild fails.
            int showCount = Math.Min(3, rewards.Count);
            for (int i = 0; i < showCount; i++)
            {
                var info = rewards[i];
                UnityEngine.Transform tempItem = m_total_items_RectTransform.GetChild(i);
                GameObjectEx.SetActiveEx(tempItem.gameObject, true);
                UpdateOneTaskReward(tempItem, info);
            }
            for (int i = showCount; i < m_total_items_RectTransform.childCount; i++)
            {
                GameObjectEx.SetActiveEx(m_total_items_RectTransform.GetChild(i).gameObject, false);
            }
            // State 0 shows the claim button and state 2 the got mark; any other state shows
            // neither.
            GameObjectEx.SetActiveEx(m_btn_total_reward_GameObject, state == 0);
            GameObjectEx.SetActiveEx(m_img_total_got_GameObject, state == 2);

        }
        private void UpdateOneTaskReward(UnityEngine.Transform itemNode, ZNDFWRewardItem reward)
        {
            // The reward node's own components yield the icon image first and then the count text.
            var prefabMarker = itemNode.GetComponent<UIRuntimeComponents>();
            prefabMarker.Reset();
            UnityEngine.UI.Image bg = prefabMarker.CurrentObject() as UnityEngine.UI.Image;
            UnityEngine.UI.Text count = prefabMarker.CurrentObject() as UnityEngine.UI.Text;
            GameCommon.LoadImageByItemId(bg, "item", reward.itemId);
            count.text = "x" + GameCommon.ConvertLongNum2DisplayStrNew(reward.count);

            MButton btn = bg.GetComponent<MButton>();
            if (btn != null)
            {
                // The icon is made a raycast target so the pointer events below reach it. Pressing
                // shows the preview tip at this reward node's position, and releasing hides it.
                bg.raycastTarget = true;
                btn.AddPointerDownListener((mb) =>
                {
                    showRewardTip(reward, itemNode.position);
                });
                btn.AddPointerUpListener(hideRewardTip);
            }
        }
        private void showRewardTip(ZNDFWRewardItem info, Vector3 pos)
        {
            // The preview's components are read in the order icon, count text, name text, and
            // hideRewardTip walks the same order.
            m_rewardPreView_UIRuntimeComponents.Reset();
            MImage bg = m_rewardPreView_UIRuntimeComponents.CurrentObject() as MImage;
            Text count = m_rewardPreView_UIRuntimeComponents.CurrentObject() as Text;
            Text name = m_rewardPreView_UIRuntimeComponents.CurrentObject() as Text;
            GameCommon.LoadImageByItemId(bg, "item", info.itemId);
            count.text = "x" + GameCommon.ConvertLongNum2DisplayStr(info.count);
            // The item name is looked up under the item's config entry with the key "name".
            GameCommon.SetTextByItemId(name, "item", new string[] { info.itemId, "name" });
            m_rewardPreView_UIRuntimeComponents.transform.position = pos;
            GameObjectEx.SetActiveEx(m_rewardPreView_UIRuntimeComponents.gameObject, true);
        }
        private void hideRewardTip(MButton mButton)
        {
            GameObjectEx.SetActiveEx(m_rewardPreView_UIRuntimeComponents.gameObject, false);
            // Rewinds the cursor to fetch the icon again, and its loaded image is cleared while
            // the preview is hidden.
            m_rewardPreView_UIRuntimeComponents.Reset();
            MImage bg = m_rewardPreView_UIRuntimeComponents.CurrentObject() as MImage;
            Text count = m_rewardPreView_UIRuntimeComponents.CurrentObject() as Text;
            Text name = m_rewardPreView_UIRuntimeComponents.CurrentObject() as Text;
            bg.Clear();
        }
        private void UpdateTaskList()
        {
            var zndfwTaskDetailInfoResult = ZhouNianDaFuWengMgr.Instance.zndfwTaskDetailInfoResult;
            if (zndfwTaskDetailInfoResult == null)
            {
                return;
            }
            // Same DestroyImmediate pattern as UpdateLeftTab: the index stays at 0 until no rows
            // remain.
            for (int i = 0; i < m_taskContent_RectTransform.childCount; i++)
            {
                UnityEngine.Object.DestroyImmediate(m_taskContent_RectTransform.GetChild(i).gameObject);
                i--;
            }
            // (0, 1) scrolls the list back to its top, so a freshly loaded round starts at its
            // first task.
            m_tab_task_ScrollRect.normalizedPosition = new Vector2(0, 1);
            var tasks = zndfwTaskDetailInfoResult.tasks;
            for (int i = 0; i < tasks.Count; i++)
            {
                UnityEngine.Transform taskItem = UnityEngine.Object.Instantiate(m_task_item_RectTransform, m_taskContent_RectTransform);
                GameObjectEx.SetActiveEx(taskItem.gameObject, true);
                UpdateTaskItem(taskItem, zndfwTaskDetailInfoResult.tasks[i]);
            }
        }

        private void UpdateTaskItem(UnityEngine.Transform item, ZNDFWCurrentRoundTaskItem data)
        {
            // The row's components must be recorded in the order progress bar, description,
            // progress text, reward slots, claim button, got mark. The sixth is read inline and
            // shown only when state is 2.
            var prefabIdentify = item.GetComponent<UIRuntimeComponents>();
            prefabIdentify.Reset();
            RectTransform progressBar = prefabIdentify.CurrentObject() as RectTransform;
            Text desc = prefabIdentify.CurrentObject() as Text;
            Text process = prefabIdentify.CurrentObject() as Text;
            UnityEngine.RectTransform rewardItems = prefabIdentify.CurrentObject() as RectTransform;
            GameObject btnGo = prefabIdentify.CurrentObject() as GameObject;
            GameObjectEx.SetActiveEx(prefabIdentify.CurrentObject() as GameObject, data.state == 2);
            GameObjectEx.SetActiveEx(btnGo, data.state == 0);
            // The bar width scales with progress / totalProgress up to 220.2 at completion, with
            // the height fixed at 24; 3 of 6 gives 110.1.
            progressBar.sizeDelta = new Vector2(220.2f * data.progress / data.totalProgress, 24);
            process.text = $"{data.progress}/{data.totalProgress}";
            desc.text = data.desc;

            var rewards = data.rewards;
            // Up to two rewards fill the row's existing reward slots, and UpdateOneTaskReward sets
            // each one's icon, count and press-to-preview.
            int showCount = Math.Min(2, rewards.Count);
            for (int i = 0; i < showCount; i++)
            {
                var rewardItem = rewards[i];
                UnityEngine.Transform tempItem = rewardItems.GetChild(i);
                GameObjectEx.SetActiveEx(tempItem.gameObject, true);
                UpdateOneTaskReward(tempItem, rewardItem);
            }
        }
        #endregion
    }
}

/*
 * Task window for the DaFuWeng board, with one tab per round, the round's total reward and its
 * task list. Awake requests the task details for the current map and hides the three templates;
 * when EI_UPDATE_DFW_TASKVIEW fires, UpdateUI rebuilds the tabs, total rewards and task rows from
 * DaFuWengMgr.Instance.dfwTaskDetailInfoResult. Clicking a tab sends a new request for that round.
 * Reward icons show a shared preview on press and hide it on release, and the window closes on its
 * close button or on EI_BOARD_VIEW_DFW_UPDATE.
 */
using System.Collections.Generic;
using DDZ;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
#pragma warning disable 1591  
	public class UIDFWTaskView: UIAniBaseView
	{
		/// <summary>
		/// Template tab, cloned once per round into m_tab_content_RectTransform and kept hidden
		/// itself.
		/// </summary>
		public RectTransform m_tab_item_RectTransform;
		public RectTransform m_tab_content_RectTransform;
		public RectTransform m_total_task_RectTransform;
		public GameObject m_btn_total_reward_GameObject;
		public GameObject m_img_total_got_GameObject;
		/// <summary>
		/// Template task row, cloned into m_taskContent_RectTransform for each task.
		/// </summary>
		public RectTransform m_task_item_RectTransform;
		public RectTransform m_taskContent_RectTransform;
		public Text m_total_tip_Text;
		public RectTransform m_total_items_RectTransform;
		/// <summary>
		/// Shared reward preview popup; its components are read in the order image, count text,
		/// name text.
		/// </summary>
		public UIRuntimeComponents m_rewardPreView_UIRuntimeComponents;
		public ScrollRect m_tab_task_ScrollRect;

		public override void initView()
		{
			base.initView();

			this.InitUi();
		}

		public void InitUi()
		{
			// Reset first, then eleven CurrentObject calls bind the fields in sequence, so the
			// line order must match the component's list.
			UIRuntimeComponents Pic_uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			Pic_uiRuntimeComponents.Reset();
			this.m_tab_item_RectTransform = Pic_uiRuntimeComponents.CurrentObject() as RectTransform;
			this.m_tab_content_RectTransform = Pic_uiRuntimeComponents.CurrentObject() as RectTransform;
			this.m_total_task_RectTransform = Pic_uiRuntimeComponents.CurrentObject() as RectTransform;
			this.m_btn_total_reward_GameObject = Pic_uiRuntimeComponents.CurrentObject() as GameObject;
			this.m_img_total_got_GameObject = Pic_uiRuntimeComponents.CurrentObject() as GameObject;
			this.m_task_item_RectTransform = Pic_uiRuntimeComponents.CurrentObject() as RectTransform;
			this.m_taskContent_RectTransform = Pic_uiRuntimeComponents.CurrentObject() as RectTransform;
			this.m_total_tip_Text = Pic_uiRuntimeComponents.CurrentObject() as Text;
			this.m_total_items_RectTransform = Pic_uiRuntimeComponents.CurrentObject() as RectTransform;
			this.m_rewardPreView_UIRuntimeComponents = Pic_uiRuntimeComponents.CurrentObject() as UIRuntimeComponents;
			this.m_tab_task_ScrollRect = Pic_uiRuntimeComponents.CurrentObject() as ScrollRect;
		}

		private List<MButton> ButtonList = new List<MButton>();
		enum MButtonEventID
		{
			btn_close									= 1,
		}
		private void RegisterButton()
		{
			UIRuntimeComponents Pic_uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			ButtonList = Pic_uiRuntimeComponents.ButtonList;
			for (int i = ButtonList.Count - 1; i >= 0; --i)
			{
				MButton mButton = ButtonList[i];
				AddButtonListener(mButton);
			}
		}

		private void UnRegisterButton()
		{
			// Iterates from the end because RemoveButtonListener removes each button from this
			// list. ButtonList stays an empty list rather than null afterwards.
			for (int i = ButtonList.Count - 1; i >= 0; --i)
			{
				MButton mButton = ButtonList[i];
				RemoveButtonListener(mButton);
			}

			ButtonList.Clear();
			ButtonList.TrimExcess();
		}

		public void AddButtonListener(MButton mButton)
		{
			if (null != mButton)
			{
				if (false == ButtonList.Contains(mButton))
				{
					ButtonList.Add(mButton);
				}
				mButton.RemoveAllListeners();
				mButton.AddListener(OnButtonClick);
			}
		}

		public void RemoveButtonListener(MButton mButton)
		{
			if (null != mButton)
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
			RegisterEventHandler();
		}

		public void RegisterEventHandler()
		{
			EventCenter.Instance.Register(EventID.EI_UPDATE_DFW_TASKVIEW, UpdateUI);
			EventCenter.Instance.Register(EventID.EI_BOARD_VIEW_DFW_UPDATE, CloseView);
		}
		public void UnRegisterEventHandler()
		{
			EventCenter.Instance.Unregister(EventID.EI_UPDATE_DFW_TASKVIEW, UpdateUI);
			EventCenter.Instance.Unregister(EventID.EI_BOARD_VIEW_DFW_UPDATE, CloseView);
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
			// Listeners come off here, matching their registration in Awake.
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
			DaFuWengMgr.Instance.SendTaskDetailInfo(DaFuWengMgr.Instance.curMapType, 0);                    //	取所有轮数的任务
			// The templates are hidden so only the clones made by UpdateUI appear.
			GameObjectEx.SetActiveEx(m_total_task_RectTransform.gameObject, false);
			GameObjectEx.SetActiveEx(m_tab_item_RectTransform.gameObject, false);
			GameObjectEx.SetActiveEx(m_task_item_RectTransform.gameObject, false);
		}

		public void SetView()
		{

		}

		public override void OnButtonClick(MButton mButton)
		{
			if (null == mButton)
			{
				return;
			}

			if (true == mButton.HasBeenClicked())
			{
				return;
			}

			int buttonEventID = mButton.eventID;
			switch (buttonEventID)
			{
				case (int)MButtonEventID.btn_close:
					CloseView();
					break;
			}
		}

		private void CloseView()
		{
			// Checks that the window is open, so the board update event does nothing when it is
			// already closed.
			if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIDFWTaskView>())
			{
				MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDFWTaskView>();
			}
		}

    private void UpdateUI()
		{
			// Each part reads the same dfwTaskDetailInfoResult and returns early when it is null.
			UpdateLeftTab();
			UpdateTotalRewards();
			UpdateTaskList();
		}

		private void UpdateLeftTab()
		{
			DFWTaskDetailInfoResult result = DaFuWengMgr.Instance.dfwTaskDetailInfoResult;
			if(result == null)
				return;
			int curRoundId = result.round;
			int totalRoundNumber = result.totalRound;
			// i-- then i++ leaves i at 0, and DestroyImmediate lowers childCount at once, so child
			// 0 is destroyed until none remain; with 3 children the loop runs 3 times.
			for(int i = 0; i < m_tab_content_RectTransform.childCount; i--, i++)
			{
				GameObject.DestroyImmediate(m_tab_content_RectTransform.GetChild(i).gameObject);
			}
			for(int i = 0; i < totalRoundNumber; i++)
			{
				RectTransform newItem = GameObject.Instantiate(m_tab_item_RectTransform, m_tab_content_RectTransform);
				GameObjectEx.SetActiveEx(newItem.gameObject, true);
				// Tabs are numbered from 1: with totalRound 4 and round 2, only the second clone
				// shows its selected node.
				GameObjectEx.SetActiveEx(newItem.Find("selected").gameObject, curRoundId == i + 1);
				GameObjectEx.SetActiveEx(newItem.Find("unselected").gameObject, curRoundId != i + 1);
				var selectText = newItem.Find("selected/txt_select").GetComponent<Text>();
				var unSelectText = newItem.Find("unselected/txt_unselect").GetComponent<Text>();
				selectText.text = string.Format("第{0}轮", i + 1);
				unSelectText.text = string.Format("第{0}轮", i + 1);
				// A for loop's variable is shared by every iteration, so this copy gives each
				// tab's listener its own round number.
				var index = i;
				newItem.GetComponent<UISoundButton>().AddListener(()=> 
				{
					// Requests details for the clicked round, counted from 1.
					DaFuWengMgr.Instance.SendTaskDetailInfo(DaFuWengMgr.Instance.curMapType, index + 1);
				});
			}
		}

		private void UpdateTotalRewards()
		{
			DFWTaskDetailInfoResult result = DaFuWengMgr.Instance.dfwTaskDetailInfoResult;
			if(result == null || result.finishRewards == null)
				return;
			//		选中的轮数
			int curRoundId = result.round;
			int state = result.finishRewards.state;   //	轮数总奖励领取状态： 0-未达成 1-达成未领奖 2-已领奖 
			List<DFWRewardItem> rewards = result.finishRewards.rewards;
			GameObjectEx.SetActiveEx(m_total_task_RectTransform.gameObject, true);
			m_total_tip_Text.text = string.Format("完成第{0}轮\n可获得", curRoundId);
			// At most three rewards are shown: with 5 rewards and 4 slot children, slots 0 to 2
			// are filled and slot 3 is hidden by the next loop. Needs at least that many slot
			// children.
			int maxRewardShowCount = Mathf.Min(3, rewards.Count);
			for(int i = 0; i < maxRewardShowCount; i++)
			{
				DFWRewardItem reward = rewards[i];
				var item = m_total_items_RectTransform.GetChild(i);
				GameObjectEx.SetActiveEx(item.gameObject, true);
				UpdateOneTaskReward(item, reward);
			}
			for(int i = maxRewardShowCount; i < m_total_items_RectTransform.childCount; i++)
			{
				var item = m_total_items_RectTransform.GetChild(i);
				GameObjectEx.SetActiveEx(item.gameObject, false);
			}
			// State 1 shows neither the button nor the claimed image.
			GameObjectEx.SetActiveEx(m_btn_total_reward_GameObject, state == 0);
			GameObjectEx.SetActiveEx(m_img_total_got_GameObject, state == 2);       //		active : 已领取
		}

		private void UpdateOneTaskReward(Transform itemNode, DFWRewardItem reward)
		{
			UIRuntimeComponents uIRuntimeComponents = itemNode.GetComponent<UIRuntimeComponents>();
			// Reset rewinds so the icon and count text are read in that order from each reward
			// node.
			uIRuntimeComponents.Reset();
			var iconImg  = uIRuntimeComponents.CurrentObject() as Image;
            var itemCountTxt = uIRuntimeComponents.CurrentObject() as Text;
            GameCommon.LoadImageByItemId(iconImg, "item", reward.itemId, "imagePath");
            itemCountTxt.text = "x" + GameCommon.ConvertLongNum2DisplayStrNew(reward.count);
            MButton btn = iconImg.GetComponent<MButton>();
			if (btn != null)
			{
				// raycastTarget is turned on so the icon receives the pointer events; press shows
				// the preview at the node's position, release hides it.
				iconImg.raycastTarget = true;
				btn.AddPointerDownListener((MButton mb)=>
				{
					showRewardTip(reward, itemNode.position);
				});
				btn.AddPointerUpListener(hideRewardTip);
			}
		}

		private void showRewardTip(DFWRewardItem info, Vector3 pos)
		{
			m_rewardPreView_UIRuntimeComponents.Reset();
			var btn = m_rewardPreView_UIRuntimeComponents.CurrentObject() as MImage;
			var txt_content = m_rewardPreView_UIRuntimeComponents.CurrentObject() as Text;
			var txt_name = m_rewardPreView_UIRuntimeComponents.CurrentObject() as Text;
			GameCommon.LoadImageByItemId(btn, "item", info.itemId, "imagePath");
			txt_content.text = "x" + GameCommon.ConvertLongNum2DisplayStr(info.count);
			GameCommon.SetTextByItemId(txt_name, "item", info.itemId, "name");
			// The preview is moved onto the pressed reward node's world position.
			m_rewardPreView_UIRuntimeComponents.transform.position = pos;
            GameObjectEx.SetActiveEx(m_rewardPreView_UIRuntimeComponents.gameObject, true);
		}

		private void hideRewardTip(MButton mButton)
		{
			GameObjectEx.SetActiveEx(m_rewardPreView_UIRuntimeComponents.gameObject, false);
			// Reset and the three reads rebind the preview's parts so its image can be cleared.
			m_rewardPreView_UIRuntimeComponents.Reset();
			var btn = m_rewardPreView_UIRuntimeComponents.CurrentObject() as MImage;
			var txt_content = m_rewardPreView_UIRuntimeComponents.CurrentObject() as Text;
			var txt_name = m_rewardPreView_UIRuntimeComponents.CurrentObject() as Text;
			btn.Clear();
		}

		private void UpdateTaskList()
		{
			DFWTaskDetailInfoResult result = DaFuWengMgr.Instance.dfwTaskDetailInfoResult;
			if(result == null)
				return;
			// Same clearing pattern as the tabs: i stays 0 while DestroyImmediate empties the
			// content.
			for(int i = 0; i < m_taskContent_RectTransform.childCount; i--, i++)
			{
				GameObject.DestroyImmediate(m_taskContent_RectTransform.GetChild(i).gameObject);
			}
			// A normalized y of 1 is the top of a ScrollRect, so a freshly loaded round starts at
			// its first task.
			m_tab_task_ScrollRect.normalizedPosition = new Vector2(0, 1); // reset scroll
			List<CurrentRoundTaskItem> curRoundTasks = result.tasks;
			for(int i = 0; i < curRoundTasks.Count; i++)
			{
				RectTransform newItem = GameObject.Instantiate(m_task_item_RectTransform, m_taskContent_RectTransform);
				GameObjectEx.SetActiveEx(newItem.gameObject, true);
				UpdateTaskItem(newItem, result.tasks[i]);
			}
		}

		private void UpdateTaskItem(Transform item, CurrentRoundTaskItem data)   //		data.state : 任务状态 0-进行中 1-达成未领奖 2-已领奖
		{
			UIRuntimeComponents uIRuntimeComponents = item.GetComponent<UIRuntimeComponents>();
			uIRuntimeComponents.Reset();
			// Bound in sequence: progress bar, name, progress text, reward container, gray button,
			// then the claimed marker used inline below.
			RectTransform cur_progress_rect = uIRuntimeComponents.CurrentObject() as RectTransform;
			Text txt_taskName = uIRuntimeComponents.CurrentObject() as Text;
			Text txt_rewards = uIRuntimeComponents.CurrentObject() as Text;
			RectTransform rewards_rect = uIRuntimeComponents.CurrentObject() as RectTransform;
			GameObject btn_receive_gray = uIRuntimeComponents.CurrentObject() as GameObject;
			GameObjectEx.SetActiveEx(uIRuntimeComponents.CurrentObject() as GameObject, data.state == 2);
			GameObjectEx.SetActiveEx(btn_receive_gray, data.state == 0);
			// Bar width reaches 220.2 at full progress; 220.2f times progress is float before
			// dividing, so progress 3 of 4 gives 165.15.
			cur_progress_rect.sizeDelta = new Vector2(220.2f * data.progress / data.totalProgress, 24f);
			txt_rewards.text = string.Format("{0}/{1}", data.progress, data.totalProgress);
			txt_taskName.text = data.desc;
			List<DFWRewardItem> rewards = data.rewards;
			// At most two rewards per task; needs that many children under the reward container,
			// and slots beyond are not hidden here.
			var count = Mathf.Min(2, rewards.Count);
			for(int i = 0; i < count; i++)
			{
				DFWRewardItem reward = rewards[i];
				var tempItem = rewards_rect.GetChild(i);
				GameObjectEx.SetActiveEx(tempItem.gameObject, true);
				UpdateOneTaskReward(tempItem, reward);
			}
		}
	}
}

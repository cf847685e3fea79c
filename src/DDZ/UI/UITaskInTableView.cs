using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using DG.Tweening;

namespace DDZ.UI
{
	public class UITaskInTableView : UIBaseView
	{
		public MScrollView m_list_MScrollView;
		public GameObject m_item_GameObject;
		public GameObject m_wanchengAll_GameObject;
		private List<MButton> ButtonList = new List<MButton>{};
		private string currTodo;
		
		/// <summary>
		/// 按钮的组件列表，在代码生成时进行了激活按钮的自动化代码配置
		/// </summary>
		/// 
		private enum MButtonEventID
		{
			/// <summary>
			/// Compared with MButton.eventID; OnButtonClick handles only this close button.
			/// </summary>
			btn_close = 1,
		}
		
		/// <summary>
		/// 初始化当前视图的控件属性
		/// </summary>
		/// <returns></returns>
		public override void initView()
		{
			base.initView();

			InitUi();
		}

		public void InitUi()
		{
			// Fields are bound by successive CurrentObject calls after Reset, so these assignments
			// must keep the order of the component list.
			UIRuntimeComponents components = gameObject.GetComponent<UIRuntimeComponents>();
			components.Reset();
			m_list_MScrollView = components.CurrentObject() as MScrollView;
			m_item_GameObject = components.CurrentObject() as GameObject;
			m_wanchengAll_GameObject = components.CurrentObject() as GameObject;
		}

		/// <summary>
		/// 给当前视图设置按钮的监听
		/// </summary>
		private void RegisterButton()
		{
			UIRuntimeComponents components = gameObject.GetComponent<UIRuntimeComponents>();
			ButtonList = components.ButtonList;
			// AddButtonListener skips entries already in ButtonList and attaches OnButtonClick to
			// each button.
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				MButton mButton = ButtonList[i];
				AddButtonListener(mButton);
			}
		}
		
		/// <summary>
		/// 去注册当前视图下所有的按钮
		/// </summary>
		private void UnRegisterButton()
		{
			// Iterating from the end keeps the remaining indices valid while RemoveButtonListener
			// removes entries from ButtonList.
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				MButton mButton = ButtonList[i];
				RemoveButtonListener(mButton);
			}
			ButtonList.Clear();
			ButtonList.TrimExcess();
		}

		/// <summary>
		/// 注册与当前视图相关的事件
		/// </summary>
		/// <param name="mButton"></param>
		public void AddButtonListener(MButton mButton)
		{
			if (mButton!=null)
			{
				if (!ButtonList.Contains(mButton))
				{
					ButtonList.Add(mButton);
				}
				mButton.RemoveAllListeners();
				mButton.AddListener(OnButtonClick);
			}
		}

		/// <summary>
		/// 去注册与当前视图相关的事件
		/// </summary>
		/// <param name="mButton"></param>
		public void RemoveButtonListener(MButton mButton)
		{
			if (mButton!=null)
			{
				mButton.onClick.RemoveAllListeners();
				ButtonList.Remove(mButton);
			}
		}

		#region system interface

		protected override void Awake()
		{
			base.Awake();
			// InitView fills the list from the manager's snapshot at once, before buttons and
			// events are registered.
			InitView();
			RegisterButton();
			RegisterEventHandler();
		}

		public void RegisterEventHandler()
		{
			EventCenter.Instance.Register(UIEventID.TABLE_TASK_UPDATE, refreshInfo);
			EventCenter.Instance.Register(UIEventID.UPDATE_INTO_GAME_CHOOSE_SESSION, roomLeave);
		}
		
		public void UnRegisterEventHandler()
		{
			EventCenter.Instance.Unregister(UIEventID.TABLE_TASK_UPDATE, refreshInfo);
			EventCenter.Instance.Unregister(UIEventID.UPDATE_INTO_GAME_CHOOSE_SESSION, roomLeave);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			UnRegisterButton();
			UnRegisterEventHandler();
		}
		
		#endregion

		/// <summary>
		/// 子类用来给这个view对应的viewbase注册监听的回调函数,当view的show,hide的时候就触发监听的注册和去注册
		/// </summary>
		public override void OnAddListener()
		{
		}

		/// <summary>
		/// 子类用来给这个view对应的viewbase去注册监听的回调函数,当view的show,hide的时候就触发监听的注册和去注册
		/// </summary>
		public override void OnRemoveListener()
		{
		}

		#region functions

		/// <summary>
		/// 进行本页面的初始化工作
		/// </summary>
		/// <returns></returns>
		public void InitView()
		{
			refreshInfo();
		}
		
		private void refreshInfo()
		{
			// Creates one scroll item per task, each filled by refreshItem. The count comes from
			// the current snapshot, so a rebuild on TABLE_TASK_UPDATE uses the new data.
			m_list_MScrollView.InitForLoop(m_item_GameObject, 1, MonoSingleton<UITaskInTableMgr>.Instance.TaskInTableInfo.taskList.Count, refreshItem);
			// The all-done object shows only when the task list is empty.
			GameObjectEx.SetActiveEx(m_wanchengAll_GameObject, MonoSingleton<UITaskInTableMgr>.Instance.TaskInTableInfo.taskList.Count <= 0);
		}

		private void refreshItem(MScrollView.ItemInfo itemInfo)
		{
			UIRuntimeComponents components = itemInfo.itemGO.GetComponent<UIRuntimeComponents>();
			// Item objects are bound in component-list order. The two sets of title, content and
			// count texts belong to the jump layout and the claim layout.
			components.Reset();
			GameObject m_goJumpBtn = components.CurrentObject() as GameObject;
			GameObject m_goQuBtn = components.CurrentObject() as GameObject;
			Text m_mTextTitle = components.CurrentObject() as Text;
			Text m_mTextContent = components.CurrentObject() as Text;
			Text m_textHasCount = components.CurrentObject() as Text;
			MButton m_btn_jump = components.CurrentObject() as MButton;
			Text m_mTextTitle2 = components.CurrentObject() as Text;
			Text m_mTextContent2 = components.CurrentObject() as Text;
			Text m_textHasCount2 = components.CurrentObject() as Text;
			MButton m_btn_qu = components.CurrentObject() as MButton;
			MImage m_mImageBg = components.CurrentObject() as MImage;
			MImage m_mImageIcon = components.CurrentObject() as MImage;
			Text m_mTextNum = components.CurrentObject() as Text;
			
			
			// itemIndex indexes the snapshot's task list directly, so it must stay within the
			// count given to InitForLoop.
			TaskItemInfo taskItemInfo = MonoSingleton<UITaskInTableMgr>.Instance.TaskInTableInfo.taskList[itemInfo.itemIndex];

			m_mTextTitle.text = taskItemInfo.actName;
			m_mTextTitle2.text = taskItemInfo.actName;
			
			m_mTextContent.text = taskItemInfo.desc;
			m_mTextContent2.text = taskItemInfo.desc;
			
			// Shows progress over total inside full-width parentheses, each formatted by
			// ConvertLongNum2DisplayStr, for example (3/5). The second text copies the first.
			m_textHasCount.text = string.Format("（{0}/{1}）", GameCommon.ConvertLongNum2DisplayStr(taskItemInfo.progress)
				, GameCommon.ConvertLongNum2DisplayStr(taskItemInfo.totalProgress));
			m_textHasCount2.text = m_textHasCount.text;
			
			// getFirstReward may reorder the task's reward list in place. When it returns null,
			// the reward background, icon and count are left untouched.
			RewardItem rewardItem = getFirstReward(taskItemInfo.rewards);
			if (rewardItem != null)
			{
				GameCommon.LoadItemQualityBgByItemId(m_mImageBg, rewardItem.itemId, rewardItem.count);
				GameCommon.LoadImageByItemId(m_mImageIcon, "item", rewardItem.itemId);
				GameCommon.SetItemCountByItemId(m_mTextNum, rewardItem.itemId, rewardItem.count);
			}

			if (taskItemInfo.state == 0)//前往
			{
				m_btn_jump.paramObject = taskItemInfo.todo;
				m_btn_jump.AddListener(onJump);
				GameObjectEx.SetActiveEx(m_goJumpBtn,true);
				GameObjectEx.SetActiveEx(m_goQuBtn,false);
			}else if (taskItemInfo.state == 1)//领取
			{
				m_btn_qu.paramObject = taskItemInfo;
				m_btn_qu.AddListener(onGet);
				GameObjectEx.SetActiveEx(m_goJumpBtn,false);
				GameObjectEx.SetActiveEx(m_goQuBtn,true);
			}
			
			// The jump and claim buttons are hidden while the snapshot reports isPlaying == 1.
			GameObjectEx.SetActiveEx(m_btn_jump.gameObject,!(MonoSingleton<UITaskInTableMgr>.Instance.TaskInTableInfo.isPlaying==1));
			GameObjectEx.SetActiveEx(m_btn_qu.gameObject,!(MonoSingleton<UITaskInTableMgr>.Instance.TaskInTableInfo.isPlaying==1));
			if (taskItemInfo.todo == "")
			{
				GameObjectEx.SetActiveEx(m_btn_jump.gameObject,false);
			}
		}

		private void onJump(MButton mButton)
		{
			currTodo = (string)mButton.paramObject;
			
			string[] arr = currTodo.Split(':');
			if (arr.Length < 2)
			{
				return;
			}
			string quest = arr[0];
			string toWhere = arr[1];
			if (quest == "store")
			{
				MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
				return;
			}
			
			TableMsgSender.Instance.SendMsg_RoomLeave();
		}
		
		private void roomLeave()
		{
			if (string.IsNullOrEmpty(currTodo))
			{
				return;
			}
			string[] arr = currTodo.Split(':');
			if (arr.Length < 2)
			{
				return;
			}
			// Closes the view before the next screen opens. A target of default reopens the hall
			// for the selected session's play mode, bdk opens UIGoFastMain, and any other target
			// is passed to OpenSecondaryHall directly.
			closeView();
			string quest = arr[0];
			string toWhere = arr[1];
			if (toWhere == "default")
			{
				MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall(MonoSingleton<RoomMgr>.Instance.selectedSession.playMode);
				return;
			}

			if (toWhere.Equals("bdk"))
			{
				DDZUIMgr.Instance.OpenWindow<UIGoFastMain>();
				return;
			}

			MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall(toWhere);
		}
		
		private void onGet(MButton mButton)
		{
			// paramObject holds the task set in refreshItem for state 1.
			TaskItemInfo taskItemInfo = mButton.paramObject as TaskItemInfo;
			MonoSingleton<UITaskInTableMgr>.Instance.SendMsgGet(taskItemInfo.act, taskItemInfo.taskId, taskItemInfo.subTaskId);
		}

		/// <summary>
		/// 获取第一个奖励；1.房卡2.小喇叭
		/// </summary>
		/// <param name="list"></param>
		/// <returns></returns>
		RewardItem getFirstReward(List<RewardItem>list)
		{
			int size = list.Count;
			if (size > 0)
			{
				// With several rewards each gets a rank: item:1311 is 1, user:chip 2, item:6666 4,
				// all others 3. The list is sorted in place by rank and the first item returned,
				// so [item:6666, another item, user:chip] yields user:chip. Equal ranks may come
				// out in any order, since List.Sort is not stable.
				if (size > 1)
				{
					for (int i = 0; i < size; i++)
					{
						RewardItem item = list[i];
						if (item.itemId == "item:1311")
						{
							item.sortId = 1;
						}else if (item.itemId == "user:chip")
						{
							item.sortId = 2;
						}else if (item.itemId == "item:6666")
						{
							item.sortId = 4;
						}else
						{
							item.sortId = 3;
						}
					}
					list.Sort((a,b)=>a.sortId.CompareTo(b.sortId));
				}

				return list[0];
            }

			// An empty list returns null.
			return null;
		}

		/// <summary>
		/// 按钮点击事件触发所调用的回调函数
		/// </summary>
		/// <param name="MButton"></param>
		/// <returns></returns>
		public void OnButtonClick(MButton mButton)
		{
			if (mButton == null)
			return;
			// Clicks for which HasBeenClicked reports true are ignored.
			if (mButton.HasBeenClicked())
			return;
		
			if(mButton.eventID == (int) MButtonEventID.btn_close)
			{
				closeView();
			}
		}

		void closeView()
		{
			// Used by both the close button and roomLeave.
			DDZUIMgr.Instance.CloseWindow<UITaskInTableView>();
		}

		#endregion
	}
}

using DDZ;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EvmeTia;
namespace DDZ.UI
{
#pragma warning disable 1591  
	public class ItemTaskDailyTreasureHunt : UIBaseView
	{
		public  Text    m_taskNameTxt;
		public  Text    m_taskProgressTxt;
		public  GameObject    m_completed;
		public  GameObject    m_getBtn;
		public  RectTransform   m_itemPanel;
		public  GameObject    m_unCompleted;
		public  GameObject    m_goBtn;
		public GameObject m_slider_GameObject;

		private DailyTreasureHuntTaskInfo taskInfo;

		public UIDailyTreasureHuntView DailyTreasureHuntView;
		public int taskType; //0:每日任务，1：挑战任务
		/// <summary>
		/// Passed to SendReqChallengeTaskAllReward when a challenge task's get button is clicked.
		/// </summary>
		public int taskStage;
		public override void initView()
		{
			base.initView();

			this.InitUi();
		}
		

		public void InitUi()
		{
			UIRuntimeComponents Pic_uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			Pic_uiRuntimeComponents.Reset();
			this.m_taskNameTxt = Pic_uiRuntimeComponents.CurrentObject() as Text;
			this.m_taskProgressTxt = Pic_uiRuntimeComponents.CurrentObject() as Text;
			this.m_completed = Pic_uiRuntimeComponents.CurrentObject() as GameObject;
			this.m_getBtn = Pic_uiRuntimeComponents.CurrentObject() as GameObject;
			this.m_itemPanel = Pic_uiRuntimeComponents.CurrentObject() as RectTransform;
			this.m_unCompleted = Pic_uiRuntimeComponents.CurrentObject() as GameObject;
			this.m_goBtn = Pic_uiRuntimeComponents.CurrentObject() as GameObject;
			this.m_slider_GameObject = Pic_uiRuntimeComponents.CurrentObject() as GameObject;
		}
		

		private List<MButton>  ButtonList = new List<MButton>();
		enum MButtonEventID
		{
           _goBtn = 1,
           _getBtn= 2,    
		}
		// register button click listener
		private void RegisterButton()
		{
			UIRuntimeComponents Pic_uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			ButtonList = Pic_uiRuntimeComponents.ButtonList;
			for (int i = ButtonList.Count - 1; i >= 0; --i)
			{
				MButton mButton = ButtonList[i];     //  Button
				AddButtonListener(mButton);
			}
		}

		// unregister button click listener
		private void UnRegisterButton()
		{
			for (int i = ButtonList.Count - 1; i >= 0; --i)
			{
				MButton mButton = ButtonList[i];     //  Button
				RemoveButtonListener(mButton);
			}
			
			ButtonList.Clear();
			ButtonList.TrimExcess();
			ButtonList = null;
		}

		public void AddButtonListener(MButton mButton)
		{
			if (mButton != null)
			{
				if (!ButtonList.Contains(mButton))
				{
					ButtonList.Add(mButton);
				}
				// Listeners are cleared first so each button ends with a single handler; the
				// lambda captures its own button.
				mButton.onClick.RemoveAllListeners();
				mButton.onClick.AddListener(() => 
				{
					OnButtonClick(mButton);
				});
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
		
		
		/// <summary>
		/// Only events and buttons are hooked here; field binding happens in initView.
		/// </summary>
		protected override void Awake()
		{
			RegisterEventHandler();
			RegisterButton();
		}

		protected override void OnDestroy()
		{
			UnRegisterEventHandler();
			UnRegisterButton();
		}

		public void RegisterEventHandler()
		{
			EventCenter.Instance.Register(EventID.EI_UPDATE_DT_DAILY_TASK, GetAllReward);
			EventCenter.Instance.Register(EventID.EI_UPDATE_DT_CHALLENGE_TASK, GetAllReward);
		}
		public void UnRegisterEventHandler()
		{
			EventCenter.Instance.Unregister(EventID.EI_UPDATE_DT_DAILY_TASK, GetAllReward);
			EventCenter.Instance.Unregister(EventID.EI_UPDATE_DT_CHALLENGE_TASK, GetAllReward);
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
				//跳转按钮
				case (int)MButtonEventID._goBtn:
                    {
						// Analytics payload; the last entry is the parent view's
						// isJumpHuntAnimation flag as text.
						string[] temp = { "card1", "roll_label", "card2", DailyTreasureHuntView.isJumpHuntAnimation.ToString() };
						GAManager.Instance.track(GAManager.EventType.game, "lucky_roll_btn", temp);
						if (taskType == 0)
							OnJump();
						else
							DailyTreasureHuntView.OnButtonClick(DailyTreasureHuntView.m_fortuneTurntableBtn);
					}

					break;
				//领取按钮
				case (int)MButtonEventID._getBtn:
					if (taskType == 0)
					{
						DailyTreasureHuntMgr.Instance.SendReqDailyTaskAllReward();
					}
					else
					{
						DailyTreasureHuntMgr.Instance.SendReqChallengeTaskAllReward(taskStage);
					}
					break; 
			}
		}
		
		
		
		public void SetData(DailyTreasureHuntTaskInfo taskInfo)
		{
			// A task without rewards is skipped entirely, leaving the row's previous content and
			// taskInfo unchanged.
			if (taskInfo.rewards.Count<=0)
			{
				return;
			}

			this.taskInfo = taskInfo;
			m_taskNameTxt.text = taskInfo.desc;
			m_taskProgressTxt.text = "<color=#DD3417>" +GameCommon.ConvertLongNum2DisplayStrNew(taskInfo.progress) + "</color>/" + GameCommon.ConvertLongNum2DisplayStrNew(taskInfo.totalProgress);
			Slider slider = m_slider_GameObject.GetComponent<Slider>();
			// The float cast avoids integer division: progress 3 of 10 gives 0.3 rather than 0.
			slider.value = taskInfo.progress / (float)taskInfo.totalProgress;

			// All four state nodes are hidden first so only the ones matching state 0, 1 or 2 are
			// turned back on.
			m_goBtn.SetActive(false);
			m_getBtn.SetActive(false);
			m_completed.SetActive(false);
			m_unCompleted.SetActive(false);

			//待完成、没达成
			if (taskInfo.state == 0)
			{
				//是否没有跳转、无法达成
				if (string.IsNullOrEmpty(taskInfo.todo) && taskType == 0)
				{
					m_goBtn.SetActive(false);
					m_unCompleted.SetActive(true);
				}
				else
				{
					m_goBtn.SetActive(true);
				}
			}
			//达成未领奖
			else if (taskInfo.state == 1)
			{
				m_getBtn.SetActive(true);
			}
			//已领取
			else if (taskInfo.state == 2)
			{
				m_completed.SetActive(true);
			}

			//奖励图标
			for (int i = 0; i < taskInfo.rewards.Count; i++)
			{
				// Requires m_itemPanel to have at least rewards.Count children; children past that
				// count are left as they were.
				Transform t = m_itemPanel.GetChild(i);
				Image iconImg = t.Find("_iconImg").GetComponent<Image>();
                GameCommon.LoadImageByItemId(iconImg, "item", taskInfo.rewards[i].itemId, "imagePath");
				t.Find("_numTxt").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(taskInfo.rewards[i].count);
				GameObjectEx.SetActiveEx(m_itemPanel.GetChild(i).gameObject, true);
			}
		}
		
		/// <summary>
		/// Needs taskInfo set by SetData before either event fires. Unlike SetData it leaves
		/// m_unCompleted alone.
		/// </summary>
		private void GetAllReward()
		{ 
			m_goBtn.SetActive(false);
			m_getBtn.SetActive(false); 
			m_completed.SetActive(false);

			//待完成、没达成
			if (taskInfo.state == 0)
			{
				//是否没有跳转、无法达成
				if (string.IsNullOrEmpty(taskInfo.todo)&& taskType == 0)
				{ 
					m_goBtn.SetActive(false);
				}
				else
				{ 
					m_goBtn.SetActive(true);
				}
			}
			//达成未领奖
			else if (taskInfo.state == 1)
			{ 
				m_getBtn.SetActive(true);
			}
			//已领取
			else if (taskInfo.state == 2)
			{ 
				m_completed.SetActive(true);
				//排到最后
				transform.SetAsLastSibling();
			}
		}    

		private void OnJump()
		{
			// quickstart {default|pointCardSessionId}
			string[] todoStrings = taskInfo.todo.Split(':');
			if (todoStrings.Length < 2)
			{
				// error
				return;
			}
			string db = todoStrings[0];
			if (db == "quickstart")
			{
				// The window closes before the session lookup, so an id missing from
				// sessionsDictionary leaves it closed with nothing sent.
				MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDailyTreasureHuntView>();
				string sessionId = todoStrings[1];
				if (sessionId == "default")
				{
					QuickStartLogicCtrl.Instance.QuickStartBtnFunction("quickStart");
				}
				else
				{
					Sessions session;
					HallInfo.Instance.sessionsDictionary.TryGetValue(sessionId, out session);
					if (session != null)
					{
						RoomInfo findRoom = QuickStartLogicCtrl.Instance.SelectSuitableRoomFormSessions(session);
						if (findRoom != null)
						{
							MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
							TableMsgSender.Instance.SendMsg_QuickStart(findRoom.id, findRoom.mixId, sessionId, false, 0);
						}
						else
						{
							// When no room fits, the session's first room is used; this assumes
							// rooms is non-empty.
							findRoom = session.rooms[0];
							MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
							TableMsgSender.Instance.SendMsg_QuickStart(findRoom.id, findRoom.mixId, sessionId, false, 0);
						}
					}
				}
			}
		}
	}
}

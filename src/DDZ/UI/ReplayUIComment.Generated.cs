/*
 * Runs the on-screen controls for a table replay. Awake binds the widget fields and hides the
 * resume button and speed dropdown, and it keeps exit, pause and next disabled for four seconds.
 * OnEnable subscribes to replay progress events, wires the shared button list and restores the
 * panel's visibility from the saved UISettingMgr flag; OnDisable undoes the subscriptions. Pause,
 * resume and speed changes write straight into the ReplayManager singleton. Exit and next stop the
 * running replay coroutine and send a tracking record. Next also moves the AnchorGameRecordMgr
 * current round and starts the replay for that round.
 */
namespace DDZ.UI
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;

	public class ReplayUIComment : UIBaseView
	{
		public UISoundButton m_pauseBtn_UISoundButton;

		public UISoundButton m_continueBtn_UISoundButton;

		public UnityEngine.UI.Dropdown m_speedOperation_Dropdown;

		public UISoundButton m_exitBtn_UISoundButton;

		public UISoundButton m_nextBtn_UISoundButton;

		public UnityEngine.UI.Slider m_progress_Slider;

		public UnityEngine.RectTransform m_btnNode_RectTransform;

		public UISoundButton m_settingBtn_UISoundButton;

		public UnityEngine.UI.Toggle m_uiToggle_Toggle;

		public UISoundButton m_background_UISoundButton;

		private List<MButton> ButtonList = new List<MButton>();

		/// <summary>
		/// Indexed by the dropdown's option index, so option 1 plays at 1.5x; the dropdown must
		/// offer at most three options.
		/// </summary>
		private float[] playSpeeds = new float[]{ 1f, 1.5f, 2f };

		private int speedIndex;

		public override void initView()
		{
			base.initView();
			this.InitUi();
		}

		public void InitUi()
		{
			// Reset comes first, then one identical CurrentObject call per field, so only the
			// order of these lines decides which component lands in which field.
			UIRuntimeComponents component = this.gameObject.GetComponent<UIRuntimeComponents>();
			component.Reset();
			this.m_pauseBtn_UISoundButton = (component.CurrentObject() as UISoundButton);
			this.m_continueBtn_UISoundButton = (component.CurrentObject() as UISoundButton);
			this.m_speedOperation_Dropdown = (component.CurrentObject() as UnityEngine.UI.Dropdown);
			this.m_exitBtn_UISoundButton = (component.CurrentObject() as UISoundButton);
			this.m_nextBtn_UISoundButton = (component.CurrentObject() as UISoundButton);
			this.m_progress_Slider = (component.CurrentObject() as UnityEngine.UI.Slider);
			this.m_btnNode_RectTransform = (component.CurrentObject() as UnityEngine.RectTransform);
			this.m_settingBtn_UISoundButton = (component.CurrentObject() as UISoundButton);
			this.m_uiToggle_Toggle = (component.CurrentObject() as UnityEngine.UI.Toggle);
			this.m_background_UISoundButton = (component.CurrentObject() as UISoundButton);
		}

		private void RegisterButton()
		{
			UIRuntimeComponents component = gameObject.GetComponent<UIRuntimeComponents>();
			// Copies the component's list so later removals don't change the component's own list.
			ButtonList = new List<MButton>(component.ButtonList);
			// AddButtonListener finds each button already in the copied list, so its Contains
			// check adds nothing here; it only rewires the click handler.
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				MButton mButton = ButtonList[i];
				AddButtonListener(mButton);
			}
		}

		private void UnRegisterButton()
		{
			// Walks backwards because RemoveButtonListener removes the current item from
			// ButtonList while this loop is running.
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
				// Clearing first means a button enabled again later keeps one OnButtonClick
				// handler instead of stacking a new one each time.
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

		public void OnButtonClick(MButton mButton)
		{
			if (!(mButton == null) && !mButton.HasBeenClicked())
			{
				int eventID = mButton.eventID;
			}
		}

		protected override void Awake()
		{
			base.Awake();
			// InitView uses the bound fields, so binding has to come first.
			InitUi();
			InitView();
		}

		public void RegisterEventHandler()
		{
			EventCenter.Instance.Register(UIEventType.UI_REPLAY_TABLEPROGRESS_UPDATE, UpdateProgress);
		}

		public void UnRegisterEventHandler()
		{
			EventCenter.Instance.Unregister(UIEventType.UI_REPLAY_TABLEPROGRESS_UPDATE, UpdateProgress);
		}

		/// <summary>
		/// SetView runs last so it can override any visibility left over from before the view was
		/// disabled.
		/// </summary>
		protected override void OnEnable()
		{
			base.OnEnable();
			RegisterEventHandler();
			RegisterButton();
			SetView();
		}

		protected override void OnDisable()
		{
			UnRegisterEventHandler();
			UnRegisterButton();
		}

		protected override void OnDestroy()
		{
		}

		public override void OnAddListener()
		{
			// Each widget is cleared before it is wired, so calling this more than once still
			// leaves a single handler per widget.
			m_pauseBtn_UISoundButton.RemoveAllListeners();
			m_pauseBtn_UISoundButton.AddListener(PauseFunc, true, true);
			m_continueBtn_UISoundButton.RemoveAllListeners();
			m_continueBtn_UISoundButton.AddListener(ContinueFunc, true, true);
			m_exitBtn_UISoundButton.RemoveAllListeners();
			m_exitBtn_UISoundButton.AddListener(ExitFunc, true, true);
			m_nextBtn_UISoundButton.RemoveAllListeners();
			m_nextBtn_UISoundButton.AddListener(NextFunc, true, true);
			m_settingBtn_UISoundButton.RemoveAllListeners();
			m_settingBtn_UISoundButton.AddListener(SettingFunc, true, true);
			m_uiToggle_Toggle.onValueChanged.RemoveAllListeners();
			m_uiToggle_Toggle.onValueChanged.AddListener(UIToggleSetting);
			m_background_UISoundButton.RemoveAllListeners();
			m_background_UISoundButton.AddListener(BackgroundFunc, false, true);
			m_speedOperation_Dropdown.onValueChanged.RemoveAllListeners();
			m_speedOperation_Dropdown.onValueChanged.AddListener(delegate(int index)
			{
				DropdownItemChanged(index);
			});
		}

		public override void OnRemoveListener()
		{
		}

		protected void Update()
		{
		}

		public void PauseFunc()
		{
			// Pause and continue swap visibility, so only one of them shows at a time.
			m_pauseBtn_UISoundButton.gameObject.SetActiveEx(false);
			m_continueBtn_UISoundButton.gameObject.SetActiveEx(true);
			MonoSingleton<ReplayManager>.Instance.isPause = true;
		}

		public void ContinueFunc()
		{
			m_pauseBtn_UISoundButton.gameObject.SetActiveEx(true);
			m_continueBtn_UISoundButton.gameObject.SetActiveEx(false);
			MonoSingleton<ReplayManager>.Instance.isPause = false;
		}

		public void ExitFunc()
		{
			MonoSingleton<ReplayManager>.Instance.isReplay = false;
			// The coroutine is stopped through this component and the stored handle is cleared, so
			// no replay coroutine stays referenced after exit.
			StopCoroutine(MonoSingleton<ReplayManager>.Instance._replayCoroutine);
			MonoSingleton<ReplayManager>.Instance._replayCoroutine = null;
			MonoSingleton<DDZUIMgr>.Instance.OpenWindow<AnchorGameRecord>(null, null);
			MonoSingleton<DDZUIMgr>.Instance.OpenWindow<AnchorHomepage>(null, null);
			// Keys and values alternate: action, user name, anchor nickname, progress bucket from
			// GetReplayProgress, and the room id of the round being left.
			string[] parameter = new string[10]
			{
				"card1",
				"exit",
				"card2",
				UserData.Instance.userName,
				"card3",
				Singleton<AnchorGameRecordMgr>.Instance.currAnchor.nickname,
				"card4",
				GetReplayProgress(),
				"card5",
				Singleton<AnchorGameRecordMgr>.Instance.currRound.roomId.ToString()
			};
			MonoSingleton<ReplayManager>.Instance.Track(parameter);
		}

		public void NextFunc()
		{
			MonoSingleton<ReplayManager>.Instance.isReplay = false;
			StopCoroutine(MonoSingleton<ReplayManager>.Instance._replayCoroutine);
			MonoSingleton<ReplayManager>.Instance._replayCoroutine = null;
			// Matches the current round by createTime. The step below goes backwards and wraps:
			// with three rounds and the current one at index 0, it goes 0 to -1 and then to 2. A
			// round that isn't found gives -1, then -2, and also ends on the last round.
			int roundIndex = Singleton<AnchorGameRecordMgr>.Instance.FilteredAnchorReplayRoundList.FindIndex((AnchorReplayRoundInfo info) => info.createTime == Singleton<AnchorGameRecordMgr>.Instance.currRound.createTime);
			if (--roundIndex < 0)
			{
				roundIndex = Singleton<AnchorGameRecordMgr>.Instance.FilteredAnchorReplayRoundList.Count - 1;
			}
			AnchorReplayRoundInfo anchorReplayRoundInfo = Singleton<AnchorGameRecordMgr>.Instance.FilteredAnchorReplayRoundList[roundIndex];
			// The first viewing of a round raises the anchor's N1 count by one and reports the
			// play. Later viewings skip this block.
			if (!anchorReplayRoundInfo.hasWatched)
			{
				anchorReplayRoundInfo.hasWatched = true;
				AnchorReplayInfo currAnchor = Singleton<AnchorGameRecordMgr>.Instance.currAnchor;
				int n = currAnchor.N1 + 1;
				currAnchor.N1 = n;
				Singleton<AnchorGameRecordMgr>.Instance.SendAnchorReplayPlayVo(Singleton<AnchorGameRecordMgr>.Instance.currAnchor.anchorUid, anchorReplayRoundInfo.createTime);
			}
			// currRound is updated before the session lookup and before the tracking data below,
			// so both use the newly chosen round.
			Singleton<AnchorGameRecordMgr>.Instance.currRound = anchorReplayRoundInfo;
			Sessions sessionsFromRoomId = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(anchorReplayRoundInfo.roomId);
			MonoSingleton<ReplayManager>.Instance.ReplayTable(sessionsFromRoomId.playMode, Singleton<AnchorGameRecordMgr>.Instance.currAnchor.anchorUid, anchorReplayRoundInfo.url);
			string[] parameter = new string[10]
			{
				"card1",
				"next",
				"card2",
				UserData.Instance.userName,
				"card3",
				Singleton<AnchorGameRecordMgr>.Instance.currAnchor.nickname,
				"card4",
				GetReplayProgress(),
				"card5",
				null
			};
			// Filled after currRound changes, so unlike ExitFunc this records the room of the
			// round being started.
			int roomIdIndex = 9;
			int roomId = Singleton<AnchorGameRecordMgr>.Instance.currRound.roomId;
			parameter[roomIdIndex] = roomId.ToString();
			MonoSingleton<ReplayManager>.Instance.Track(parameter);
		}

		public void DropdownItemChanged(int index)
		{
			SoundMgr.Instance.PlayVoice("btn_click_positive", null);
			speedIndex = index;
			// The caption is set by hand to the chosen option's text.
			m_speedOperation_Dropdown.captionText.text = m_speedOperation_Dropdown.options[index].text;
			MonoSingleton<ReplayManager>.Instance.playSpeed = playSpeeds[index];
		}

		public void SettingFunc()
		{
			m_uiToggle_Toggle.gameObject.SetActiveEx(true);
		}

		public void UIToggleSetting(bool isOn)
		{
			MonoSingleton<UISettingMgr>.Instance.showReplayUI = isOn;
			m_btnNode_RectTransform.gameObject.SetActiveEx(isOn);
			m_uiToggle_Toggle.gameObject.SetActiveEx(false);
		}

		public void BackgroundFunc()
		{
			m_uiToggle_Toggle.gameObject.SetActiveEx(false);
		}

		public void InitView()
		{
			// Playback starts unpaused, so only the pause button is shown at first.
			m_continueBtn_UISoundButton.gameObject.SetActive(false);
			m_speedOperation_Dropdown.gameObject.SetActive(false);
			StartCoroutine(DisableBtnsOnStart());
		}

		public void SetView()
		{
			// The setting toggle starts hidden, but its state is synced to the saved flag. If isOn
			// changes, Unity raises onValueChanged and UIToggleSetting runs with that same saved
			// value, so the result still matches.
			m_btnNode_RectTransform.gameObject.SetActive(MonoSingleton<UISettingMgr>.Instance.showReplayUI);
			m_settingBtn_UISoundButton.gameObject.SetActiveEx(true);
			m_uiToggle_Toggle.gameObject.SetActive(false);
			m_uiToggle_Toggle.isOn = MonoSingleton<UISettingMgr>.Instance.showReplayUI;
		}

		public void UpdateProgress(float progress)
		{
			m_progress_Slider.value = progress;
			// Once progress reaches 1, the control group reappears after five seconds even if the
			// user had hidden it.
			if (progress >= 1f)
			{
				GameCommon.DelayExecute(5f, delegate
				{
					m_btnNode_RectTransform.gameObject.SetActive(true);
				}, null);
			}
		}

		private string GetReplayProgress()
		{
			// Turns the slider into a coarse bucket: 0.3 gives "1", 0.7 gives "2", and 1.0 gives
			// "3".
			int num;
			if (m_progress_Slider.value < 0.5f)
			{
				num = 1;
			}
			else if (m_progress_Slider.value < 1f)
			{
				num = 2;
			}
			else
			{
				num = 3;
			}
			return num.ToString();
		}

		private IEnumerator DisableBtnsOnStart()
		{
			m_exitBtn_UISoundButton.interactable = false;
			m_pauseBtn_UISoundButton.interactable = false;
			m_nextBtn_UISoundButton.interactable = false;
			yield return new WaitForSeconds(4f);
			m_exitBtn_UISoundButton.interactable = true;
			m_pauseBtn_UISoundButton.interactable = true;
			// Next is enabled only when the filtered list holds more than one round; with a single
			// round it would just step back to that same round.
			m_nextBtn_UISoundButton.interactable = (Singleton<AnchorGameRecordMgr>.Instance.FilteredAnchorReplayRoundList.Count > 1);
		}
	}
}

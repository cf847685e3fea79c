/*
 * Shows a three-day sign-in panel with a live countdown. Awake starts CountDownFunction, which
 * writes the remaining seconds back to DaldalinSignInMgr on each tick. Awake also calls
 * RefreshView, which reads signInDays, todayReceived and rewards from the manager to set each
 * day's marker, label, button and reward icons. RefreshView runs again whenever
 * UI_CHENZESIGNIN_GET fires. Each day button logs its eventID and sends a task request, and the
 * close button stops the countdown and clears the manager data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDaldalinSignInView : UIBaseView
    {
		public RectTransform m_ui_content_RectTransform;
		public Text m_ui_count_down_time_Text;
		public MButton m_ui_daily_info1_MButton;
		public MButton m_ui_daily_info2_MButton;
		public MButton m_ui_daily_info3_MButton;

		public override void initView()
		{
			base.initView();
			InitUi();
		}

		public void InitUi()
		{
			var rComponents = gameObject.GetComponent<UIRuntimeComponents>();
			rComponents.Reset();
			m_ui_content_RectTransform = rComponents.CurrentObject() as RectTransform;
			m_ui_count_down_time_Text = rComponents.CurrentObject() as Text;
			m_ui_daily_info1_MButton = rComponents.CurrentObject() as MButton;
			m_ui_daily_info2_MButton = rComponents.CurrentObject() as MButton;
			m_ui_daily_info3_MButton = rComponents.CurrentObject() as MButton;
		}

		#region MButton
		private List<MButton> ButtonList = new List<MButton>();
		private void RegisterButton()
		{
			var rComponents = gameObject.GetComponent<UIRuntimeComponents>();
			// This shares the component's list object, so UnRegisterButton's Clear empties that
			// list as well, and AddButtonListener's Contains check adds nothing here.
			ButtonList = rComponents.ButtonList;
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				var mButton = ButtonList[i];
				AddButtonListener(mButton);
			}
		}

		private void UnRegisterButton()
		{
			// Walking backward keeps RemoveButtonListener's removals from skipping entries.
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				var mButton = ButtonList[i];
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

		private enum MButtonEventID
		{
			ui_btn_close = 1,
		}
		#endregion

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
		}

		public override void OnAddListener()
		{
			// The three day buttons get ids 1 to 3 here, and ReqTask reports that id in the
			// analytics parameters, so day two sends "2".
			m_ui_daily_info1_MButton.eventID = 1;
			m_ui_daily_info2_MButton.eventID = 2;
			m_ui_daily_info3_MButton.eventID = 3;
			m_ui_daily_info1_MButton.AddListener(ReqTask);
			m_ui_daily_info2_MButton.AddListener(ReqTask);
			m_ui_daily_info3_MButton.AddListener(ReqTask);
			EventCenter.Instance.Register(UIEventType.UI_CHENZESIGNIN_GET, RefreshView);
		}

		private void ReqTask(MButton obj)
		{
			string[] para = { "card1", $"{obj.eventID}" };
			MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "Chenzeqiandao", para);
			MonoSingleton<DaldalinSignInMgr>.Instance.SendReqTask();
		}

		public override void OnRemoveListener()
		{
			m_ui_daily_info1_MButton.RemoveAllListeners();
			m_ui_daily_info2_MButton.RemoveAllListeners();
			m_ui_daily_info3_MButton.RemoveAllListeners();
			EventCenter.Instance.Unregister(UIEventType.UI_CHENZESIGNIN_GET, RefreshView);
		}

		WaitForSeconds _forSeconds;
		Coroutine _tCoroutine;
		private void InitView()
		{
			_forSeconds = new WaitForSeconds(1);
			// The coroutine handle is kept so CloseView can stop it.
			_tCoroutine = StartCoroutine(CountDownFunction());
			RefreshView();
		}

		private void RefreshView()
		{
			if (m_ui_content_RectTransform.childCount > 0)
			{
				for (int i = 0; i < m_ui_content_RectTransform.childCount; i++)
				{
					GameObject luaContent = m_ui_content_RectTransform.GetChild(i).gameObject;
					// Children missing either UIRuntimeComponents or CanvasGroup are skipped
					// without any change.
					if (luaContent.TryGetComponent(out UIRuntimeComponents rComponents) && luaContent.TryGetComponent(out CanvasGroup canvasGroup))
					{
						canvasGroup.DOFade(1, 0.7f);
						rComponents.Reset();
						// The six parts are read in this fixed order after Reset, so each day
						// prefab must list its components in the same order.
						var unChecked = rComponents.CurrentObject() as GameObject;
						var select = rComponents.CurrentObject() as GameObject;
						var Item1 = rComponents.CurrentObject() as Image;
						var Item2 = rComponents.CurrentObject() as Image;
						var Item3 = rComponents.CurrentObject() as Image;
						var btnText = rComponents.CurrentObject() as Text;
						// unChecked marks the next day to claim: it is shown only when today's
						// reward is not yet taken and i equals signInDays. With signInDays 1 and
						// todayReceived 0, index 1 shows it, index 0 shows select, and index 2
						// shows neither.
						unChecked.SetActiveEx(MonoSingleton<DaldalinSignInMgr>.Instance.DaldalinSignInBasePackageResult.todayReceived == 0 &&
						i == MonoSingleton<DaldalinSignInMgr>.Instance.DaldalinSignInBasePackageResult.signInDays);

						select.SetActiveEx(MonoSingleton<DaldalinSignInMgr>.Instance.DaldalinSignInBasePackageResult.signInDays > i);
						// The label is hidden exactly when unChecked is shown, so the claimable
						// day shows the marker instead of text.
						btnText.gameObject.SetActiveEx(!unChecked.activeSelf);
						btnText.text = i < MonoSingleton<DaldalinSignInMgr>.Instance.DaldalinSignInBasePackageResult.signInDays ? "已领取" : "待领取";
						if (i < MonoSingleton<DaldalinSignInMgr>.Instance.DaldalinSignInBasePackageResult.signInDays)
						{
							// Black is set only for claimed days; other labels keep whatever color
							// they already had.
							btnText.color = Color.black;
						}
						// Only child indexes 0 to 2 map to buttons, and each day button is
						// clickable only while its day is the claimable one.
						switch (i)
						{
							case 0:
								m_ui_daily_info1_MButton.interactable = unChecked.activeSelf;
								break;
							case 1:
								m_ui_daily_info2_MButton.interactable = unChecked.activeSelf;
								break;
							case 2:
								m_ui_daily_info3_MButton.interactable = unChecked.activeSelf;
								break;
						}

						// When rewards is null, has no entry for this day, or that entry is empty,
						// the item images are left as they were.
						if (MonoSingleton<DaldalinSignInMgr>.Instance.DaldalinSignInBasePackageResult.rewards != null && MonoSingleton<DaldalinSignInMgr>.Instance.DaldalinSignInBasePackageResult.rewards.Count > i && MonoSingleton<DaldalinSignInMgr>.Instance.DaldalinSignInBasePackageResult.rewards[i].Count > 0)
						{
							// Slot j shows reward j of the day when the slot has a child Image and
							// the day has more than j rewards; otherwise it is hidden. A day with
							// two rewards therefore hides Item3.
							for (int j = 0; j < 3; j++)
							{
								switch (j)
								{
									case 0:
										if (Item1.transform.childCount > 0 && Item1.transform.GetChild(0).transform.TryGetComponent(out Image img) && MonoSingleton<DaldalinSignInMgr>.Instance.DaldalinSignInBasePackageResult.rewards[i].Count > j)
										{
											var obj = MonoSingleton<DaldalinSignInMgr>.Instance.DaldalinSignInBasePackageResult.rewards[i][0];
											Item1.gameObject.SetActiveEx(true);
											GameCommon.LoadItemQualityBgByItemId(Item1, obj.itemId, obj.count);
											GameCommon.SetItemCountByItemId(Item1.GetComponentInChildren<Text>(), obj.itemId, obj.count);
											GameCommon.LoadImageByItemId(img, "item", obj.itemId, "imagePath", null);
										}
										else
										{
											Item1.gameObject.SetActiveEx(false);
										}
										break;
									case 1:
										if (Item2.transform.childCount > 0 && Item2.transform.GetChild(0).TryGetComponent(out Image img2) && MonoSingleton<DaldalinSignInMgr>.Instance.DaldalinSignInBasePackageResult.rewards[i].Count > j)
										{
											var obj = MonoSingleton<DaldalinSignInMgr>.Instance.DaldalinSignInBasePackageResult.rewards[i][1];
											Item2.gameObject.SetActiveEx(true);
											GameCommon.LoadItemQualityBgByItemId(Item2, obj.itemId, obj.count);
											GameCommon.SetItemCountByItemId(Item2.GetComponentInChildren<Text>(), obj.itemId, obj.count);
											GameCommon.LoadImageByItemId(img2, "item", obj.itemId, "imagePath", null);
										}
										else
										{
											Item2.gameObject.SetActiveEx(false);
										}
										break;
									case 2:
										if (Item3.transform.childCount > 0 && Item3.transform.GetChild(0).TryGetComponent(out Image img3) && MonoSingleton<DaldalinSignInMgr>.Instance.DaldalinSignInBasePackageResult.rewards[i].Count > j)
										{
											var obj = MonoSingleton<DaldalinSignInMgr>.Instance.DaldalinSignInBasePackageResult.rewards[i][2];
											Item3.gameObject.SetActiveEx(true);
											GameCommon.LoadItemQualityBgByItemId(Item3, obj.itemId, obj.count);
											GameCommon.SetItemCountByItemId(Item3.GetComponentInChildren<Text>(), obj.itemId, obj.count);
											GameCommon.LoadImageByItemId(img3, "item", obj.itemId, "imagePath", null);
										}
										else
										{
											Item3.gameObject.SetActiveEx(false);
										}
										break;
								}
							}
						}
					}
				}
			}
		}

		private void CloseView()
		{
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDaldalinSignInView>();
			MonoSingleton<RedPointMgr>.Instance.SendRedPointHallQueryRedPointStateReqMsg();
			MonoSingleton<DaldalinSignInMgr>.Instance.ClearData();
			EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
			// _tCoroutine is null only if InitView never ran.
			if (_tCoroutine != null)
			{
				StopCoroutine(_tCoroutine);
			}
		}

		private IEnumerator CountDownFunction()
		{
			int seconds = MonoSingleton<DaldalinSignInMgr>.Instance.DaldalinSignInBasePackageResult.leftTime;
			while (seconds >= 0)
			{
				// Under one day the time shows as hours, minutes and seconds: 3725 gives hour 1,
				// minut 2 and sec 5, which TimeSpan displays as 01:02:05.
				if (seconds < 24 * 60 * 60)
				{
					int hour = seconds / 3600;
					int minut = (seconds - hour * 3600) / 60;
					int sec = (seconds - hour * 3600) % 60;
					TimeSpan ts = new TimeSpan(hour, minut, sec);
					m_ui_count_down_time_Text.text = string.Format("剩余时间：<color=#fff71d>{0}</color>", ts);
				}
				else
				{
					// From one day up, only days and whole hours show: 90061 gives day 1 and hour
					// 1, dropping minutes and seconds.
					int day = seconds / 3600 / 24;
					int hour = (seconds - day * 24 * 3600) / 3600;
					m_ui_count_down_time_Text.text = string.Format("剩余时间：<color=#fff71d>{0}天{1}时</color>", day, hour);
				}
				// Writing the decremented value back keeps the manager's leftTime current, so a
				// reopened view resumes from it. The loop still runs at 0 and ends once seconds
				// drops to -1.
				MonoSingleton<DaldalinSignInMgr>.Instance.DaldalinSignInBasePackageResult.leftTime = --seconds;
				// The single WaitForSeconds created in InitView is reused on every tick.
				yield return _forSeconds;
			}
		}

		public override void OnButtonClick(MButton mButton)
		{
			// Only the close id is handled; other event ids fall through the switch with no
			// action.
			if (mButton == null || mButton.HasBeenClicked())
				return;
			switch (mButton.eventID)
			{
				case (int)MButtonEventID.ui_btn_close:
					CloseView();
					break;
			}
		}
    }
}

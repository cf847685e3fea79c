/*
 * Shows the lucky hunt entry poster. InitView shows the unlocked or locked look according to
 * UILuckyHuntMgr and loads the poster image from its URL. The buttons either enter the main lucky
 * hunt view or close the poster. Buttons are wired in Awake and unwired in OnDestroy, and each tap
 * is routed by the button's eventID.
 */
using DDZ;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using EvmeTia;
namespace DDZ.UI
{
	public class UILuckyHuntActivity : UIAniBaseView
	{
		public UnityEngine.GameObject m_img_normal_GameObject;
		public UnityEngine.GameObject m_img_gray_GameObject;
		public UnityEngine.UI.Text m_unlockTip_Text;
		public UnityEngine.UI.Text m_txtTip_Text;
		public URLRawImage m_startImg_URLRawImage;


		public override void initView()
		{
			base.initView();
			InitUi();
		}
		public void InitUi()
		{
			// Fields are filled in the order the component returns its objects after Reset, so the
			// two orders must match.
			UIRuntimeComponents mUIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			mUIRuntimeComponents.Reset();
			m_img_normal_GameObject = mUIRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_img_gray_GameObject = mUIRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_unlockTip_Text = mUIRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_txtTip_Text = mUIRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_startImg_URLRawImage = mUIRuntimeComponents.CurrentObject() as URLRawImage;
		}

		List<MButton> ButtonList = new List<MButton>();
		private enum MButtonEventID
		{
			_closeBtn1 = 1,
			_closeBtn2 = 2,
			btnGo = 3,
		}
		private void RegisterButton()
		{
			UIRuntimeComponents mUIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			// Shares the component's list; AddButtonListener skips buttons already present in it.
			ButtonList = mUIRuntimeComponents.ButtonList;
			for (var i = ButtonList.Count - 1; i >= 0; i--)
			{
				var mButton = ButtonList[i];
				AddButtonListener(mButton);
			}
		}
		private void UnRegisterButton()
		{
			for (var i = ButtonList.Count - 1; i >= 0; i--)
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
		protected override void Awake()
		{
			base.Awake();
			// InitView runs after base.Awake and before the buttons are wired. It reads the unlock
			// state once at that point.
			InitView();
			RegisterButton();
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
			RegisterEventHandler();
			SetView();
		}
		protected override void OnDisable()
		{
			base.OnDisable();
			UnRegisterEventHandler();
		}
		protected override void OnDestroy()
		{
			base.OnDestroy();
			UnRegisterButton();
		}

		public override void OnAddListener()
		{
		}
		public override void OnRemoveListener()
		{
		}

		public void InitView()
		{
			bool unlocked = UILuckyHuntMgr.Instance.isUnlockLuckyHunt();
			m_img_normal_GameObject.SetActiveEx(unlocked);
			m_img_gray_GameObject.SetActiveEx( !unlocked);
			// The text colour and the message switch with the unlock flag, so the locked state
			// shows grey text and the level-6 requirement.
			m_txtTip_Text.color = unlocked ? new Color(172.0f / 255, 74.0f / 255, 22.0f / 255, 1) : new Color(92.0f / 255, 91.0f / 255, 91.0f / 255, 1);
			m_unlockTip_Text.text = unlocked ? "每日各种钥匙最多获取一个" : "用户等级6级解锁！";
			// The poster image is loaded from activityUrl and shown at its native size.
			m_startImg_URLRawImage.ImgUrl = UILuckyHuntMgr.Instance.activityUrl;
			m_startImg_URLRawImage.imgSizeType = ImageSizeType.NativeSize;


		}

		public void SetView()
		{
		}

		public void OnButtonClick(MButton mButton)
		{
			if (mButton == null)
				return;
			if (mButton.HasBeenClicked())
				return;

			var subId = mButton.eventID;
			switch (subId)
			{
				case (int)MButtonEventID.btnGo:
					// The unlock check runs again at click time, so it uses the current state
					// rather than the one the poster was painted with.
					if (UILuckyHuntMgr.Instance.isUnlockLuckyHunt())
					{
						// The poster closes before the main view opens, and the entry is tracked
						// with the source "poster".
						CloseView();
						string[] arr = { "card1", "poster" };
						MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "lucky_hunt_enter", arr);
						DDZUIMgr.Instance.OpenWindow<UILuckyHuntView>();
					}
					else
					{
						// A locked player gets a level-limit analytics event and a tip instead of
						// the main view.
						string[] keyArr = { "card1", "level_limnit", "card2", "poster" };
						MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "lucky_hunt_enter", keyArr);
						GameCommon.ShowTips("用户等级6级解锁！");
					}
					break;
				case (int)MButtonEventID._closeBtn2:
					// UI_PUSH_WINDOW_CLOSED is sent before closing. Only ID 2 does this; ID 1 has
					// no case in this switch.
					EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
					CloseView();
					break;
			}
		}

		private void CloseView()
		{
			DDZUIMgr.Instance.CloseWindow<UILuckyHuntActivity>();
		}
	}

}

/*
 * A popup that shows a pushed picture with a close button and an OK button. Awake sets the picture
 * URL once from PushWindowMgr.subHallPic, and OnAddListener wires the buttons. Close shuts this
 * window and sends EVT_CLOSE_SUB_HALL. OK stores PushWindowMgr.subHallModeId as the room list's
 * selectModeInit, closes UIModeView, opens the "zhahongyan" secondary hall and clears the push
 * list.
 */
using UnityEngine;
using DDZ.UI;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.Events;

namespace DDZ.UI
{
	public class SubHallActivity : UIBaseView
	{
		public UISoundButton m_btn_x_UISoundButton;
		public UISoundButton m_okBtn_UISoundButton;
		public URLRawImage m_onePurchaseBg_URLRawImage;

		#region 代码工具生成
		public override void initView()
		{
			base.initView ();
			InitUi ();
		}
		public void InitUi()
		{
			UIRuntimeComponents UIRC = this.gameObject.GetComponent<UIRuntimeComponents>();
			UIRC.Reset ();
			// The fields are filled by successive CurrentObject calls after Reset, so the order of
			// these lines must follow the order of the components kept on UIRuntimeComponents.
			m_btn_x_UISoundButton= UIRC.CurrentObject() as UISoundButton;
			m_okBtn_UISoundButton= UIRC.CurrentObject() as UISoundButton;
			m_onePurchaseBg_URLRawImage= UIRC.CurrentObject() as URLRawImage;
		}
		#endregion

		#region 事件绑定和解绑
		private List<MButton> ButtonList = new List<MButton>();
		private void RegisterButton()
		{
			UIRuntimeComponents UIRC = this.gameObject.GetComponent<UIRuntimeComponents>();
			ButtonList = UIRC.ButtonList;
			for (int index = ButtonList.Count - 1; index >= 0; --index)
			{
				MButton MBtn = ButtonList[index];
				AddButtonListener(MBtn);
			}
		}
		private void UnRegisterButton()
		{
			for (int index = ButtonList.Count - 1; index >= 0; --index)
			{
				MButton MBtn = ButtonList[index];
				RemoveButtonListener(MBtn);
			}
			ButtonList.Clear ();
			ButtonList.TrimExcess ();
			ButtonList = null;
		}
		public void AddButtonListener(MButton mButton)
		{
			if (mButton != null)
			{
				if (ButtonList.Contains(mButton) == false)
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
		#endregion


		#region UI事件响应函数
		protected override void Awake()
		{
			base.Awake();
			InitView();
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

		public override void OnAddListener()
		{
			// Each button's listeners are cleared before one is added, so each button keeps a
			// single handler even if OnAddListener runs again.
			m_btn_x_UISoundButton.RemoveAllListeners ();

			m_btn_x_UISoundButton.AddListener (delegate() {
				DDZUIMgr.Instance.CloseWindow<SubHallActivity>();
				EventCenter.Instance.SendEvent(EventID.EVT_CLOSE_SUB_HALL);
			});

			m_okBtn_UISoundButton.RemoveAllListeners ();
			m_okBtn_UISoundButton.AddListener (delegate() {
				// The mode id is written before the secondary hall opens, and the push list is
				// cleared only after the windows have been switched.
				HallInfo.Instance.roomList.selectModeInit = PushWindowMgr.Instance.subHallModeId;
				DDZUIMgr.Instance.CloseWindow<UIModeView>();
				SecondaryHallMgr.Instance.OpenSecondaryHall("zhahongyan");
				PushWindowMgr.Instance.ClearPushList();
			});
		}

		public override void OnRemoveListener()
		{
		}

		#endregion

		#region 事件响应处理函数
		/// <summary>
		/// This runs only from Awake, so re-enabling the window keeps the first picture; OnEnable
		/// reaches only the empty SetView.
		/// </summary>
		public void InitView()
		{
			m_onePurchaseBg_URLRawImage.ImgUrl = PushWindowMgr.Instance.subHallPic;
		}

		public void SetView()
		{

		}
		#endregion
	}
}

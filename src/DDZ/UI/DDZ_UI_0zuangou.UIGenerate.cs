/*
 * Binds the purchase window's widgets from the UIRuntimeComponents on the same object and routes
 * its buttons to OnButtonClick. Awake runs base.Awake, then fills the texts through InitView, then
 * calls RegisterButton so that each listed MButton gets the click handler. Awake and OnDestroy
 * also send the scene name: "hall_lingzuan" when the window opens and "hall" when it closes.
 * OnDestroy also removes the button listeners and empties the button list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace DDZ.UI
{
	public partial class DDZ_UI_0zuangou: UIBaseView
	{
		public UnityEngine.RectTransform m_baoxiang02_icon_RectTransform;
		public UnityEngine.UI.Text m_Text_coin_Text;
		public UnityEngine.UI.Text m_Text_diamond_Text;
		public UnityEngine.GameObject m_leichongjuese_GameObject;
		public UnityEngine.UI.Image m_ImageRole_Image;
		public UnityEngine.UI.Text m_Text_buy_Text;
		public UnityEngine.UI.Text m_TextTime_Text;
		public UnityEngine.GameObject m_BubbleTips_GameObject;
		public UnityEngine.UI.Text m_bubbleTips_text_name_Text;
		public UnityEngine.UI.Text m_bubbleTips_text_des_Text;
		public UnityEngine.UI.Image m_tips_img_reward_Image;
		public UnityEngine.UI.Text m_Text_xianGou_Text;

		public override void initView()
		{
			base.initView();
			this.InitUi();
		}

		public void InitUi()
		{
			var uiRuntime = this.gameObject.GetComponent<UIRuntimeComponents>();
			uiRuntime.Reset();
			// Each CurrentObject() call after Reset() supplies the next bound object, so these
			// assignments must keep the component's order; an `as` cast of a mismatched object
			// leaves the field null instead of throwing.
			m_baoxiang02_icon_RectTransform = uiRuntime.CurrentObject() as UnityEngine.RectTransform;
			m_Text_coin_Text = uiRuntime.CurrentObject() as UnityEngine.UI.Text;
			m_Text_diamond_Text = uiRuntime.CurrentObject() as UnityEngine.UI.Text;
			m_leichongjuese_GameObject = uiRuntime.CurrentObject() as UnityEngine.GameObject;
			m_ImageRole_Image = uiRuntime.CurrentObject() as UnityEngine.UI.Image;
			m_Text_buy_Text = uiRuntime.CurrentObject() as UnityEngine.UI.Text;
			m_TextTime_Text = uiRuntime.CurrentObject() as UnityEngine.UI.Text;
			m_BubbleTips_GameObject = uiRuntime.CurrentObject() as UnityEngine.GameObject;
			m_bubbleTips_text_name_Text = uiRuntime.CurrentObject() as UnityEngine.UI.Text;
			m_bubbleTips_text_des_Text = uiRuntime.CurrentObject() as UnityEngine.UI.Text;
			m_tips_img_reward_Image = uiRuntime.CurrentObject() as UnityEngine.UI.Image;
			m_Text_xianGou_Text = uiRuntime.CurrentObject() as UnityEngine.UI.Text;
		}

		private void RegisterButton()
        {
            var uiRuntime = this.gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList now refers to the component's own list object, so the Contains check in
            // AddButtonListener finds each button already present and adds nothing twice.
            this.ButtonList = uiRuntime.ButtonList;

			for (int index = this.ButtonList.Count - 1; index >= 0; index--)
			{
				var mButton = this.ButtonList[index];
				this.AddButtonListener(mButton);
			}
		}

		private void UnRegisterButton()
		{
			// The loop walks backwards because RemoveButtonListener deletes the current entry;
			// walking forwards would skip the element that shifts into the freed slot.
			for (int index = this.ButtonList.Count - 1; index >= 0; index--)
			{
				var mButton = this.ButtonList[index];
				this.RemoveButtonListener(mButton);
			}

			// ButtonList is the runtime component's list object, so clearing it also empties that
			// component's list.
			this.ButtonList.Clear();
			this.ButtonList.TrimExcess();
		}

		public void AddButtonListener(MButton mButton)
		{
		    if (mButton != null)
		    {
				if (!this.ButtonList.Contains(mButton))
				{
					this.ButtonList.Add(mButton);
				}
				// Clearing first means that registering the same button again still leaves it with
				// a single OnButtonClick handler.
				mButton.RemoveAllListeners();
		        mButton.AddListener(OnButtonClick);
		    }
		}

		public void RemoveButtonListener(MButton mButton)
		{
		    if (mButton != null)
		    {
				mButton.onClick.RemoveAllListeners();
              	this.ButtonList.Remove(mButton);
		    }
		}

        /// <summary>
        /// These values match the eventID set on each MButton and pick the branch in OnButtonClick.
        /// </summary>
        private enum MButtonEventID
        {
			wenhao = 1,
			EmptyBtn = 2,
			btn_buy = 3,
			close = 4,
        }

        protected override void Awake()
        {
			// The scene name is sent before base.Awake, so it is already set as the window starts.
			EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall_lingzuan");
			base.Awake();
            // The texts and mainData are filled before the buttons are wired, so a buy click
            // always finds mainData loaded.
            this.InitView();
            this.RegisterButton();
        }

        protected override void OnDestroy()
        {
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
			base.OnDestroy();
            this.UnRegisterButton();
        }

        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }
    }
}

/*
 * Binds the selection window's widgets from its UIRuntimeComponents and routes its two buttons to
 * OnButtonClick. Awake only registers the buttons; the reward list is built later in
 * InitViewByData. OnDestroy removes each button's listeners and empties the button list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace DDZ.UI
{
	public partial class UILingZuanGouSelectView: UIAniBaseView
	{
		public UnityEngine.GameObject m_item_GameObject;
		public UnityEngine.RectTransform	m_Content_RectTransform;
		public UnityEngine.GameObject m_lingquBtnGray_GameObject;
		public UnityEngine.GameObject m_lingquBtn_GameObject;

		public override void initView()
		{
			base.initView();
			this.InitUi();
		}

		public void InitUi()
		{
			var uiRuntime = this.gameObject.GetComponent<UIRuntimeComponents>();
			uiRuntime.Reset();
			// These fields are bound in the order the component hands out objects after Reset(); a
			// wrong type leaves the field null through the `as` cast.
			m_item_GameObject = uiRuntime.CurrentObject() as UnityEngine.GameObject;
			m_Content_RectTransform = uiRuntime.CurrentObject() as UnityEngine.RectTransform;
			m_lingquBtnGray_GameObject = uiRuntime.CurrentObject() as UnityEngine.GameObject;
			m_lingquBtn_GameObject = uiRuntime.CurrentObject() as UnityEngine.GameObject;
		}

		private void RegisterButton()
        {
            var uiRuntime = this.gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList now refers to the component's own list, so the Clear in UnRegisterButton
            // empties that list too.
            this.ButtonList = uiRuntime.ButtonList;

			for (int index = this.ButtonList.Count - 1; index >= 0; index--)
			{
				var mButton = this.ButtonList[index];
				this.AddButtonListener(mButton);
			}
		}

		private void UnRegisterButton()
		{
			// The loop runs backwards because each call removes the current entry from ButtonList.
			for (int index = this.ButtonList.Count - 1; index >= 0; index--)
			{
				var mButton = this.ButtonList[index];
				this.RemoveButtonListener(mButton);
			}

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
				// Removing first keeps each button at a single OnButtonClick handler.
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

        private enum MButtonEventID
        {
			/// <summary>
			/// These values match each MButton's eventID to a branch in OnButtonClick.
			/// </summary>
			btn_close = 1,
			lingquBtn = 2,
        }

        protected override void Awake()
        {
            base.Awake();
            this.RegisterButton();
        }

        protected override void OnDestroy()
        {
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

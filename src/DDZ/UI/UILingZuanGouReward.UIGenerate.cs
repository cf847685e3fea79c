/*
 * Binds the reward popup's widgets from its UIRuntimeComponents and routes its buttons to
 * OnButtonClick. Awake runs base.Awake, fills the popup through InitView, then registers the
 * buttons. OnDestroy removes each button's listeners and empties the button list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace DDZ.UI
{
	public partial class UILingZuanGouReward: UIBaseView
	{
		public UnityEngine.GameObject m_lockPanel_GameObject;
		public UnityEngine.RectTransform	m_itemList_lock_RectTransform;
		public UnityEngine.RectTransform	m_itemList_get_RectTransform;
		public UnityEngine.GameObject m_item_GameObject;
		public UnityEngine.UI.Text m_descTxt_Text;
		public UnityEngine.GameObject m_openBtn_GameObject;
		public UnityEngine.GameObject m_wearBtn_GameObject;
		public UnityEngine.UI.Text m_TextDate_Text;

		public override void initView()
		{
			base.initView();
			this.InitUi();
		}

		public void InitUi()
		{
			var uiRuntime = this.gameObject.GetComponent<UIRuntimeComponents>();
			uiRuntime.Reset();
			// Each CurrentObject() call after Reset() yields the next bound object, so this order
			// must match the component's list; an object of the wrong type becomes null through
			// the `as` cast.
			m_lockPanel_GameObject = uiRuntime.CurrentObject() as UnityEngine.GameObject;
			m_itemList_lock_RectTransform = uiRuntime.CurrentObject() as UnityEngine.RectTransform;
			m_itemList_get_RectTransform = uiRuntime.CurrentObject() as UnityEngine.RectTransform;
			m_item_GameObject = uiRuntime.CurrentObject() as UnityEngine.GameObject;
			m_descTxt_Text = uiRuntime.CurrentObject() as UnityEngine.UI.Text;
			m_openBtn_GameObject = uiRuntime.CurrentObject() as UnityEngine.GameObject;
			m_wearBtn_GameObject = uiRuntime.CurrentObject() as UnityEngine.GameObject;
			m_TextDate_Text = uiRuntime.CurrentObject() as UnityEngine.UI.Text;
		}

		private void RegisterButton()
        {
            var uiRuntime = this.gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList now shares the component's list object, so later removals and the Clear
            // in UnRegisterButton change that list as well.
            this.ButtonList = uiRuntime.ButtonList;

			for (int index = this.ButtonList.Count - 1; index >= 0; index--)
			{
				var mButton = this.ButtonList[index];
				this.AddButtonListener(mButton);
			}
		}

		private void UnRegisterButton()
		{
			// The loop runs backwards because each RemoveButtonListener call deletes the entry at
			// the current index.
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
				// Clearing before adding leaves a re-registered button with only one OnButtonClick
				// handler.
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
			/// _closeBtn and closeBtn both lead to CloseView; openBtn opens the selection window.
			/// </summary>
			_closeBtn = 1,
			closeBtn = 2,
			_wearBtn = 3,
			openBtn = 4,
        }

        protected override void Awake()
        {
            base.Awake();
            // InitView runs before RegisterButton, so _productId is set before openBtn can be
            // clicked.
            this.InitView();
            this.RegisterButton();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.UnRegisterButton();
        }
    }
}

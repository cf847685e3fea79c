/*
 * Lets the player type an exchange code and submit it through UIExchangeCodeMgr. Awake fills the
 * description from the rule config and attaches OnButtonClick to the buttons listed in the
 * UIRuntimeComponents container. Clicks are dispatched by each button's eventID, and closing goes
 * through DDZUIMgr. OnDestroy detaches those listeners and empties the list.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DDZ.UI;

namespace DDZ.UI
{
    public class UIExchangeCodeView : UIBaseView
    {
        #region Ui数据

/// <summary>
/// These values must match the eventID set on each MButton; OnButtonClick compares against them as
/// ints.
/// </summary>
private enum MButtonEventID
{
	btn_close = 1,
	closeBtn = 2,
	exchangeBtn = 3,
}

        public InputField m_InputContentTxt_InputField; 
        public Text m_desc_Text; 

        #endregion

        #region outline declare

        private List<MButton> ButtonList = new List<MButton>();

        #endregion


        #region initiation

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents currentObject = gameObject.GetComponent<UIRuntimeComponents>();
            currentObject.Reset();
            // Both fields are filled with as-casts, so a component of another type leaves the
            // field null instead of throwing.
            m_InputContentTxt_InputField = currentObject.CurrentObject() as InputField;
            m_desc_Text = currentObject.CurrentObject() as Text;
        }

        void RegisterButton()
        {
            var container = this.gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList now refers to the container's own list, so changes made here, including
            // the Clear in UnRegisterButton, also empty the container's list.
            ButtonList = container.ButtonList;
            // Every button is already in the list, so AddButtonListener's Contains check adds
            // nothing while this loop runs.
            for (int idx = ButtonList.Count - 1; idx >= 0; --idx)
            {
                MButton mButton = ButtonList[idx];
                AddButtonListener(mButton);
            }
        }

        void UnRegisterButton()
        {
            // Iterating backwards keeps the unvisited indices valid while RemoveButtonListener
            // removes each button from the same list.
            for (int idx = ButtonList.Count - 1; idx >= 0; --idx)
            {
                MButton mButton = ButtonList[idx];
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
                // Listeners are cleared before OnButtonClick is attached, so registering a button
                // again leaves one handler.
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

        #endregion

        public void InitView()
        {
            // When TryGetString fails, the description text is left unchanged.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("rule",out var content,"UIExchangeCodeView","content"))
            {
                m_desc_Text.text = content;
            }
        }
        
		public override void OnButtonClick(MButton mButton)
		{
			if (mButton == null)
			{
				return;
			}
			
			int eventID = mButton.eventID;
			
			if ( eventID == (int)MButtonEventID.btn_close ) {	
				CloseView();		
			} else if ( eventID == (int)MButtonEventID.exchangeBtn ) {
				var cdkey = m_InputContentTxt_InputField.text;
				// An empty input sends nothing; any other text, whitespace included, is passed to
				// SendMsgCDKEYExcRewardGet exactly as typed.
				if (!string.IsNullOrEmpty(cdkey))
				{
					MonoSingleton<UIExchangeCodeMgr>.Instance.SendMsgCDKEYExcRewardGet(cdkey);
				}
			} 
		}

        public void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIExchangeCodeView>();
        }
    }
}

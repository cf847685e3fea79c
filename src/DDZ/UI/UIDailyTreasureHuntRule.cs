/*
 * Rule popup of the daily treasure hunt that shows the text from DailyTreasureHuntMgr's
 * GetRuleText and closes on either of its two close buttons. Awake fills the text and hooks every
 * listed button to OnButtonClick; OnDestroy removes those listeners and drops the list.
 */
using DDZ;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
#pragma warning disable 1591  
	public class UIDailyTreasureHuntRule: UIBaseView
	{
		public  Text    m_descTxt_Text;

		public override void initView()
		{
			base.initView();

			this.InitUi();
		}

		public void InitUi()
		{
			UIRuntimeComponents Pic_uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			// Reset then one CurrentObject call binds the description text.
			Pic_uiRuntimeComponents.Reset();
			this.m_descTxt_Text = Pic_uiRuntimeComponents.CurrentObject() as Text;
		}

        // 按鈕事件
		private List<MButton>  ButtonList = new List<MButton>();
		private enum MButtonEventID
		{
			_closeBtn1 = 1,
			_closeBtn2 = 2,
		}
  
  		// register button click listener
		private void RegisterButton()
		{
			UIRuntimeComponents Pic_uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			ButtonList = Pic_uiRuntimeComponents.ButtonList;
			for (int i = ButtonList.Count - 1; i >= 0; --i)
			{
				MButton mButton = ButtonList[i]; 
				AddButtonListener(mButton);
			}
		}
  
  		// unregister button click listener
		private void UnRegisterButton()
		{
			// Iterates backwards since RemoveButtonListener removes each entry from this list;
			// ButtonList ends as null, so the listener methods must not run after OnDestroy.
			for (int i = ButtonList.Count - 1; i >= 0; --i)
			{
				MButton mButton = ButtonList[i]; 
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
				// Clearing first keeps one handler per button; the lambda passes the clicked
				// button to OnButtonClick.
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
		
		
		protected override void Awake()
		{
			base.Awake();
			InitView();
            RegisterEventHandler();
            RegisterButton();
		}

		protected override void OnDestroy()
		{ 
			base.OnDestroy();
			UnRegisterEventHandler();
			UnRegisterButton();
		}
  
		public void RegisterEventHandler()
		{
		}

		public void UnRegisterEventHandler()
		{
		}
  
		public void InitView()
		{
			m_descTxt_Text.text = Singleton<DailyTreasureHuntMgr>.Instance.GetRuleText();
		}

		public override void OnButtonClick(MButton mButton)
		{
			if (null == mButton)
			{
				return;
			}
            
			// The base handler runs before the HasBeenClicked check, so it sees every click that
			// passes the null check.
			base.OnButtonClick(mButton);
            
			if (true == mButton.HasBeenClicked())
			{
				return;
			}
			
			int buttonEventID = mButton.eventID;
			switch (buttonEventID)
			{
				// Both close ids do the same thing, closing this window through DDZUIMgr.
				case (int)MButtonEventID._closeBtn1:
					CloseView();
					break; 
				case (int)MButtonEventID._closeBtn2:
					CloseView();
					break; 
			}
		}

		private void CloseView()
		{
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDailyTreasureHuntRule>();
		}
	}
}

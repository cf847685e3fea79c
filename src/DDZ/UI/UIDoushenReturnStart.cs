/*
 * A popup that tracks an analytics event when it wakes, if the return manager holds a non-empty
 * source string. It routes clicks from every button in the attached runtime components to one
 * handler and unhooks them on destroy. The handler chooses an action from each button's eventID.
 * The close and function buttons close this window and send events that show an achievement view;
 * the close path first shrinks the window when the resource-specific view window is active.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
	public class UIDoushenReturnStart : UIBaseView
	{
		public MButton m_closeBtn_MButton;
		public override void initView()
		{
			base.initView();
			InitUi();
		}
		
		public void InitUi()
		{
			var uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			uiRuntimeComponents.Reset();
			// Reset runs first, then one CurrentObject call fills each field in turn, so the order
			// of these four lines decides which object each field gets; the as casts leave a field
			// null on a type mismatch.
			m_closeBtn_MButton = uiRuntimeComponents.CurrentObject() as MButton;
			m_closeBtnBg_MButton = uiRuntimeComponents.CurrentObject() as MButton;
			m_ButtonRoot_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
			m_bgImg_Image = uiRuntimeComponents.CurrentObject() as Image;
		}

		public MButton m_closeBtnBg_MButton;
		public RectTransform m_ButtonRoot_RectTransform;
		public Image m_bgImg_Image;

		private void RegisterButton()
		{
			var uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			// ButtonList now refers to the component's own list, so the Clear in UnRegisterButton
			// empties that list as well.
			ButtonList = uiRuntimeComponents.ButtonList;
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{ 
			    var mButton = ButtonList[i];
			    AddButtonListener(mButton);
			}
		}

		private void UnRegisterButton()
		{
			// This loop runs backwards because RemoveButtonListener removes each button from this
			// same list; a forward loop would skip elements.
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
                    ButtonList.Add(mButton);
		    
		        // Existing listeners are cleared first, so calling this twice on one button still
		        // leaves a single OnButtonClick handler.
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

		/// <summary>
		/// These values are matched against each button's integer eventID; any other id falls to
		/// the default case.
		/// </summary>
		private enum MButtonEventID
		{
			_closeBtnBg = 1,
			_closeBtn = 2,
			_funcBtn1 = 3,
		}
		
		List<MButton> ButtonList = new List<MButton>();

		protected override void Awake()
		{
		    base.Awake();
			// This calls InitView, which sends the analytics event, not the initView override.
			InitView();
			RegisterButton();
			RegisterEventHandler();
		}

		public void RegisterEventHandler()
		{
		}

		public void UnRegisterEventHandler()
		{
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			UnRegisterButton(); 
			UnRegisterEventHandler();	
		}

		public void InitView()
		{
			// The event is tracked only when a source is set; its arguments pair "card1" with that
			// source.
			if(!string.IsNullOrEmpty(Singleton<UIDoushenReturnMgr>.Instance.doushenReturnStart_from))
			{
			   	string [] args={"card1",   Singleton<UIDoushenReturnMgr>.Instance.doushenReturnStart_from};
				MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game,"doushen_shouji_win",args);
				
			}
		}

		public void OnButtonClick(MButton mButton)
		{
			if (mButton == null)
				return;
			
			if (mButton.HasBeenClicked())
				return;
			
			// For example, a button with eventID 2 takes the close path.
			var btnEnumId = (MButtonEventID)mButton.eventID;
			switch (btnEnumId)
			{
				case MButtonEventID._closeBtnBg:
				{
					break;
				}				
				
				case MButtonEventID._closeBtn: // 点击关闭
				{
					// For example, resourceId 3 gives "DDZ.UI.UIDoushenView_3"; if no such type is
					// found, GetType returns null and the last branch runs.
					var uiType = Type.GetType("DDZ.UI.UIDoushenView_" + Singleton<DoushenMgr>.Instance.resourceId);
					if (uiType != null)
					{
						if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive(uiType))
						{
							EventCenter.Instance.SendEvent(UIEventType.ShowUIDoushenAchievement);
							// The window scales to zero over 0.2 seconds and closes only when the
							// tween completes; this branch sends ShowUIDoushenAchievement rather
							// than ShowDoushenAchievement.
							var scaleTween = transform.DOScale(Vector3.zero, 0.2f);
							scaleTween.OnComplete(() =>
							{
								MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDoushenReturnStart>();
								EventCenter.Instance.SendEvent(EventTypeUMeng.Game_Guide_Doushen_Show);
							});
						}
						else
						{
							MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDoushenReturnStart>();
							EventCenter.Instance.SendEvent(UIEventType.ShowDoushenAchievement);
							EventCenter.Instance.SendEvent(EventTypeUMeng.Game_Guide_Doushen_Show);
						}
					}
					else
					{
						MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDoushenReturnStart>();
						EventCenter.Instance.SendEvent(UIEventType.ShowDoushenAchievement);
						EventCenter.Instance.SendEvent(EventTypeUMeng.Game_Guide_Doushen_Show);
					}

					break;
				}
				case MButtonEventID._funcBtn1:
				{
					// This window closes first, then the resource-specific view is also closed if
					// it is active.
					MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDoushenReturnStart>(); 
					EventCenter.Instance.SendEvent(UIEventType.ShowUIDoushenAchievement);
					Singleton<UICollectionMgr>.Instance.SendReqBaseInfo();
					var uiType = Type.GetType("DDZ.UI.UIDoushenView_" + Singleton<DoushenMgr>.Instance.resourceId);
					if (uiType != null && MonoSingleton<DDZUIMgr>.Instance.GetWindowActive(uiType))
					{
						MonoSingleton<DDZUIMgr>.Instance.CloseWindow(uiType);
					}
					
					if(!string.IsNullOrEmpty(Singleton<UIDoushenReturnMgr>.Instance.doushenReturnStart_from))
					{
					   	string [] args1={"card1",   Singleton<UIDoushenReturnMgr>.Instance.doushenReturnStart_from};
						MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game,"doushen_shouji_pailiantu_btn",args1);
						
					}
					
					break;
				}
				default:
					break;
			}
		}
	}
}

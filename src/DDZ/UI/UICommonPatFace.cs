/*
 * Shows a pop-up driven by CommonPatFaceMgr.commonPatFaceData. In Awake it reads that data to
 * choose a local or URL background, fill up to two function buttons with a label, an action, an
 * image and a text colour, and offset and rotate the button panel. The MButtons in
 * UIRuntimeComponents.ButtonList all route to OnButtonClick, which dispatches on eventID. The
 * close button clears the data, closes the window and sends UI_PUSH_WINDOW_CLOSED. A function
 * button clears the data, closes the window and then runs its stored action. Because the shared
 * data is cleared on every exit, the manager must set it again before the window is next created.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using QFramework;
using DG.Tweening;
using Coffee.UIEffects;
using TMPro;
using Image = UnityEngine.UI.Image;
namespace DDZ.UI
{
	/// <summary>
	///自动生成，请勿修改。
	///UICommonPatFace
	///</summary>
	public class UICommonPatFace : UIAniBaseView
	{	
		public MButton m_closeBtn2_MButton;
		public HorizontalLayoutGroup m_Panel_HorizontalLayoutGroup;
		public MButton m_funcBtn1_MButton;
		public MButton m_funcBtn2_MButton;
		public Image m_funcBtn1_Image;
		public Image m_funcBtn2_Image;
		public Text m_funcBtnText1_Text;
		public Text m_funcBtnText2_Text;
		public URLRawImage m_bgImg_URLRawImage;
		public GameObject m_funcBtn1_GameObject;
		public GameObject m_funcBtn2_GameObject;
		public RawImage m_bgImg_RawImage;
		public RectTransform m_Panel_RectTransform;
		/// <summary>
		/// 本界面点击事件ID
		/// </summary>
		private enum MButtonEventID
        {
		    _closeBtn2 = 1,
		    _funcBtn1 = 2,
		    _funcBtn2 = 3,
		}
		private CommonPatFaceData _commonPatFaceData;
		private List<MButton> ButtonList = new List<MButton>();
		public override void initView()
		{
			base.initView();
			InitUi();
		}

		public void InitUi()
		{
			//自动生成，请勿修改。
			//提示：将游戏物体(GameObject)赋值给public变量后，在Inspector视图中点击脚本组件上的【UI查找】按钮后自动绑定
			UIRuntimeComponents uIRuntimeComponents=gameObject.GetComponent<UIRuntimeComponents>();
			uIRuntimeComponents.Reset();

			m_closeBtn2_MButton = uIRuntimeComponents.CurrentObject() as MButton;
			m_Panel_HorizontalLayoutGroup = uIRuntimeComponents.CurrentObject() as HorizontalLayoutGroup;
			m_funcBtn1_MButton = uIRuntimeComponents.CurrentObject() as MButton;
			m_funcBtn2_MButton = uIRuntimeComponents.CurrentObject() as MButton;
			m_funcBtn1_Image = uIRuntimeComponents.CurrentObject() as Image;
			m_funcBtn2_Image = uIRuntimeComponents.CurrentObject() as Image;
			m_funcBtnText1_Text = uIRuntimeComponents.CurrentObject() as Text;
			m_funcBtnText2_Text = uIRuntimeComponents.CurrentObject() as Text;
			m_bgImg_URLRawImage = uIRuntimeComponents.CurrentObject() as URLRawImage;
			m_funcBtn1_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
			m_funcBtn2_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
			m_bgImg_RawImage = uIRuntimeComponents.CurrentObject() as RawImage;
			m_Panel_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
		}

		private void RegisterButton()
		{				
			UIRuntimeComponents uIRuntimeComponents=gameObject.GetComponent<UIRuntimeComponents>();
			// The list is taken from UIRuntimeComponents, so only buttons it collected get the
			// click handler.
			ButtonList = uIRuntimeComponents.ButtonList;
			for (int i = ButtonList.Count - 1; i >= 0; --i)
			{
				MButton btn = ButtonList[i];
				AddButtonListener(btn);
			}
		}
		
		private void UnRegisterButton()
		{
			// Iterating backwards matters because RemoveButtonListener removes each entry from
			// this same list; iterating forwards would skip elements.
			for (int i = ButtonList.Count - 1; i >= 0; --i)
			{
				MButton btn = ButtonList[i];
				this.RemoveButtonListener(btn);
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
				// Clearing old listeners first keeps repeated registration from stacking several
				// OnButtonClick calls.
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
			// InitView reads the manager's data here, so that data has to be set before the window
			// is instantiated.
			InitView();
			RegisterButton();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			UnRegisterButton();
		}
		/// <summary>
		/// 初始化方法
		/// </summary>
		private void InitView()
		{
			//判断数据是否为null
			_commonPatFaceData=MonoSingleton<CommonPatFaceMgr>.Instance.commonPatFaceData;
			if (_commonPatFaceData!=null)
			{
				// A local path wins when it is non-empty and does not start with "http". Otherwise
				// the URL picture is used if it starts with "http". If neither holds, the
				// background is left as it is.
				if (!string.IsNullOrEmpty(_commonPatFaceData.picLocal)&&!_commonPatFaceData.picLocal.StartsWith("http"))
				{
					GameCommon.LoadRawImage(m_bgImg_RawImage,_commonPatFaceData.picLocal,ImageSizeType.NativeSize,null);
				}else if (!string.IsNullOrEmpty(_commonPatFaceData.pic)&&_commonPatFaceData.pic.StartsWith("http"))
				{
					m_bgImg_URLRawImage.ImgUrl = _commonPatFaceData.pic;
				}
				// The switch handles only indexes 0 and 1, so any further entries are ignored.
				// OnButtonClick checks activeSelf, so a button left inactive here does nothing
				// when clicked.
				for (int i = 0; i < _commonPatFaceData.buttonAction.Count; i++)
				{
					switch (i)
					{
						case 0:
							m_funcBtn1_GameObject.SetActive(true);
							m_funcBtnText1_Text.text = _commonPatFaceData.buttonAction[0].name;
							_btnAction1 = _commonPatFaceData.buttonAction[0].action;
							if (!string.IsNullOrEmpty(_commonPatFaceData.buttonAction[0].buttonPicPath))
							{
								GameCommon.LoadImage(m_funcBtn1_Image,_commonPatFaceData.buttonAction[0].buttonPicPath,ImageSizeType.NativeSize,null);
							}
							if (!string.IsNullOrEmpty(_commonPatFaceData.buttonAction[0].buttonFontColor))
							{
								// The colour is applied only when the string is non-empty; the
								// value returned by TryParseHtmlString is not checked.
								ColorUtility.TryParseHtmlString(_commonPatFaceData.buttonAction[0].buttonFontColor,
									out var color);
								m_funcBtnText1_Text.color = color;
							}

							break;
						case 1:
							m_funcBtn2_GameObject.SetActive(true);
							m_funcBtnText2_Text.text = _commonPatFaceData.buttonAction[1].name;
							_btnAction2 = _commonPatFaceData.buttonAction[1].action;
							if (!string.IsNullOrEmpty(_commonPatFaceData.buttonAction[1].buttonPicPath))
							{
								GameCommon.LoadImage(m_funcBtn2_Image,_commonPatFaceData.buttonAction[1].buttonPicPath,ImageSizeType.NativeSize,null);
							}
							if (!string.IsNullOrEmpty(_commonPatFaceData.buttonAction[1].buttonFontColor))
							{
								ColorUtility.TryParseHtmlString(_commonPatFaceData.buttonAction[1].buttonFontColor,
									out var color);
								m_funcBtnText2_Text.color = color;
							}
							break;
					}
				}
				//设置按钮和组的位置
				if (_commonPatFaceData.buttonPos!=null)
				{
					m_Panel_HorizontalLayoutGroup.spacing = _commonPatFaceData.buttonPos.spacing;
					Vector3 pos=m_Panel_RectTransform.localPosition;
					// The offsets are added to the panel's current position, so they are relative
					// to the prefab layout; z is set to 0.
					pos=new Vector3(pos.x+_commonPatFaceData.buttonPos.offsetX,pos.y+_commonPatFaceData.buttonPos.offsetY,0);
					m_Panel_RectTransform.localPosition = pos;
					var rot=m_Panel_RectTransform.localRotation;
					// Only the z angle is replaced, and the panel's x and y rotation are kept.
					rot=Quaternion.Euler(rot.eulerAngles.x,rot.eulerAngles.y,_commonPatFaceData.buttonPos.buttonRot);
					m_Panel_RectTransform.localRotation = rot;
					// Any non-zero rotation makes both button images fully transparent.
					if (_commonPatFaceData.buttonPos.buttonRot!=0)
					{
						m_funcBtn1_Image.color = Color.clear;
						m_funcBtn2_Image.color = Color.clear;
					}
				}
			}
		}
		
		public override void OnButtonClick(MButton mButton)
		{
			if (mButton == null)
			{
				return;
			}
			
			base.OnButtonClick(mButton);
			
			// After the base handling, a button that HasBeenClicked reports as already clicked is
			// ignored.
			if (mButton.HasBeenClicked())
			{
				return;
			}
			
			switch (mButton.eventID)
			{
				case (int)MButtonEventID._closeBtn2:
					CloseView();
					break;
				case (int)MButtonEventID._funcBtn1:
					if (m_funcBtn1_GameObject.activeSelf)
					{
						// The shared data is cleared and the window closed before the action runs,
						// so the action can open another window or set new face data.
						MonoSingleton<CommonPatFaceMgr>.Instance.commonPatFaceData = null;
						DDZUIMgr.Instance.CloseWindow<UICommonPatFace>();
						_btnAction1?.Invoke();
					}
					break;
				case (int)MButtonEventID._funcBtn2:
					if (m_funcBtn2_GameObject.activeSelf)
					{
						MonoSingleton<CommonPatFaceMgr>.Instance.commonPatFaceData = null;
						DDZUIMgr.Instance.CloseWindow<UICommonPatFace>();
						_btnAction2?.Invoke();
					}
					break;
			}
		}
		/// <summary>
		/// 关闭界面不做任何操作
		/// </summary>
		private void CloseView()
		{
			// Unlike the function buttons, closing sends UI_PUSH_WINDOW_CLOSED and runs no action.
			MonoSingleton<CommonPatFaceMgr>.Instance.commonPatFaceData = null;
			DDZUIMgr.Instance.CloseWindow<UICommonPatFace>();
			EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
		}

		/// <summary>
		/// Set in InitView from the first two buttonAction entries; they stay null when fewer
		/// entries exist, which the null-conditional invokes allow for.
		/// </summary>
		private System.Action _btnAction1;
		private System.Action _btnAction2;
	}
}

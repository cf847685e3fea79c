/*
 * Shows a small window whose buttons either close it, open the UIDragonPalaceView window, or run
 * jump before closing. Awake hooks every button listed by the attached UIRuntimeComponents to
 * OnButtonClick, and OnDestroy removes those listeners again, so the handler only runs while the
 * view exists. Each button path ends in CloseView, which closes this window through DDZUIMgr and
 * then sends event 5510 through EventCenter.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;
using System;

namespace DDZ.UI
{
	public class UIDragonPalaceStart : UIAniBaseView
	{
		public override void initView()
		{
			base.initView ();
			InitUi ();
		}

		public void InitUi()
		{
            UIRuntimeComponents allComponents = gameObject.GetComponent<UIRuntimeComponents>();
            allComponents.Reset();
		}

		private enum MButtonEventID
		{
			_closeBtn1 = 1,
			_closeBtn2 = 2,
            _showBtn = 3,
            _goBtn = 4,
		}
		private List<MButton> ButtonList = new List<MButton>();
		private void RegisterButton()
		{
			UIRuntimeComponents allComponents = gameObject.GetComponent<UIRuntimeComponents> ();
			ButtonList = allComponents.ButtonList;
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				MButton mbutton = ButtonList [i];
				AddButtonListener (mbutton);
			}
		}
		private void UnRegisterButton()
		{
			// Walks backwards because RemoveButtonListener deletes the current entry from
			// ButtonList; a forward loop would skip the element that shifts into the freed index.
			for (int i = ButtonList.Count - 1; i >= 0; i--)
			{
				MButton mbutton = ButtonList [i];
				RemoveButtonListener (mbutton);
			}
			ButtonList.Clear ();
			ButtonList.TrimExcess ();
			ButtonList = null;
		}


		// 方法：添加监听
		public void AddButtonListener(MButton mButton)
		{
			if (mButton != null)
			{
				if (!ButtonList.Contains (mButton)) {
					ButtonList.Add (mButton);
				}
				// Clearing first means a button registered twice still calls OnButtonClick only
				// once per click.
				mButton.RemoveAllListeners ();
				mButton.AddListener (OnButtonClick);
			}
		}
		// 方法：移除监听
		public void RemoveButtonListener(MButton mButton)
		{
			if (mButton != null)
			{
				mButton.onClick.RemoveAllListeners ();
				ButtonList.Remove (mButton);
			}
		}
		protected override void Awake ()
		{
			base.Awake ();
			InitView ();
			RegisterEventHandler ();
			RegisterButton ();
		}
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			UnRegisterEventHandler ();
			UnRegisterButton ();
		}

		public void InitView()
		{
		}

		public void RegisterEventHandler()
		{
		}

		public void UnRegisterEventHandler()
		{
		}

		public override void OnButtonClick(MButton mButton)
		{
            if (mButton == null)
                return;
			base.OnButtonClick (mButton);
			// The base handler always runs first; a button reporting HasBeenClicked then stops
			// here, so none of the branches below fire.
			if (mButton.HasBeenClicked ())
				return;

			var eventId = mButton.eventID;
			if (eventId == (int)MButtonEventID._closeBtn1) {
                CloseView();
            }
            else if (eventId == (int)MButtonEventID._closeBtn2)
            {
                CloseView();
            }
			// eventID holds a single value, so at most one branch runs even though this check is
			// separate from the close checks above.
			if(eventId == (int)MButtonEventID._showBtn)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDragonPalaceView>();
                EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_OVER);
                CloseView();
            }
            if (eventId == (int)MButtonEventID._goBtn)
            {
                jump();
                CloseView();
            }
		}

        private void jump()
        {
        }

        private void CloseView () 
		{
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDragonPalaceStart>();
			EventCenter.Instance.SendEvent (5510);
		}
	}
}

/*
 * Shows a start popup whose image depends on DoushenMgr.resourceId, with an unlock button that
 * opens the matching pass window, a close button, and a toggle that stores in PlayerPrefs the day
 * the player chose to hide it. Awake runs InitView, which sends an impression event, hooks the
 * toggle and loads the image, and only then hooks the generic buttons.
 */
using System;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDoushenStart : UIBaseView
    {
        // components declare 

        //root/start_img 
        public Image m_startImg_Image;

        //root/is_show_toggle 
        public Toggle m_isShowToggle_Toggle;
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            var __comps__ = this.gameObject.GetComponent<UIRuntimeComponents>();
            __comps__.Reset();
            m_startImg_Image = __comps__.CurrentObject() as Image;
            m_isShowToggle_Toggle = __comps__.CurrentObject() as Toggle;
        }

        private void RegisterButton()
        {
            var __comps__ = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = __comps__.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                this.AddButtonListener(ButtonList[i]);
            }
        }

        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                this.RemoveButtonListener(ButtonList[i]);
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
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        // 移除按钮响应方法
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
            // InitView uses m_isShowToggle_Toggle and m_startImg_Image, so both must be set before
            // Awake.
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

        public void InitView()
        {
            string[] track = new string[] { "card1", "activity" };
            GAManager.Instance.track(GAManager.EventType.game, "doushen_window", track);

            // Hooked once per Awake; another InitView call would add a second listener.
            m_isShowToggle_Toggle.onValueChanged.AddListener(isShowToggleChange);
            string resource = $"Extend/Patface/{DoushenMgr.Instance.resourceId}.png";
            GameCommon.LoadImage(m_startImg_Image, resource);
        }


        // events area

        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {

        }

        // buttons event area
        #region Buttons Event
        private List<MButton> ButtonList = new List<MButton>();

        private enum MButtonEventID
        {
            _showDoushenBtn = 1,
            _closeBtn = 2,
        }

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;
            base.OnButtonClick(mButton);
            // 按钮在被点击后修改为交互过状态，不可在被点击。
            if (mButton.HasBeenClicked())
                return;
            var _id = mButton.eventID;

            switch (_id)
            {
                case (int)MButtonEventID._closeBtn:
                    {
                        CloseView();
                        // Only the close path reports the pushed window as closed; the unlock path
                        // instead clears the pending push list.
                        EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
                    }
                    break;
                case (int)MButtonEventID._showDoushenBtn:
                    {
                        // 打开解锁弹窗
                        var type = Type.GetType("DDZ.UI.UIDoushenBuyPass_" + DoushenMgr.Instance.resourceId);
                        // The window type is looked up by name, so a resourceId of 3 gives
                        // DDZ.UI.UIDoushenBuyPass_3; Type.GetType with no assembly name returns
                        // null when the type is neither in this assembly nor in the core library.
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow(type);
                        // Pass data is requested after the purchase window opens, then this popup
                        // closes itself.
                        DoushenMgr.Instance.SendReqDoushenInfo();
                        CloseView();

                        PushWindowMgr.Instance.ClearPushList();

                        string[] track = new string[] { "card1", "unlock_doushen", "card2", "face_skip" };
                        GAManager.Instance.track(GAManager.EventType.game, "doushen_btn", track);
                    }
                    break;
            }
        }

        private void isShowToggleChange(bool value)
        {
            if (value)
            {
                DateTime date = DateTime.Now;
                // Written as year,month,day with no zero padding, so March is stored as 3, not 03.
                string dateStr = date.Year.ToString() + "," + date.Month.ToString() + "," + date.Day.ToString();
                PlayerPrefs.SetString("isShowPatFace", dateStr);

                string[] track = new string[] { "card1", "check_box", "card2", "tick" };
                GAManager.Instance.track(GAManager.EventType.game, "doushen_btn", track);
            }
            else
            {
                // Unticking deletes the key rather than storing an empty value.
                PlayerPrefs.DeleteKey("isShowPatFace");

                string[] track = new string[] { "card1", "check_box", "card2", "untick" };
                GAManager.Instance.track(GAManager.EventType.game, "doushen_btn", track);
            }
        }
        #endregion // Buttons Event 

        private void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDoushenStart>();
        }
    }
}

/*
 * Notification tip dialog with three buttons: the x and left buttons close it, and the right
 * button closes it and opens the system notification settings. Buttons are registered on every
 * enable from a fresh copy of the UIRuntimeComponents button list. They are unregistered on
 * disable, which also sets the list to null. Clicks pass through the base view's OnButtonClick
 * before the HasBeenClicked check and the dispatch on eventID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EvmeTia;

namespace DDZ.UI
{
    // UnityGenerate UIWNoticeTipView
    public class UIWNoticeTipView : UIAniBaseView
    {
        /// <summary>
        /// btn_x is 1, and the following members count on from it: btn_left is 2 and btn_right is
        /// 3.
        /// </summary>
        enum MButtonEventID
        {
            btn_x = 1,
            btn_left,
            btn_right,
        }

        private List<MButton> ButtonList = new List<MButton>();

        public override void initView()
        {
            base.initView();

            InitUi();
        }

        #region Generate
        public void InitUi()
        {
            var uiComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiComponents.Reset();
        }

        #region regist and unregist button
        private void RegisterButton()
        {
            var uiComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // The list is copied, so removals during UnRegisterButton leave the component's own
            // list intact for the next enable.
            ButtonList = new List<MButton>(uiComponents.ButtonList);

            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// Walks backwards because each RemoveButtonListener call shrinks the list. Afterwards
        /// ButtonList is null until the next OnEnable builds a new one. AddButtonListener and
        /// RemoveButtonListener must therefore not be called while the window is disabled.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                var mButton = ButtonList[i];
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

                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// 移除点击事件监听
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        #endregion

        protected override void Awake()
        {
            base.Awake();

            this.InitView();
        }

        #region register event handler
        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }
        #endregion

        /// <summary>
        /// Buttons are registered before SetView runs, on every enable.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();

            RegisterEventHandler();
            RegisterButton();

            this.SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            UnRegisterEventHandler();
            UnRegisterButton();
        }

        public override void OnAddListener()
        {

        }

        public override void OnRemoveListener()
        {
        }
        #endregion

        #region button event handler
        /// <summary>
        /// base.OnButtonClick runs before the HasBeenClicked check, so it sees repeated clicks that
        /// this method then ignores.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            base.OnButtonClick(mButton);

            if (mButton.HasBeenClicked())
            {
                return;
            }

            var eventID = mButton.eventID;

            switch (eventID)
            {
                case (int)MButtonEventID.btn_x:
                    {
                        CloseView();
                    }
                    break;
                case (int)MButtonEventID.btn_left:
                    {
                        CloseView();
                    }
                    break;

                case (int)MButtonEventID.btn_right:
                    {
                        GotoSetting();
                    }
                    break;
            }
        }
        #endregion

        #region logic func


        public void InitView()
        {

        }

        public void SetView()
        {

        }

        /// <summary>
        /// Closes only when the window is active, so a second call does nothing.
        /// </summary>
        public void CloseView()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIWNoticeTipView>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWNoticeTipView>();
            }
        }

        /// <summary>
        /// The dialog is closed before the native jump to the notification settings.
        /// </summary>
        public void GotoSetting()
        {
            CloseView();
            EvmeTia.NativeInterface.jumpToNotificationSetting();
        }
        #endregion
    }
}

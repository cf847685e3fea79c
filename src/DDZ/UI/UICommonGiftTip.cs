/*
 * Shows a small popup whose text is set through SetShowText and which destroys its own GameObject
 * when a button with event ID 1 is clicked. Awake takes the text and button list from the
 * UIRuntimeComponents on the same object and attaches OnButtonClick to every button, and OnDestroy
 * detaches them again. SetShowText relies on m_Text, which is only assigned in Awake.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using DDZ;
using QFramework;

namespace DDZ.UI
{
    public class UICommonGiftTip : DDZMonoBehaviour
    {
        public Text m_Text;
        private enum MButtonEventID
        {
            Button = 1,
        }
        public void InitUi()
        {
            // The text is whatever CurrentObject returns after Reset; the cast gives null when
            // that object is not a Text.
            UIRuntimeComponents ui = gameObject.GetComponent<UIRuntimeComponents>();
            ui.Reset();

            m_Text = ui.CurrentObject() as Text;
        }


      

        #region 按钮事件

        private List<MButton> ButtonList = new List<MButton>();

        private void RegisterButton()
        {
            UIRuntimeComponents ui = gameObject.GetComponent<UIRuntimeComponents>();
            // This shares the component's own list rather than copying it, so the Contains check
            // in AddButtonListener finds every button and adds none twice.
            ButtonList = ui.ButtonList;

            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];

                AddButtonListener(mButton);
            }
        }


        private void UnRegisterButton()
        {
            // Counting down keeps the indices valid while RemoveButtonListener removes entries
            // from the same list.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];

                RemoveButtonListener(mButton);
            }

            // ButtonList is the list object taken from UIRuntimeComponents, so this also empties
            // that component's list.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }


        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                    ButtonList.Add(mButton);

                // Existing listeners are cleared first, so registering the same button twice still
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

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;

            // Clicks are ignored while HasBeenClicked reports true.
            if (mButton.HasBeenClicked())
                return;

            // Only buttons with event ID 1 do anything here; any other ID is ignored.
            if (mButton.eventID == (int)MButtonEventID.Button)
            {
                CloseAll();
            }
        }



        #endregion


        #region 系统回调

        protected void Awake()
        {
            InitUi();
            InitView();
            RegisterButton();
        }


        // 注册事件
        public void RegisterEventHandler()
        {

        }

        // 移除事件
        public void UnRegisterEventHandler()
        {
        }

        protected void OnEnable()
        {

        }

        protected void OnDisable()
        {

        }

        protected void OnDestroy()
        {
            UnRegisterButton();
        }

        public void OnAddListener()
        {

        }

        public void OnRemoveListener()
        {

        }

        #endregion


        // 初始化界面
        public void InitView()
        {


        }

        public void SetShowText(string text)
        {
            m_Text.text = text;
        }

        private void CloseAll()
        {
            GameObject.Destroy(gameObject);
        }
    }
}

/*
 * Shows the rules window: the description from DoushenMgr.GetDesc is written during Awake, and
 * either of two close buttons closes the window through DDZUIMgr.
 */
using System;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDoushenRule : UIBaseView
    {
        // components declare 

        //video_panel/desc_txt 
        public Text m_descTxt_Text;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            var __comps__ = this.gameObject.GetComponent<UIRuntimeComponents>();
            __comps__.Reset();
            m_descTxt_Text = __comps__.CurrentObject() as Text;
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
            // ButtonList is null from here on, so AddButtonListener and RemoveButtonListener must
            // not be called after destruction.
            ButtonList = null;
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
            // InitView writes to m_descTxt_Text, so that field must already be set when Awake
            // runs; InitUi fills it only through initView.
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

        // events area

        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {

        }

        public void  InitView () {
            m_descTxt_Text.text = DoushenMgr.Instance.GetDesc();
		}

        // buttons event area
        #region Buttons Event
        private List<MButton> ButtonList = new List<MButton>();

        private enum MButtonEventID
        {
            _closeBtn1 = 1,
            _closeBtn2 = 2,
        }

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;
            // The base handler runs before the HasBeenClicked check, so it also sees clicks this
            // method then ignores.
            base.OnButtonClick(mButton);
            // 按钮在被点击后修改为交互过状态，不可在被点击。
            if (mButton.HasBeenClicked())
                return;
            var _id = mButton.eventID;
            switch (_id)
            {
                // Ids 1 and 2 both close the window; any other id does nothing.
                case (int)MButtonEventID._closeBtn1:
                    this.CloseView();
                    break;
                case (int)MButtonEventID._closeBtn2:
                    this.CloseView();
                    break;
            }
        }
        #endregion // Buttons Event 

        private void CloseView()
        {
            // Closes through the UI manager by type rather than by hiding itself.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDoushenRule>();
        }
    }
}

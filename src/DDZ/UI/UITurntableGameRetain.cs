/*
 * Shows a leave-or-keep-playing window. SetData fills five labels from a
 * TurntableGameRetainPackage and stores the leave, play and close callbacks. Awake registers the
 * buttons held by UIRuntimeComponents so that clicks reach OnButtonClick, which runs the callback
 * for the pressed button and then closes the window through DDZUIMgr. SetData must run before a
 * click for its callback to fire; OnDestroy detaches the buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UITurntableGameRetain : UIAniBaseView
    {
        private List<MButton> ButtonList = new List<MButton>();
        public Text m_btn_leave_text_Text;
        public Text m_btn_play_text_Text;
        public Text m_RewardTotalNumTxt_Text;
        public Text m_leave_text_multi_Text;
        public Text m_leave_text_Text;

        /// <summary>
        /// Callbacks stored by SetData; any of them may be null, in which case the matching button
        /// only closes the window.
        /// </summary>
        private System.Action leaveCallback;
        private System.Action playCallback;
        private System.Action closeCallback;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // Fields bind by successive CurrentObject calls after Reset, so the line order must
            // match the order held by the component.
            UIRuntimeComponents runtimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            m_btn_leave_text_Text = runtimeComponents.CurrentObject() as Text;
            m_btn_play_text_Text = runtimeComponents.CurrentObject() as Text;
            m_RewardTotalNumTxt_Text = runtimeComponents.CurrentObject() as Text;
            m_leave_text_multi_Text = runtimeComponents.CurrentObject() as Text;
            m_leave_text_Text = runtimeComponents.CurrentObject() as Text;
        }

        #region Button方法
        enum MButtonEventID
        {
            btn_close = 1,
            btn_leave = 2,
            btn_play = 3,

        }

        private void RegisterButton()
        {
            UIRuntimeComponents runtimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = runtimeComponents.ButtonList;
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = this.ButtonList[i];
                this.AddButtonListener(btn);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes from this same list, keeping
            // the indices still to visit valid.
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = this.ButtonList[i];
                RemoveButtonListener(btn);
            }

            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }


        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // Skipping buttons already listed, and clearing listeners first, leaves each
                // button with one OnButtonClick handler even after repeated calls.
                if (!this.ButtonList.Contains(mButton))
                {
                    this.ButtonList.Add(mButton);
                }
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
        #endregion

        #region Mono

        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
        }


        protected override void OnDestroy()
        {
            base.OnDestroy();

            UnRegisterButton();
        }

        public override void OnAddListener()
        {

        }

        public override void OnRemoveListener()
        {

        }

        public void InitView()
        {
        }


        #endregion

        /// <summary>
        /// Overwrites any earlier callbacks, so only the most recent SetData call decides what each
        /// button does.
        /// </summary>
        public void SetData(TurntableGameRetainPackage data, Action leave, Action play, Action close)
        {
            m_btn_leave_text_Text.text = data.btnLeaveText;
            m_btn_play_text_Text.text = data.btnPlayText;
            m_RewardTotalNumTxt_Text.text = data.totalNumText;
            m_leave_text_multi_Text.text = data.leaveTextMulti;
            m_leave_text_Text.text = data.leaveText;

            leaveCallback = leave;
            playCallback = play;
            closeCallback = close;
        }


        /// <summary>
        /// A null button returns before the base handler runs; after base.OnButtonClick, a button
        /// that reports HasBeenClicked returns before any callback or close.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;
            base.OnButtonClick(mButton);
            if (mButton.HasBeenClicked())
                return;
            MButtonEventID eventId = (MButtonEventID)mButton.eventID;
            // Ids 1, 2 and 3 run the close, leave and play callbacks; any other id runs none.
            switch (eventId)
            {
                case MButtonEventID.btn_close:
                    closeCallback?.Invoke();
                    break;
                case MButtonEventID.btn_leave:
                    leaveCallback?.Invoke();
                    break;
                case MButtonEventID.btn_play:
                    playCallback?.Invoke();
                    break;
                default:
                    break;
            }
            // Reached for every id that passes the checks, including unknown ones, so the window
            // closes after the callback returns; for example, pressing play runs playCallback and
            // then closes.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITurntableGameRetain>();
        }
    }
}

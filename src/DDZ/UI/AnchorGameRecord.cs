/*
 * The anchor game record screen: it shows a scrolling AnchorGameRecordList, reloads it each time
 * the view is enabled, and handles two buttons. Close resets the saved list scroll position in
 * AnchorGameRecordMgr and opens the lobby. Refresh asks AnchorGameRecordMgr to send a new list
 * request and blocks further refreshes until a timer callback re-enables the button. Buttons are
 * bound in Awake and unbound in OnDestroy, which also passes the refresh timer to
 * Timer.DestroyTimer.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using QFramework;

namespace DDZ.UI
{
    public class AnchorGameRecord : UIAniBaseView
    {
        #region 主动态MButtonEventIDDefine
        /// <summary>
        /// Compared with MButton.eventID in OnButtonClick, so these values must match the IDs set
        /// on the buttons.
        /// </summary>
        enum MButtonEventID
        {
            btnClose = 1,
            btnRefresh = 2,
        }
        #endregion

        private List<MButton> ButtonList = new List<MButton>();
        #region common init

        public Text m_txt_title_Text;
        public AnchorGameRecordList m_lisAnchor_AnchorGameRecordList;
        public GameObject m_notRefresh_GameObject;
        /// <summary>
        /// Set by the refresh button; it stays null until the first refresh and is handed to
        /// Timer.DestroyTimer on destroy.
        /// </summary>
        private TimeEvent timeEvent;

        public override void initView()
        {
            base.initView();
            this.InitUi();
        }

        /// <summary>
        /// Reset comes first, then each CurrentObject call fills the next field, so this order is
        /// tied to the entries stored in UIRuntimeComponents.
        /// </summary>
        public void InitUi()
        {
            var components = gameObject.GetComponent<UIRuntimeComponents>();
            components.Reset();

            this.m_txt_title_Text = components.CurrentObject() as Text;
            this.m_lisAnchor_AnchorGameRecordList = components.CurrentObject() as AnchorGameRecordList;
            this.m_notRefresh_GameObject = components.CurrentObject() as GameObject;
        }

        #endregion

        #region nodeEvent init

        private void RegisterButton()
        {
            var components = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = components.ButtonList;
            // Each button already sits in ButtonList, so AddButtonListener only rebinds its
            // handler.
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Iterating backwards keeps indices valid as RemoveButtonListener removes entries from
            // the list being walked.
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();

            // From here on ButtonList is null, so AddButtonListener and RemoveButtonListener must
            // not be called on this instance after OnDestroy.
            ButtonList = null;
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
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

        #region core node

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
            // Each enable reloads the record list, so what is shown reflects AnchorGameRecordMgr
            // when the view appears.
            SetView();
         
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
            Timer.DestroyTimer(timeEvent, false);
        }

        #endregion

        #region listeners init

        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }

        #endregion

        #region view

        public void InitView()
        {
        }

        public void SetView()
        {
            m_lisAnchor_AnchorGameRecordList.ReloadData();
        }

        #endregion

        #region action

        #endregion

        public override void OnButtonClick(MButton mButton)
        {
            base.OnButtonClick(mButton);
            if (mButton == null)
            {
                return;
            }

            if (mButton.HasBeenClicked()) return;
            if (mButton.eventID == (int) MButtonEventID.btnClose)
            {
                // Zeroing the stored position means the list starts at its default position the
                // next time it is first loaded, because IEReloadData only restores values above 0.
                Singleton<AnchorGameRecordMgr>.Instance.anchorReplayListScrollPos = 0;
                MonoSingleton<LobbyMgr>.Instance.OpenLobbyView();
            }else if (mButton.eventID == (int) MButtonEventID.btnRefresh)
            {
                Singleton<AnchorGameRecordMgr>.Instance.SendAnchorReplayMainListVo();
                // The notRefresh object is shown and the button disabled until the timer fires.
                // For example, clicking refresh calls DelayCallBack(5, ...), and only when that
                // callback runs are the object hidden again and the button made interactable.
                m_notRefresh_GameObject.SetActive(true);
                mButton.interactable = false;
                timeEvent = Timer.DelayCallBack(5, _ =>
                {
                    m_notRefresh_GameObject.SetActive(false);
                    mButton.interactable = true;
                });
            }
        }
    }
}

/*
 * Shows the coin-shortfall variant of the entry-ticket gift window. It reuses the base view's slot
 * filling and purchase flow, then changes visibility, the analytics name, success handling and
 * close behaviour. Awake runs the whole base setup first, then InitDiffView, then a second button
 * registration that points every button at this class's OnButtonClick. Its OnAddListener and
 * OnRemoveListener replace the base versions without calling them, so the base's id-matched
 * success handler is never registered for this window. OnDestroy nulls the manager's gift list
 * through ClearGiftData, so the data serves one window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ;

namespace DDZ.UI
{
    public class UIGiftRuChangKaJinBiBuGou : UIGiftRuChangKaZhuanYun
    {
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        
        public void InitUi()
        {}


        /// <summary>
        /// This hides the base's private RegisterButton, and both run during Awake.
        /// AddButtonListener strips a button's listeners before adding OnButtonClick, so running
        /// both still leaves each button with a single handler.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents ui = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = ui.ButtonList;
            for (int index = ButtonList.Count - 1; index >= 0; index--)
            {
                var mButton = ButtonList[index];
                AddButtonListener(mButton);
            }
        }
        private void UnRegisterButton()
        {
            for (int index = ButtonList.Count - 1; index >= 0; index--)
            {
                var mButton = ButtonList[index];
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
                {
                    ButtonList.Add(mButton);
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
                ButtonList.Remove(mButton);
            }
        }
        #region View
        protected override void Awake()
        {
            base.Awake();

            // This runs after base.Awake, which has already filled the slots in InitView, so these
            // visibility changes override what the base set.
            InitDiffView();
            RegisterButton();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            ClearGiftData();
        }
        #endregion

        #region event

        public override void OnAddListener()
        {
            GARuChangKaShowGift(GAStringBuGou);
            EventCenter.Instance.Register(EventCenter.Event.SKClientMessage_PaySucceedRefresh, BuySucess);
            EventCenter.Instance.Register(EventCenter.Event.RefreshHallUserDataInfo, UpdateUserDataInfo);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventCenter.Event.SKClientMessage_PaySucceedRefresh, BuySucess);
            EventCenter.Instance.Unregister(EventCenter.Event.RefreshHallUserDataInfo, UpdateUserDataInfo);
        }

        private void BuySucess(string proId)
        {
            // Unlike the base handler, proId is not compared here. Any pay-success event closes
            // this window unless the in-game store window is active.
            if (!DDZUIMgr.Instance.GetWindowActive<UIStoreViewInGame>())
            {
                GARuChangKaBuyGiftSuccess(GAStringBuGou);
                DDZUIMgr.Instance.CloseWindow<UIGiftRuChangKaJinBiBuGou>(true);
            }
        }
        #endregion

        #region button

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;
            if (mButton.HasBeenClicked())
                return;
            var clickType = (MButtonEventID)mButton.eventID;
            switch (clickType)
            {
                case MButtonEventID.MButtonLeft:
                    // Both buy buttons go through the base OnClickBuy with this window's analytics
                    // name. With a single bundle, either index buys it.
                    OnClickBuy(0,GAStringBuGou);
                    break;
                case MButtonEventID.MButtonR:
                    OnClickBuy(1,GAStringBuGou);
                    break;
                case MButtonEventID.MButtonClose:
                    // The close button passes the pending guide room to the quick-start popup
                    // manager and then clears it, so it is handed over only once. Unlike the base
                    // close, it does not run the bankrupt or startup-fund follow-up.
                    GuideRoom data = LobbyMgr.Instance.guideRoom;
                    QuickStartResPopupMgr.Instance.GuideRoom(data);
                    LobbyMgr.Instance.guideRoom = null;
                    DDZUIMgr.Instance.CloseWindow<UIGiftRuChangKaJinBiBuGou>(true);
                    break;
                case MButtonEventID.btn_diamond:
                    OnBtnBuyDiamond();
                    break;
            }
        }
        #endregion

        #region data

        public void InitDiffView()
        {
            // A null list, as left by ClearGiftData, skips both adjustments.
            if (RuChangKaMgr.Instance.entryTicketGiftBundle == null)
                return;

            m_bgB_GameObject.SetActiveEx(RuChangKaMgr.Instance.entryTicketGiftBundle.Count == 1);
            
            if (DDZUIMgr.Instance.GetWindowActive<UISecondaryHallView>())
            {
                m_btn_diamond_GameObject.SetActiveEx(false);
            }
        }
        #endregion

    }
}

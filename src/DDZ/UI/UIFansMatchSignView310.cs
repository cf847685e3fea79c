/*
 * Takes a password for an anchor's fans match, compares it with anchorInfo.secret before sending a
 * signin request, and handles the server's signin reply event. The anchor info arrives through
 * ViewData in InitViewByData and is reused for both the signin and enter requests. On success the
 * window closes, and an enter request may follow depending on the match state. Error -4 shows the
 * same error button as a local mismatch; other errors show the message, refresh the match list and
 * close.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ;
using System;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class UIFansMatchSignView310 : UIAniBaseView
    {
        UISoundButton btnClose;
        InputField password;
        UISoundButton btnSign;
        Image imgCoin;
        Text txtNum;
        UISoundButton btnError;
        Text txtError;

        FansMatchInfo310 anchorInfo;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            var uiRComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiRComponents.Reset();
            btnClose = uiRComponents.CurrentObject() as UISoundButton;
            password = uiRComponents.CurrentObject() as InputField;
            btnSign = uiRComponents.CurrentObject() as UISoundButton;
            imgCoin = uiRComponents.CurrentObject() as Image;
            txtNum = uiRComponents.CurrentObject() as Text;
            btnError = uiRComponents.CurrentObject() as UISoundButton;
            txtError = uiRComponents.CurrentObject() as Text;
        }

        protected override void Awake()
        {
            base.Awake();
            btnClose.AddListener(OnbtnCloseClicked, true, false);
            btnSign.AddListener(OnbtnSignClicked, true);
            btnError.AddListener(OnbtnErrorClicked, true);
            // The error button doubles as the wrong-password notice, so it starts hidden.
            btnError.gameObject.SetActiveEx(false);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        public override void InitViewByData(UIBaseViewData viewData)
        {
            base.InitViewByData(viewData);
            var data = viewData as ViewData;
            anchorInfo = data.anchorInfo;
            SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
        #region event
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_FANSMATCH310_SIGNIN, OnSignin);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_FANSMATCH310_SIGNIN, OnSignin);
        }
        #endregion
        private void SetView()
        {            
        }

        private void OnbtnCloseClicked()
        {
            DDZUIMgr.Instance.CloseWindow<UIFansMatchSignView310>();
        }

        private void OnbtnSignClicked()
        {
            // The password is checked locally first, so a mismatch never reaches the server.
            if (anchorInfo.secret.Equals(password.text))
            {
                MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchSignin(password.text, anchorInfo.roomId, anchorInfo.anchorId, anchorInfo.playMode);
            }
            else
            {
                btnError.gameObject.SetActiveEx(true);
            }
        }

        private void OnbtnErrorClicked()
        {
            // Clicking the notice clears the typed password and hides the notice so the player can
            // retry.
            password.text = null;
            btnError.gameObject.SetActiveEx(false);
        }

        private void OnSignin(object obj)
        {
            var data = obj as FansMatchSignin310;
            if (data.errCode == 0)
            {
                //根据signinResult判断是否进入比赛
                DDZUIMgr.Instance.CloseWindow<UIFansMatchSignView310>();
                // State 1 enters only when fewer than 600 seconds remain, so 599 enters while 600
                // just closes. State 2 always enters, and any other state only closes the window.
                if (data.state == 1 && data.leftSeconds < 600)
                {
                    MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchEnter(anchorInfo.roomId, anchorInfo.anchorId);
                }
                else if (data.state == 2)
                {
                    MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchEnter(anchorInfo.roomId, anchorInfo.anchorId);
                }
            }
            else
            {
                // Error -4 keeps the window open with the error notice, like a local mismatch. All
                // other errors close it after requesting a fresh match list.
                if (data.errCode == -4)
                {
                    btnError.gameObject.SetActiveEx(true);
                }
                else
                {
                    GameCommon.ShowTips(data.errMsg);
                    MonoSingleton<FansMatchManager310>.Instance.SendMsgFansMatchList();
                    DDZUIMgr.Instance.CloseWindow<UIFansMatchSignView310>();
                }
            }
        }

        public class ViewData : UIBaseViewData
        {
            public FansMatchInfo310 anchorInfo;
            public override void ClearData()
            {
            }
        }
    }
}

/*
 * A help window that shows the subscription notice and opens related pages. Buttons are hooked in
 * OnEnable and unhooked in OnDisable, working on a copy of UIRuntimeComponents.ButtonList.
 * OnButtonClick first calls the base handler, then either closes the window or opens one of three
 * pages through NativeInterface: subscription management, the member agreement or the auto-renewal
 * agreement. InitView, called from Awake, fills the notice text once.
 */
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using GamePlugin;

namespace DDZ.UI
{
    public class UISubscribeHelp : UIAniBaseView 
    {
        /// <summary>
        /// These numbers must equal each button's eventID; ids without a case are ignored.
        /// </summary>
        private enum MButtonEventID
        {
            btnClose = 1,
            btnManager = 2,
            btnProtocol = 3,
            btn_vip_protocol = 4,
        }

        public Text m_text_Text;
        private const string managerUrl = "itms-apps://apps.apple.com/account/subscriptions";
        private const string protocolUrl = "https://agreements.example/agreement/app/member.html";
        private const string appleUrl = "https://agreements.example/agreement/app/automaticRenewal.html";

        #region 代码工具生成
        public override void initView()
        {
            base.initView ();
            InitUi ();
        }
        public void InitUi()
        {
            UIRuntimeComponents UIRC = this.gameObject.GetComponent<UIRuntimeComponents>();
            UIRC.Reset ();
            m_text_Text = UIRC.CurrentObject() as Text;
        }
        #endregion

        #region 事件绑定和解绑
        private List<MButton> ButtonList = new List<MButton>();
        private void RegisterButton()
        {
            UIRuntimeComponents UIRC = this.gameObject.GetComponent<UIRuntimeComponents>();
            // Copying the list lets UnRegisterButton clear and null its own list while
            // UIRuntimeComponents.ButtonList stays intact, so the next OnEnable can rebuild from
            // it.
            ButtonList = new List<MButton>(UIRC.ButtonList);
            for (int index = ButtonList.Count - 1; index >= 0; --index)
            {
                MButton MBtn = ButtonList[index];
                AddButtonListener(MBtn);
            }
        }
        /// <summary>
        /// The walk goes backward because RemoveButtonListener removes from this same list.
        /// Afterwards ButtonList stays null until RegisterButton runs, so the add and remove
        /// helpers work only while the window is enabled.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int index = ButtonList.Count - 1; index >= 0; --index)
            {
                MButton MBtn = ButtonList[index];
                RemoveButtonListener(MBtn);
            }
            ButtonList.Clear ();
            ButtonList.TrimExcess ();
            ButtonList = null;
        }

        /// <summary>
        /// Clearing first leaves OnButtonClick as each button's only handler.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (ButtonList.Contains(mButton) == false)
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
        /// <summary>
        /// 按钮响应函数
        /// </summary>
        /// <param name="mButton"></param>
        public override void OnButtonClick(MButton mButton)
        {
            // The base handler runs for every click, before the null and repeat checks below.
            base.OnButtonClick(mButton);
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked () == true)
            {
                return;
            }
            int eventID = mButton.eventID;
            switch ((MButtonEventID)eventID)
            {
                case MButtonEventID.btnClose:
                    {
                        GameCommon.ColorDebug("dev say 月卡", null);
                        DDZUIMgr.Instance.CloseWindow<UISubscribeHelp>();
                    }
                    break;
                case MButtonEventID.btnManager:
                    {
                        GameCommon.ColorDebug("dev say 年卡", null);
                        // This opens the platform's subscription-management page rather than a web
                        // agreement.
                        NativeInterface.Instance.OpenUrl(managerUrl);
                    }
                    break;
                case MButtonEventID.btnProtocol:
                    {
                        GameCommon.ColorDebug("dev say 帮助", null);
                        NativeInterface.Instance.OpenUrl(protocolUrl);
                    }
                    break;
                case MButtonEventID.btn_vip_protocol:
                    {
                        GameCommon.ColorDebug("dev say 苹果协议", null);
                        NativeInterface.Instance.OpenUrl(appleUrl);
                    }
                    break;
            }
        }
        #endregion

        #region UI事件响应函数
        protected override void Awake()
        {
            base.Awake();
            InitView();
        }

        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {
        }

        /// <summary>
        /// Buttons are rewired each time the window is shown, matching the unhooking in OnDisable.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterButton();
            RegisterEventHandler();
            SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterButton ();
            UnRegisterEventHandler();
        }

        public override void OnAddListener ()
        {
        }

        public override void OnRemoveListener ()
        {
        }

        #endregion

        #region 事件响应处理函数
        public void InitView()
        {
            string str = "会员须知：\n1.连续包月用户每隔1个月可以获得9000钻石和900万金币，每天再可领取1000钻石和100万金币。\n2.包月会员有效期为30天。\n自动续费说明：\n1.付款：“连续包月”是自动续费订阅，确认购买后，会从您的苹果iTunes账户扣费。\n2.续费：苹果iTunes账户会在订阅到期前24小时扣费，扣费后会员有效期自动延长1个月。\n3.取消续订：请在订阅到期前至少24小时，手动在Apple ID账户设置中关闭自动续费。";
            // Text wraps lines at ordinary spaces, so U+00A0 keeps those positions from becoming
            // break points.
            m_text_Text.text = str.Replace(" ", "\x00A0"); //空格换成不换行空格
        }

        public void SetView()
        {
        }
        #endregion
    }
}

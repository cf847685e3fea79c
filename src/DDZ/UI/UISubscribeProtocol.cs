/*
 * A confirmation dialog shown before subscribing. Buttons are hooked once, from InitView in Awake,
 * using UIRuntimeComponents.ButtonList directly. Agree buys products[0] of storeIOSSubInfo as an
 * XYSub purchase when product data exists, closes the dialog and sends EVT_UPDATE_PROTOCOL, which
 * UISubscribe uses to tick its agreement check mark. Cancel only closes the dialog, and the two
 * agreement buttons open their pages through NativeInterface.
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
    public class UISubscribeProtocol : UIAniBaseView 
    {
        /// <summary>
        /// The numbering differs from UISubscribe's enum; each value must match the eventID set on
        /// this dialog's own buttons.
        /// </summary>
        private enum MButtonEventID
        {
            /// <summary> 会员协议 </summary>
            btn_vip_protocol = 1,
            /// <summary> 自动续费协议 </summary>
            btn_cost_protocol = 2,
            /// <summary> 取消 </summary>
            btn_cancle = 3,
            /// <summary> 同意 </summary>
            btn_agree = 4,
        }

        private const string appleUrl = "https://agreements.example/agreement/app/automaticRenewal.html";
        private const string protocolUrl = "https://agreements.example/agreement/app/member.html";

        #region 代码工具生成
        public override void initView()
        {
            base.initView ();
            InitUi ();
        }
        /// <summary>
        /// No fields are bound here, since this dialog reads no controls.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents UIRC = this.gameObject.GetComponent<UIRuntimeComponents>();
            UIRC.Reset ();
        }
        #endregion

        #region 事件绑定和解绑
        private List<MButton> ButtonList = new List<MButton>();
        private void RegisterButton()
        {
            UIRuntimeComponents UIRC = this.gameObject.GetComponent<UIRuntimeComponents>();
            // The component's list is used itself, not a copy, so AddButtonListener's Contains
            // check finds each button already present and only replaces its listeners.
            ButtonList = UIRC.ButtonList;
            for (int index = ButtonList.Count - 1; index >= 0; --index)
            {
                MButton MBtn = ButtonList[index];
                AddButtonListener(MBtn);
            }
        }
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

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (ButtonList.Contains(mButton) == false)
                {
                    ButtonList.Add(mButton);
                }
                // Clearing first leaves OnButtonClick as each button's only handler.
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
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked ())
            {
                return;
            }

            int eventID = mButton.eventID;
            switch ((MButtonEventID)eventID)
            {
                //取消
                case MButtonEventID.btn_cancle:
                    {
                        DDZUIMgr.Instance.CloseWindow<UISubscribeProtocol>();
                    }
                    break;
                //同意
                case MButtonEventID.btn_agree:
                    {
                        // The purchase is attempted only when store data and its products list
                        // exist. The dialog still closes and the event is still sent otherwise;
                        // for example, with storeIOSSubInfo null, UISubscribe's check mark is
                        // still turned on.
                        var subInfo = StoreMgr.Instance.storeIOSSubInfo;
                        if (subInfo != null && subInfo.products != null)
                        {
                            var product = subInfo.products[0];
                            StoreMgr.Instance.BuyProduct(product.buy_type, product.id, product.price, product.name, "1", "", SKProductType.XYSub);
                        }
                        DDZUIMgr.Instance.CloseWindow<UISubscribeProtocol>();
                        // The dialog closes before the event is sent. UISubscribe listens only
                        // while enabled, so its check mark changes only if that panel is active.
                        EventCenter.Instance.SendEvent(Singleton.EventID.EVT_UPDATE_PROTOCOL);
                    }
                    break;
                //会员服务协议
                case MButtonEventID.btn_vip_protocol:
                    {
                        GameCommon.ColorDebug("dev say 会员服务协议", null);
                        NativeInterface.Instance.OpenUrl(protocolUrl);
                    }
                    break;
                //自动付费协议
                case MButtonEventID.btn_cost_protocol:
                    {
                        GameCommon.ColorDebug("dev say 自动付费协议", null);
                        NativeInterface.Instance.OpenUrl(appleUrl);
                    }
                    break;
            }
        }
        #endregion

        #region UI事件响应函数
        /// <summary>
        /// InitView runs only here, so the buttons are wired once for the dialog's lifetime and
        /// OnEnable does not rewire them.
        /// </summary>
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

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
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
            RegisterButton();
        }

        public void SetView()
        {
        }
        #endregion
    }
}

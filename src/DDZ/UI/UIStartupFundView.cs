/*
 * Shows a startup-fund popup built from the shared Info held by StartupFundMgr. Awake hides the
 * loading screen, runs the base setup, fills the texts and VIP icon through InitView, then sends
 * every button in the UIRuntimeComponents list to OnButtonClick; OnDestroy detaches them again.
 * The image, OK and close buttons each close the window and open a reward popup with Info.rewards,
 * and the OK and close buttons also send a tracking event. The widget fields are bound separately
 * in initView through InitUi.
 */
using System;
using System.Collections.Generic;
using DDZ;
using DDZ.UI;

namespace DDZ.UI
{
	public class UIStartupFundView : UIAniBaseView
    {
        /// <summary>
        /// Values are compared with MButton.eventID: Image is 1, so btn_ok is 2 and btn_close is 3.
        /// </summary>
        private enum MButtonEventID
        {
            Image = 1,
            btn_ok,
            btn_close
        }

        public UnityEngine.UI.Text m_TextTip_Text;
        public UnityEngine.UI.Text m_coinText_Text;
        public UnityEngine.UI.Image m_Image;
        public UnityEngine.UI.Text m_TextVIP_Text;
        public UnityEngine.GameObject m_VIPGObj_GameObject;
        public UnityEngine.GameObject m_ImageSurprise_GameObject;
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents mUIRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();

            mUIRuntimeComponents.Reset();

            // Each field takes the result of its own CurrentObject call made after Reset, so the
            // order of these lines matters; an as-cast gives null rather than throwing when the
            // object has another type.
            this.m_TextTip_Text = mUIRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
            this.m_coinText_Text = mUIRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
            this.m_Image = mUIRuntimeComponents.CurrentObject() as UnityEngine.UI.Image;
            this.m_TextVIP_Text = mUIRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
            this.m_VIPGObj_GameObject = mUIRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
            this.m_ImageSurprise_GameObject = mUIRuntimeComponents.CurrentObject() as UnityEngine.GameObject;
           
        }
        #region 基本设置
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// 获取按钮组件，并赋值事件侦听接口
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents mUIRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            // The component's own list replaces the local one, so later Add and Remove calls
            // change that shared list.
            ButtonList = mUIRuntimeComponents.ButtonList;

            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];

                this.AddButtonListener(mButton);

            }
        }

        private void UnRegisterButton()
        {
            // The loop runs backwards because RemoveButtonListener removes the current entry, and
            // a forward loop would skip the entry after each removal.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];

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
                // Clearing listeners before adding means that repeated registration leaves a
                // single OnButtonClick handler.
                mButton.RemoveAllListeners();
                mButton.AddListener(this.OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // This clears every click listener on the button, not only the one this view
                // added.
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        protected override void Awake()
        {
            // The loading screen is closed before the base Awake and view setup run.
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            base.Awake();

            this.InitView();

            this.RegisterButton();
        }

        public void RegisterEventHandler()
        {
         
        }

        public void UnRegisterEventHandler()
        {
           
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            this.UnRegisterButton();

        }
        #endregion

        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        public void InitView()
        {
            StartupFundResult info  = MonoSingleton<StartupFundMgr>.Instance.Info;
            // When isExtra is 1, only the surprise image shows; for any other value, only the VIP
            // block shows.
            this.m_VIPGObj_GameObject.SetActiveEx(info.data.isExtra != 1);
            this.m_ImageSurprise_GameObject.SetActiveEx(info.data.isExtra == 1);
            // The amount is shown in units of ten thousand, for example 15000 × 0.0001 gives
            // "1.5万".
            this.m_coinText_Text.text = string.Format("{0}万", info.data.amount * 0.0001);
            // In the extra case the tip, VIP text and icon are not set here.
            if (info.data.isExtra != 1)
            {
                // The current/total counts and the privilege count are shown in red rich text.
                this.m_TextTip_Text.text = string.Format("第<color=red>{0}/{1}</color>次（含特权<color=red>{2}</color>次）", info.data.currentCount, info.data.totalCount, info.data.vipCount);
                this.m_TextVIP_Text.text = string.Format("特权<color=#F9FF49>{0}</color>膨胀<color=#F9FF49>{1}</color>倍", MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel, info.data.bonusMulti);
                // The icon path comes from the privilege level, so level 3 loads vip_icon_3.png.
                GameCommon.LoadImage(m_Image, string.Format("UI/Atlas/vip/vip_icon_{0}.png", MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel), ImageSizeType.None, null, false);
            }
        }

        /// <summary>
        /// 按钮点击
        /// </summary>
        /// <param name="mButton"></param>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            // A button that reports it has already been clicked is ignored, so no close or
            // tracking happens again.
            if (mButton.HasBeenClicked())
            {
                return;
            }
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.Image:
                    CloseSelf();
                    break;
                case (int)MButtonEventID.btn_ok:
                    {
                        CloseSelf();
                        // The arguments mark the card and the action, which separates this OK
                        // event from the close event below.
                        string[] args = new string[] { "card1", "click_award" };
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "startupfund_popwd", args);
                    }
                    break;
                case (int)MButtonEventID.btn_close:
                    {
                        CloseSelf();
                        string[] args = new string[] { "card1", "click_close" };
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "startupfund_popwd", args);
                    }
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// 关闭UI
        /// </summary>
        private void CloseSelf()
        {
            // The window closes first, and then the reward popup opens with the fund rewards and a
            // "确定" confirm label.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStartupFundView>();
            UIRewardPopupsMgr.Instance.OpenWindowNormal(MonoSingleton<StartupFundMgr>.Instance.Info.rewards, null, "确定");
        }
    }
}

/*
 * Shows a result popup with one chip amount taken from SiXiangZhuanPanMgr and closes itself when
 * its confirm button is pressed. On Awake the amount is written into m_coinCount_Text, then the
 * buttons supplied by UIRuntimeComponents get OnButtonClick as their listener. On destroy it may
 * raise the close event for the main wheel view, then drops its button listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Coffee.UIEffects;
using System.Globalization;

namespace DDZ.UI
{
    public class DDZ_SIXiangZhuanPan_dajiangUI_01 : UIBaseView
    {
        private enum MButtonEventID
        {
            ui_btn_ok = 1, //"确定",
        }

        #region UI

        public Text m_coinCount_Text;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// Reset is called before CurrentObject, and the result is cast with as, so an entry of
        /// another type leaves m_coinCount_Text null.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents mRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            mRuntimeComponents.Reset();

            m_coinCount_Text = mRuntimeComponents.CurrentObject() as Text;
        }

        /// <summary>
        /// ButtonList is replaced by the component's list, so AddButtonListener finds each button
        /// already present and only rewires its listener.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents mRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = mRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// The loop runs backwards because RemoveButtonListener deletes from ButtonList while it
        /// runs; going forwards would skip every other button.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        List<MButton> ButtonList = new List<MButton>(); 
        public void AddButtonListener(MButton mButton)
        {
            if ((mButton != null))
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
            if ((mButton != null))
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        #endregion
        

        /// <summary>
        /// InitView reads m_coinCount_Text and DrawData, so the field must already be set (from the
        /// scene or an earlier initView) and DrawData must be non-null when Awake runs.
        /// </summary>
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
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        /// <summary>
        /// The close event is sent only when a draw exists and its method equals sendTypeSingle;
        /// button listeners are detached after base.OnDestroy.
        /// </summary>
        protected override void OnDestroy()
        {
            if (Singleton<SiXiangZhuanPanMgr>.Instance.DrawData != null && Singleton<SiXiangZhuanPanMgr>.Instance.DrawData.method.Equals(SiXiangZhuanPanMgr.sendTypeSingle))
            {
                EventCenter.Instance.SendEvent(GameEventId.EventCloseSiXiangZhuanpanMainClick);
            }
            base.OnDestroy();
            UnRegisterButton();
        }

        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }

        /// <summary>
        /// Indexes bottomChips by DrawData.pointPos, which must lie within that collection; N0 adds
        /// group separators and no decimals, e.g. 1234567 becomes 1,234,567 under an en-US culture.
        /// </summary>
        public void InitView()
        {
            m_coinCount_Text.text = Singleton<SiXiangZhuanPanMgr>.Instance.MainData.plateInfo.bottomChips[Singleton<SiXiangZhuanPanMgr>.Instance.DrawData.pointPos].ToString("N0", CultureInfo.CurrentCulture);
        }

        public void SetView()
        {
            
        }

        /// <summary>
        /// Null buttons and repeated clicks are ignored; the confirm ID closes this window through
        /// DDZUIMgr, and other IDs do nothing.
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            // 重复点击
            if (mButton.HasBeenClicked())
            {
                return;
            }
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.ui_btn_ok:
                {
                     MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZ_SIXiangZhuanPan_dajiangUI_01>(true, null);
                }
                    break;
              
            }
        }
    }
}

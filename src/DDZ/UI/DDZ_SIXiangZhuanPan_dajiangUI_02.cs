/*
 * Shows a result popup with the draw's formulaChips amount from SiXiangZhuanPanMgr and closes
 * itself on confirm. Awake writes the amount and attaches OnButtonClick to the buttons listed by
 * UIRuntimeComponents. Destruction can notify the main wheel view to close, then releases the
 * buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Coffee.UIEffects;
using System.Globalization;

namespace DDZ.UI
{
    public class DDZ_SIXiangZhuanPan_dajiangUI_02 : UIBaseView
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
        /// CurrentObject is read once after Reset; if that entry is not a Text, the as cast leaves
        /// the field null.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents mRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            mRuntimeComponents.Reset();

            m_coinCount_Text = mRuntimeComponents.CurrentObject() as Text;
        }

        /// <summary>
        /// Takes the component's list as ButtonList, so AddButtonListener sees every button as
        /// already present and only resets its listener.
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
        /// Removal happens inside the loop, so it runs from the end to keep the remaining indices
        /// valid; the list is then emptied and trimmed.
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
        /// InitView runs before RegisterButton and needs m_coinCount_Text set and DrawData non-null
        /// at that point.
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
        /// The close event fires only when DrawData exists and its method equals sendTypeSingle;
        /// listeners are removed after base.OnDestroy runs.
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
        /// Formats formulaChips with N0, giving grouped digits and no decimals in the current
        /// culture, e.g. 5000 becomes 5,000 under en-US.
        /// </summary>
        public void InitView()
        {
            m_coinCount_Text.text = Singleton<SiXiangZhuanPanMgr>.Instance.DrawData.formulaChips.ToString("N0", CultureInfo.CurrentCulture);
        }

        public void SetView()
        {
            
        }

        /// <summary>
        /// Ignores null buttons and repeat clicks; the confirm ID closes this window, and any other
        /// ID falls through the switch.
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
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZ_SIXiangZhuanPan_dajiangUI_02>(true, null);
                    }
                    break;
            }
        }
    }
}

/*
 * A window that shows the Dragon Palace rules as a list of remote images. InitView splits the rule
 * URL string from DragonPalaceMgr and adds one image row for each usable entry. Both close buttons
 * close the window through DDZUIMgr. Awake attaches the button listeners and OnDestroy removes
 * them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;


namespace DDZ.UI
{
    public class UIDragonPalaceRule : UIAniBaseView
    {
        public RectTransform m_itemContent_RectTransform;// m_itemContent_RectTransform
        public GameObject m_itemDesc_GameObject; //m_itemDesc_GameObject


        /// <summary>
        /// initView runs the base setup, then binds the fields through InitUi.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // Fields are taken in a fixed sequence after Reset, so this order must match how the
            // component list was set up.
            UIRuntimeComponents uiComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            UIRuntimeComponents uiComponents1 = uiComponents;
            uiComponents1.Reset();
            m_itemContent_RectTransform = uiComponents1.CurrentObject() as RectTransform;
            m_itemDesc_GameObject = uiComponents1.CurrentObject() as GameObject;
        }

        private enum MButtonEventID
        {
            /// <summary>
            /// OnButtonClick compares these values against MButton.eventID.
            /// </summary>
            _closeBtn1 = 1,
            _closeBtn2 = 2,
        }

        List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// 注册按钮
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents uiComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uiComponents.ButtonList;
            // AddButtonListener does not add a button already in the list, so this loop only
            // attaches the click handler.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // The loop walks backwards because RemoveButtonListener removes from this same list,
            // which keeps lower indexes valid.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
            ButtonList = null;
        }

        /// <summary>
        /// 添加按钮监听器
        /// </summary>
        /// <param name="mButton"></param>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Clearing first leaves exactly one OnButtonClick listener per button.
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


        protected override void Awake()
        {
            base.Awake();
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

        public void RegisterEventHandler()
        {
            
        }

        public void UnRegisterEventHandler()
        {
            
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        public void InitView()
        {
            // The rule string is split on commas with no trimming. An entry becomes a row only if
            // it starts with "http", so "https" entries pass, while entries without a scheme or
            // with a space after the comma are skipped. Three entries with one lacking a scheme
            // give two rows.
            var urls = Singleton<DragonPalaceMgr>.Instance.GetRuleURL().Split(',');
            foreach (var url in urls)
            {
                if (url.StartsWith("http"))
                {
                    // This Instantiate overload places the copy directly under the content rect
                    // and keeps the template's local layout.
                    var itemGo = GameObject.Instantiate(m_itemDesc_GameObject,m_itemContent_RectTransform);
                    var image = itemGo.GetComponent<URLRawImage>();
                    image.ImgUrl = url;
                }
            }
        }

        /// <summary>
        /// 按钮点击回调
        /// </summary>
        /// <param name="mButton"></param>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            // The base handler runs before the HasBeenClicked guard, so it still sees clicks that
            // this method then drops.
            base.OnButtonClick(mButton);

            if (mButton.HasBeenClicked())
            {
                return;
            }

            var eventID = (MButtonEventID)mButton.eventID;
            switch (eventID)
            {
                case MButtonEventID._closeBtn1:
                    {
                        CloseView();
                        break;
                    }
                case MButtonEventID._closeBtn2:
                    {
                        CloseView();
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        private void CloseView()
        {
            // The window is closed by type through DDZUIMgr.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDragonPalaceRule>();
        }
    }
}

/*
 * Shows a notice about a play-mode rule update, built from the DiscountStoreMgr.GameRuleUpDateData
 * record. initView binds the component references through InitUi. Awake fills the layout with
 * InitView and hooks every button from UIRuntimeComponents into OnButtonClick, while OnDestroy
 * clears the shared record and unhooks the buttons. InitView uses a compact text-only layout when
 * the record has no picture URL and a larger layout with a remote image otherwise; it closes the
 * window at once when there is no record. The mask, close and OK buttons all close the window.
 */
using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIPlayModeUpdateTip : UIBaseView
    {
        public RectTransform m_bg_RectTransform;
        public RectTransform m_Button_OK_RectTransform;
        /// <summary>
        /// The values are matched against each MButton's eventID in OnButtonClick.
        /// </summary>
        private enum MButtonEventID
        {
            MaskBtn = 1,
            btn_close = 2,
            Button_OK = 3,
        }
        public MButton m_Button_OK_MButton;
        public GameObject m_ScrollView_small_GameObject;
        public GameObject m_ScrollView_big_GameObject;
        public RectTransform m_Content_small_RectTransform;
        public Text m_desc_small_Text;
        public URLRawImage m_ruleImg_small_URLRawImage;
        public RectTransform m_Content_big_RectTransform;
        public Text m_desc_big_Text;
        public URLRawImage m_ruleImg_big_URLRawImage;
        public Text m_topTitle_Text;
        public MButton m_MaskBtn_MButton;
        private List<MButton> ButtonList = new List<MButton>();
        public override void initView()
        {
            base.initView();
            InitUi();
        }


        public void InitUi()
        {
            // After Reset, successive CurrentObject calls are assigned to different fields, so the
            // order of these lines is tied to the order the objects are stored on
            // UIRuntimeComponents. Reordering them would bind the wrong objects.
            UIRuntimeComponents mUIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            mUIRuntimeComponents.Reset();

            m_bg_RectTransform = mUIRuntimeComponents.CurrentObject() as RectTransform;         // 对象：bg
            m_Button_OK_RectTransform = mUIRuntimeComponents.CurrentObject() as RectTransform;         // 对象：Button_OK
            m_Button_OK_MButton = mUIRuntimeComponents.CurrentObject() as MButton;         // 按钮：Button_OK
            m_ScrollView_small_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;         // 对象：ScrollView_small
            m_ScrollView_big_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;         // 对象：ScrollView_big
            m_Content_small_RectTransform = mUIRuntimeComponents.CurrentObject() as RectTransform;         // 对象：Content_small
            m_desc_small_Text = mUIRuntimeComponents.CurrentObject() as Text;         // 对象：desc_small
            m_ruleImg_small_URLRawImage = mUIRuntimeComponents.CurrentObject() as URLRawImage;         // 对象：ruleImg_small
            m_Content_big_RectTransform = mUIRuntimeComponents.CurrentObject() as RectTransform;         // 对象：Content_big
            m_desc_big_Text = mUIRuntimeComponents.CurrentObject() as Text;         // 对象：desc_big
            m_ruleImg_big_URLRawImage = mUIRuntimeComponents.CurrentObject() as URLRawImage;         // 对象：ruleImg_big
            m_topTitle_Text = mUIRuntimeComponents.CurrentObject() as Text;         // 对象：topTitle
            m_MaskBtn_MButton = mUIRuntimeComponents.CurrentObject() as MButton;        // 按钮：MaskBtn

        }

        /// <summary>
        /// Takes the button list from UIRuntimeComponents and routes every button to OnButtonClick.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents mUIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = mUIRuntimeComponents.ButtonList;
            // Iterates backwards so that removing entries from the list during the loop does not
            // skip any.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Iterates backwards because RemoveButtonListener removes each button from this same
            // list.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        /// <param name="mButton"></param>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                    ButtonList.Add(mButton);
                // Existing listeners are cleared first, so calling this twice for one button still
                // leaves a single OnButtonClick.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// 注销事件
        /// </summary>
        /// <param name="mButton"></param>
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
            // Fills the layout from the shared record as soon as the window wakes.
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

        protected override void OnDestroy()
        {
            // The record is cleared before teardown, so a later opening without fresh data closes
            // itself in InitView.
            Singleton<DiscountStoreMgr>.Instance.GameRuleUpDateData = null;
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
            GameRuleUpDateInfo GameRuleUpDateInfo = Singleton<DiscountStoreMgr>.Instance.GameRuleUpDateData;
            // With no record, the window closes straight away and none of the layout below is
            // touched.
            if (Singleton<DiscountStoreMgr>.Instance.GameRuleUpDateData == null)
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPlayModeUpdateTip>(true);
                return;
            }
            // An empty or null picture URL selects the compact layout: background 668×356 and the
            // OK button at y -140. The image layout uses 828×526 and -220.
            if (string.IsNullOrEmpty(GameRuleUpDateInfo.picUrl))
            {
                GameObjectEx.SetActiveEx(m_ScrollView_big_GameObject, false);
                m_bg_RectTransform.sizeDelta = new Vector2(668, 356);
                m_Button_OK_RectTransform.anchoredPosition = new Vector2(0, -140);
                m_topTitle_Text.text = GameRuleUpDateInfo.title;
                m_desc_small_Text.text = GameRuleUpDateInfo.text;
                // The layout is rebuilt right after setting the text, so the content size reflects
                // the new description before the scroll view is shown.
                LayoutRebuilder.ForceRebuildLayoutImmediate(m_Content_small_RectTransform);
                GameObjectEx.SetActiveEx(m_bg_RectTransform.gameObject, true);
                GameObjectEx.SetActiveEx(m_Button_OK_RectTransform.gameObject, true);
                GameObjectEx.SetActiveEx(m_ScrollView_small_GameObject, true);
            }
            else
            {
                GameObjectEx.SetActiveEx(m_ScrollView_small_GameObject, false);
                m_bg_RectTransform.sizeDelta = new Vector2(828, 526);
                m_Button_OK_RectTransform.anchoredPosition = new Vector2(0, -220);
                m_topTitle_Text.text = GameRuleUpDateInfo.title;
                m_desc_big_Text.text = GameRuleUpDateInfo.text;
                GameObjectEx.SetActiveEx(m_ruleImg_big_URLRawImage.gameObject, true);
                m_ruleImg_big_URLRawImage.ImgUrl = GameRuleUpDateInfo.picUrl;
                // The image is sized natively, so its final size is only known after the URL
                // loads. The content rebuild is therefore attached to the image's fishCallBack
                // instead of being run now.
                m_ruleImg_big_URLRawImage.imgSizeType = ImageSizeType.NativeSize;
                m_ruleImg_big_URLRawImage.fishCallBack = () =>
                {
                    LayoutRebuilder.ForceRebuildLayoutImmediate(m_Content_big_RectTransform);
                };
                GameObjectEx.SetActiveEx(m_bg_RectTransform.gameObject, true);
                GameObjectEx.SetActiveEx(m_Button_OK_RectTransform.gameObject, true);
                GameObjectEx.SetActiveEx(m_ScrollView_big_GameObject, true);
            }

        }

        public void SetView()
        {
           
        }


        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            // Returns if HasBeenClicked reports that this click was already handled.
            if (mButton.HasBeenClicked())
            {
                return;
            }
            MButtonEventID mButtonEventID = (MButtonEventID)mButton.eventID;
            // Every known ID closes the window; any other eventID is ignored.
            switch (mButtonEventID)
            {
                case MButtonEventID.btn_close:
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPlayModeUpdateTip>(true);
                    }
                    break;
                 case MButtonEventID.Button_OK:
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPlayModeUpdateTip>(true);
                    }
                    break;
                case MButtonEventID.MaskBtn:
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPlayModeUpdateTip>(true);
                    }
                    break;
            }

        }
    }
}

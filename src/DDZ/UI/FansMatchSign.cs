/*
 * Shows a sign-up dialog for a fans match. The title comes from the FansMatchSignData passed to
 * InitViewByData, and the player types text into an input field. The sign button sends that text,
 * with the room and anchor ids, through FansMatchManager. Awake clears the input and hooks each
 * button in the runtime component list to OnButtonClick, which dispatches on the button's eventID;
 * OnDestroy unhooks them. InitViewByData must run before the sign button is pressed, because the
 * click reads _viewData.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class FansMatchSign : UIAniBaseView
    {

        #region UI组件
        public Text m_topTitle_Text = null;
        public InputField m_InputField = null;
        #endregion

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        FansMatchSignData _viewData;
        /// <summary>
        /// Fields are filled by successive CurrentObject calls after Reset, so their order here has
        /// to match how the components are listed on UIRuntimeComponents; an entry of another type
        /// becomes null through the as cast.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();

            m_topTitle_Text = uiRuntimeComponents.CurrentObject() as Text;

            m_InputField = uiRuntimeComponents.CurrentObject() as InputField;
        }

        #region 按钮相关
        List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Values are compared with the eventID carried by each MButton; an id not listed here
        /// falls through OnButtonClick and does nothing.
        /// </summary>
        enum MButtonEventID
        {
            btn_close = 1,
            _signBtn = 2,
        }

        private void RegisterButton()
        {
            UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();

            ButtonList = uiRuntimeComponents.ButtonList;

            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];

                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes the current entry from
            // ButtonList; a forward walk would skip the element that slides into the freed slot.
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
                // Clearing first means a second call on the same button still leaves exactly one
                // OnButtonClick handler.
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
        #endregion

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
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }


        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }

        #region 功能回调
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            // When HasBeenClicked reports true the click stops here, before any message is sent or
            // the window is closed.
            if (mButton.HasBeenClicked())
            {
                return;
            }

            int eventID = mButton.eventID;
            switch (eventID)
            {
                case (int)MButtonEventID._signBtn:
                    {
                        // The input text is sent exactly as typed, including an empty string if
                        // nothing was entered.
                        MonoSingleton<FansMatchManager>.Instance.SendMsgSign(_viewData.roomId,_viewData.anchorId,m_InputField.text);
                        break;
                    }
                case (int)MButtonEventID.btn_close:
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<FansMatchSign>();
                        break;
                    }
            }
        }

        public override void InitViewByData(UIBaseViewData viewData)
        {
            base.InitViewByData(viewData);
            // The cast throws InvalidCastException if the caller passes any other UIBaseViewData
            // subtype.
            _viewData = (FansMatchSignData)viewData;
            SetView();
        }

        #endregion

        #region public
        public void InitView()
        {
            m_InputField.text = "";
        }

        public void SetView()
        {
            m_topTitle_Text.text = _viewData.title;
        }


        #endregion

    }
}

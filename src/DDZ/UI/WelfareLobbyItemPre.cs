/*
 * Binds a scroller cell's URL image, sound button and two state objects from its
 * UIRuntimeComponents in Awake, and routes the button's clicks to OpenView. SetDate resets the
 * cell to an empty image URL with both state objects shown.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class WelfareLobbyItemPre : EnhancedScrollerCellView
    {
        #region Members

        public URLRawImage m_imgURL;
        public UISoundButton m_imgUISoundButton;
        public GameObject m_canGetObj;
        public GameObject m_notGetObj;

        #endregion

        #region Parameter

        private bool isInit = false;

        #endregion

        #region Init

        public void InitUi()
        {
            UIRuntimeComponents uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // Reset starts the sequence again, so the four fields must be read in the order the
            // component stores them.
            uiRuntimeComponents.Reset();
            m_imgURL = uiRuntimeComponents.CurrentObject() as URLRawImage;
            m_imgUISoundButton = uiRuntimeComponents.CurrentObject() as UISoundButton;
            m_canGetObj = uiRuntimeComponents.CurrentObject() as GameObject;
            m_notGetObj = uiRuntimeComponents.CurrentObject() as GameObject;
        }

        #endregion

        #region Unity Functions

        /// <summary>
        /// Awake is called when the script instance is being loaded.
        /// </summary>
        public void Awake()
        {
            InitUi();
            RegisterButtonsEvent();
        }

        /// <summary>
        /// This function is called when the MonoBehaviour will be destroyed.
        /// <summary>
        public void OnDestroy()
        {
            UnRegisterButtonsEvent();
        }

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }

        #endregion

        #region Event

        #endregion


        #region Button

        private void RegisterButtonsEvent()
        {
            // Removing listeners first keeps a repeated registration from calling OpenView more
            // than once per click.
            m_imgUISoundButton.RemoveAllListeners();
            m_imgUISoundButton.AddListener(() =>
            {
                OpenView();
            }, true);
        }

        private void UnRegisterButtonsEvent()
        {

        }

        #endregion

        #region Private
        public void SetDate()
        {
            // SetDate takes no data, so every call gives the cell the same fixed look.
            m_imgURL.ImgUrl = "";
            m_canGetObj.SetActiveEx(true);
            m_notGetObj.SetActiveEx(true);
        }
        public void OpenView()
        {
        }

        #endregion
    }
}

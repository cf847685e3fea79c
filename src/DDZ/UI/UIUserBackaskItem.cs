/*
 * Holds the references for a row with an icon, a count, a description and a slider, and wires its
 * buttons only while the object is enabled. OnEnable hooks every button from the component's list
 * to OnButtonClick, and OnDisable takes them off again. OnButtonClick filters out null and
 * already-clicked buttons and then reads the event id. Nothing in this class writes to the icon,
 * texts or slider.
 */
#region Model
using System.Collections.Generic;
using DDZ;
using UnityEngine;
using UnityEngine.UI;
#endregion
namespace DDZ.UI
{
    public class UIUserBackaskItem : DDZMonoBehaviour
    {
        public Image m_icon_Image;
        public Text m_count_Text;
        public Text m_description_Text;
        public Slider m_Slider_Slider;

        //Ui Control ********************************************************************
        public void InitUi()
        {
            // Each CurrentObject call after Reset fills the next field, so the order here must
            // match the order in which the component holds its objects; a type mismatch gives
            // null.
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            m_icon_Image = uiRuntimeComponents.CurrentObject() as Image;
            m_count_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_description_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_Slider_Slider = uiRuntimeComponents.CurrentObject() as Slider;
        }

        #region Button
        /// <summary>
        /// RegisterButton replaces this with the component's own list object.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();


        /// <summary>
        /// Only one id, 1, is defined for this row's buttons.
        /// </summary>
        private enum MButtonEventID
        {
            MButton = 1,
        }

        private void RegisterButton()
        {
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();

            ButtonList = uiRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                AddButtonListener(button);
            }
        }

        /// <summary>
        /// Runs on every disable: it strips each button's listeners and sets ButtonList to null;
        /// the next OnEnable assigns it again from the component through RegisterButton.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                RemoveButtonListener(button);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
            ButtonList = null;
        }
        /// <summary>
        /// MButton的添加事件
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }
        /// <summary> MButton的移除事件
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// MButton的回调事件
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked()) { return; }
            MButtonEventID eventID = (MButtonEventID)mButton.eventID;
        }
        #endregion
        /// <summary>
        /// Buttons are not hooked here; OnEnable does that each time the object becomes active.
        /// </summary>
        protected void Awake()
        {
            InitUi();
            InitView();
        }

        #region Notification
        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {

        }
        #endregion

        /// <summary>
        /// RegisterButton runs on every enable and is paired with UnRegisterButton in OnDisable.
        /// </summary>
        protected void OnEnable()
        {
            RegisterEventHandler();
            RegisterButton();
            SetView();
        }

        protected void OnDisable()
        {
            UnRegisterEventHandler();
            UnRegisterButton();
        }
        protected void OnDestroy()
        {

        }

        public void OnAddListener()
        {

        }

        public void OnRemoveListener()
        {
            
        }

        /// <summary>
        /// 资源初始化入口
        /// </summary>
        public void InitView()
        {
            
        }

        /// <summary>
        /// 每次进入页面执行
        /// </summary>
        public void SetView()
        {
            
        }
    }

}

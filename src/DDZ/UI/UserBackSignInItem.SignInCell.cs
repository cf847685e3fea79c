/*
 * Binds the widgets and buttons of one sign-in cell. Awake reads the cell's widget references in a
 * fixed order from the UIRuntimeComponents on the same object, then attaches OnButtonClick to each
 * button that component lists. OnDestroy detaches those buttons and empties the list.
 * OnButtonClick drops null buttons and the repeat clicks that HasBeenClicked catches.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UserBackSignInItem : DDZMonoBehaviour
    {
        private enum MButtonEventID
        {
            btn_get = 1, //按钮
        }

        public GameObject m_bg_special_GameObject;
        public GameObject m_bg_get_GameObject;
        public Text m_day_normal_Text;
        public GameObject m_day_get_GameObject;
        public GameObject m_tip_GameObject;
        public Text m_desc_Text;
        public MButton m_btn_get_MButton;
        public GameObject m_get_GameObject;
        public URLRawImage m_icon_URLRawImage;

        private List<MButton> ButtonList = new List<MButton>();

        public void InitUi()
        {
            UIRuntimeComponents components = this.gameObject.GetComponent<UIRuntimeComponents>();

            // Reset comes first, then CurrentObject is read once per field, so the order of the
            // fields here must match the order of the component's stored objects; a type mismatch
            // leaves a field null through the as cast.
            components.Reset();
            m_bg_special_GameObject = components.CurrentObject() as GameObject;
            m_bg_get_GameObject = components.CurrentObject() as GameObject;
            m_day_normal_Text = components.CurrentObject() as Text;
            m_day_get_GameObject = components.CurrentObject() as GameObject;
            m_tip_GameObject = components.CurrentObject() as GameObject;
            m_desc_Text = components.CurrentObject() as Text;
            m_btn_get_MButton = components.CurrentObject() as MButton;
            m_get_GameObject = components.CurrentObject() as GameObject;
            m_icon_URLRawImage = components.CurrentObject() as URLRawImage;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents component = this.gameObject.GetComponent<UIRuntimeComponents>();

            // The field is replaced by the list the component returns, so AddButtonListener finds
            // each button already present and only attaches the listener.
            ButtonList = component.ButtonList;

            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];

                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walking from the end matters because RemoveButtonListener deletes the button from
            // ButtonList: with buttons A and B, removing A at index 0 moves B to index 0, and a
            // forward loop moving on to index 1 would skip B.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];

                RemoveButtonListener(mButton);
            }

            // Clear empties anything left over, such as the null entries RemoveButtonListener
            // skips, and TrimExcess releases the spare capacity.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        ///     添加按键监听事件
        /// </summary>
        /// <param name="mButton"></param>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // The Contains check keeps a button from being listed twice when it is added
                // again.
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }

                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        ///     移除按键监听事件
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // Clears the button's onClick listeners and drops the button from ButtonList; a
                // null argument does nothing.
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        ///     按钮事件
        /// </summary>
        /// <param name="mButton"></param>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            //判断1秒内不重复收到点击事件
            if (mButton.HasBeenClicked())
            {
                return;
            }
        }

        #region monobehaviour callback

        /// <summary>
        /// InitUi runs before RegisterButton, and both read the same UIRuntimeComponents.
        /// </summary>
        protected void Awake()
        {
            //组件初始化
            InitUi();

            //初始化界面显示
            InitView();

            //按键监听
            RegisterButton();
        }

        /// <summary>
        /// 注册事件监听
        /// </summary>
        public void RegisterEventHandler()
        {
        }

        /// <summary>
        /// 解除注册监听
        /// </summary>
        public void UnRegisterEventHandler()
        {
        }

        protected void OnEnable()
        {
        }

        protected void OnDisable()
        {
        }

        protected void OnDestroy()
        {
            // Listeners are detached only on destroy, so a disabled cell keeps its click handler.
            UnRegisterButton();
        }

        /// <summary>
        /// 监听事件注册
        /// </summary>
        public void OnAddListener()
        {
        }

        /// <summary>
        /// 监听事件移除
        /// </summary>
        public void OnRemoveListener()
        {
        }

        /// <summary>
        /// 初始化界面显示
        /// </summary>
        public void InitView()
        {
        }

        /// <summary>
        /// 各种事件触发后的界面逻辑显示
        /// </summary>
        public void SetView()
        {
        }
        #endregion monobehaviour callback
    }
}

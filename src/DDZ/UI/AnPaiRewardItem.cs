/*
 * A reward item cell view that binds its child widgets from UIRuntimeComponents and hooks each
 * button listed there to OnButtonClick. Awake registers the buttons and OnDestroy unregisters
 * them. The initView override fills the widget fields through InitUi, while the upper-case
 * InitView that Awake calls has an empty body. OnButtonClick returns after its null and
 * HasBeenClicked checks and takes no further action.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using QFramework;

namespace DDZ.UI
{
    /// <summary>
    /// 奖励物品项脚本
    /// </summary>
    public class AnPaiRewardItem : UIBaseView
    {
        /// <summary>
        /// Holds the buttons this view has wired up; RegisterButton replaces it with the list read
        /// from UIRuntimeComponents.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        #region common init

        public Image m_bg_item_Image;
        public GameObject m_bg_kelingqu_GameObject;
        public Image m_icon_item_Image;
        public Image m_icon_lock_Image;
        public GameObject m_icon_gain_GameObject;
        public Text m_txt_item_num_Text;
        public Text m_txt_item_desc_Text;

        public override void initView()
        {
            base.initView();
            this.InitUi();
        }
            

        /// <summary>
        /// Reset comes first, then each CurrentObject call fills the next field, so the order of
        /// these assignments is tied to the order of entries in UIRuntimeComponents; an entry of
        /// another type becomes null through the as cast.
        /// </summary>
        public void InitUi()
        {
            var components = gameObject.GetComponent<UIRuntimeComponents>();
            components.Reset();

            this.m_bg_item_Image = components.CurrentObject() as Image;
            this.m_bg_kelingqu_GameObject = components.CurrentObject() as GameObject;
            this.m_icon_item_Image = components.CurrentObject() as Image;
            this.m_icon_lock_Image = components.CurrentObject() as Image;
            this.m_icon_gain_GameObject = components.CurrentObject() as GameObject;
            this.m_txt_item_num_Text = components.CurrentObject() as Text;
            this.m_txt_item_desc_Text = components.CurrentObject() as Text;
        }

        #endregion

        #region nodeEvent init

        private void RegisterButton()
        {
            var components = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = components.ButtonList;
            // Each button read here is already in ButtonList, so AddButtonListener skips the add
            // and only rebinds the click handler.
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walking from the end keeps the remaining indices valid while RemoveButtonListener
            // removes each button from this same list.
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!this.ButtonList.Contains(mButton))
                {
                    this.ButtonList.Add(mButton);
                }

                // Clearing the listeners before adding keeps repeated registration from stacking
                // several OnButtonClick handlers on one button.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                this.ButtonList.Remove(mButton);
            }
        }

        #endregion

        #region core node

        protected override void Awake()
        {
            base.Awake();
            // This InitView has an empty body; the widget fields are filled through InitUi from
            // the initView override.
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

        #endregion

        #region listeners init

        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }

        #endregion

        #region view

        public void InitView()
        {
        }

        public void SetView()
        {
        }

        #endregion

        #region action

        #endregion

        // event

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            // HasBeenClicked is checked before any handling, and this item defines no button
            // actions after it.
            if (mButton.HasBeenClicked()) return;
        }
    }
}

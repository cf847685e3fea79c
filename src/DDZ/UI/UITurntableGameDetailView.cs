/*
 * Shows a detail window with a horizontally scrolling list built from vipBonusList, one row per
 * entry with a level icon and a percentage. Awake registers the buttons held by
 * UIRuntimeComponents so that clicks route through OnButtonClick, where the close button id shuts
 * the window through DDZUIMgr; OnDestroy unregisters them. InitContent clones the template row for
 * each bonus and, when the RedPointMgr privilege level is above 0, scrolls toward that level. The
 * list must be filled, and InitUi must have bound the fields, before InitContent runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UITurntableGameDetailView : UIAniBaseView
    {
        /// <summary>
        /// Buttons this window listens to; RegisterButton replaces it with the component's list,
        /// and the add and remove methods keep it in step.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        public Text m_Text;

        public RectTransform m_content_RectTransform;
        public GameObject m_levelItem_GameObject;
        public ScrollRect m_ScrollView_ScrollRect;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // Fields bind by successive CurrentObject calls after Reset, so the line order must
            // match the order held by the component.
            UIRuntimeComponents runtimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            m_Text = runtimeComponents.CurrentObject() as Text;
            m_content_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_levelItem_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_ScrollView_ScrollRect = runtimeComponents.CurrentObject() as ScrollRect;
        }

        #region Button方法
        enum MButtonEventID
        {
            _closeBtn = 1,
        }

        private void RegisterButton()
        {
            UIRuntimeComponents runtimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = runtimeComponents.ButtonList;
            // Each button goes to AddButtonListener, which clears its old listeners and attaches
            // OnButtonClick.
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = this.ButtonList[i];
                this.AddButtonListener(btn);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes each button from this same
            // list, which keeps the indices still to visit valid.
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = this.ButtonList[i];
                RemoveButtonListener(btn);
            }

            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }


        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // The Contains check keeps a button from being listed twice, and clearing
                // listeners before adding means repeated calls still leave a single OnButtonClick
                // handler.
                if (!this.ButtonList.Contains(mButton))
                {
                    this.ButtonList.Add(mButton);
                }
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

        #region Mono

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

            RegisterEventHandler();
            SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            UnRegisterEventHandler();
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

        public void InitView()
        {
        }

        public void SetView()
        {
        }
        #endregion
        #region OnClickEvent
        public void OnButtonClick(MButton mButton)
        {
            // Returns when HasBeenClicked reports true; ids other than 1 fall through the switch
            // and do nothing.
            if (mButton is null || mButton.HasBeenClicked())
                return;
            MButtonEventID eventId = (MButtonEventID)mButton.eventID;
            switch (eventId)
            {
                case MButtonEventID._closeBtn:
                    CloseView();
                    break;
            }
        }
        #endregion

        #region
        /// <summary>
        /// 关闭界面
        /// </summary>
        public void CloseView()
        {
            // Closes only when DDZUIMgr reports the window active, so a call on a closed window
            // does nothing.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITurntableGameDetailView>())
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITurntableGameDetailView>();
        }

        /// <summary>
        /// Bonus percentages in level order starting at level 0; InitContent reads this list, so
        /// fill it before calling.
        /// </summary>
        public List<int> vipBonusList = new List<int>();

        public void InitContent()
        {
            // Row i uses icon vip_icon_i and shows its bonus with a percent sign; for example,
            // entry 2 with bonus 15 loads vip_icon_2.png and reads "15%". Each clone's fields are
            // read in order after Reset: the image first, then the text.
            for (int i = 0; i < vipBonusList.Count; i++)
            {
                int bonus = vipBonusList[i];
                GameObject obj = Instantiate(m_levelItem_GameObject, m_content_RectTransform);
                GameObjectEx.SetActiveEx(obj, true);
                UIRuntimeComponents components = obj.GetComponent<UIRuntimeComponents>();
                components.Reset();
                Image icon = components.CurrentObject() as Image;
                Text rateText = components.CurrentObject() as Text;
                GameCommon.LoadImage(icon, string.Format("UI/Atlas/privilege/vip_icon_{0}.png", i), ImageSizeType.None);
                rateText.text = string.Format("{0}%", bonus);
            }

            if (vipBonusList.Count > 0)
            {
                if (MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel > 0)
                {
                    // The layout is rebuilt at once so that the content width includes the new
                    // rows before the normalized scroll position is applied.
                    LayoutRebuilder.ForceRebuildLayoutImmediate(m_content_RectTransform);
                    // Position is level divided by count minus 5, e.g. level 3 with 10 entries
                    // gives 3 / 5 = 0.6; the divisor is at least 1 and the result is kept within 0 to 1.
                    m_ScrollView_ScrollRect.horizontalNormalizedPosition = Mathf.Clamp01(MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel / (float)Mathf.Max(1, vipBonusList.Count - 5));
                }
            }
        }
        #endregion
    }
}

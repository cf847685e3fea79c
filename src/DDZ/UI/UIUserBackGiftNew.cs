/*
 * Shows one experience reward tier and handles presses on it. The panel calls RefrashData with the
 * child position; it caches the tier's exp, claim state and index from the manager's expRewards
 * and expRewardsState. It then sets the text, icon, item count and markers, or hides the object
 * when the position is past the last tier. On each enable the buttons are copied from
 * UIRuntimeComponents and hooked, then RegisterNewButton gives the first button press and release
 * handlers. A press either calls SendMsgUserBackGift for a reached, unclaimed tier or sends
 * UIRegressLoginMonthCardItem_SHOW_TIMEDES with the tier index; a release sends the same event
 * with -1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace DDZ.UI {
	public class UIUserBackGiftNew : DDZMonoBehaviour
    {
        private enum MButtonEventID
        {
			MButton = 1,
        }
        
		public Text m_count_Text = null; public Image m_icon_Image = null; public Text m_item_count_Text = null; public GameObject m_select1_GameObject = null; public GameObject m_countBg_GameObject = null; public GameObject m_get_GameObject = null; 
        private List<MButton> ButtonList = new List<MButton>();
        #region 初始化
        public void InitUi()
        {
            // Objects are taken from UIRuntimeComponents in stored order, so these assignments
            // must keep that order; a wrong type yields null.
            UIRuntimeComponents UIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>(); if (UIRuntimeComponents != null) { UIRuntimeComponents.Reset(); m_count_Text = UIRuntimeComponents.CurrentObject() as Text; m_icon_Image = UIRuntimeComponents.CurrentObject() as Image; m_item_count_Text = UIRuntimeComponents.CurrentObject() as Text; m_select1_GameObject = UIRuntimeComponents.CurrentObject() as GameObject; m_countBg_GameObject = UIRuntimeComponents.CurrentObject() as GameObject; m_get_GameObject = UIRuntimeComponents.CurrentObject() as GameObject; } 
        } 
        private void RegisterButton() {
            UIRuntimeComponents UIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // A copy of the component's list, so the Remove and Clear run by UnRegisterButton on
            // disable leave the component's list intact for the next enable.
            ButtonList = new List<MButton>(UIRuntimeComponents.ButtonList);
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton temp = ButtonList[i];
                AddButtonListener(temp);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes entries from ButtonList while
            // the loop runs.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton temp = ButtonList[i];
                RemoveButtonListener(temp);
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
                mButton.RemoveAllListeners();
                mButton.AddListener(this.OnButtonClick);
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

        #region UI事件
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;

            // Only default exists in the switch, so a click that passes these guards has no
            // effect.
            if (mButton.HasBeenClicked())
                return;

            switch (mButton.eventID)
            {
                default:
                    break;
            }
        }
        #endregion

        #region API
        #region 按钮点击
        protected void Awake()
        {
            InitUi();
            InitView();
        }
        #endregion

        #region 事件
        public void RegisterEventHandler()
        {

        }
        public void UnRegisterEventHandler()
        {

        }
        #endregion


        #region 帧函数
        protected void OnEnable()
        {
            RegisterEventHandler();
            RegisterButton();
            // Must run after RegisterButton: it clears the OnButtonClick listener just added to
            // the first button and puts the press and release handlers in its place.
            RegisterNewButton();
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
        #endregion

        #region 监听
        public void OnAddListener()
        {
        }
        public void OnRemoveListener()
        {
        }
        #endregion

        #region 更新
        #region 初始化界面
        public void InitView()
        {

        }
        #endregion

        #region 设置数据
        public void SetView()
        {


        }


        #endregion
        #endregion
        #endregion

        private int exp;
        private int state;//0:未领取1:已领取
        private int index;
        public void RefrashData(int _index)
        {

            // Positions at or past the tier count hide the object, so extra child slots in the
            // layout stay hidden.
            if (_index < MonoSingleton<UIUserBackNewActivityMgr>.Instance.taskResult.expRewards.Count)
            {
                gameObject.SetActiveEx(true);
                UserBackBoxInfoData boxInfo = MonoSingleton<UIUserBackNewActivityMgr>.Instance.taskResult.expRewards[_index];
                exp = boxInfo.exp;
                index = _index;

                // expRewardsState must have an entry at this index as well.
                state = MonoSingleton<UIUserBackNewActivityMgr>.Instance.taskResult.expRewardsState[_index];

                m_count_Text.text = boxInfo.exp.ToString();
                // Markers and colour are reset first because the object is refreshed repeatedly
                // and the checks below only switch them on.
                m_select1_GameObject.SetActiveEx(false);
                m_countBg_GameObject.SetActiveEx(false);
                m_count_Text.color = Color.white;
                // Only the first reward of the tier is shown, so rewards must have at least one
                // entry.
                GameCommon.SetItemCountByItemId(m_item_count_Text, boxInfo.rewards[0].itemId, boxInfo.rewards[0].count);
                if (state == 0)
                {
                    // A reached but unclaimed tier gets the highlight and a brown count text.
                    // Example: exp 300 with currentExp 300 and state 0 turns it on; the same
                    // numbers with state 1 leave it off.
                    if (MonoSingleton<UIUserBackNewActivityMgr>.Instance.taskResult.currentExp >= boxInfo.exp)
                    {
                        m_select1_GameObject.SetActiveEx(true);
                        m_count_Text.color = new Color(114 / 255f, 64 / 255f, 19 / 255f);
                    }
                }

                // The count background shows whenever the tier is reached, claimed or not.
                m_countBg_GameObject.SetActiveEx(MonoSingleton<UIUserBackNewActivityMgr>.Instance.taskResult.currentExp >= boxInfo.exp);

                m_get_GameObject.SetActiveEx(state == 1);

                GameCommon.LoadImageByItemId(m_icon_Image, "item", boxInfo.rewards[0].itemId, "imagePath");
            }
            else
            {
                gameObject.SetActiveEx(false);
            }
        }

        /// <summary>
        /// Only ButtonList[0] gets the press and release handlers; with an empty list nothing is
        /// hooked.
        /// </summary>
        void RegisterNewButton()
        {
            if (ButtonList.Count > 0)
            {
                MButton mbtn = ButtonList[0];
                mbtn.RemoveAllListeners();
                mbtn.AddPointerDownListener(showGiftReward);
                mbtn.AddPointerUpListener(hideGiftReward);
            }
        }

        /// <summary>
        /// Reads the exp, state and index cached by the last RefrashData. A reached, unclaimed tier
        /// calls SendMsgUserBackGift with its index. A claimed or unreached tier sends the event
        /// with the index instead. Example: exp 300 with currentExp 250 sends the event.
        /// </summary>
        void showGiftReward(MButton mButton)
        {
            if (MonoSingleton<UIUserBackNewActivityMgr>.Instance.taskResult.currentExp >= exp)
            {
                if (state == 0)
                {
                    MonoSingleton<UIUserBackNewActivityMgr>.Instance.SendMsgUserBackGift(index);
                    return;
                }
                EventCenter.Instance.SendEvent(EventID.UIRegressLoginMonthCardItem_SHOW_TIMEDES, index);
                return;
            }

            EventCenter.Instance.SendEvent(EventID.UIRegressLoginMonthCardItem_SHOW_TIMEDES, index);
            return;
        }
        void hideGiftReward(MButton mButton)
        {
            // Release sends the same event with -1 in place of a tier index.
            EventCenter.Instance.SendEvent(EventID.UIRegressLoginMonthCardItem_SHOW_TIMEDES, -1);
        }
    }
}

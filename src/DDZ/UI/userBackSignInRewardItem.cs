/*
 * Shows a single sign-in reward slot and its claim state. SetView draws the item count and icon
 * and sets lock, claimed and claim-button visibility from the unlock flag, claimed flag, day
 * index, column type and current day. It also stores the index, type and reward info for later
 * clicks. Each time it leaves the claim button visible it adds one to
 * UIUserBackActivityMgr.curSignInCanGetRewardNum, which the sign-in panel zeroes before its rows
 * refresh and then reads. The icon opens an info popup, and the claim button sends a claim for the
 * stored day and column.
 */
#region Model
using System.Collections.Generic;
using DDZ;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
#endregion
namespace DDZ.UI
{
    public class userBackSignInRewardItem : DDZMonoBehaviour
    {
        public MButton m_item_icon_MButton;
        public MButton m_reward_btn_MButton;
        public Image m_item_icon_Image;
        public Text m_item_num_Text;
        public GameObject m_reward_complete_GameObject;
        public GameObject m_reward_lock_GameObject;
        public GameObject m_dDZ_UIReward_Light_GameObject; //DDZ_UIReward_Light

        /// <summary>
        /// These are set by SetView: the zero-based day index and the column, 0 free or 1 extra.
        /// itemInfo stays null until SetView runs, and the icon click reads it.
        /// </summary>
        private int m_idx;
        private int m_rewardType;
        UserBackRewardInfo itemInfo;
        //Ui Control ********************************************************************
        public void InitUi()
        {
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            m_item_icon_MButton = uiRuntimeComponents.CurrentObject() as MButton;
            m_reward_btn_MButton = uiRuntimeComponents.CurrentObject() as MButton;
            m_item_icon_Image = uiRuntimeComponents.CurrentObject() as Image;
            m_item_num_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_reward_complete_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_reward_lock_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_dDZ_UIReward_Light_GameObject = uiRuntimeComponents.CurrentObject() as GameObject; //DDZ_UIReward_Light
        }

        #region Button
        private List<MButton> ButtonList = new List<MButton>();

        private enum MButtonEventID
        {
            item_icon = 1,
            reward_btn = 2,
        }

        private void RegisterButton()
        {
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();

            // ButtonList now refers to the component's own list object, not a copy.
            ButtonList = uiRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                AddButtonListener(button);
            }
        }

        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                RemoveButtonListener(button);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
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
            switch (eventID)
            {
                case MButtonEventID.item_icon:
                    {
                        // The info popup is placed at this slot's world position.
                        MonoSingleton<RewardInfoMgr>.Instance.ShowRewardInfo(itemInfo.itemId, itemInfo.pic, itemInfo.desc, itemInfo.tips, itemInfo.count, transform.position);
                        break;
                    }
                case MButtonEventID.reward_btn:
                    {
                        // Converts the zero-based index to a one-based day, so idx 0 sends day 1,
                        // together with the column type.
                        MonoSingleton<UIUserBackActivityMgr>.Instance.SendMsgUserBackSignInGetReward(m_idx + 1, m_rewardType);
                        break;
                    }
            }
        }
        #endregion
        /// <summary>
        /// Buttons are hooked once here; OnEnable and OnDisable do not touch them.
        /// </summary>
        protected void Awake()
        {
            InitUi();
            InitView();
            RegisterButton();
        }

        #region Notification
        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {

        }
        #endregion

        protected void OnEnable()
        {
            RegisterEventHandler();
        }

        protected void OnDisable()
        {
            UnRegisterEventHandler();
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

        public void SetView(UserBackRewardInfo info, int extraUnlocked, int got,int idx,int rewardType, int currentDays)
        {
            // The count goes through GameCommon's display formatting and gets an x prefix.
            m_item_num_Text.text = $"x{GameCommon.ConvertLongNum2DisplayStrStore(info.count)}";
            GameCommon.LoadImageByItemId(m_item_icon_Image, "item", info.itemId, "imagePath");
            // The lock appears only on the extra column while it is still locked; free slots never
            // show it.
            m_reward_lock_GameObject.SetActiveEx(extraUnlocked == 0 && rewardType == 1);
            m_reward_complete_GameObject.SetActiveEx(got == 1);
            // A claim button appears once the day is reached and the reward is unclaimed, and
            // extra slots also need the unlock. With idx 2, currentDays 3 and got 0, a free slot
            // shows it, but an extra slot shows it only when extraUnlocked is 1.
            if (rewardType == 1) 
                m_reward_btn_MButton.gameObject.SetActiveEx(currentDays > idx && got == 0 && extraUnlocked == 1);
            else
                m_reward_btn_MButton.gameObject.SetActiveEx(currentDays > idx && got == 0);
            // The light follows the button's own active flag; activeSelf ignores whether parent
            // objects are active, so a slot under a hidden row still counts.
            m_dDZ_UIReward_Light_GameObject.SetActiveEx(m_reward_btn_MButton.gameObject.activeSelf);
            if (m_reward_btn_MButton.gameObject.activeSelf)
            {
                // The sign-in panel zeroes this count before refreshing rows, so afterwards it
                // equals the number of visible claim buttons; a SetView call outside that refresh
                // adds to the old total.
                MonoSingleton<UIUserBackActivityMgr>.Instance.curSignInCanGetRewardNum++;
            }
            // Stored after drawing; both click cases act on the values from the last SetView call.
            m_idx = idx;
            m_rewardType = rewardType;
            itemInfo = info;
        }
    }

}

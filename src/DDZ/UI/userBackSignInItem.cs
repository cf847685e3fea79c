/*
 * Renders one day of the returning-player sign-in row. SetView receives that day's reward set, its
 * zero-based index, the current day count, the unlock flag and the day's claimed flags. It passes
 * two free rewards and two extra rewards to userBackSignInRewardItem components on its four slots.
 * It also labels the day and masks days not yet reached. Buttons are hooked from a copy of the
 * component's list on enable and released on disable, and the click handler only reads the event
 * id.
 */
#region Model
using System.Collections.Generic;
using DDZ;
using UnityEngine;
#endregion
namespace DDZ.UI
{
    public class userBackSignInItem : DDZMonoBehaviour
    {
        /// <summary>
        /// Slot layout: free1 and free2 show freeRewards[0] and [1], and pay1 and pay2 show
        /// extraRewards[0] and [1].
        /// </summary>
        public RectTransform m_item_free1_RectTransform;
        public RectTransform m_item_free2_RectTransform;
        public RectTransform m_item_pay1_RectTransform;
        public RectTransform m_item_pay2_RectTransform;
        public GameObject m_mask_GameObject;
        public UnityEngine.UI.Text m_day_Text;
        public GameObject m_line_GameObject;

        //Ui Control ********************************************************************
        public void InitUi()
        {
            // Each CurrentObject call after Reset fills the next field, so these lines must keep
            // the component's object order.
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            m_item_free1_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_item_free2_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_item_pay1_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_item_pay2_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_mask_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
            m_day_Text = uiRuntimeComponents.CurrentObject() as UnityEngine.UI.Text;
            m_line_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
        }

        #region Button
        private List<MButton> ButtonList = new List<MButton>();

        private void RegisterButton()
        {
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();

            // Copies the component's list, so clearing ButtonList in UnRegisterButton leaves the
            // component's own list intact for the next OnEnable.
            ButtonList = new List<MButton>(uiRuntimeComponents.ButtonList);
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
            _ = mButton.eventID;
        }
        #endregion
        /// <summary>
        /// Awake only fills references; buttons are handled in OnEnable and OnDisable.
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

        protected void OnEnable()
        {
            RegisterEventHandler();
            RegisterButton();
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
        /// rewardsGot holds this day's claimed flags, index 0 for the free column and index 1 for
        /// the extra column, so both slots of a column share one flag. The rewardType passed on, 0
        /// or 1, tells each slot its column. freeRewards, extraRewards and rewardsGot each need at
        /// least two entries.
        /// </summary>
        public void SetView(UserBackSignInReward reward, int idx, int currentDays, int extraUnlocked, List<int> rewardsGot)
        {
            // Each slot's reward component is fetched or attached here; InitUi then runs before
            // SetView so the slot's references are set when it draws.
            var free1 = m_item_free1_RectTransform.gameObject.TryAddComponent<userBackSignInRewardItem>();
            var free2 = m_item_free2_RectTransform.gameObject.TryAddComponent<userBackSignInRewardItem>();
            var pay1 = m_item_pay1_RectTransform.gameObject.TryAddComponent<userBackSignInRewardItem>();
            var pay2 = m_item_pay2_RectTransform.gameObject.TryAddComponent<userBackSignInRewardItem>();
            free1.InitUi();
            free1.SetView(reward.freeRewards[0], extraUnlocked, rewardsGot[0], idx, 0, currentDays);
            free2.InitUi();
            free2.SetView(reward.freeRewards[1], extraUnlocked, rewardsGot[0],idx,0,currentDays);

            pay1.InitUi();
            pay1.SetView(reward.extraRewards[0], extraUnlocked, rewardsGot[1], idx, 1, currentDays);
            pay2.InitUi();
            pay2.SetView(reward.extraRewards[1], extraUnlocked, rewardsGot[1],idx,1,currentDays);
            // idx is zero-based, so idx 0 is labeled as day 1.
            m_day_Text.text = $"{idx + 1}天";
            // The mask covers days not yet reached: with currentDays 3, idx 2 (day 3) stays clear
            // and idx 3 (day 4) is masked.
            m_mask_GameObject.SetActiveEx(idx+1 > currentDays);
            m_line_GameObject.SetActiveEx(true);
        }
    }

}

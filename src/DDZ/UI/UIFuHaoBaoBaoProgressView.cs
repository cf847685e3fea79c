/*
 * Shows the progress bar and tier markers for the gourd reward track, using data from
 * FeedMonkeyMgr. Awake binds nothing itself. It calls InitView, which recomputes progress, then
 * hooks the buttons and subscribes to two events. UI_FEEDMONKEY_INFO refreshes the progress, and
 * UI_MONKEY_SHELL_RECV flashes one of two banners depending on whether the final tier has been
 * received. The close button's eventID routes through OnButtonClick to close the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


namespace DDZ.UI
{
    public class UIFuHaoBaoBaoProgressView : UIAniBaseView
    {
        /// <summary>
        /// RegisterButton replaces this with the UIRuntimeComponents list itself, so later removals
        /// also change that component's list.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// The text colour for tiers that have been reached; the Color32 values are converted to a
        /// float Color on assignment.
        /// </summary>
        private readonly Color _mColor32 = new Color32(159, 75, 35, 255);

        #region UI coding

        public Slider m_expSlider_Slider;
        public RectTransform m_seaShellReward_RectTransform;
        public RectTransform m_seaShellImg_RectTransform;
        public Text m_seaShellTxt_Text;
        public GameObject m_XiuWeiUP_GameObject;
        public GameObject m_WoYaoDaNaoTianGong_GameObject;

        /// <summary>
        /// Binds the UI references through InitUi. This is distinct from InitView, which differs
        /// only in capitalisation and refreshes the displayed progress.
        /// </summary>
        public override void initView()
        {
            base.initView();
            this.InitUi();
        }

        /// <summary>
        /// Reads the fields from UIRuntimeComponents in sequence after Reset, so their order must
        /// match the component's stored order.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents compents = this.gameObject.GetComponent<UIRuntimeComponents>();
            compents.Reset();
            m_expSlider_Slider = compents.CurrentObject() as Slider;
            m_seaShellReward_RectTransform = compents.CurrentObject() as RectTransform;
            m_seaShellImg_RectTransform = compents.CurrentObject() as RectTransform;
            m_seaShellTxt_Text = compents.CurrentObject() as Text;
            m_XiuWeiUP_GameObject = compents.CurrentObject() as GameObject;
            m_WoYaoDaNaoTianGong_GameObject = compents.CurrentObject() as GameObject;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents compents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = compents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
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

        /// <summary>
        /// Matches the eventID set on the close button.
        /// </summary>
        private enum MButtonEventID
        {
            _closeBtn2 = 1 , 
        }

        protected override void Awake()
        {
            base.Awake();
            // Fills the progress display immediately, without waiting for the first
            // UI_FEEDMONKEY_INFO event.
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }

        /// <summary>
        /// Both subscriptions are removed in OnDestroy, so events raised later do not reach a
        /// destroyed view.
        /// </summary>
        private void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_FEEDMONKEY_INFO, InitView);
            EventCenter.Instance.Register(UIEventType.UI_MONKEY_SHELL_RECV, ShowUpgradeWindow);
        }

        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_FEEDMONKEY_INFO, InitView);
            EventCenter.Instance.Unregister(UIEventType.UI_MONKEY_SHELL_RECV, ShowUpgradeWindow);
        }
        
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            UnRegisterEventHandler();
        }
        

        /// <summary>
        /// Chooses the banner from the recv flag of the last tier. A value of 1 shows the
        /// final-tier banner; anything else shows the level-up banner. Either one hides itself
        /// after a delay of 3.
        /// </summary>
        private void ShowUpgradeWindow()
        {
         if (FeedMonkeyMgr.Instance.FeedMonkeyBasePackageResult.gourdInfo != null)
            {
                if (FeedMonkeyMgr.Instance.FeedMonkeyBasePackageResult.gourdInfo.gourdRewards[FeedMonkeyMgr.Instance.FeedMonkeyBasePackageResult.gourdInfo.gourdRewards.Count-1].recv == 1)
                {
                    m_WoYaoDaNaoTianGong_GameObject.SetActiveEx(true);
                    GameCommon.DelayExecute(3, delegate(object[] _)
                    {
                        m_WoYaoDaNaoTianGong_GameObject.SetActiveEx(false);
                
                    });    
                }
                else
                {
                    m_XiuWeiUP_GameObject.SetActiveEx(true);
                    GameCommon.DelayExecute(3, delegate(object[] _)
                    {
                        m_XiuWeiUP_GameObject.SetActiveEx(false);
                
                    });
                }
            }
            
        }

        /// <summary>
        /// Does nothing until FeedMonkeyMgr has a result with gourd info. It then sets the slider,
        /// the "current/max" text, the tier labels and the reward items.
        /// </summary>
        private void InitView()
        {
            FeedMonkeyGourdInfo feedMonkeyGourdInfo = FeedMonkeyMgr.Instance.FeedMonkeyBasePackageResult?.gourdInfo;
            if(feedMonkeyGourdInfo != null)
            {
                int currExp = feedMonkeyGourdInfo.count;
                int currRewardNum = 0;
                int allRewardNum = feedMonkeyGourdInfo.gourdRewards.Count;
                // Counts tiers reached, bounded by the number of reward child objects and of tiers;
                // a null tier entry counts as reached.
                for(int i = 0; i < m_seaShellReward_RectTransform.childCount && i < allRewardNum; ++i)
                {
                    bool expBelowReward = feedMonkeyGourdInfo.gourdRewards[i] == null ? false : currExp < feedMonkeyGourdInfo.gourdRewards[i].exp;
                    if (expBelowReward)
                    {
                        break;
                    }

                    currRewardNum = i + 1;
                }

                // When every tier has been reached, the bar is shown full.
                if(currRewardNum == allRewardNum)
                {
                    m_expSlider_Slider.value = 1;
                }
                else
                {
                    // Whole tiers reached plus the fraction of the current tier, divided by the
                    // tier count. Example: tiers at 10, 30 and 60 with 20 exp give one tier
                    // reached, rate = 1 + (20-10)/(30-10) = 1.5, and a slider value of 1.5/3 =
                    // 0.5. With 0 exp and the first tier at 10, the value is 0.
                    float rate = 1.0f * currRewardNum + 1.0f * (currExp - (currRewardNum == 0 ? 0 : feedMonkeyGourdInfo.gourdRewards[currRewardNum-1].exp)) / (feedMonkeyGourdInfo.gourdRewards[currRewardNum].exp - (currRewardNum == 0?0: feedMonkeyGourdInfo.gourdRewards[currRewardNum-1].exp));
                    m_expSlider_Slider.value = rate / allRewardNum;
                }

                // Caps the shown amount at the last tier. Example: 75 exp with a top tier of 60
                // displays "60/60". The capped value is also the one passed to each
                // SeaShellRewarditem.
                currExp = (currExp > feedMonkeyGourdInfo.gourdRewards[feedMonkeyGourdInfo.gourdRewards.Count-1].exp)? feedMonkeyGourdInfo.gourdRewards[feedMonkeyGourdInfo.gourdRewards.Count-1].exp : currExp;
                m_seaShellTxt_Text.text = string.Format("{0}/{1}", currExp, feedMonkeyGourdInfo.gourdRewards[feedMonkeyGourdInfo.gourdRewards.Count - 1].exp);

                for (int i = 0; i < m_seaShellImg_RectTransform.childCount; ++i)
                {
                    // Each label child with a Text component shows its tier's exp. Labels for
                    // tiers already reached get the brown colour; the rest are white. Children
                    // beyond the tier count are left unchanged.
                    if(m_seaShellImg_RectTransform.GetChild(i).TryGetComponent<Text>(out Text text) &&  i < feedMonkeyGourdInfo.gourdRewards.Count)
                    {
                        text.text = feedMonkeyGourdInfo.gourdRewards[i].exp.ToString();
                        text.color = currRewardNum > i ? _mColor32 : Color.white;
                    }
                }

                for (int i = 0; i < m_seaShellReward_RectTransform.childCount; ++i)
                {
                    // Each reward child that has a SeaShellRewarditem and a matching tier is
                    // re-bound and given the tier data, its index and the capped exp.
                    if (m_seaShellReward_RectTransform.GetChild(i).TryGetComponent<SeaShellRewarditem>(out SeaShellRewarditem script) && i < feedMonkeyGourdInfo.gourdRewards.Count)
                    {
                        script.InitUi();
                        script.SetView(feedMonkeyGourdInfo, i , currExp);
                    }
                }
            }
        }

        private void CloseView()
        {
            DDZUIMgr.Instance.CloseWindow<UIFuHaoBaoBaoProgressView>();
        }

        /// <summary>
        /// Calls the base handler before the click cooldown check, so the base always sees the
        /// click. Only the close button's event id triggers an action here.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            base.OnButtonClick(mButton);
            if (mButton.HasBeenClicked())   // 处于点击cd之中则直接无视
            {
                return;
            }

            int eventID = mButton.eventID;
            switch (eventID)
            {
                case (int)MButtonEventID._closeBtn2:
                    CloseView();
                    break;
                default:
                    break;
            }
        }
    }
}

/*
 * Shows one row of a fans-match ranking inside an EnhancedScroller list. On its first call,
 * SetData binds the row's widget fields through UIRuntimeComponents. It then turns the rank badges
 * on or off and fills in the name, score, the wt/pt pair and the reward text.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class FansMatchRankItem310 : EnhancedScrollerCellView
    {
        public RectTransform m_bg_RectTransform;
        public RectTransform m_bg_self_RectTransform;
        public RectTransform m_rank1_RectTransform;
        public RectTransform m_rank2_RectTransform;
        public RectTransform m_rank3_RectTransform;
        public Text m_rankTex_Text;
        public Text m_name_Text;
        public Text m_coin_Text;
        public Text m_playCount_Text;
        public Text m_reward_Text;
        public RectTransform m_rewards_RectTransform;

        /// <summary>
        /// Guards Init so that the widget lookup runs only once for this cell view, even when the
        /// scroller reuses the cell for other rows.
        /// </summary>
        private bool isInit = false;

        public void Init()
        {
            var uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // Each field is filled by a successive CurrentObject call after Reset, so the order of
            // these lines decides which object ends up in which field; note that m_playCount_Text
            // is taken before m_coin_Text.
            uiRuntimeComponents.Reset();
            m_bg_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_bg_self_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_rank1_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_rank2_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_rank3_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_rankTex_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_name_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_playCount_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_coin_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_reward_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_rewards_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
        }

        void OnEnable()
        {
            
        }

        void OnDisable()
        {
            
        }
        
        private void RegisterButtonsEvent()
        {
            
        }
        
        private void UnRegisterButtonsEvent()
        {
            
        }

        public void SetData(FansMatchRankInfo310 data)
        {
            if (!isInit)
            {
                Init();
                isInit = true;
            }
            
            // The row always uses the normal background and hides the self-highlight background.
            m_bg_RectTransform.gameObject.SetActiveEx(true);
            m_bg_self_RectTransform.gameObject.SetActiveEx(false);
            // Ranks 1 to 3 show only their matching badge; rank 5 hides all three badges and shows
            // the text "5"; rank 0 or below shows nothing in the rank slot.
            m_rank1_RectTransform.gameObject.SetActiveEx(data.rank == 1);
            m_rank2_RectTransform.gameObject.SetActiveEx(data.rank == 2);
            m_rank3_RectTransform.gameObject.SetActiveEx(data.rank == 3);
            m_rankTex_Text.gameObject.SetActiveEx(data.rank > 3);

            // The rank text is written only for ranks above 3, so for the top three the hidden
            // text keeps whatever an earlier use of this cell set.
            if ( data.rank > 3)
            {
                m_rankTex_Text.text = data.rank.ToString();
            }
            
            m_name_Text.text = data.nickname;
            m_coin_Text.text = GameCommon.ConvertLongNum2DisplayStr(data.score);
            // data.wt and data.pt are joined with a slash, so 3 and 7 show as "3/7".
            m_playCount_Text.text = $"{data.wt}/{data.pt}";
            m_reward_Text.text = GameCommon.ConvertLongNum2DisplayStr(data.rewardChip);
        }
    }
}

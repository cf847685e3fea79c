/*
 * Fills one leaderboard row from a CoinGoRankInfo when the scroller asks for it. On its first
 * call, SetDate binds the component fields. It then sets the rank marker or number, the name,
 * winnings, room name and reward slots. The scroller reuses row views for different entries, so
 * every call resets each element it touches, including the click handlers on the reward slots.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using DG.Tweening;
using QFramework;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class CoinGoRankItem : EnhancedScrollerCellView
    {
        public RectTransform m_bg_RectTransform;

        public RectTransform m_bg_self_RectTransform;

        public RectTransform m_rank1_RectTransform;

        public RectTransform m_rank2_RectTransform;

        public RectTransform m_rank3_RectTransform;

        public Text m_rankTex_Text;

        public Text m_name_Text;

        public Text m_coin_Text;

        public Text m_playMode_Text;

        public RectTransform m_rewards_RectTransform;

        /// <summary>
        /// Set after the first Init call, so later SetDate calls on the same view skip rebinding.
        /// </summary>
        private bool isInit;

        /// <summary>
        /// Reset is followed by a fixed sequence of CurrentObject calls, so the order here must
        /// match the objects held by UIRuntimeComponents.
        /// </summary>
        public void Init()
        {
            var uiRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();

            m_bg_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_bg_self_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_rank1_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_rank2_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_rank3_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
            m_rankTex_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_name_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_coin_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_playMode_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_rewards_RectTransform = uiRuntimeComponents.CurrentObject() as RectTransform;
        }



        private void OnEnable()
        {

        }

        private void OnDisable()
        {

        }

        private void RegisterButtonsEvent()
        {

        }

        private void UnRegisterButtonsEvent()
        {

        }


        public void SetDate(CoinGoRankInfo data,int dataIndex)
        {
            if (!isInit)
            {
                Init();
                isInit = true;
            }
            // Rows in this list always use the plain background; the self-highlight background
            // stays hidden.
            m_bg_RectTransform.gameObject.SetActiveEx(true);
            m_bg_self_RectTransform.gameObject.SetActiveEx(false);

            m_rank1_RectTransform.gameObject.SetActiveEx(data.rank == 1);
            m_rank2_RectTransform.gameObject.SetActiveEx(data.rank == 2);
            m_rank3_RectTransform.gameObject.SetActiveEx(data.rank == 3);
            // Ranks 1 to 3 show a medal node and ranks above 3 show the number. Rank 7 shows only
            // the text 7, and rank 0 shows neither a medal nor text.
            m_rankTex_Text.gameObject.SetActiveEx(data.rank > 3);
            if (data.rank > 3)
                m_rankTex_Text.text = data.rank.ToString();
            m_name_Text.text = data.name;
            m_coin_Text.text = GameCommon.ConvertLongNum2DisplayStr(data.winChip);
            m_playMode_Text.text = data.roomName;

            // Reward slots are the container's children. Slots with a matching reward are filled
            // and shown, and the rest are hidden. Handlers are cleared first so a reused row never
            // opens the previous entry's reward.
            for (int i = 0; i < m_rewards_RectTransform.childCount; i++)
            {
                Transform tempItem = m_rewards_RectTransform.transform.GetChild(i);
                var sbtn = tempItem.GetComponent<UISoundButton>();
                sbtn.RemoveAllListeners();
                if (data.rewards != null && i < data.rewards.Count)
                {
                    // A fresh local on each pass, so each slot's click opens its own reward's info
                    // at that slot's position.
                    CoinGoReward tempReward = data.rewards[i];
                    tempItem.Find("RawImage").GetComponent<URLRawImage>().ImgUrl = tempReward.pic;
                    tempItem.Find("Text").GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(tempReward.count);
                    tempItem.gameObject.SetActiveEx(true);
                    sbtn.AddListener(() =>
                    {
                        MonoSingleton<RewardInfoMgr>.Instance.ShowRewardInfo(tempReward.itemId, tempReward.pic, tempReward.desc, tempReward.tip, tempReward.count, tempItem.transform.position);
                    }, true, true);
                }
                else
                {
                    tempItem.gameObject.SetActiveEx(false);
                }
                
            }
        }
    }
}

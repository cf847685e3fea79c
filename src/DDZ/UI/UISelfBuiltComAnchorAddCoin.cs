/*
 * Lets the player add extra reward coins, in steps of 100,000,000, on top of a match's base cost,
 * using either a slider or add and reduce buttons, and shows the running total. The slider handler
 * snaps its share of curLimitCoin to a whole step and refreshes the labels. The buttons change
 * addCoin directly and then move the slider, which fires that handler again. On confirm, when
 * competitionCreateState is 0 the total is stored in AnchorCompetitionMgr.curRewardCoin and an
 * event is sent; any other state sends an add-bonus request with the extra amount.
 */
using EvmeTia;
using UnityEngine.UI;
using UnityEngine;
using System;
using DDZ.UI;

namespace DDZ.UI
{
    public class UISelfBuiltComAnchorAddCoin : UIAniBaseView
    {
        long addCoin = 0;//追加的奖励
        /// <summary>
        /// Step size for the add and reduce buttons and rounding unit for ConvertNumber; also the
        /// balance below which the held-coin label shows fixed text instead of a number.
        /// </summary>
        long constYi = 100000000;
        string coinStr = "";
        Text tittleRewardCoin;
        Text addCoinText;

        public override void initView()
        {
            initSlider();
            transform.Find("ContentRoot/UIWindowBigBg/bg/btn_close").GetComponent<Button>().onClick.AddListener(BackBtnFunc);
            GameCommon.RegisterButtonClickEvent(transform.Find("ContentRoot/btn_close"), CancelBtnFunc);
            GameCommon.RegisterButtonClickEvent(transform.Find("ContentRoot/sliderNode/btn_add"), AddBtnFunc);
            GameCommon.RegisterButtonClickEvent(transform.Find("ContentRoot/btn_sure"), SureBtnFunc);
            GameCommon.RegisterButtonClickEvent(transform.Find("ContentRoot/sliderNode/btn_reduce"), ReduceBtnFunc);
            if (Singleton<AnchorCompetitionMgr>.Instance.AhchorCompetitionInfo.userChips < constYi)
            {
                transform.Find("ContentRoot/coinNode/haveCoin").GetComponent<Text>().text = "不足1亿";
            }
            else
            {
                transform.Find("ContentRoot/coinNode/haveCoin").GetComponent<Text>().text = Singleton<AnchorCompetitionMgr>.Instance.ConvertNumberToFormatString(Singleton<AnchorCompetitionMgr>.Instance.AhchorCompetitionInfo.userChips);
            }
            addCoinText = transform.Find("ContentRoot/sliderNode/Slider/Handle Slide Area/Handle/addCoin").GetComponent<Text>();
            tittleRewardCoin = transform.Find("ContentRoot/coinNode/rewardCoin").GetComponent<Text>();
            tittleRewardCoin.text = Singleton<AnchorCompetitionMgr>.Instance.ConvertNumberToFormatString(Singleton<AnchorCompetitionMgr>.Instance.AhchorCompetitionInfo.matchBaseInfo.matchCost);
        }
        Slider slider;

        public void initSlider()
        {
            slider = transform.Find("ContentRoot/sliderNode/Slider").GetComponent<Slider>();
            slider.onValueChanged.AddListener((value)=> {
                // Example: curLimitCoin 1,000,000,000 and value 0.34 give 340,000,000, which
                // ConvertNumber rounds to 300,000,000.
                addCoin = ConvertNumber((long)(Singleton<AnchorCompetitionMgr>.Instance.curLimitCoin*value));
                RefrashCoin();
            });
        }

        //刷新显示数字内容
        void RefrashCoin() 
        {
            coinStr = Singleton<AnchorCompetitionMgr>.Instance.ConvertNumberToFormatString(addCoin);
            // Compares the formatted string, so this branch runs whenever
            // ConvertNumberToFormatString renders addCoin as "0".
            if (coinStr == "0")
            {
                addCoinText.text = "不追加";
            }
            else
            {
                addCoinText.text = $"追加{coinStr}";
            }
            // The title shows the base match cost plus the chosen extra amount.
            tittleRewardCoin.text = Singleton<AnchorCompetitionMgr>.Instance.ConvertNumberToFormatString( addCoin+ Singleton<AnchorCompetitionMgr>.Instance.AhchorCompetitionInfo.matchBaseInfo.matchCost);
        }
        private void BackBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            CancelBtnFunc(null);
        }

        void CancelBtnFunc(Button btn)
        {
            DDZUIMgr.Instance.CloseWindow<UISelfBuiltComAnchorAddCoin>();
        }

        void ReduceBtnFunc(Button btn)
        {
            // Returns when the amount is already zero or below.
            if (addCoin <= 0)
            {
                return;
            }
            addCoin -= constYi;
            RefrashSlider();

        }

        void AddBtnFunc(Button btn)
        {
            // Returns once addCoin has reached curLimitCoin; setting slider.value afterwards keeps
            // the slider within its range, and its handler recomputes addCoin.
            if (addCoin >= Singleton<AnchorCompetitionMgr>.Instance.curLimitCoin)
            {
                return;
            }
            addCoin += constYi;
            RefrashSlider();
        }

        void RefrashSlider()
        {
            RefrashCoin();
            // Sets the slider to addCoin's share of curLimitCoin. Changing slider.value fires the
            // onValueChanged handler, which re-rounds addCoin from the new position.
            float value = addCoin / (float)Singleton<AnchorCompetitionMgr>.Instance.curLimitCoin;
            slider.value = value;
        }
        void SureBtnFunc(Button btn)
        {
            // In state 0 the amount is only stored locally for later creation; any other state
            // sends an add-bonus request right away.
            if (Singleton<AnchorCompetitionMgr>.Instance.competitionCreateState == 0)
            {
                long coin = Singleton<AnchorCompetitionMgr>.Instance.AhchorCompetitionInfo.matchBaseInfo.matchCost + addCoin;
                // With no extra amount the window closes without storing anything.
                if (addCoin == 0)
                {
                    CancelBtnFunc(null);
                    return;
                }
                // The total of base cost plus extra must not exceed userChips.
                if (coin > Singleton<AnchorCompetitionMgr>.Instance.AhchorCompetitionInfo.userChips)
                {
                    GameCommon.ShowTips("持有金币不足");
                    return;
                }
                Singleton<AnchorCompetitionMgr>.Instance.curRewardCoin = Singleton<AnchorCompetitionMgr>.Instance.AhchorCompetitionInfo.matchBaseInfo.matchCost + addCoin;
                // 因为UIRuleCreateScrollView。OnEnable()调用的比较晚，所以这里先把金币设置的UIAnchorCreate UIRuleCreateScrollView.OnEnable可以拿到数据创建
                EventCenter.Instance.SendEvent(UIEventType.UI_ANCHOR_REFRASH_COMPETITIOM_ADD_SUCCESS);
                CancelBtnFunc(null);
                return;
            }

            Singleton<AnchorCompetitionMgr>.Instance.SendReqAddBonus(addCoin);
            CancelBtnFunc(null);
        }
        long ConvertNumber(long num)
        {
            // Rounds to the nearest whole step: 340,000,000 gives 3.4, then 3, then 300,000,000.
            // Math.Round rounds ties to even, so 250,000,000 gives 200,000,000.
            return (long)Math.Round((num * 1.0f / constYi)) * constYi;
        }
    }

}

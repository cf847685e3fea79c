/*
 * Shows a player the details of one anchor cup match and lets them sign up, withdraw or go to the
 * match. Every panel reads the manager singleton's anchorCupMatchInfo. initView caches the widgets
 * through the Init methods, then RefrashData fills the name, the prize, the payout rows, the rules
 * and the record. playCompetitionState, copied from the manager, decides which labels and button
 * RefrashPlayerState shows and what PlayerStateBtnFunc sends. One countdown coroutine at a time
 * ticks each second toward an expiry; when it runs out, it either moves the state on locally or
 * sends a new request, and the UI_ANCHOR_REFRASH_COMPETITIOM_INFOS event re-reads the state.
 */
using DDZ.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{

    public class UISelfBuiltComAnchorInfoPlayer : UIAniBaseView
    {
        /// <summary>
        /// Red used for the full and closed notices on countDownNoTextTwo.
        /// </summary>
        UnityEngine.Color32 colorRed = new UnityEngine.Color32(255, 87, 87, 255);
        UnityEngine.Color32 coloBlue = new UnityEngine.Color32(65, 123, 218, 255);
        Button btnAdd;
        Text textType;
        Text textTime;
        Transform scrollReward;
        Transform scrollRewardDes;
        Transform scrollRule;
        GameObject objReward;
        GameObject objRewardDes;
        Transform historyNode;
        Text historyText;
        GameObject textTittle;
        GameObject ruleTextNode;
        Text countDownYesText;
        Text countDownNoText;
        Text countDownNoTextTwo;
        /// <summary>
        /// Local positions read from the stateOnePos and stateTwoPos marker children; each state
        /// layout puts its widgets in one of these two slots.
        /// </summary>
        Vector3 stateOnePos;
        Vector3 stateTwoPos;
        Button btnplayerState;
        Transform playerStateNode;
        URLRawImage icon;
        /// <summary>
        /// Handle of the single running countdown. StartCountDown stops whatever this holds before
        /// it starts ticking, and OnDisable stops it as well.
        /// </summary>
        Coroutine coroutine;
        /// <summary>
        /// Copy of the manager's competitionState, taken by RefrashStateData. UpdateState may move
        /// it to 6 locally without taking a new copy from the manager.
        /// </summary>
        private int playCompetitionState;
        /// <summary>
        /// Absolute deadline: the GlobalFunc.GetTimeStamp(true) value when the countdown starts,
        /// plus the expiry value.
        /// </summary>
        private long endTime;
        private bool IsTEST = true;

        public override void initView()

        {
            // InitBtn has to run before InitPlayerState, because it assigns playerStateNode, which
            // InitPlayerState searches. Every Init call must finish before RefrashData uses the
            // cached widgets.
            InitBtn();
            InitReward();
            InitRewardDes();
            InitRule();
            InitPlayerState();
            textType = transform.Find("ContentRoot/nodeReward/Image/TextDes").GetComponent<Text>();
            RefrashData();
        }



        /// <summary>
        /// Fills every panel from the manager's anchorCupMatchInfo, which must be non-null by now.
        /// RefrashReward and RefrashRule add new children on each call instead of reusing old ones.
        /// This method is called only from initView; later state changes go through
        /// RefrashStateData.
        /// </summary>
        private void RefrashData()
        {
            RefrashStateData();
            RefrashReward();
            RefrashRewardDes();
            RefrashRule();
            RefrashHistory();
            textType.text = Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.name;
        }
        /// <summary>
        /// Re-reads the manager's state and redraws the status area. It is also the handler for the
        /// refresh event registered in OnAddListener.
        /// </summary>
        private void RefrashStateData()
        {
            playCompetitionState = Singleton<AnchorCompetitionMgr>.Instance.competitionState;//0未知1未开始2报名中3报名满4达到开赛时间比赛中5已报名比赛中6已报名比赛结束
            RefrashPlayerState();
        }
        private void InitBtn()
        {
            transform.Find("ContentRoot/buttons/btn_x").GetComponent<Button>().onClick.AddListener(BackBtnFunc);
            GameCommon.RegisterButtonClickEvent(transform.Find("ContentRoot/buttons/btn_rule"), RuleBtnFunc);
            //playerState
            playerStateNode = transform.Find("ContentRoot/nodePlayerState");
            btnplayerState = playerStateNode.Find("btn_playerState").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(btnplayerState, PlayerStateBtnFunc);
        }
        private void BackBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");

            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISelfBuiltComAnchorInfoPlayer>();
        }

        private void RuleBtnFunc(UnityEngine.UI.Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISelfBuiltComAnchorRule>();
        }
        /// <summary>
        /// Acts on the status button using the last copied state. In state 2, a player who has not
        /// joined sends 1 if the match is not full, and a joined player sends 2; the two checks
        /// never both fire, because the first one needs joined to be false. In state 3, only joined
        /// players can send 2. In state 4, a joined player leaves for UIModeView; anyone else sends
        /// 1 if the match is not full. State 5 always leaves for UIModeView, and other states do
        /// nothing.
        /// </summary>
        private void PlayerStateBtnFunc()
        {
            switch (playCompetitionState)//0未知1未开始2报名中3报名满4达到开赛时间比赛中5已报名比赛中6已报名比赛结束
            {
                case 2:
                    if (!Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.isFull && !Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.joined)
                    {
                        Singleton<AnchorCompetitionMgr>.Instance.SendReqSignUoOrWithdrawal(1, Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.code, "");
                    }
                    if (Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.joined)
                    {
                        Singleton<AnchorCompetitionMgr>.Instance.SendReqSignUoOrWithdrawal(2, Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.code, "");
                    }
                    break;
                case 3:
                    if (Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.joined)
                    {
                        Singleton<AnchorCompetitionMgr>.Instance.SendReqSignUoOrWithdrawal(2, Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.code, "");
                    }
                    break;
                case 4:
                    if (Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.joined)
                    {
                        BackBtnFunc();
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIModeView>();
                    }
                    else
                    {
                        if (!Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.isFull)
                        {
                            Singleton<AnchorCompetitionMgr>.Instance.SendReqSignUoOrWithdrawal(1, Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.code, "");
                        }
                    }
                    break;
                case 5:
                    BackBtnFunc();
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIModeView>();
                    break;
                default:
                    break;
            }

        }
        #region  奖品
        private void InitReward()
        {
            scrollReward = transform.Find("ContentRoot/nodeReward/ScrollView/Viewport/Content");
            objReward = transform.Find("ContentRoot/nodeReward/rewardNode").gameObject;
            icon = transform.Find("ContentRoot/nodeReward/imgIcon").GetComponent<URLRawImage>();
        }
        /// <summary>
        /// Sets the cup icon URL and adds one prize row whose text is matchCost formatted by the
        /// manager. Each call clones the rewardNode template again under the scroll content. The
        /// clone is activated explicitly, because Instantiate copies the template's active state.
        /// </summary>
        private void RefrashReward()
        {
            icon.ImgUrl = Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.icon;
            GameObject obj = Instantiate(objReward, scrollReward);
            obj.SetActive(true);
            obj.transform.Find("TextDes").GetComponent<Text>().text = Singleton<AnchorCompetitionMgr>.Instance.ConvertNumberToFormatString(Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.matchCost);
        }
        private void InitRewardDes()
        {
            scrollRewardDes = transform.Find("ContentRoot/nodeRewardDes/ScrollView/Viewport/Content");
            objRewardDes = transform.Find("ContentRoot/nodeRewardDes/programNode").gameObject;
            historyNode = transform.Find("ContentRoot/nodeRewardDes/historyNode");
            historyText = transform.Find("ContentRoot/nodeRewardDes/historyNode/TextHistory").GetComponent<Text>();
        }
        /// <summary>
        /// Adds one row per distribution rule, in list order. An empty list leaves the existing
        /// rows untouched.
        /// </summary>
        private void RefrashRewardDes()
        {
            AnchorCupMatchInfo matchInfo = Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo;
            for (int i = 0; i < matchInfo.distributionRules.Count; i++)
            {
                UpdateOneDes(i, matchInfo.distributionRules[i]);
            }
        }
        /// <summary>
        /// Reuses the child at this index if the content already has one, and clones programNode
        /// otherwise, so repeated refreshes update rows in place; extra children beyond the rule
        /// count are kept. Even indexes show ImageBg, so rows 0, 2, 4 get a background and rows 1,
        /// 3 do not.
        /// </summary>
        private void UpdateOneDes(int index, DistributionRules distributionRule)//实例化UI
        {
            Transform onerankreward;
            if (index < scrollRewardDes.childCount)
            {
                onerankreward = scrollRewardDes.GetChild(index);
            }
            else
            {
                onerankreward = Instantiate(objRewardDes, scrollRewardDes).transform;
                onerankreward.gameObject.SetActive(true);
            }
            onerankreward.transform.Find("ImageBg").gameObject.SetActive(index % 2 == 0);
            onerankreward.transform.Find("GameObject/TextRanking").GetComponent<Text>().text = distributionRule.rankDesc;


            // The first reward's ratio is a share of matchCost, cut down to a whole number: ratio
            // 0.25 with matchCost 1000 gives 250. rewards must hold at least one item, or the list
            // indexer throws.
            long needRatio = (long)(distributionRule.rewards[0].ratio * Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.matchCost);
            string text = Singleton<AnchorCompetitionMgr>.Instance.ConvertNumberToFormatString(needRatio,true,true);
            // Rewards after the first add only their rewardDesc, appended with no separator, so
            // any spacing has to be part of the description text.
            for (int i = 1; i < distributionRule.rewards.Count; i++)
            {
                text += distributionRule.rewards[i].rewardDesc;
            }
            onerankreward.transform.Find("GameObject/TextDes").GetComponent<Text>().text = text;
            // Forces the row's layout to recalculate right away, so the row size matches the new
            // text in this frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(onerankreward.transform.Find("GameObject").gameObject.GetComponent<RectTransform>());
        }
        #endregion

        #region  Rule
        private void InitRule()
        {
            Transform rulenode = transform.Find("ContentRoot/nodeRule");
            scrollRule = rulenode.Find("ScrollView/Viewport/Content");
            textTittle = rulenode.Find("TextTittle").gameObject;
            ruleTextNode = rulenode.Find("TextOne").gameObject;
        }
        /// <summary>
        /// Builds the rule list: a heading from matchModeDesc followed by a colon, one line per
        /// introduce entry, a fixed special-rules heading, then one line per limitConditionsDesc
        /// entry. It always appends, so any later rebuild must clear scrollRule with Clearn first,
        /// as UpdateState does.
        /// </summary>
        private void RefrashRule()
        {
            GameObject objTittle = Instantiate(textTittle, scrollRule);
            objTittle.SetActive(true);
            objTittle.GetComponent<Text>().text = $"{Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.matchModeDesc}:";
            for (int i = 0; i < Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.introduce.Count; i++)
            {
                GameObject obj = Instantiate(ruleTextNode, scrollRule);
                obj.SetActive(true);
                obj.transform.Find("Text").GetComponent<Text>().text = Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.introduce[i];
            }
            GameObject objTittle2 = Instantiate(textTittle, scrollRule);
            objTittle2.SetActive(true);
            objTittle2.GetComponent<Text>().text = "特殊规则：";
            for (int i = 0; i < Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.limitConditionsDesc.Count; i++)
            {
                GameObject obj = Instantiate(ruleTextNode, scrollRule);
                obj.SetActive(true);
                obj.transform.Find("Text").GetComponent<Text>().text = Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.limitConditionsDesc[i];
            }
        }
        #endregion
        #region
        /// <summary>
        /// Captures the two layout slots and the two text widgets. countDownNoTextTwo is a clone of
        /// countDownNoText under the same parent, so two texts with the same style can show at
        /// once, one in each slot.
        /// </summary>
        private void InitPlayerState()
        {
            stateOnePos = playerStateNode.Find("stateOnePos").localPosition;
            stateTwoPos = playerStateNode.Find("stateTwoPos").localPosition;
            countDownYesText = playerStateNode.Find("textCountDownYes").GetComponent<Text>();
            countDownNoText = playerStateNode.Find("textCountDownNo").GetComponent<Text>();
            countDownNoTextTwo = Instantiate(countDownNoText.gameObject, playerStateNode).GetComponent<Text>();
        }
        #region  RefrashPlayerState
        /// <summary>
        /// Hides all four status widgets first, so each case turns on only what it needs. State 0,
        /// or any value not listed, leaves the area empty.
        /// </summary>
        private void RefrashPlayerState()
        {
            countDownNoText.gameObject.SetActive(false);
            countDownYesText.gameObject.SetActive(false);
            btnplayerState.gameObject.SetActive(false);
            countDownNoTextTwo.gameObject.SetActive(false);

            switch (playCompetitionState)//0未知1未开始2报名中3报名满4达到开赛时间比赛中5已报名比赛中6已报名比赛结束
            {
                // State 1 shows the fee text in slot one and a countdown to signUpStartExpire in
                // slot two, with no button.
                case 1:
                    UpdateFreeState(countDownNoText);
                    countDownYesText.gameObject.SetActive(true);
                    countDownYesText.transform.localPosition = stateTwoPos;
                    coroutine = StartCoroutine(StartCountDown(Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.signUpStartExpire));
                    break;
                // States 2 and 4 make the same three-way choice. A joined player gets the
                // countdown and button, a full match gets the full notice, and anyone else gets
                // the fee text and the sign-up button. Joined means UpdateState5 in state 2 and
                // UpdateState6 in state 4.
                case 2:
                    if (Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.joined)
                    {
                        UpdateState5();
                    }
                    else if (Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.isFull)
                    {
                        UpdateState3();
                    }
                    else
                    {
                        UpdateState1();
                    }
                    break;
                // In states 3 and 5, joined players get UpdateState5 or UpdateState6, and everyone
                // else gets the closed notice from UpdateState4.
                case 3:
                    if (Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.joined)
                    {
                        UpdateState5();
                    }
                    else
                    {
                        UpdateState4();
                    }
                    break;
                case 4:
                    if (Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.joined)
                    {
                        UpdateState6();
                    }
                    else if (Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.isFull)
                    {
                        UpdateState3();
                    }
                    else
                    {
                        UpdateState1();
                    }
                    break;
                case 5:
                    if (Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.joined)
                    {
                        UpdateState6();
                    }
                    else
                    {
                        UpdateState4();
                    }
                    break;
                // State 6 shows only a fixed text in slot two.
                case 6:
                    countDownNoText.gameObject.SetActive(true);
                    countDownNoText.transform.localPosition = stateTwoPos;
                    countDownNoText.text = $"比赛已结束";
                    countDownNoTextTwo.color = colorRed;

                    break;

                default:
                    break;
            }
        }
        #endregion
        #region 页签Update

        /// <summary>
        /// Fee text in slot one and the sign-up button in slot two.
        /// </summary>
        private void UpdateState1()//1显示|报名图片|报名按钮   
        {
            //countDownYesTextPreText 图片报名
            UpdateFreeState(countDownNoText);
            btnplayerState.gameObject.SetActive(true);
            btnplayerState.transform.localPosition = stateTwoPos;
            btnplayerState.transform.Find("Text").GetComponent<Text>().text = "立即报名";
        }

        /// <summary>
        /// Fee text in slot one and a red notice in slot two; the button stays hidden.
        /// </summary>
        private void UpdateState3()//1显示图片|报名人数已满
        {
            //countDownYesTextPreText 图片报名
            UpdateFreeState(countDownNoText);
            countDownNoTextTwo.gameObject.SetActive(true);
            countDownNoTextTwo.transform.localPosition = stateTwoPos;
            countDownNoTextTwo.text = $"报名人数已满";
            countDownNoTextTwo.color = colorRed;
        }

        private void UpdateState4()//1显示图片|报名已截至
        {
            //countDownYesTextPreText 图片报名
            UpdateFreeState(countDownNoText);
            countDownNoTextTwo.gameObject.SetActive(true);
            countDownNoTextTwo.transform.localPosition = stateTwoPos;
            countDownNoTextTwo.text = $"报名已截止";
            countDownNoTextTwo.color = colorRed;
        }
        /// <summary>
        /// Countdown to matchStartExpire in slot one and the button in slot two. Starting the
        /// coroutine replaces any countdown already running, as StartCountDown stops the old one.
        /// </summary>
        private void UpdateState5()//2显示|距离开始|退赛  倒计时
        {
            countDownYesText.gameObject.SetActive(true);
            countDownYesText.transform.localPosition = stateOnePos;
            coroutine = StartCoroutine(StartCountDown(Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.matchStartExpire));
            btnplayerState.gameObject.SetActive(true);
            btnplayerState.transform.localPosition = stateTwoPos;
            btnplayerState.transform.Find("Text").GetComponent<Text>().text = "退赛";
        }
        /// <summary>
        /// Same layout as UpdateState5, but counting down to matchEndExpire.
        /// </summary>
        private void UpdateState6()//2显示|比赛中|进入赛场 
        {
            countDownYesText.gameObject.SetActive(true);
            countDownYesText.transform.localPosition = stateOnePos;
            coroutine = StartCoroutine(StartCountDown(Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.matchEndExpire));
            btnplayerState.gameObject.SetActive(true);
            btnplayerState.transform.localPosition = stateTwoPos;
            btnplayerState.transform.Find("Text").GetComponent<Text>().text = "前往赛场";
        }
        /// <summary>
        /// Writes the fee line into the given text, in slot one. A tickets value above zero shows
        /// the ticket count; zero or a negative value shows the free text.
        /// </summary>
        private void UpdateFreeState(Text text)//报名是否免费
        {
            text.gameObject.SetActive(true);
            text.transform.localPosition = stateOnePos;
            if (Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.tickets > 0)               //(每人消耗10积分)
                text.text = $"消耗{Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.tickets}比赛积分";
            else
                text.text = "免费报名";
        }
        #endregion
        IEnumerator StartCountDown(int expires)
        {
            // StartCoroutine runs this body up to its first yield before it returns, so coroutine
            // still holds the previous countdown at this point. Stopping it keeps only one ticker
            // alive, and the caller then stores the new handle.
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
                coroutine = null;
            }
            // The remaining time is recomputed from the clock on every tick, so a wait longer than
            // one second does not delay expiry. Example: expires 200 gives endTime = now + 200,
            // and after 50 ticks the text shows about 150.
            endTime = GlobalFunc.GetTimeStamp(true) + expires;
            WaitForSeconds time = new WaitForSeconds(1f);
            // The bound caps the loop at expires + 1 ticks. A negative expires never enters the
            // loop, while 0 reaches UpdateState on the first pass.
            for (int i = expires; i >= 0; i--)//0未知1未开始2报名中3报名满4达到开赛时间比赛中5已报名比赛中6已报名比赛结束
            {
                int currentTime = (int)(endTime - GlobalFunc.GetTimeStamp(true));
                if (currentTime <= 0)
                {
                    UpdateState();
                    break;
                }

                // The format style follows playCompetitionState; see GetStrType.
                CountDownType type = GetStrType();
                countDownYesText.text = Singleton<AnchorCompetitionMgr>.Instance.CountDownTime(currentTime, type);
                yield return time;
            }
        }
        void UpdateState()
        {
            // When the match ends in phase 4 or 5, the window moves to phase 6 locally. Any other
            // expiry rebuilds the rule rows and requests the match info again.
            if (playCompetitionState == 4 || playCompetitionState == 5)
            {
                playCompetitionState = 6;
                // The countdown loop breaks right after this returns, so no ticker is left running
                // in state 6.
                RefrashPlayerState();
            }
            else
            {
                // Clearing first keeps RefrashRule from duplicating the rule rows.
                Clearn();
                RefrashRule();
                Singleton<AnchorCompetitionMgr>.Instance.SendReqSendPassWord(Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.code, 2);
            }
        }
        /// <summary>
        /// Destroys every child of the rule content. Unity's Destroy completes at the end of the
        /// frame, so the old children still count until then, even while new rows are appended.
        /// </summary>
        private void Clearn()
        {
            for (int i = scrollRule.childCount - 1; i >= 0; i--)
            {
                Destroy(scrollRule.GetChild(i).gameObject);
            }
        }
        #region 文字格式统一12小时制  倒计时文本是什么样式
        /// <summary>
        /// Maps the raw state to a countdown format: 2 and 3 give typeTwo, 4 and 5 give typeThree,
        /// and 1, 6 or anything else give the default typeOne. It uses the raw state, not the
        /// joined-based layout, so a joined player in state 2 counting to the match start still
        /// gets typeTwo.
        /// </summary>
        CountDownType GetStrType()
        {
            CountDownType type = CountDownType.typeOne;
            switch (playCompetitionState)//0未知1未开始2报名中3报名满4达到开赛时间比赛中5已报名比赛中6已报名比赛结束
            {
                case 2:
                case 3:
                    type = CountDownType.typeTwo;
                    break;
                case 4:
                case 5:
                    type = CountDownType.typeThree;
                    break;
                default:
                    break;
            }
            return type;
        }
        #endregion
        #endregion
        #region 刷新历史战绩
        /// <summary>
        /// The win count takes priority: above zero, it shows the wins and stops. Otherwise, a
        /// topRank of 0 hides the record node, and any other topRank shows the best rank. Example:
        /// winCount 0 and topRank 3 shows the best-rank text with 3.
        /// </summary>
        private void RefrashHistory()
        {
            historyNode.gameObject.SetActive(true);
            if (Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.matchRecord.winCount > 0)
            {
                historyText.text = $"夺冠{Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.matchRecord.winCount}次";
                return;
            }
            if (Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.matchRecord.topRank == 0)
            {
                historyNode.gameObject.SetActive(false);
                return;
            }
            historyText.text = $"最高第{Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.matchRecord.topRank}名";
        }
        #endregion

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        /// <summary>
        /// Stops the countdown while the window is hidden and clears the handle, so StartCountDown
        /// finds nothing old to stop.
        /// </summary>
        protected override void OnDisable()
        {
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
                coroutine = null;
            }
            base.OnDisable();
        }

        /// <summary>
        /// Ties RefrashStateData to the competition refresh event, so whenever that event fires the
        /// state is re-copied and the status area redrawn. OnRemoveListener unregisters the same
        /// handler.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_ANCHOR_REFRASH_COMPETITIOM_INFOS, new EventCenter.EventNoneHandler(RefrashStateData));
        }
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_ANCHOR_REFRASH_COMPETITIOM_INFOS, new EventCenter.EventNoneHandler(RefrashStateData));
        }



        #region 数据模拟数据测试专用
        /// <summary>
        /// When IsTEST is set, replaces the manager's match info with fixed sample values,
        /// overwriting any info already loaded. The sample has four distribution rules, and only
        /// the first has two rewards, so UpdateOneDes appends a second description only for that
        /// row.
        /// </summary>
        private void initData()
        {
            if (!IsTEST) return;
            Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo = new AhchorCompetitionGetCodeInfoReadVo();
            Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.userId = 10811111;
            Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo = new AnchorCupMatchInfo();
            var anchorCupMatch = new AnchorCupMatchInfo();
            Singleton<AnchorCompetitionMgr>.Instance.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo = anchorCupMatch;
            anchorCupMatch.icon = "";
            anchorCupMatch.name = "卧龙凤雏杯";
            anchorCupMatch.code = 1111;
            anchorCupMatch.state = 1;
            anchorCupMatch.joined = false;
            anchorCupMatch.matchCost = 90000000000;
            anchorCupMatch.tickets = 11;
            anchorCupMatch.isFull = false;
            anchorCupMatch.signUpStartExpire = 200;
            anchorCupMatch.matchStartExpire = 200;
            anchorCupMatch.matchEndExpire = 200;
            anchorCupMatch.matchModeDesc = "左边拉满幸福美满";
            anchorCupMatch.introduce = new List<string>() { "介绍一fdsfdsafdsafdsfdsg", "介绍二dsfafdasfdafds介绍二dsfafdasfdafds介绍二dsfafdasfdafds介绍二dsfafdasfdafds介绍二dsfafdasfdafds介绍二dsfafdasfdafds介绍二dsfafdasfdafds" };
            anchorCupMatch.limitConditionsDesc = new List<string>() { "必须叫地主或抢地主必须主或抢地主必须叫地主或抢地主必须主或抢地主必须叫地主或抢地主必须主或抢地主必须叫地主或抢地主必须主或抢地主必须叫地主或抢地主必须主或抢地主必须叫地主或抢地主必须主或抢地主必须叫地主或抢地主必须主或抢地主", "必须使用加倍或超级加倍" };
            anchorCupMatch.matchRecord = new MatchRecord();
            anchorCupMatch.matchRecord.topRank = 1;
            anchorCupMatch.matchRecord.winCount = 2;
            anchorCupMatch.distributionRules = new List<DistributionRules>();
            anchorCupMatch.distributionRules.Add(new DistributionRules());
            anchorCupMatch.distributionRules[0].rankDesc = "1名";
            anchorCupMatch.distributionRules[0].rewards = new List<RewardAnchor>();
            anchorCupMatch.distributionRules[0].rewards.Add(new RewardAnchor());
            anchorCupMatch.distributionRules[0].rewards[0].count = 1;
            anchorCupMatch.distributionRules[0].rewards[0].ratio = 0.31444001197814941f;
            anchorCupMatch.distributionRules[0].rewards[0].itemId = "222";
            anchorCupMatch.distributionRules[0].rewards[0].rewardDesc = "10亿金币";
            anchorCupMatch.distributionRules[0].rewards.Add(new RewardAnchor());
            anchorCupMatch.distributionRules[0].rewards[1].count = 1;
            anchorCupMatch.distributionRules[0].rewards[1].ratio = 0.31444001197814941f;
            anchorCupMatch.distributionRules[0].rewards[1].itemId = "222";
            anchorCupMatch.distributionRules[0].rewards[1].rewardDesc = "+抢地主亿金币";

            anchorCupMatch.distributionRules.Add(new DistributionRules());
            anchorCupMatch.distributionRules[1].rankDesc = "2-10名";
            anchorCupMatch.distributionRules[1].rewards = new List<RewardAnchor>();
            anchorCupMatch.distributionRules[1].rewards.Add(new RewardAnchor());
            anchorCupMatch.distributionRules[1].rewards[0].count = 1;
            anchorCupMatch.distributionRules[1].rewards[0].ratio = 0.234439998865127f;
            anchorCupMatch.distributionRules[1].rewards[0].itemId = "222";
            anchorCupMatch.distributionRules[1].rewards[0].rewardDesc = "10222亿金币";

            anchorCupMatch.distributionRules.Add(new DistributionRules());
            anchorCupMatch.distributionRules[2].rankDesc = "11-20名";
            anchorCupMatch.distributionRules[2].rewards = new List<RewardAnchor>();
            anchorCupMatch.distributionRules[2].rewards.Add(new RewardAnchor());
            anchorCupMatch.distributionRules[2].rewards[0].count = 1;
            anchorCupMatch.distributionRules[2].rewards[0].ratio = 0.0344399996101856f;
            anchorCupMatch.distributionRules[2].rewards[0].itemId = "222";
            anchorCupMatch.distributionRules[2].rewards[0].rewardDesc = "10222亿金币";

            anchorCupMatch.distributionRules.Add(new DistributionRules());
            anchorCupMatch.distributionRules[3].rankDesc = "21-50名";
            anchorCupMatch.distributionRules[3].rewards = new List<RewardAnchor>();
            anchorCupMatch.distributionRules[3].rewards.Add(new RewardAnchor());
            anchorCupMatch.distributionRules[3].rewards[0].count = 1;
            anchorCupMatch.distributionRules[3].rewards[0].ratio = 0.0044399998150765896f;
            anchorCupMatch.distributionRules[3].rewards[0].itemId = "222";
            anchorCupMatch.distributionRules[3].rewards[0].rewardDesc = "10222亿金币";
        }
        #endregion
    }
}

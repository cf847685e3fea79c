/*
 * Shows the detail of the one competition cached in
 * NewYearCompetitionMgr.preNewYearCompetitionDetails.matchDetails: the name, three reward slots,
 * the rule lines and a player state area. The state area's widgets and button depend on
 * competitionState (0–6) together with the joined and isFull flags. initView looks up all nodes
 * and fills everything once; later ComDetailView events rerun only the state part. A single
 * countdown coroutine, tracked in coroutine, counts down to an expire time. When it runs out,
 * states 4 and 5 move to 6 locally, and the other states ask the server for fresh details. The
 * state button reads the same state and flags to choose between signing up, withdrawing and going
 * to the room.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class UINewYearCompetitionSignUp : UIAniBaseView
    {
        /// <summary>
        /// InitReward fills this list with exactly three entries, for rewardNode_1 to rewardNode_3
        /// in that order. rewardDesList is aligned with it index by index.
        /// </summary>
        List<URLRawImage> rewardIconList = new List<URLRawImage>();
        List<Text> rewardDesList = new List<Text>();

        bool IsTEST = true;

        Button btnAdd;  //随机报名赛事按钮
        Text textType;   //比赛名称
        Text textTime;   //比赛开始时间

        Transform scrollReward;//奖励滑动框 只显示一个但是有多个子item  "ContentRoot/nodeReward"
        Transform scrollRewardDes;//奖励滑动框 只显示一个但是有多个子item  "ContentRoot/nodeReward"
        Transform scrollRule;//赛事规则滑动框       "ContentRoot/nodeRule"
        GameObject objReward;//赛事奖励预制体    4个奖品    属于同一个RewardPanel    "ContentRoot/nodeReward/rewardTwo/rewardOne"
        GameObject objRewardDes;
        GameObject objRewardOne;
        Transform levelNode; //赛事等级提示语节点    是个提示语   属于同一个rewardDesPanel 一定会显示   "ContentRoot/nodeReward/rewardOne/levelNode"
        Transform historyNode;//历届赛事冠军节点，是个提示语  属于同一个rewardDesPanel 一定会显示      "ContentRoot/nodeReward/rewardOne/HistoryNode"
        Text historyText;
        GameObject textTittle;
        GameObject ruleTextNode;//显示文字内容的框

        Text countDownYesText;//获奖结算倒计时 "ContentRoot/nodePlayerState/textCountDownYes" 
        Text countDownNoText;//未获奖/未开始报名倒计时 "ContentRoot/nodePlayerState/textCountDownNo"
        /// <summary>
        /// Clone of countDownNoText made in InitPlayerState, so a fee line and a status line can
        /// show at the same time.
        /// </summary>
        Text countDownNoTextTwo;
        /// <summary>
        /// Local positions of two marker nodes. Each state moves its widgets onto one of them, so
        /// no widget has a fixed place.
        /// </summary>
        Vector3 stateOnePos;
        Vector3 stateTwoPos;
        Button btnplayerState; //前往赛场 退赛 随机报名节点//玩家状态节点and btn-- "ContentRoot/nodePlayerState/btn_playerState"
        Transform playerStateNode;
        /// <summary>
        /// Handle of the one running countdown. StartCountDown stops the old one before a new one
        /// runs, and OnDisable stops it too.
        /// </summary>
        Coroutine coroutine; //倒计时协程

        //定义变量，直接从预制体cell 上挂接的脚本上获取的数据（静态数据）
        int competitionState;  //判断比赛状态，隐藏显示那一块   需要玩家状态一直刷新 需要访问缓存值
        //倒计时的结束时间
        long endTime; //  需要访问缓存值


        Color32 colorRed = new Color32(255, 87, 87, 255);
        Color32 coloBlue = new Color32(65, 123, 218, 255); 
        /// <summary>
        /// Node lookups must finish before RefrashData, which writes into those nodes. The first
        /// fill happens here; later ComDetailView events refresh only the state area.
        /// </summary>
        public override void initView()
        {
            InitBtn();
            InitReward();
            InitRule();
            InitPlayerState();
            textType = transform.Find("ContentRoot/nodeReward/Image/TextDes").GetComponent<Text>();

            RefrashData();
            // Stays true while this view is enabled. OnDisable clears it.
            Singleton<NewYearCompetitionMgr>.Instance.singleComIsShow = true;
        }

        private void RefrashData()   //请求赛事详情之后刷新
        {
            RefrashStateData();

            RefrashReward();
            // Rules are built in a coroutine so the layout rebuild can wait one frame after the
            // line nodes are added.
            StartCoroutine(RefrashRule());
            textType.text = Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.name;

        }

        private void RefrashStateData()
        {
            //解决点击返回赛事列表会请求数据
            if (Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails == null ||
              Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails == null) return;

            // When details are missing, the guard above returns early and leaves the state area
            // exactly as it was, with nothing hidden or reset.
            competitionState = Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.state;
            //比赛状态
            RefrashPlayerState();
        }

        #region 按钮
        //关闭按钮
        //报名按钮
        //规则按钮
        void InitBtn()
        {
            transform.Find("ContentRoot/buttons/btn_x").GetComponent<Button>().onClick.AddListener(BackBtnFunc);

            GameCommon.RegisterButtonClickEvent(transform.Find("ContentRoot/buttons/btn_rule"), RuleBtnFunc, true, true);
          
            playerStateNode = transform.Find("ContentRoot/nodePlayerState");
            btnplayerState = playerStateNode.Find("btn_playerState").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(btnplayerState, PlayerStateBtnFunc, true, true);

            transform.Find("ContentRoot/nodePlayerState/rewardDetailBtn").GetComponent<UISoundButton>().AddListener(OnclickRewardDetail,true,true);
        }

        private void OnclickRewardDetail()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UINewYearComRewardDetails>();
        }

        //返回按钮
        void BackBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UINewYearCompetitionSignUp>();

        }
        //比赛规则
        void RuleBtnFunc(Button btn)
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UINewYearCompetitionHelp>();
        }

        void PlayerStateBtnFunc()
        {
            // Chooses the button action to match the label RefrashPlayerState gave the button.
            // Action 1 is sent where the button reads 立即报名, and action 2 where it reads 退赛. States
            // 0, 1 and 6 do nothing because the button stays hidden in them.
            switch (competitionState)
            {
                case 0: break;
                case 1: break;
                case 2:
                    // In state 2, an unjoined player sign up while places remain, and a joined
                    // player withdraws. Both conditions read the cached joined flag.
                    if (!Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.isFull && !Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.joined)
                    {
                        Singleton<NewYearCompetitionMgr>.Instance.SendReqSignUoOrWithdrawal(1, Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.code, Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.id);
                    }
                    if (Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.joined)
                    {
                        Singleton<NewYearCompetitionMgr>.Instance.SendReqSignUoOrWithdrawal(2, Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.code, Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.id);
                    }
                    break;
                case 3:
                    if (Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.joined)
                    {
                        Singleton<NewYearCompetitionMgr>.Instance.SendReqSignUoOrWithdrawal(2, Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.code, Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.id);
                    }
                    break;
                case 4:
                    // In state 4, a joined player goes to the room, and an unjoined player may
                    // still sign up while places remain.
                    if (Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.joined)
                    {
                        BtnGoToRoomView();
                    }
                    else
                    {
                        if (!Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.isFull)
                        {
                            Singleton<NewYearCompetitionMgr>.Instance.SendReqSignUoOrWithdrawal(1, Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.code, Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.id);
                        }
                    }
                    break;
                case 5:
                    // State 5 shows this button only for joined players (through UpdateState6), so
                    // the click goes straight to the room.
                    BtnGoToRoomView();
                    break;
                case 6:
                    break;
            }
        }

        private void BtnGoToRoomView()
        {
            // This window is closed before the mode view opens. selectModeInit is set before
            // GetPlayModeByListIndex reads it, so the secondary hall opens for the match's own
            // mode.
            BackBtnFunc();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIModeView>();

            HallInfo.Instance.roomList.selectModeInit = GetSelectMode();
            string playMode = MonoSingleton<RoomMgr>.Instance.GetPlayModeByListIndex(HallInfo.Instance.roomList.selectModeInit);

            MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall(playMode);
        }

        private int GetSelectMode()
        {
            // Mode list index used when skipType matches no case, including when it is null.
            // Example: "xueliubabao" gives 9, "bomb" gives 0 and any other value gives 1.
            int selectModeInit = 1;
            string skipType = Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.skipType;
            switch (skipType)
            {
                case "combo_bomb": selectModeInit = 11; break;
                case "xueliubabao": selectModeInit = 9; break;
                case "bomb": selectModeInit = 0; break;
            }
            return selectModeInit;
        }
        #endregion
        #region 奖励
        //初始化UI面板
        void InitReward()
        {
            // 获取页面三个奖励图标和描述
            for(int i=1;i<4;i++)
            {
                //图标
                URLRawImage imgIcon = transform.Find(string.Format("ContentRoot/nodeReward/rewardNode_{0}/rewardImg", i)).GetComponent<URLRawImage>();
                // Slots 1 to 3 land at indices 0 to 2 of both lists.
                rewardIconList.Add(imgIcon);

                Text textDes = transform.Find(string.Format("ContentRoot/nodeReward/rewardNode_{0}/TextDes", i)).GetComponent<Text>();
                rewardDesList.Add(textDes);
            }
        }

        //更新奖励面板
        void RefrashReward()
        {
            if (Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails == null ||
                Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails == null) return;
            //更新奖励图标和描述
            PreCompetitionDetails preCompetitionDetails = Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails;
            // When rewardsList is missing, the slots keep whatever they showed before.
            if (preCompetitionDetails.rewardsList == null) return;
            int i = 0;
            // Writes rewards in order into the three slots. Entries beyond the slot count are not
            // shown.
            foreach (RewardDetails rewardDetails in preCompetitionDetails.rewardsList)
            {
                if (i >= rewardIconList.Count || i >= rewardDesList.Count) break;
                rewardIconList[i].ImgUrl = rewardDetails.pic;
                rewardDesList[i].text = rewardDetails.name;
                i++;
            }
        }

        #endregion

        #region 赛事规则
        //初始化赛事规则节点
        private void InitRule()
        {
            Transform node = transform.Find("ContentRoot/nodeRule");
            scrollRule = node.Find("ScrollView/Viewport/Content");
            textTittle = node.Find("TextTittle").gameObject;
            // Template for one rule line. Its copies are set active, so the template itself can
            // stay hidden.
            ruleTextNode = node.Find("TextOne").gameObject;
        }

        //赛事规则更新
        IEnumerator RefrashRule()
        {
            // Adds one copy per introduce string, in order. An empty list adds nothing but the
            // layout is still rebuilt.
            foreach (string rule in Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.introduce)
            {
                GameObject textNode = Instantiate(ruleTextNode, scrollRule);
                textNode.SetActive(true);
                textNode.transform.Find("Text").GetComponent<Text>().text = rule;
            }
            // Rebuilds the content rect one frame after the copies are added, so the scroll
            // content is sized to the new lines.
            yield return null;
            LayoutRebuilder.ForceRebuildLayoutImmediate(scrollRule.gameObject.GetComponent<RectTransform>());
        }

        #endregion

        #region 玩家状态
        void InitPlayerState()
        {
            /*
             * 节点0 报名消耗红豆节点
             * 节点1 报名截至倒数节点
             * 节点2 立即报名 随机报名 站点视图关闭节点
             * 节点3 倒计时结算 --比赛开始倒计时 --比赛结束倒计时
             * 节点4 未获奖/报名人数已满 -- 报名截至
             * 节点5 报名时间开始倒计时节点
             * 节点6 比赛结束文字提示节点
             * 节点7 退赛
             * 节点8 进入赛场
             */

            stateOnePos = playerStateNode.Find("stateOnePos").localPosition;
            stateTwoPos = playerStateNode.Find("stateTwoPos").localPosition;
            countDownYesText = playerStateNode.Find("textCountDownYes").GetComponent<Text>();
            countDownNoText = playerStateNode.Find("textCountDownNo").GetComponent<Text>();
            //复制一个在节点4使用
            countDownNoTextTwo = Instantiate(countDownNoText.gameObject, playerStateNode).GetComponent<Text>();
        }

        void RefrashPlayerState()
        {
            /*
             * competitionState
             * 0--未开始报名
             * 1--倒计时到晚上8点前开始报名
             * 2--开始报名，先是立即报名后随机报名
             * 3--报名人数已满
             * 4--比赛开始，点击随机报名则进入赛场
             * 5--点击退赛
             * 6--比赛结束
             */

            countDownNoText.gameObject.SetActive(false);
            countDownYesText.gameObject.SetActive(false);
            btnplayerState.gameObject.SetActive(false);
            countDownNoTextTwo.gameObject.SetActive(false);
            switch (competitionState)
            {
                case 0:
                    countDownNoText.gameObject.SetActive(true);
                    countDownNoText.transform.localPosition = stateTwoPos;
                    countDownNoText.text = "未开始报名";
                    countDownNoTextTwo.color =coloBlue;
                    break;
                case 1:
                    //两个倒计时，报名倒计时和赛事开始倒计时   //该开始位置需要重置 因为计费的问题有时候会在中间
                    UpdateFreeState(countDownNoText);
                    countDownYesText.gameObject.SetActive(true);
                    countDownYesText.transform.localPosition = stateTwoPos;
                    coroutine = StartCoroutine(StartCountDown(Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.
                    matchDetails.signUpStartExpire));
                    break;
                case 2:   //可以报名 (已进入预报名，有报名截至倒计时，还有赛事开始倒计时//时间是颠倒的) （节点需要重排）
                    if (Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.joined)
                    {
                        // A joined player in state 2 or 3 gets a countdown to match start and a
                        // withdraw button.
                        UpdateState5();

                    }
                    else  //立即报名
                    {
                        // UpdateState3 shows the fee line plus 报名人数已满. UpdateState1 shows the fee
                        // line plus the sign-up button.
                        if (Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.isFull)
                        {
                            UpdateState3();
                        }
                        else
                        {
                            UpdateState1();
                        }
                    }

                    break;
                case 3: //报名人数已满 //还能介入，有赛事开始倒计时        //时间是颠倒的
                    if (Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.joined)
                    {
                        UpdateState5();
                    }
                    else
                    {
                        //报名已截止
                        UpdateState4();
                    }
                    break;
                case 4://获奖结算倒计时  已经进入赛场，可前往赛场   还能随机报名             //时间是正算的
                    if (Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.joined)
                    {
                        // A joined player in state 4 or 5 gets a countdown to match end and a
                        // button that leads to the room.
                        UpdateState6();
                    }
                    else
                    {
                        if (Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.isFull)
                        {
                            UpdateState3();
                        }
                        else
                        {
                            UpdateState1();
                        }
                    }
                    break;
                case 5: //锦标赛开启中   点击退赛   不一定会返回                                 //时间是正算的

                    if (Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.joined)
                    {
                        UpdateState6();
                    }
                    else
                    {
                        //报名已截止
                        UpdateState4();
                    }
                    break;
                case 6://比赛已结束   4 倒计时无  类似于状态2
                    // Case 6 starts no countdown, so reaching it through UpdateState ends the
                    // timed updates.
                    countDownNoText.gameObject.SetActive(true);
                    countDownNoText.transform.localPosition = stateTwoPos;
                    countDownNoText.text = "比赛已结束";
                    countDownNoTextTwo.color = colorRed;
                    break;
            }
        }

        void UpdateState1()
        {
            UpdateFreeState(countDownNoText);
            btnplayerState.gameObject.SetActive(true);
            btnplayerState.transform.localPosition = stateTwoPos;
            btnplayerState.transform.Find("Text").GetComponent<Text>().text = "立即报名";
        }

        void UpdateState3()
        {
            UpdateFreeState(countDownNoText);
            countDownNoTextTwo.gameObject.SetActive(true);
            countDownNoTextTwo.transform.localPosition = stateTwoPos;
            countDownNoTextTwo.text = "报名人数已满";
            countDownNoTextTwo.color = colorRed;
        }

        void UpdateState4()
        {
            UpdateFreeState(countDownNoText);
            countDownNoTextTwo.gameObject.SetActive(true);
            countDownNoTextTwo.transform.localPosition = stateTwoPos;
            countDownNoTextTwo.text = "报名已截止";
            countDownNoTextTwo.color = colorRed;
        }

        /// <summary>
        /// The countdown is started before the button is shown. StartCountDown replaces any
        /// countdown already running.
        /// </summary>
        void UpdateState5()
        {
            countDownYesText.gameObject.SetActive(true);
            countDownYesText.transform.localPosition = stateOnePos;
            coroutine = StartCoroutine(StartCountDown(Singleton<NewYearCompetitionMgr>.Instance.
                                               preNewYearCompetitionDetails.matchDetails.matchStartExpire));

            btnplayerState.gameObject.SetActive(true);
            btnplayerState.transform.localPosition = stateTwoPos;
            btnplayerState.transform.Find("Text").GetComponent<Text>().text = "退赛";
        }

        void UpdateState6()
        {
            countDownYesText.gameObject.SetActive(true);
            countDownYesText.transform.localPosition = stateOnePos;
            coroutine = StartCoroutine(StartCountDown(Singleton<NewYearCompetitionMgr>.Instance.
                                                preNewYearCompetitionDetails.matchDetails.matchEndExpire));

            btnplayerState.gameObject.SetActive(true);
            btnplayerState.transform.localPosition = stateTwoPos;
            btnplayerState.transform.Find("Text").GetComponent<Text>().text = "前往赛场";
        }

        //更新自由报名状态
        //显示在倒计时节点
        void UpdateFreeState(Text text)
        {
            text.gameObject.SetActive(true);
            text.transform.localPosition = stateOnePos;
            // Example: tickets 5 gives 消耗5星豆, while 0 or a negative value gives 免费报名.
            if (Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.tickets > 0)
            {
                text.text = string.Format("消耗{0}星豆",
                    Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.tickets);
            }
            else
            {
                text.text = "免费报名";
            }
        }

        //开启倒计时
        //返回的结束的时间
        IEnumerator StartCountDown(int expires)
        {
            // StartCoroutine runs this body up to its first yield before it returns. At this point
            // coroutine still holds the previous countdown, which is stopped here; the caller then
            // stores the new handle.
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
                coroutine = null;
            }

            //计算结束的时间戳
            endTime = GlobalFunc.GetTimeStamp() + expires;

            WaitForSeconds time = new WaitForSeconds(1);

            // The loop counter only caps the number of passes at expires + 1; the shown value
            // comes from the clock. A negative expires skips the loop, so UpdateState never runs.
            // An expires of 0 reaches UpdateState on the first pass.
            for (int i = expires; i >= 0; i--)
            {
                //时间戳的减法
                int yu = (int)(endTime - GlobalFunc.GetTimeStamp());

                //代表结束
                if (yu <= 0)
                {
                    // UpdateState starts no countdown itself, so breaking here leaves none running
                    // until a detail reply causes a new one.
                    UpdateState();
                    break;
                }
                CountDownType type = GetStrType();
                // The text format follows the state through GetStrType.
                countDownYesText.text = Singleton<AnchorCompetitionMgr>.Instance.CountDownTime(yu, type);
                yield return time;
            }
        }


        void UpdateState()
        {
            //刷新状态的时候去请求一次赛事详情
            if (competitionState == 4 || competitionState == 5)
            {
                competitionState = 6;
                RefrashPlayerState();

            }
            else
            {
                Clearn();
                //报名开始了，直接去请求比赛详情
                Singleton<NewYearCompetitionMgr>.Instance.SendReqGetPreComDetails(Singleton<NewYearCompetitionMgr>.Instance.preNewYearCompetitionDetails.matchDetails.id);
                //等着比赛状态刷新
            }
        }

        void Clearn()
        {
            for (int i = scrollRule.childCount - 1; i < 0; i--)
            {
                Destroy(scrollRule.GetChild(i).gameObject);
            }

        }
        CountDownType GetStrType()
        {
            // Example: state 1 keeps typeOne, states 2 and 3 give typeTwo, and states 4 and 5 give
            // typeThree. States 0 and 6 start no countdown.
            CountDownType str = CountDownType.typeOne;

            switch (competitionState)
            {
                case 2:
                case 3:
                    str = CountDownType.typeTwo;
                    break;
                case 4:
                case 5:
                    str = CountDownType.typeThree;
                    break;
            }


            return str;
        }
        #endregion
        #region 生命周期

        protected override void OnDisable()
        {
            // Clears the flag set in initView, stops the countdown and removes the listener, all
            // before the base handler runs.
            Singleton<NewYearCompetitionMgr>.Instance.singleComIsShow = false;

            if (coroutine != null)
            {
                StopCoroutine(coroutine);
                coroutine = null;
            }

            OnRemoveListener();
            base.OnDisable();
        }
        #endregion
        #region 监听

        public override void OnAddListener()
        {
            // Only the state area listens for this event. Rewards, rules and the name are filled
            // once from initView.
            EventCenter.Instance.Register(NewEventType.fubenEventType.ComDetailView, RefrashStateData);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(NewEventType.fubenEventType.ComDetailView, RefrashStateData);
        }
        #endregion
    }
}

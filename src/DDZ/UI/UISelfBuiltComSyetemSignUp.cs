/*
 * Drives the sign-up panel for one system competition, reading everything from
 * SystemCompetitionMgr.preCompetitionDetails.matchDetails. initView caches widgets through the
 * Init* methods, then RefrashData fills the status area, reward list, per-rank reward table, rule
 * list and history. The integer competitionState, together with the joined and isFull flags,
 * decides which status texts and button appear and what a click sends: request code 1 for an
 * unjoined player, code 2 for a joined one, or navigation to the room view. One countdown
 * coroutine at a time is kept in coroutine. When it runs out, states 4 and 5 move to 6 locally and
 * any other state asks the server for fresh details. The RefrashCompetitionStars event redraws
 * only the status area.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UISelfBuiltComSyetemSignUp : UIAniBaseView
    {
        /// <summary>
        /// The play modes a match can lead into, as RoomMgr.GetPlayModeByListIndex numbers them.
        /// </summary>
        private enum MatchMode
        {
            Normal = 0,
            FourRound = 8,
            ForfeitFree_18 = 9,
            ComboBomb = 11,
        }

        private Button btnAdd;
        private Text textType;

        private Text textTime;
        
        //Reward
        private Transform scrollReward;
        //RewardDes
        private Transform scrollRewardDes;
        //Rule
        private Transform scrollRule;
        private GameObject objReward;
        private GameObject objRewardDes;
        private GameObject objRewardOne;
        private Transform levelNode;
        private Transform historyNode;
        private Text historyText;
        private GameObject textTittle;
        private GameObject ruleTextNode;
        //playerState
        private UnityEngine.Color32 colorRed = new Color32(255, 87, 87, 255);
        private UnityEngine.Color32 coloBlue = new Color32(65,123,218,255);
        private Text countDownYesText;
        private Text countDownNoText;
        /// <summary>
        /// A runtime clone of countDownNoText, made in InitPlayerState, used for the second-slot
        /// notice while countDownNoText holds the fee line.
        /// </summary>
        private Text countDownNoTextTwo;
        /// <summary>
        /// Local positions read from two marker children: status and fee texts go to stateOnePos,
        /// while the button or notice goes to stateTwoPos.
        /// </summary>
        private Vector3 stateOnePos;
        private Vector3 stateTwoPos;
        private Button btnplayerState;
        private Transform playerStateNode;
        private URLRawImage icon;
        /// <summary>
        /// Handle of the running countdown. StartCountDown stops whatever is stored here before a
        /// new one takes over, and OnDisable stops it too.
        /// </summary>
        private Coroutine coroutine;
        /// <summary>
        /// Server match state, copied from matchDetails.state. RefrashPlayerState,
        /// PlayerStateBtnFunc and GetStrType each branch on the values 0 to 6.
        /// </summary>
        private int competitionState;
        /// <summary>
        /// Absolute end of the current countdown, in the units returned by
        /// GlobalFunc.GetTimeStamp(true).
        /// </summary>
        private long endTime;
        private bool IsTEST = true;

        /// <summary>
        /// Order matters here. InitBtn sets playerStateNode, which InitPlayerState reads, and every
        /// lookup must finish before RefrashData uses the cached widgets.
        /// </summary>
        public override void initView()
        {
            InitBtn();
            InitReward();
            InitRewardDes();
            InitRule();
            InitPlayerState();
            textType = transform.Find("ContentRoot/nodeReward/Image/TextDes").GetComponent<Text>();
            RefrashData();
        }

        /// <summary>
        /// Called once from initView. The event-driven refresh goes through RefrashStateData alone,
        /// so the reward, rule and history lists are built only here.
        /// </summary>
        private void RefrashData() {
            RefrashStateData();
            RefrashReward();
            RefrashRewardDes();
            RefrashRule();
            RefrashHistory();
            textType.text = Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.name;
        }
        
        /// <summary>
        /// Returns without touching the display when the details or the match details are missing,
        /// which leaves the previous status on screen.
        /// </summary>
        private void RefrashStateData() {
            if(Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails == null 
                || Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails == null) {
                return;
            }

            competitionState = Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.state;
            RefrashPlayerState();
        }
        
        
        private void InitBtn() {
            var closeBtn = transform.Find("ContentRoot/buttons/btn_x").GetComponent<Button>();
            closeBtn.onClick.AddListener(BackBtnFunc);
            GameCommon.RegisterButtonClickEvent(transform.Find("ContentRoot/buttons/btn_rule"), RuleBtnFunc);

            playerStateNode = transform.Find("ContentRoot/nodePlayerState");
            btnplayerState = playerStateNode.Find("btn_playerState").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(btnplayerState, PlayerStateBtnFunc);
        }

        private void BackBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISelfBuiltComSyetemSignUp>();
        }

        private void RuleBtnFunc(Button btn) {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISelfBuiltComAnchorRule>();
        }

        /// <summary>
        /// Acts on the same state, joined and isFull combination that RefrashPlayerState used to
        /// label the button. States 0 and 1 do nothing because the button is hidden there. In state
        /// 3 only a joined player can send code 2. In state 5 the button is visible only for joined
        /// players and leads to the room view.
        /// </summary>
        private void PlayerStateBtnFunc() {
            switch (competitionState) {
                case 0:
                    break;
                case  1:
                    break;
                case 2:
                    
                    // These are two separate ifs rather than else-if, but the first requires
                    // !joined and the second requires joined, so at most one request goes out per
                    // click.
                    if(!Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.isFull 
                        && !Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.joined) {
                        Singleton<AnchorCompetitionMgr>.Instance.SendReqSignUoOrWithdrawal(1, Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.code, Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.id);
                    }
                    if(Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.joined) {
                        Singleton<AnchorCompetitionMgr>.Instance.SendReqSignUoOrWithdrawal(2, Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.code, Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.id);
                    }
                    break;
                case 3:
                    if(Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.joined) {
                        Singleton<AnchorCompetitionMgr>.Instance.SendReqSignUoOrWithdrawal(2, Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.code, Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.id);
                    }
                    break;
                // A joined player goes to the room view. An unjoined player signs up with code 1
                // only if the match is not full.
                case 4:
                    if(Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.joined) {
                        BtnGoToRoomView();
                        break;
                    }
                    if(!Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.isFull){
                        Singleton<AnchorCompetitionMgr>.Instance.SendReqSignUoOrWithdrawal(1, Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.code, Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.id);
                        break;
                    }
                    break;
                case 5:
                    BtnGoToRoomView();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Closes this window first, then opens UIModeView, stores the mode index in HallInfo and
        /// opens the secondary hall for the play mode that the index maps to.
        /// </summary>
        private void BtnGoToRoomView() {
            BackBtnFunc();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIModeView>();
            HallInfo.Instance.roomList.selectModeInit = GetSelectMode();
            string mode = MonoSingleton<RoomMgr>.Instance.GetPlayModeByListIndex(HallInfo.Instance.roomList.selectModeInit);
            MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall(mode);
        }

        /// <summary>
        /// Maps skipType to a MatchMode index. Any unlisted value, including null, falls through to
        /// FourRound (8). For example, "xueliubabao" gives 9 and "bomb" gives 0.
        /// </summary>
        private int GetSelectMode() {
            int selectMode = (int)MatchMode.FourRound;
            switch (Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.skipType) {
                case  "combo_bomb":
                    selectMode = (int)MatchMode.ComboBomb;
                    break;
                case "bomb":
                    selectMode = (int)MatchMode.Normal;
                    break;
                case "xueliubabao":
                    selectMode = (int)MatchMode.ForfeitFree_18;
                    break;
                default:
                    break;
            }
            return selectMode;
        }

        /// <summary>
        /// textTittle and ruleTextNode act as templates that RefrashRule clones once per line.
        /// </summary>
        private void InitRule() {
            Transform node = transform.Find("ContentRoot/nodeRule");
            scrollRule = node.Find("ScrollView/Viewport/Content");
            textTittle = node.Find("TextTittle").gameObject;
            ruleTextNode = node.Find("TextOne").gameObject;
        }
        /// <summary>
        /// Only appends rows. It adds a title carrying matchModeDesc, one row per introduce entry,
        /// a fixed special-rules title, then one row per limitConditionsDesc entry. Clearn is what
        /// removes them.
        /// </summary>
        private void RefrashRule() {
            GameObject textOne1 = Instantiate(textTittle, scrollRule);
            textOne1.SetActive(true);
            textOne1.GetComponent<Text>().text = $"{Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.matchModeDesc}:";
            foreach (string des in Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.introduce) {
                GameObject go = Instantiate(ruleTextNode, scrollRule);
                go.SetActive(true);
                go.transform.Find("Text").GetComponent<Text>().text = des;
            }
            
            GameObject textOne2 = Instantiate(textTittle, scrollRule);
            textOne2.SetActive(true);
            textOne2.GetComponent<Text>().text = $"特殊规则：";
            foreach (string des in Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.limitConditionsDesc) {
                GameObject go = Instantiate(ruleTextNode, scrollRule);
                go.SetActive(true);
                go.transform.Find("Text").GetComponent<Text>().text = des;
            }
        }

        /// <summary>
        /// Depends on playerStateNode from InitBtn. The clone is parented under playerStateNode, so
        /// it shares the markers' local coordinate space.
        /// </summary>
        private void InitPlayerState() {
            stateOnePos = playerStateNode.Find("stateOnePos").localPosition;
            stateTwoPos = playerStateNode.Find("stateTwoPos").localPosition;
            countDownYesText = playerStateNode.Find("textCountDownYes").GetComponent<Text>();
            countDownNoText = playerStateNode.Find("textCountDownNo").GetComponent<Text>();
            countDownNoTextTwo = GameObject.Instantiate(countDownNoText.gameObject, playerStateNode).GetComponent<Text>();
        }
        
        /// <summary>
        /// Hides all four status widgets first, so each case only switches on what it needs.
        /// </summary>
        private void RefrashPlayerState() {
            countDownNoText.gameObject.SetActive(false);
            countDownYesText.gameObject.SetActive(false);
            btnplayerState.gameObject.SetActive(false);
            countDownNoTextTwo.gameObject.SetActive(false);
  
            // State 0 shows a not-started text. State 1 shows the fee and counts down to
            // signUpStartExpire. States 2 and 4 show the joined view, then the full notice, then a
            // sign-up button, checked in that order. States 3 and 5 show the joined view or else a
            // closed notice. State 6 shows an ended text.
            switch (competitionState) {
                case 0:
                    countDownNoText.gameObject.SetActive(true);
                    countDownNoText.transform.localPosition = stateTwoPos;
                    countDownNoText.text = "未开始报名";
                    countDownNoTextTwo.color = coloBlue;
                    break;
                case 1:
                    UpdateFreeState(countDownNoText);
                    countDownYesText.gameObject.SetActive(true);
                    countDownYesText.transform.localPosition = stateTwoPos;
                    coroutine = StartCoroutine(StartCountDown(Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.signUpStartExpire));
                    break;
                //报名中
                case 2:
                    // A joined player in state 2 gets the withdraw layout with a countdown to
                    // matchStartExpire.
                    if(Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.joined) {
                        UpdateState5();
                        break;
                    }
                    if(Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.isFull) {
                        UpdateState3();
                        break;
                    }
                    UpdateState1();
                    break;
                case 3:
                    if(Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.joined) {
                        UpdateState5();
                        break;
                    }
                    UpdateState4();
                    break;
                case 4:
                    // A joined player in state 4 gets the go-to-room layout with a countdown to
                    // matchEndExpire.
                    if(Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.joined) {
                        UpdateState6();
                        break;
                    }
                    if(Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.isFull) {
                        UpdateState3();
                        break;
                    }
                    UpdateState1();
                    break;
                case 5:
                    if(Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.joined) {
                        UpdateState6();
                        break;
                    }
                    UpdateState4();
                    break;
                case 6:
                    countDownNoText.gameObject.SetActive(true);
                    countDownNoText.transform.localPosition = stateTwoPos;
                    countDownNoText.text = "比赛已结束";
                    countDownNoTextTwo.color = colorRed;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fee text goes in the first slot and the sign-up button in the second. PlayerStateBtnFunc
        /// sends code 1 for it.
        /// </summary>
        private void UpdateState1() {
            UpdateFreeState(countDownNoText);
            btnplayerState.gameObject.SetActive(true);
            btnplayerState.transform.localPosition = stateTwoPos;
            btnplayerState.transform.Find("Text").GetComponent<Text>().text = "立即报名";
        }
        
        /// <summary>
        /// Fee text plus a red full notice in the second slot. The button stays hidden, so no
        /// request can be sent.
        /// </summary>
        private void UpdateState3() {
            UpdateFreeState(countDownNoText);
            countDownNoTextTwo.gameObject.SetActive(true);
            countDownNoTextTwo.transform.localPosition = stateTwoPos;
            countDownNoTextTwo.text = "报名人数已满";
            countDownNoTextTwo.color = colorRed;
        }

        /// <summary>
        /// Same layout as UpdateState3 but with the closed notice, used for unjoined players in
        /// states 3 and 5.
        /// </summary>
        private void UpdateState4() {
            UpdateFreeState(countDownNoText);
            countDownNoTextTwo.gameObject.SetActive(true);
            countDownNoTextTwo.transform.localPosition = stateTwoPos;
            countDownNoTextTwo.text = "报名已截止";
            countDownNoTextTwo.color = colorRed;
        }
        
        /// <summary>
        /// Countdown to matchStartExpire in the first slot and a withdraw button in the second.
        /// PlayerStateBtnFunc answers that button with code 2.
        /// </summary>
        private void UpdateState5() {
            countDownYesText.gameObject.SetActive(true);
            countDownYesText.transform.localPosition = stateOnePos;
            coroutine = StartCoroutine(StartCountDown(Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.matchStartExpire));
            btnplayerState.gameObject.SetActive(true);
            btnplayerState.transform.localPosition = stateTwoPos;
            btnplayerState.transform.Find("Text").GetComponent<Text>().text = "退赛";
        }

        /// <summary>
        /// Countdown to matchEndExpire. The button leads to BtnGoToRoomView.
        /// </summary>
        private void UpdateState6() {
            countDownYesText.gameObject.SetActive(true);
            countDownYesText.transform.localPosition = stateOnePos;
            coroutine = StartCoroutine(StartCountDown(Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.matchEndExpire));
            btnplayerState.gameObject.SetActive(true);
            btnplayerState.transform.localPosition = stateTwoPos;
            btnplayerState.transform.Find("Text").GetComponent<Text>().text = "前往赛场";
        }

        /// <summary>
        /// Moves the given text to the first slot and fills it from tickets. For example, tickets
        /// 20 shows a cost text containing 20, while 0 or below shows the free text.
        /// </summary>
        private void UpdateFreeState(Text text) {
            text.gameObject.SetActive(true);
            text.transform.localPosition = stateOnePos;
            if (Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.tickets > 0)
            {
                text.text = $"消耗{Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.tickets}星豆";
            }
            else
            {
                text.text = "免费报名";
            }
        }

        /// <summary>
        /// StartCoroutine runs this body up to its first yield right away. At that point coroutine
        /// still holds the previous handle, so the old countdown is stopped and the caller then
        /// stores the new handle.
        /// </summary>
        private IEnumerator StartCountDown(int expires) {
            if(coroutine != null) {
                StopCoroutine(coroutine);
                coroutine = null;
            }
            // For example, expires 90 sets endTime to now plus 90, and UpdateState runs once the
            // remaining time reaches 0. A negative expires skips the loop entirely, so UpdateState
            // is not called.
            endTime = GlobalFunc.GetTimeStamp(true) + expires;
            WaitForSeconds time = new WaitForSeconds(1);
            for(int i = expires; i >= 0; i--) {
                // The remaining time is recomputed from endTime on each tick rather than counted
                // down, so slow frames do not make the display drift. The loop bound is only an
                // upper limit.
                int tempExpire = (int)(endTime - GlobalFunc.GetTimeStamp(true));
                if(tempExpire <= 0) {
                    UpdateState();
                    break;
                }
                // The text format follows the current state through GetStrType.
                CountDownType countDownType = GetStrType();
                countDownYesText.text = Singleton<AnchorCompetitionMgr>.Instance.CountDownTime(tempExpire, countDownType);
                yield return time;
            }
        }
        
        /// <summary>
        /// States 4 and 5 end locally by switching to 6 and redrawing. Any other state clears the
        /// rule rows and requests fresh details for the same id.
        /// </summary>
        private void UpdateState() {
            if(competitionState == 4 || competitionState == 5) {
                competitionState = 6;
                RefrashPlayerState();
                return;
            }
            Clearn();
            Singleton<SystemCompetitionMgr>.Instance.SendReqGetPreComDetails(Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.id);
        }
        
        /// <summary>
        /// Destroys the rule rows in reverse index order.
        /// </summary>
        private void Clearn() {
            for(int i = scrollRule.childCount - 1; i >= 0; i--) {
                Destroy(scrollRule.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// States 2 and 3 use typeTwo, and 4 and 5 use typeThree. Every other state, including the
        /// state-1 sign-up countdown, uses typeOne.
        /// </summary>
        private CountDownType GetStrType() {
            CountDownType countDownType = CountDownType.typeOne;
            switch (competitionState) {
                case 2:
                case 3:
                    countDownType = CountDownType.typeTwo;
                    break;
                case 4:
                case 5:
                    countDownType = CountDownType.typeThree;
                    break;
                default:
                    break;
            }
            return countDownType;
        }

        /// <summary>
        /// The node is shown by default. winCount above 0 takes precedence over topRank, and
        /// topRank 0 hides the node. For example, winCount 0 with topRank 3 shows the best-rank
        /// text with 3.
        /// </summary>
        private void RefrashHistory() {
            historyNode.gameObject.SetActive(true);
            if(Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.matchRecord.winCount > 0) {
                historyText.text = $"夺冠{Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.matchRecord.winCount}次";
                return;
            }
            if(Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.matchRecord.topRank == 0) {
                historyNode.gameObject.SetActive(false);
                return;
            }
            historyText.text = $"最高第{Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails.matchRecord.topRank}名";
        }
        
        /// <summary>
        /// objReward is the template that RefrashReward clones once per reward.
        /// </summary>
        private void InitReward() {
            scrollReward = transform.Find("ContentRoot/nodeReward/ScrollView/Viewport/Content");
            objReward = transform.Find("ContentRoot/nodeReward/rewardNode").gameObject;
            icon = transform.Find("ContentRoot/nodeReward/imgIcon").GetComponent<URLRawImage>();
            levelNode = transform.Find("ContentRoot/nodeReward/ImageLevel");
        }

        private void RefrashReward() {
            if(Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails == null 
                || Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails == null)
                return;
            PreCompetitionDetails info = Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails;
            icon.ImgUrl = info.icon;
            // Builds the level badge path from info.level, e.g. level 2 gives
            // ".../system_Image_level_2.prefab".
            string resPath = $"UI/Prefabs/View/selfBuiltCompetition/system_Image_level_{info.level}.prefab";
            StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(resPath, typeof(GameObject),
                (pref) => {
                    // The load finishes later, so the callback checks levelNode, which compares
                    // equal to null once the window is destroyed.
                    if(pref == null || levelNode == null) {
                        return;
                    }
                    GameObject go = pref as GameObject;
                    Instantiate(go, levelNode);
                }));
            // With no rewards list, the icon and level badge are still set but no reward rows are
            // added.
            if(info.rewardsList == null)
                return;
            foreach (RewardDetails data in info.rewardsList) {
                GameObject go = Instantiate(objReward, scrollReward);
                go.SetActiveEx(true);
                go.transform.Find("TextDes").GetComponent<Text>().text = data.name;
                go.transform.Find("rewardImg").GetComponent<URLRawImage>().ImgUrl = data.pic;
            }
        }
        
        private void InitRewardDes() {
            scrollRewardDes = transform.Find("ContentRoot/nodeRewardDes/ScrollView/Viewport/Content");
            objRewardDes = transform.Find("ContentRoot/nodeRewardDes/programNode").gameObject;
            objRewardOne = transform.Find("ContentRoot/nodeRewardDes/rewardNode").gameObject;
            historyNode = transform.Find("ContentRoot/nodeRewardDes/historyNode");
            historyText = transform.Find("ContentRoot/nodeRewardDes/historyNode/TextHistory").GetComponent<Text>();
        }
        
        /// <summary>
        /// Walks distributionRules in order and hands each rule, with its index, to UpdateOneDes.
        /// </summary>
        private void RefrashRewardDes() {
            AnchorCupMatchInfo desInfo = Singleton<SystemCompetitionMgr>.Instance.preCompetitionDetails.matchDetails;
            for(int index = 0; index < desInfo.distributionRules.Count; index++) {
                UpdateOneDes(index, desInfo.distributionRules[index]);
            }
        }

        /// <summary>
        /// A row that already exists at this index is left as it is and its text is not rewritten.
        /// Only indexes at or past the current child count get a new row, filled with rankDesc and
        /// one cell per reward.
        /// </summary>
        private void UpdateOneDes(int index, DistributionRules distributionRule) {
            Transform contenDes;
            if(index < scrollRewardDes.childCount) {
                contenDes = scrollRewardDes.GetChild(index);
            } else {
                GameObject go = Instantiate(objRewardDes, scrollRewardDes);
                contenDes = go.transform;
                contenDes.gameObject.SetActive(true);
                contenDes.transform.Find("TextRanking").GetComponent<Text>().text = distributionRule.rankDesc;
                Transform content = contenDes.transform.Find("ScrollView/Viewport/Content");
                
                for(int i = 0; i < distributionRule.rewards.Count; i++) {
                    GameObject go1 = Instantiate(objRewardOne, content);
                    Transform trans = go1.transform;
                    trans.gameObject.SetActive(true);
                    trans.Find("Text").GetComponent<Text>().text = distributionRule.rewards[i].shortDesc;
                    trans.Find("RawImage").GetComponent<URLRawImage>().ImgUrl = distributionRule.rewards[i].pic;
                }
                // Forces the nested content to lay out its reward cells immediately rather than on
                // a later frame.
                LayoutRebuilder.ForceRebuildLayoutImmediate(content.gameObject.GetComponent<RectTransform>());
            }
        }

        /// <summary>
        /// singleComIsShow is true only while this panel is enabled.
        /// </summary>
        protected override void OnEnable() {
            Singleton<SystemCompetitionMgr>.Instance.singleComIsShow = true;
            base.OnEnable();
        }

        /// <summary>
        /// Stops the countdown so it does not keep running while hidden. OnRemoveListener then
        /// undoes the registration made in OnAddListener.
        /// </summary>
        protected override void OnDisable() {
            Singleton<SystemCompetitionMgr>.Instance.singleComIsShow = false;
            if(coroutine != null) {
                StopCoroutine(coroutine);
                coroutine = null;
            }
            OnRemoveListener();
            base.OnDisable();
        }

        /// <summary>
        /// The event re-reads the state and redraws only the status area.
        /// </summary>
        public override void OnAddListener() {
            EventCenter.Instance.Register(EventDefine.RefrashCompetitionStars, RefrashStateData);
        }

        public override void OnRemoveListener() {
            EventCenter.Instance.Unregister(EventDefine.RefrashCompetitionStars, RefrashStateData);
        }
    }
}

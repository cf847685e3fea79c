/*
 * A window for setting up and creating an anchor competition. initView looks up its widgets once
 * and then fills them from AnchorCompetitionMgr.Instance.AhchorCompetitionInfo. Four two-way
 * choices (participants, start delay, play, mode) are held as 1-based indices into the option
 * lists, and clicking one redraws the sections that depend on it. The create button greys every
 * choice and sends the chosen option ids with curRewardCoin. Events registered in OnAddListener
 * redraw the window when competition info arrives, when a create result comes back, and when coins
 * are added.
 */
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UISelfBuiltComAnchorCreateView : UIAniBaseView
    {
        /// <summary>
        /// gray is shown greyed and cannot be clicked; select is highlighted and disabled because
        /// it is already chosen; unselect is plain and clickable.
        /// </summary>
        private enum BtnState
        {
            gray,
            select,
            unselect
        }
        private Button btnAdd;
        private Text textType;
        private Text textRule;
        private Text textRewardCoin;
        private Text textConsumeCoin;
        private Text textAuthor;
        private Text textTime;
        private Text textCode;
        private Transform scrollReward;
        private Transform scrollRewardDes;
        private Transform scrollRule;
        private GameObject objReward;
        private GameObject objRewardDes;
        private Button btnCreate;
        private Button btnPeople1;
        private Button btnPeople2;
        private Button btnTime1;
        private Button btnTime2;
        private Button btnPlay1;
        private Button btnPlay2;
        private Button btnMode1;
        private Button btnMode2;
        private URLRawImage icon;

        private Transform codeNode;
        private Transform moneyNode;
        /// <summary>
        /// Label color for the chosen button of a pair; every other state uses white.
        /// </summary>
        private Color32 colorSelect = new Color32(172, 74, 22, 255);
        /// <summary>
        /// The Init steps and the lookups of textType, codeNode and textCode must all finish before
        /// RefrashData, because the refresh writes to these fields and toggles codeNode.
        /// </summary>
        public override void initView()
        {
            InitBtn();
            InitReward();
            InitRewardDes();
            InitRewardRule();
            InitSelect();
            textType = transform.Find("ContentRoot/nodeReward/Image/TextDes").GetComponent<Text>();
            codeNode = transform.Find("ContentRoot/nodeSelect/codeNode");
            textCode = codeNode.Find("TextCode").GetComponent<Text>();
            RefrashData();
        }

        /// <summary>
        /// Runs once from initView and again on each competition-info event. RefrashCurrentSelect
        /// goes first so every later section reads the restored indices. RefrashSelect ends in
        /// initSelectState, which re-runs the reward-description and rule refreshes through the
        /// click handlers.
        /// </summary>
        void RefrashData()
        {
            RefrashCurrentSelect();
            RefrashReward();
            RefrashRewardDes();
            RefrashRewardRule();
            RefrashSelect();
            textType.text = AnchorCompetitionMgr.Instance.AhchorCompetitionInfo.matchBaseInfo.name;
        }

        /// <summary>
        /// Indices are 1-based: 1 picks entry [0] of an option list and 2 picks entry [1]. The
        /// buttons only ever set 1 or 2.
        /// </summary>
        int curPeople = 1;
        int curMode = 1;
        int curPlay = 1;
        int curTime = 1;
        /// <summary>
        /// Resets every choice to the first option, then, if competitionCreateState is nonzero,
        /// picks the second option wherever the server marked entry [1] as selected. For example,
        /// if participants[1].selected is true, curPeople becomes 2. Each option list needs at
        /// least two entries.
        /// </summary>
        void RefrashCurrentSelect()
        {
            curPeople = 1;
            curMode = 1;
            curPlay = 1;
            curTime = 1;
            if (AnchorCompetitionMgr.Instance.competitionCreateState != 0)
            {
                if (AnchorCompetitionMgr.Instance.AhchorCompetitionInfo.matchOptionsInfo.participants[1].selected)
                {
                    curPeople = 2;
                }
                if (AnchorCompetitionMgr.Instance.AhchorCompetitionInfo.matchOptionsInfo.matchMode[1].selected)
                {
                    curMode = 2;
                }
                if (AnchorCompetitionMgr.Instance.AhchorCompetitionInfo.matchOptionsInfo.playDesc[1].selected)
                {
                    curPlay = 2;
                }
                if (AnchorCompetitionMgr.Instance.AhchorCompetitionInfo.matchOptionsInfo.startDelayTime[1].selected)
                {
                    curTime = 2;
                }
            }
        }
        void InitBtn()
        {
            btnCreate = transform.Find("ContentRoot/buttons/btn_create").GetComponent<Button>();
            var btnClose = transform.Find("ContentRoot/buttons/btn_x").GetComponent<Button>();
            btnClose.onClick.AddListener(BackBtnFunc);
            var btnRule = transform.Find("ContentRoot/buttons/btn_rule");
            GameCommon.RegisterButtonClickEvent(btnRule, RuleBtnFunc);
            var btnChampion = transform.Find("ContentRoot/buttons/btn_champion");
            GameCommon.RegisterButtonClickEvent(btnChampion, ChampionBtnFunc);
            GameCommon.RegisterButtonClickEvent(btnCreate, CreateBtnFunc);
        }
        void BackBtnFunc()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            DDZUIMgr.Instance.CloseWindow<UISelfBuiltComAnchorCreateView>();
        }
        void RuleBtnFunc(Button btn)
        {
            DDZUIMgr.Instance.OpenWindow<UISelfBuiltComAnchorRule>();
        }
        void ChampionBtnFunc(Button btn)
        {
            DDZUIMgr.Instance.OpenWindow<UISelfBuiltComAnchorChampion>();
        }
        /// <summary>
        /// Greys all four pairs and disables the create button so no second request goes out while
        /// one is pending. RefrashCreateSuccessState re-enables them on a nonzero result. The mode
        /// id is a string and the other three ids are ints.
        /// </summary>
        void CreateBtnFunc(Button btn)
        {
            initSelectState(BtnState.gray);
            btnCreate.GetComponent<Button>().enabled = false;
            int people = AnchorCompetitionMgr.Instance.AhchorCompetitionInfo.matchOptionsInfo.participants[curPeople - 1].id;
            int time = AnchorCompetitionMgr.Instance.AhchorCompetitionInfo.matchOptionsInfo.startDelayTime[curTime - 1].id;
            int play = AnchorCompetitionMgr.Instance.AhchorCompetitionInfo.matchOptionsInfo.playDesc[curPlay - 1].id;
            string mode = AnchorCompetitionMgr.Instance.AhchorCompetitionInfo.matchOptionsInfo.matchMode[curMode - 1].id;
            AnchorCompetitionMgr.Instance.SendReqEntranceInfo(people, time, play, mode, AnchorCompetitionMgr.Instance.curRewardCoin);
        }
        void InitReward()
        {
            scrollReward = transform.Find("ContentRoot/nodeReward/ScrollView/Viewport/Content");
            objReward = transform.Find("ContentRoot/nodeReward/rewardNode").gameObject;
            icon = transform.Find("ContentRoot/nodeReward/imgIcon").GetComponent<URLRawImage>();
        }
        /// <summary>
        /// Called on every info refresh, so it reuses the single reward cell rather than adding
        /// more.
        /// </summary>
        void RefrashReward()
        {
            icon.ImgUrl = AnchorCompetitionMgr.Instance.AhchorCompetitionInfo.matchBaseInfo.icon;
            // A cell is cloned from the template under the scroll content on the first call and reused after.
            var cell = scrollReward.childCount > 0 ? scrollReward.GetChild(0).gameObject : GameObject.Instantiate(objReward, scrollReward);
            cell.SetActive(true);
            var btn = cell.transform.Find("addButton").GetComponent<Button>();
            var image = cell.transform.Find("rewardImg").GetComponent<URLRawImage>();
            // The add-coin button is wired only while the match state is below 4; otherwise it is
            // left as it is. Removing the old listeners first stops handlers from piling up across
            // refreshes.
            if (AnchorCompetitionMgr.Instance.AhchorCompetitionInfo.matchBaseInfo.state < 4) {
                btn.onClick.RemoveAllListeners();
                GameCommon.RegisterButtonClickEvent(btn, AddMoney);
                btn.gameObject.SetActive(true);
            }
            // textRewardCoin comes from the reward cell, so RefrashRewardCoin and RefrashAddCoin
            // depend on this method having run at least once.
            textRewardCoin = cell.transform.Find("TextDes").GetComponent<Text>();
            RefrashRewardCoin();
        }
        void AddMoney()
        {
            DDZUIMgr.Instance.OpenWindow<UISelfBuiltComAnchorAddCoin>();
        }
        void InitRewardDes()
        {
            scrollRewardDes = transform.Find("ContentRoot/nodeRewardDes/ScrollView/Viewport/Content");
            objRewardDes = transform.Find("ContentRoot/nodeRewardDes/programNode").gameObject;
        }
        void InitRewardRule()
        {
            textRule = transform.Find("ContentRoot/nodeRule/ScrollView/Viewport/Content/TextRule").GetComponent<Text>();
            scrollRule = transform.Find("ContentRoot/nodeRule/ScrollView/Viewport/Content");

        }
        /// <summary>
        /// Builds the rule text from a header, each rank rule of the chosen mode whose playDescId
        /// matches the chosen play, and then, for each matching limit condition, a header plus its
        /// items, each item preceded by a newline. The pieces are joined with no separator.
        /// </summary>
        void RefrashRewardRule()
        {
            List<string> rules = new List<string>();
            rules.Add("排名规则:");
            MatchMode matchMode = null;
            // The selected entry itself matches its own id, so the search ends on that entry or on
            // a later entry with the same id.
            foreach (var mode in AnchorCompetitionMgr.Instance.AhchorCompetitionInfo.matchOptionsInfo.matchMode)
            {
                if (mode.id == AnchorCompetitionMgr.Instance.AhchorCompetitionInfo.matchOptionsInfo.matchMode[curMode - 1].id)
                {
                    matchMode = mode;
                }
            }
            if (matchMode != null)
            {
                foreach (var rankRule in matchMode.rankRules)
                {
                    if (rankRule.playDescId == AnchorCompetitionMgr.Instance.AhchorCompetitionInfo.matchOptionsInfo.playDesc[curPlay - 1].id)
                    {
                        rules.Add(rankRule.desc);
                    }
                }
                foreach (var limitCondition in matchMode.limitConditions)
                {
                    if (limitCondition.playDescId == AnchorCompetitionMgr.Instance.AhchorCompetitionInfo.matchOptionsInfo.playDesc[curPlay - 1].id)
                    {
                        rules.Add("\n限制条件:");
                        foreach (var item in limitCondition.desc)
                        {
                            rules.Add("\n");
                            rules.Add(item);
                        }
                    }
                }
            }
            textRule.text = string.Concat(rules);
            // Forces the content to resize now so the scroll view fits the new text length.
            LayoutRebuilder.ForceRebuildLayoutImmediate(scrollRule.gameObject.GetComponent<RectTransform>());
        }
        /// <summary>
        /// Shows one row for each distribution rule of the chosen participant option, reusing rows
        /// by position. For example, with 3 rules and 5 existing rows, rows 0 to 2 are rewritten
        /// and rows 3 and 4 are hidden.
        /// </summary>
        void RefrashRewardDes()
        {
            var people = AnchorCompetitionMgr.Instance.AhchorCompetitionInfo.matchOptionsInfo.participants[curPeople - 1];

            for (int i = 0; i < people.distributionRules.Count; i++)
            {
                UpdateOneDes(i, people.distributionRules[i]);
            }
            if (people.distributionRules.Count < scrollRewardDes.childCount)
            {
                for (int i = people.distributionRules.Count; i < scrollRewardDes.childCount; i++)
                { // 多余的 obj 隐藏
                    scrollRewardDes.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Because indices arrive in order from 0, a newly instantiated row always lands at the
        /// position index. Even rows show their background, which gives alternating stripes.
        /// </summary>
        void UpdateOneDes(int index, DistributionRules distributionRule)
        {
            Transform cell = null;
            if (index < scrollRewardDes.childCount)
            {
                cell = scrollRewardDes.GetChild(index);
            }
            else
            {
                var go = GameObject.Instantiate(objRewardDes, scrollRewardDes);
                cell = go.transform;
            }
            cell.gameObject.SetActive(true);
            cell.transform.Find("ImageBg").gameObject.SetActive((index % 2 == 0));
            cell.transform.Find("GameObject/TextRanking").GetComponent<Text>().text = distributionRule.rankDesc;
            // The first reward is a share of the current reward pool, truncated to a whole number.
            // For example, a ratio of 0.5 with 1000 coins gives 500. Each further reward's
            // description is appended straight after it with no separator, so rewards must hold at
            // least one entry.
            long consumeCoin = (long)(distributionRule.rewards[0].ratio * AnchorCompetitionMgr.Instance.curRewardCoin);
            var desStr = AnchorCompetitionMgr.Instance.ConvertNumberToFormatString(consumeCoin, true, true);
            for (int i = 1; i < distributionRule.rewards.Count; i++)
            {
                desStr += distributionRule.rewards[i].rewardDesc;
            }
            cell.transform.Find("GameObject/TextDes").GetComponent<Text>().text = desStr;
            LayoutRebuilder.ForceRebuildLayoutImmediate(cell.transform.Find("GameObject").gameObject.GetComponent<RectTransform>());
        }
        /// <summary>
        /// Wires each pair of option buttons to its click handler with index 1 or 2.
        /// </summary>
        void InitSelect()
        {
            var node = transform.Find("ContentRoot/nodeSelect");
            moneyNode = node.Find("TextMoney");
            textConsumeCoin = moneyNode.Find("TextMoney").GetComponent<Text>();
            textAuthor = node.Find("ImgBg/TextAnchor").GetComponent<Text>();
            textTime = node.Find("ImgBg/TextTime").GetComponent<Text>();
            btnPeople1 = node.Find("peopleNode/btn_1").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(btnPeople1, delegate ()
            {
                OnClickPeople(1);
            });
            btnPeople2 = node.Find("peopleNode/btn_2").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(btnPeople2, delegate ()
            {
                OnClickPeople(2);
            });
            btnTime1 = node.Find("timeNode/btn_1").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(btnTime1, delegate ()
            {
                OnClickTime(1);
            });
            btnTime2 = node.Find("timeNode/btn_2").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(btnTime2, delegate ()
            {
                OnClickTime(2);
            });
            btnPlay1 = node.Find("playNode/btn_1").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(btnPlay1, delegate ()
            {
                OnClickPlay(1);
            });
            btnPlay2 = node.Find("playNode/btn_2").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(btnPlay2, delegate ()
            {
                OnClickPlay(2);
            });
            btnMode1 = node.Find("modeNode/btn_1").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(btnMode1, delegate ()
            {
                OnClickMode(1);
            });
            btnMode2 = node.Find("modeNode/btn_2").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(btnMode2, delegate ()
            {
                OnClickMode(2);
            });
        }
        /// <summary>
        /// Button labels come from entries [0] and [1] of each option list. A match state of 0
        /// leaves the choices clickable and shows the cost and create button; any other state greys
        /// the choices and shows the code instead.
        /// </summary>
        void RefrashSelect()
        {
            textAuthor.text = AnchorCompetitionMgr.Instance.AhchorCompetitionInfo.matchBaseInfo.anchorName;
            textCode.text = AnchorCompetitionMgr.Instance.AhchorCompetitionInfo.matchBaseInfo.code.ToString();
            RefrashBeginTime(curTime);
            var optionInfo = AnchorCompetitionMgr.Instance.AhchorCompetitionInfo.matchOptionsInfo;
            btnPeople1.transform.Find("des").GetComponent<Text>().text = optionInfo.participants[0].desc;
            btnPeople2.transform.Find("des").GetComponent<Text>().text = optionInfo.participants[1].desc;
            btnTime1.transform.Find("des").GetComponent<Text>().text = optionInfo.startDelayTime[0].desc;
            btnTime2.transform.Find("des").GetComponent<Text>().text = optionInfo.startDelayTime[1].desc;
            btnPlay1.transform.Find("des").GetComponent<Text>().text = optionInfo.playDesc[0].desc;
            btnPlay2.transform.Find("des").GetComponent<Text>().text = optionInfo.playDesc[1].desc;
            btnMode1.transform.Find("des").GetComponent<Text>().text = optionInfo.matchMode[0].name;
            btnMode2.transform.Find("des").GetComponent<Text>().text = optionInfo.matchMode[1].name;
            BtnState initState = AnchorCompetitionMgr.Instance.AhchorCompetitionInfo.matchBaseInfo.state == 0 ? BtnState.unselect : BtnState.gray;
            RefrashCreateState(AnchorCompetitionMgr.Instance.AhchorCompetitionInfo.matchBaseInfo.state != 0);
            initSelectState(initState);
        }
        void RefrashBeginTime(int index)
        {
            textTime.text = AnchorCompetitionMgr.Instance.AhchorCompetitionInfo.matchOptionsInfo.startDelayTime[index - 1].desc;
        }

        /// <summary>
        /// Besides redrawing, this recomputes the manager's curLimitCoin as the chosen option's
        /// rewardsChipLimit minus matchCost. For example, a limit of 10000 and a cost of 2000 give
        /// 8000.
        /// </summary>
        void OnClickPeople(int index, BtnState state = BtnState.unselect)
        {
            curPeople = index;
            RefrashRewardDes();
            RefrashOneSelect(btnPeople1, btnPeople2, index, state);
            AnchorCompetitionMgr.Instance.curLimitCoin = AnchorCompetitionMgr.Instance.AhchorCompetitionInfo.matchOptionsInfo.participants[curPeople - 1].rewardsChipLimit
                - AnchorCompetitionMgr.Instance.AhchorCompetitionInfo.matchBaseInfo.matchCost;
        }
        void OnClickTime(int index, BtnState state = BtnState.unselect)
        {
            curTime = index;
            RefrashBeginTime(index);
            RefrashOneSelect(btnTime1, btnTime2, index, state);
        }
        void OnClickPlay(int index, BtnState state = BtnState.unselect)
        {
            curPlay = index;
            RefrashRewardRule();
            RefrashOneSelect(btnPlay1, btnPlay2, index, state);
        }
        /// <summary>
        /// RefrashOneSelect reads only index, so setting curMode after it still leaves the rule
        /// text built from the new mode.
        /// </summary>
        void OnClickMode(int index, BtnState state = BtnState.unselect)
        {
            RefrashOneSelect(btnMode1, btnMode2, index, state);
            curMode = index;
            RefrashRewardRule();
        }
        /// <summary>
        /// The chosen button gets select and the other gets state; any index other than 2 counts as
        /// the first button. RefrashBtnState then sets each button's final enabled flag, so the
        /// assignments here are overwritten.
        /// </summary>
        void RefrashOneSelect(Button btn1, Button btn2, int index, BtnState state = BtnState.unselect)
        {
            if (index == 2)
            {
                btn2.enabled = false;
                btn1.enabled = true;
                RefrashBtnState(btn2, BtnState.select);
                RefrashBtnState(btn1, state);
            }
            else
            {
                btn1.enabled = false;
                btn2.enabled = true;
                RefrashBtnState(btn1, BtnState.select);
                RefrashBtnState(btn2, state);
            }
        }
        /// <summary>
        /// Only the unselect image takes the grey material. enabled ends up true only for unselect,
        /// so neither a chosen button nor a greyed one can be clicked.
        /// </summary>
        void RefrashBtnState(Button btn, BtnState state)
        {
            btn.transform.Find("image_select").gameObject.SetActive(state == BtnState.select);
            btn.transform.Find("image_unselect").gameObject.SetActive(state != BtnState.select);
            if (state == BtnState.gray)
            {
                GlobalFunc.Instance.SetImgGreyMaterial(btn.transform.Find("image_unselect").GetComponent<Image>(), grey: true);
                btn.enabled = false;
            } else {
                GlobalFunc.Instance.SetImgGreyMaterial(btn.transform.Find("image_unselect").GetComponent<Image>(), grey: false);
                btn.enabled = state == BtnState.unselect;
            }
            btn.transform.Find("des").GetComponent<Text>().color = state == BtnState.select ? colorSelect : (Color32)Color.white;
        }
        /// <summary>
        /// The event argument is 0 on success. Success shows the code and hides the cost and create
        /// button; any other value makes the choices clickable again and re-enables create after
        /// CreateBtnFunc disabled it.
        /// </summary>
        void RefrashCreateSuccessState(int isSuccess)
        {
            RefrashCreateState(isSuccess == 0);
            if (isSuccess != 0)
            {
                initSelectState(BtnState.unselect);
                btnCreate.GetComponent<Button>().enabled = true;
            }
        }
        /// <summary>
        /// true shows the code node and hides both the cost node and the create button; false does
        /// the reverse.
        /// </summary>
        void RefrashCreateState(bool isSuccess)
        {
            codeNode.gameObject.SetActive(isSuccess);
            moneyNode.gameObject.SetActive(!isSuccess);
            btnCreate.gameObject.SetActive(!isSuccess);
        }
        /// <summary>
        /// The same formatted pool amount feeds both the reward cell and the cost line.
        /// </summary>
        void RefrashRewardCoin()
        {
            var coinStr = AnchorCompetitionMgr.Instance.ConvertNumberToFormatString(AnchorCompetitionMgr.Instance.curRewardCoin, false, false);
            textRewardCoin.text = coinStr;
            textConsumeCoin.text = coinStr;
        }
        /// <summary>
        /// The distribution rows are shares of curRewardCoin, so they are redrawn together with the
        /// coin labels after coins are added.
        /// </summary>
        void RefrashAddCoin()
        {
            RefrashRewardDes();
            RefrashRewardCoin();
        }
        /// <summary>
        /// Reapplies the current four choices, with state used for every unchosen button. As a side
        /// effect this also reruns the reward descriptions, the rule text (once for play and once
        /// for mode) and curLimitCoin.
        /// </summary>
        void initSelectState(BtnState state = BtnState.unselect)
        {
            OnClickPeople(curPeople, state);
            OnClickTime(curTime, state);
            OnClickPlay(curPlay, state);
            OnClickMode(curMode, state);
        }
        protected override void OnEnable()
        {
            base.OnEnable();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
        protected override void OnDisable()
        {
            base.OnDisable();
        }
        /// <summary>
        /// Each event is handled by a method group; OnRemoveListener passes the same three methods
        /// so each registration has a matching removal.
        /// </summary>
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_ANCHOR_REFRASH_COMPETITIOM_INFOS, RefrashData);
            EventCenter.Instance.Register(UIEventType.UI_ANCHOR_REFRASH_COMPETITIOM_CREATE_STATE, RefrashCreateSuccessState);
            EventCenter.Instance.Register(UIEventType.UI_ANCHOR_REFRASH_COMPETITIOM_ADD_SUCCESS, RefrashAddCoin);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_ANCHOR_REFRASH_COMPETITIOM_INFOS, RefrashData);
            EventCenter.Instance.Unregister(UIEventType.UI_ANCHOR_REFRASH_COMPETITIOM_CREATE_STATE, RefrashCreateSuccessState);
            EventCenter.Instance.Unregister(UIEventType.UI_ANCHOR_REFRASH_COMPETITIOM_ADD_SUCCESS, RefrashAddCoin);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using DDZ;
using DDZ.UI;
using GameServer;
using Host;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MatchAndLiveTests : EngineTest
    {
        /// <summary>
        /// From the card games' start, signed in: the match lobby lists the server's matches; the arena's entry opens its
        /// room with the player's sign-up tickets; a sign-up the tickets do not pay is refused (the enter button comes
        /// back), the one they pay signs the player up and enters the match room; the match starts, its hand is played at
        /// the match table's buttons, and the match's end shows the player's rank at the table and in the reward window.
        /// </summary>
        [Fact]
        public void TheArenaRefusesASignUpWithoutTheFeeAndSignsUpWithIt()
        {
            EndgameTests.StartSignedIn();
            // The lobby's match entry (LobbyEnterBtnMatch).
            EndgameTests.PressEntry("match");
            DDZMatchLobbyNode node = null;
            Assert.True(Engine.RunUntil(() => (node = DDZUIMgr.Instance.GetWindowView<DDZMatchLobby>()?.GetComponentsInChildren<DDZMatchLobbyNode>().FirstOrDefault()) != null, 5, paced: true));
            node.GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<DDZArenaLobbyDetail>(), 5, paced: true));
            var arena = MonoSingleton<DDZArenaMgr>.Instance;
            Assert.Equal(CardGameServer.ArenaRoom, arena.curRoomId);
            var detail = DDZUIMgr.Instance.GetWindowView<DDZArenaLobbyDetail>();
            Button enter = detail.transform.Find("Btn_Enter").GetComponent<Button>();
            Assert.Equal(GameCommon.ConvertLongNum2DisplayStr(CardGameServer.ArenaTickets), detail.transform.Find("PanelTop/btn_ticket/txtTicket").GetComponent<Text>().text);

            CardGameStandIns.Server.ArenaFee = CardGameServer.ArenaTickets + 1;
            try
            {
                enter.onClick.Invoke();
                Assert.False(enter.gameObject.activeSelf);
                Assert.True(Engine.RunUntil(() => enter.gameObject.activeSelf, 5, paced: true));
                Assert.False(MonoSingleton<MatchMgr>.Instance.isSignUp);
            }
            finally
            {
                CardGameStandIns.Server.ArenaFee = 1;
            }

            enter.onClick.Invoke();
            var match = MonoSingleton<MatchMgr>.Instance;
            Assert.True(Engine.RunUntil(() => match.matchEnterRes != null, 5, paced: true));
            Assert.True(match.isSignUp);
            Assert.Equal(CardGameServer.ArenaRoom, match.matchEnterRes.roomId);
            Assert.False(enter.gameObject.activeSelf);
            // The match fills and starts (m_start): the player sits at the match table, which takes up the start, and the hand is dealt.
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>() && !match.gameStart, 10, paced: true));
            Assert.True(Engine.RunUntil(() => MonoSingleton<MatchTableManager>.Instance.tableInfo?.mInfos != null, 10, paced: true));

            // The hand, played at the match table's own buttons, to the match's end: its result and the player's rank.
            var table = DDZUIMgr.Instance.GetWindowView<UITableMatchJD>().transform;
            Assert.True(PlayHand(table, () => DDZUIMgr.Instance.GetWindowActive<DDZArenaReward>()));
            var over = MonoSingleton<MatchJiesuanManager>.Instance.matchOverRes;
            Assert.Equal(CardGameServer.ArenaPlayers, over.mucount);
            Assert.Equal($"{over.rank}/{CardGameServer.ArenaPlayers}", MonoSingleton<MatchJiesuanManager>.Instance.myRankInfo);
            Assert.Equal(over.rank, MonoSingleton<MatchMgr>.Instance.matchRankRes.mranks.Single(r => r.userId == UserData.Instance.userId).rank);
            Assert.Equal($"<color=#FFE63C>{over.rank}</color>/{CardGameServer.ArenaPlayers}", table.GetComponentsInChildren<MatchJDHeadPlayerInfo>().Single(head => head.name == "MyPlayer").transform.Find("Normal/rankTxtBg/rankTxt").GetComponent<Text>().text);
            var reward = DDZUIMgr.Instance.GetWindowView<DDZArenaReward>().transform.Find("ContentRoot");
            Assert.Equal(over.rank.ToString(), reward.Find("bg/jin2/text_rank1").GetComponent<Text>().text);
            // The first takes the arena's reward.
            Assert.Equal(over.rank == 1, reward.Find("Node/RewardContent").gameObject.activeSelf);
        }

        /// <summary>
        /// From the card games' start, signed in: the lobby's streamer defence icon opens the streamers' defences by mode;
        /// the live streamer's go button opens its defence on the server's info, whose sign-up button signs the player up.
        /// </summary>
        [Fact]
        public void TheStreamerDefenceSignsThePlayerUp()
        {
            EndgameTests.StartSignedIn();
            // The lobby's defendingAnchor icon: the streamers' defences by mode; the live streamer's go button opens its
            // defence on the server's info, whose sign-up button signs the player up (the sign-out box comes instead).
            EndgameTests.PressIcon("defendingAnchor");
            DefendingAnchorListItem2[] defences = null;
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIDefendingAnchorListView2>() && (defences = DDZUIMgr.Instance.GetWindowView<UIDefendingAnchorListView2>().GetComponentsInChildren<DefendingAnchorListItem2>()).Length == 2, 5, paced: true));
            defences[0].GetComponentsInChildren<Button>(true).Single(button => button.name == "btn_go").onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIDefendingAnchorMainView>(), 5, paced: true));
            Transform defence = DDZUIMgr.Instance.GetWindowView<UIDefendingAnchorMainView>().transform.Find("ContentRoot");
            Assert.Equal("anchor" + CardGameServer.FansMatchAnchor, defence.Find("center/anchorHeadBox/anchorName").GetComponent<Text>().text);
            Button signUp = defence.Find("status/signUpBtn").GetComponent<Button>();
            Assert.True(signUp.gameObject.activeSelf);
            signUp.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => defence.Find("status/outBox").gameObject.activeSelf && !signUp.gameObject.activeSelf, 5, paced: true));
            Assert.Equal(UserIdentityEnum.SignIn, Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.identity);
        }

        /// <summary>The buttons the window's prefab gives it, by their event ids (its MButtonEventID).</summary>
        static List<MButton> Buttons(Component window) => window.GetComponent<UIRuntimeComponents>().ButtonList;

        /// <summary>Presses the button a moment after it shows (a button takes clicks once its cooldown on showing is over).</summary>
        static void Press(MButton button)
        {
            Engine.RunUntil(() => false, 0.5, paced: true);
            button.OnPointerClick(new PointerEventData(EventSystem.current));
        }

        /// <summary>
        /// Plays the player's turns at a landlord table through its own buttons, as the host's player does
        /// (host/CardGamePlayer.cs): the highest call, then on each turn the hint and the play button (the pass button when
        /// the hint selects nothing, its lowest card on a lead that the hint leaves open), until done.
        /// </summary>
        internal static bool PlayHand(Transform table, Func<bool> done)
        {
            float pressedAt = 0;
            bool hinted = false;
            return Engine.RunUntil(() =>
            {
                if (done()) return true;
                if (Time.time - pressedAt < 0.5f) return false;
                Transform ops = table.Find("Operatings/MyPlayer/OpParent");
                Button press = null;
                if (ops.Find("CallScoreOp").gameObject.activeInHierarchy) press = ops.Find("CallScoreOp/BtnScore_3").GetComponent<Button>();
                foreach (string op in new[] { "PlayCardCanPassOp", "PlayCardCanNotPassOp", "CantAffordOp" })
                {
                    Transform buttons = ops.Find(op);
                    if (press != null || !buttons.gameObject.activeInHierarchy) continue;
                    Button hint = buttons.Find("BtnHint")?.GetComponent<Button>(), pass = op == "PlayCardCanNotPassOp" ? null : buttons.Find("BtnPass").GetComponent<Button>();
                    var cards = table.GetComponentsInChildren<JDCardEndgameClickable>();
                    if (!hinted && hint != null) { press = hint; hinted = true; break; }
                    if (pass == null && !cards.Any(card => card.IsSelected()))
                        cards.OrderBy(card => card.cardnum >= 52 ? card.cardnum - 39 : (card.cardnum % 13 + 11) % 13).FirstOrDefault()?.SetSelected(true);
                    press = cards.Any(card => card.IsSelected()) || pass == null ? buttons.Find("BtnPlayCard").GetComponent<Button>() : pass;
                    hinted = false;
                }
                if (press == null) return false;
                pressedAt = Time.time;
                press.onClick.Invoke();
                return false;
            }, 180, paced: true);
        }

        /// <summary>
        /// From the card games' start, signed in: the lobby's friend entry opens the friend room's page; its create button
        /// creates a room with the page's settings and enters it (the friend table opens with the room's number), where a
        /// hand is played at the table's buttons to the round's result, the round's continue button deals the next, and the
        /// last round's end shows the room's final result; a room number that no room has, keyed on the join pad, is
        /// refused with the server's word.
        /// </summary>
        [Fact]
        public void AFriendRoomIsCreatedAndEnteredAndAnUnknownNumberIsRefused()
        {
            EndgameTests.StartSignedIn();
            var friends = Singleton<FriendTableManager>.Instance;
            // The lobby's friend entry (LobbyEnterBtnFriend).
            EndgameTests.PressEntry("friend");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIFriendRoomView>(), 5, paced: true));
            var page = DDZUIMgr.Instance.GetWindowView<UIFriendRoomView>();

            // The join pad: six digits of a room that does not exist.
            var tips = new List<string>();
            Action<string> onTip = tips.Add;
            EventCenter.Instance.Register(EEvent.e_ShowTips, onTip);
            page.transform.Find("ContentRoot/Left/btn_joinroom").GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIJoinRoomView>(), 5, paced: true));
            Transform pad = DDZUIMgr.Instance.GetWindowView<UIJoinRoomView>().transform.Find("ContentRoot/View/keyboard");
            foreach (char digit in "999999")
                pad.Find("btn_" + digit).GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => tips.Count > 0, 5, paced: true));
            EventCenter.Instance.Unregister(EEvent.e_ShowTips, onTip);
            Assert.Contains("999999", tips[0]);
            Assert.False(DDZUIMgr.Instance.GetWindowActive<UIFriendTableJD>());
            // The pad's close button.
            DDZUIMgr.Instance.GetWindowView<UIJoinRoomView>().transform.Find("ContentRoot/buttons/btn_x").GetComponent<Button>().onClick.Invoke();

            // The page's first choice of rounds, three.
            Toggle rounds = page.transform.Find("ContentRoot/Right/view/List0/number/Toggle0").GetComponent<Toggle>();
            rounds.isOn = true;
            EventTriggerListener.GetListener(rounds.gameObject).OnPointerClick(new PointerEventData(EventSystem.current));
            page.transform.Find("ContentRoot/Right/view/btn_createroom").GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIFriendTableJD>(), 5, paced: true));
            Assert.True(friends.isFriendTable);
            Assert.Equal(6, friends.ftCreateResult.ftId.Length);
            // The seats fill and the table takes its room number.
            Assert.True(Engine.RunUntil(() => MonoSingleton<FriendJingdianManager>.Instance.tableInfo?.ftInfo?.ftId == friends.ftCreateResult.ftId, 10, paced: true));

            // A hand played at the friend table's own buttons: the round's result, the room's first round of its rounds.
            var table = DDZUIMgr.Instance.GetWindowView<UIFriendTableJD>().transform;
            Assert.True(PlayHand(table, () => DDZUIMgr.Instance.GetWindowActive<UIFriendJiesuanRoundView>()));
            var win = MonoSingleton<FriendTableJiesuanManager>.Instance.friendGameWin;
            Assert.Equal(1, win.curRound);
            Assert.Equal(3, win.totalRound);
            Assert.Equal(0, win.finish);
            Assert.Equal(0, win.results[0].winloses.Sum(seat => seat.delta));
            Assert.Single(Singleton<FriendTableManager>.Instance.ftGetRoundsInfoResult.results);

            // The round's continue button readies the player for the room's next round, dealt at the same table; after the
            // room's rounds, its final result shows the rounds played and each seat's wins.
            for (int round = 2; round <= win.totalRound; round++)
            {
                DDZUIMgr.Instance.GetWindowView<UIFriendJiesuanRoundView>().transform.Find("ContentRoot/RightContent/DetailPanel/btn_continue").GetComponent<Button>().onClick.Invoke();
                Assert.True(Engine.RunUntil(() => !DDZUIMgr.Instance.GetWindowActive<UIFriendJiesuanRoundView>() && MonoSingleton<FriendJingdianManager>.Instance.inGame, 10, paced: true));
                bool last = round == win.totalRound;
                Assert.True(PlayHand(table, () => last ? DDZUIMgr.Instance.GetWindowActive<UIFriendJiesuanView>() : DDZUIMgr.Instance.GetWindowActive<UIFriendJiesuanRoundView>()));
                Assert.Equal(round, MonoSingleton<FriendTableJiesuanManager>.Instance.friendGameWin.curRound);
            }
            win = MonoSingleton<FriendTableJiesuanManager>.Instance.friendGameWin;
            Assert.Equal(1, win.finish);
            Assert.Equal(win.totalRound, win.results.Count);
            Transform final = DDZUIMgr.Instance.GetWindowView<UIFriendJiesuanView>().transform.Find("ContentRoot");
            Assert.Equal($"局数：{win.totalRound}/{win.totalRound}", final.Find("Top/playRound").GetComponent<Text>().text);
            Assert.Equal(win.results.Count(r => r.winloses[0].delta > 0), win.statics.seats[0].winCount);
        }

        /// <summary>
        /// From the card games' start, signed in: the lobby's friendly-match icon opens the fans match list with the
        /// streamer's match; its sign-up window refuses a wrong entry code with the server's word, and the match's code
        /// signs the player up (the list counts the player); the match starts at its table, where a hand is played to the
        /// result, and the match's end opens its rank list.
        /// </summary>
        [Fact]
        public void AFansMatchRefusesAWrongCodeAndSignsThePlayerUp()
        {
            EndgameTests.StartSignedIn();
            var fans = MonoSingleton<FansMatchManager>.Instance;
            // The lobby's friendlyMatch icon (UILobbyView.CheckLobbyIconLockCallBack).
            EndgameTests.PressIcon("friendlyMatch");
            FansMatchItem item = null;
            Assert.True(Engine.RunUntil(() => fans.anchorLsitResult != null && (item = DDZUIMgr.Instance.GetWindowView<FansMatchList>().GetComponentsInChildren<FansMatchItem>().FirstOrDefault(i => i.name == "cellView_0")) != null, 5, paced: true));
            Assert.Equal(CardGameServer.FansMatchTitle, fans.anchorLsitResult.matchList[0].matchInfo.title);
            item.m_signBtn_UISoundButton.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<FansMatchSign>(), 5, paced: true));
            var sign = DDZUIMgr.Instance.GetWindowView<FansMatchSign>();
            // The window's sign button (FansMatchSign.MButtonEventID._signBtn).
            MButton signButton = Buttons(sign).Single(button => button.eventID == 2);

            var tips = new List<string>();
            Action<string> onTip = tips.Add;
            EventCenter.Instance.Register(EEvent.e_ShowTips, onTip);
            sign.m_InputField.text = "1111";
            Press(signButton);
            Assert.True(Engine.RunUntil(() => tips.Count > 0, 5, paced: true));
            EventCenter.Instance.Unregister(EEvent.e_ShowTips, onTip);
            Assert.Equal("wrong entry code", tips[0]);
            Assert.False(DDZUIMgr.Instance.GetWindowActive<FansMatchReady>());

            sign.m_InputField.text = CardGameServer.FansMatchSecret;
            Press(signButton);
            // The match fills and starts: its table opens and a hand is played at its buttons to the result.
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch>(), 10, paced: true));
            Assert.True(fans.signResult.matchInfo.hasSignin);
            Assert.Equal(1, fans.signResult.matchInfo.playerCount);
            Assert.True(PlayHand(DDZUIMgr.Instance.GetWindowView<UITableJD_FansMatch>().transform, () => DDZUIMgr.Instance.GetWindowActive<UIJiesuanJD_FansMatch>()));
            var rows = DDZUIMgr.Instance.GetWindowView<UIJiesuanJD_FansMatch>().transform.Find("ContentRoot/jiesuanShow/playInfos");
            // Its rows show each seat's win or loss in the hand.
            var win = MonoSingleton<FansMatchJDManager>.Instance.gameWinData;
            var deltas = new[] { win.seat1, win.seat2, win.seat3 }.Select(seat => Convert.ToInt64(seat[0])).Select(delta => (delta > 0 ? "+" : "") + GameCommon.ConvertLongNum2DisplayStrNew(delta));
            Assert.Equal(deltas.OrderBy(text => text), Enumerable.Range(1, 3).Select(row => rows.Find($"PlayInfo{row}/Root/txt_chip").GetComponent<Text>().text).OrderBy(text => text));

            // The hand is the match: its end comes while the table plays, and once the result shows, the match's rank list
            // opens with the seats ranked by their score, the player's own row among them.
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<FansMatchRank>(), 10, paced: true));
            Assert.Equal(FansMatchPlayState.TimeOut, fans.playState);
            var ranks = fans.rankResult;
            Assert.Equal(new[] { 1, 2, 3 }, ranks.ranklist.Select(row => row.rank));
            Assert.Equal(ranks.ranklist.Select(row => row.buyinScore).OrderByDescending(score => score), ranks.ranklist.Select(row => row.buyinScore));
            Assert.Equal(Convert.ToInt64(win.seat1[0]), ranks.ranklist.Single(row => row.userId == UserData.Instance.userId).buyinScore);
            Assert.Equal(ranks.my_rank.rank, ranks.ranklist.Single(row => row.userId == UserData.Instance.userId).rank);
        }

        /// <summary>
        /// From the card games' start, signed in as a streamer: the lobby's top bar shows the live button, which takes the
        /// player live; the lobby's live icon asks for the live info, and the live list opens with the streamer who is live
        /// and the player; the peak race's icon opens the race on the server's info, with its tabs and the day's task's
        /// reward; the villages' icon opens the villages, where the player joins one; the sniping icon opens the streamers' list, where a fan backs
        /// the streamer in a PK (the one not in a PK cannot be backed), and where the streamer not live cannot be sniped
        /// and the live one is: the player sits at the streamer's table.
        /// </summary>
        [Fact]
        public void TheLiveListShowsTheServersStreamsAndThePlayerGoingLive()
        {
            // A streamer's account, which the server knows as one.
            CardGameStandIns.Start();
            int streamer = CardGameStandIns.Accounts.Guest("streamer").userId;
            lock (CardGameStandIns.Server.Streamers) CardGameStandIns.Server.Streamers.Add(streamer);
            EndgameTests.StartSignedIn("streamer");
            var live = MonoSingleton<LiveStreamingMgr>.Instance;
            var lobby = DDZUIMgr.Instance.GetWindowView<UILobbyView>().transform;
            Button goLive = lobby.GetComponentsInChildren<Button>(true).Single(button => button.name == "btn_zhibo");
            Assert.True(Engine.RunUntil(() => goLive.gameObject.activeInHierarchy, 5, paced: true));
            goLive.onClick.Invoke();

            // The lobby's live icon (UILobbyView.CheckLobbyIconLockCallBack).
            EndgameTests.PressIcon("live");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UILiveStreaming>(), 5, paced: true));
            var list = DDZUIMgr.Instance.GetWindowView<UILiveStreaming>();
            Assert.True(list.liveInfoResult.isLiving);
            Assert.Equal(new long[] { CardGameServer.FansMatchAnchor, UserData.Instance.userId }.OrderBy(id => id), live.liveInfoDatas.Select(d => (long)d.userId).OrderBy(id => id));

            // The lobby's peakMatch icon: the peak race opens on the server's info.
            EndgameTests.PressIcon("peakMatch");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIPeakRaceMain>(), 5, paced: true));
            Assert.Equal(1, PeakRaceMgr.Instance.peakMatchInfo.currentDay);
            // Its tabs (UIPeakRaceMain.MButtonEventID): the situation shows the
            // day's ranking of the streamers; the tasks the day's task, done by opening the race, whose reward is taken
            // once (the rewards window, the task taken and a day signed in).
            var peak = DDZUIMgr.Instance.GetWindowView<UIPeakRaceMain>();
            void Tab(int id) => Press(Buttons(peak).Single(button => button.eventID == id));
            Tab(6);
            pre_situationItem[] ranked = null;
            Assert.True(Engine.RunUntil(() => (ranked = peak.GetComponentsInChildren<pre_situationItem>()).Length == 2, 5, paced: true));
            Assert.Equal("anchor" + CardGameServer.FansMatchAnchor, ranked[0].m_txt_name_Text.text);
            Tab(8);
            pre_taskItem task = null;
            Assert.True(Engine.RunUntil(() => (task = peak.GetComponentsInChildren<pre_taskItem>().FirstOrDefault(row => row.m_txt_task_Text?.text == "open the peak race")) != null, 5, paced: true));
            Assert.True(task.m_receive_GameObject.activeSelf);
            Engine.RunUntil(() => false, 0.5, paced: true);
            task.m_btn_reward_MButton.OnPointerClick(new PointerEventData(EventSystem.current));
            // The task taken leaves the day's list, which then tells that all are done.
            var tasks = peak.GetComponentInChildren<pre_task>();
            Assert.True(Engine.RunUntil(() => tasks.m_txt_empty_tip_Text.gameObject.activeSelf && !task.gameObject.activeInHierarchy, 5, paced: true));
            Assert.Equal(2, Assert.Single(PeakRaceMgr.Instance.peakRaceTaskInfoResult.dailyTasks).state);
            Assert.Equal(1, PeakRaceMgr.Instance.peakRaceTaskInfoResult.signInInfo.progress);
            Assert.True(DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>());
            Assert.Equal(CardGameServer.PeakRaceTaskChips, UIRewardPopupsMgr.Instance.rewardList.Single().count);
            // Its close button leads back to the lobby.
            Tab(1);
            Assert.True(Engine.RunUntil(() => !DDZUIMgr.Instance.GetWindowActive<UIPeakRaceMain>(), 5, paced: true));

            // The lobby's pokerUnion icon: the streamers' villages; the first opens on the server's info, and its follow
            // button joins it (the server's word, the button then offering to leave, the list marking it joined).
            EndgameTests.PressIcon("pokerUnion");
            VillageOfAnchorItem[] villages = null;
            Assert.True(Engine.RunUntil(() => (villages = DDZUIMgr.Instance.GetWindowView<VillageOfAnchorList>()?.GetComponentsInChildren<VillageOfAnchorItem>())?.Length == 2, 5, paced: true));
            Assert.Equal("anchor" + CardGameServer.FansMatchAnchor, villages[0].m_villageName.text);
            villages[0].m_itemBtn.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIVillageOfAnchorMainView>() && Singleton<VillageOfAnchorMgr>.Instance.VillageMainData != null, 5, paced: true));
            Transform village = DDZUIMgr.Instance.GetWindowView<UIVillageOfAnchorMainView>().transform.Find("ContentRoot/topLeftNode/instroduction");
            Assert.Equal("village" + CardGameServer.FansMatchAnchor, village.Find("villName").GetComponent<Text>().text);
            Assert.True(village.Find("btn_anchor/follow").gameObject.activeSelf);
            var tips = new List<string>();
            Action<string> onTip = tips.Add;
            EventCenter.Instance.Register(EEvent.e_ShowTips, onTip);
            village.Find("btn_anchor").GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => village.Find("btn_anchor/cancleFollow").gameObject.activeSelf && villages[0].m_tipNode.gameObject.activeSelf, 5, paced: true));
            EventCenter.Instance.Unregister(EEvent.e_ShowTips, onTip);
            Assert.Equal("joined village" + CardGameServer.FansMatchAnchor, Assert.Single(tips));
            Assert.False(village.Find("btn_anchor/follow").gameObject.activeSelf);

            // The lobby's sniping icon: the streamers' list opens, the live one online to be sniped.
            EndgameTests.PressIcon("sniping");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UISniperAnchorListView>(), 5, paced: true));
            Assert.Equal(new[] { true, false }, Singleton<SniperAnchorMgr>.Instance.anchorList.Select(a => a.isOnline));

            // The streamers' rows: the one not live cannot be sniped (its go button is off).
            SniperAnchorListItem2[] rows = null;
            Assert.True(Engine.RunUntil(() => (rows = DDZUIMgr.Instance.GetWindowView<UISniperAnchorListView>().GetComponentsInChildren<SniperAnchorListItem2>()).Length == 2, 5, paced: true));
            Button Go(SniperAnchorListItem2 row) => row.GetComponentsInChildren<Button>(true).Single(button => button.name == "btn_go");
            Assert.False(Go(rows[1]).gameObject.activeSelf);

            // The list's PK tab, as a fan: the live streamer is in a PK and can be backed, the other cannot (its button
            // is off); the back button's backing comes back from the server, and the row offers to take it back.
            Assert.True(Engine.RunUntil(() => MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkInfoFans?.anchorList != null, 5, paced: true));
            Text[] actions = null;
            Assert.True(Engine.RunUntil(() => (actions = DDZUIMgr.Instance.GetWindowView<UISniperAnchorListView>().GetComponentsInChildren<Text>().Where(text => text.name == "Text1" && text.transform.parent.name.StartsWith("m_ZhuBoPkListItem")).ToArray()).Length == 2, 5, paced: true));
            Assert.Equal(new[] { "助 力", "离线中" }, actions.Select(text => text.text));
            // Each row's first button is its back button (the row's second is the streamer's head).
            MButton back = actions[0].transform.parent.GetComponentsInChildren<MButton>()[0];
            Assert.False(actions[1].transform.parent.GetComponentsInChildren<MButton>()[0].interactable);
            // A moment after the row shows (a button takes clicks once its cooldown on showing is over).
            Engine.RunUntil(() => false, 0.5, paced: true);
            back.OnPointerClick(new PointerEventData(EventSystem.current));
            Assert.True(Engine.RunUntil(() => actions[0].text == "取 消", 5, paced: true));

            // The live streamer's go button snipes: the player sits at a table with the streamer, and the match found shows.
            Go(rows[0]).onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UISniperAnchorMatchedView>(), 10, paced: true));
            Assert.Equal(CardGameServer.FansMatchAnchor, Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId);
            Assert.True(Engine.RunUntil(() => MonoSingleton<JingdianManager>.Instance.tableInfo?.seat2.uid == CardGameServer.FansMatchAnchor, 10, paced: true));
        }
    }
}

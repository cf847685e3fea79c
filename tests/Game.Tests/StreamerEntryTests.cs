using System;
using System.Collections.Generic;
using System.Linq;
using DDZ;
using DDZ.UI;
using GameServer;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The streamers' lobby entries, each from its press, against the server stand-in.</summary>
    public class StreamerEntryTests : EngineTest
    {
        /// <summary>
        /// The lobby's streamer cup icon asks for the player's cup; not signed up, the pass code window opens
        /// (UISelfBuiltComAnchorCode). A code no cup has is refused with the client's word; the cup's code opens the
        /// cup (UISelfBuiltComAnchorInfoPlayer) with its name, and its state button signs the player up.
        /// </summary>
        [Fact]
        public void AStreamerCupRefusesAWrongPassCodeAndEntersWithItsOwn()
        {
            EndgameTests.StartSignedIn(nameof(AStreamerCupRefusesAWrongPassCodeAndEntersWithItsOwn));
            PressIcon("anchorCupMatch");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UISelfBuiltComAnchorCode>(), 5, paced: true));
            Transform codeWindow = FeatureMailTests.Window<UISelfBuiltComAnchorCode>();
            Text code = codeWindow.Find("ContentRoot/node/InputField/TextInput").GetComponent<Text>();

            List<string> tips = FeatureMailTests.Tips();
            code.text = "135791";
            FeatureMailTests.Press(codeWindow, "btn_join");
            Assert.True(Engine.RunUntil(() => tips.Count == 1, 5, paced: true));
            Assert.Equal("无法找到对应的主播赛！", tips[0]);
            Assert.True(DDZUIMgr.Instance.GetWindowActive<UISelfBuiltComAnchorCode>());

            code.text = CardGameServer.AnchorCupCode.ToString();
            FeatureMailTests.Press(codeWindow, "btn_join");
            var cup = Singleton<AnchorCompetitionMgr>.Instance;
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UISelfBuiltComAnchorInfoPlayer>() && !DDZUIMgr.Instance.GetWindowActive<UISelfBuiltComAnchorCode>(), 5, paced: true));
            Transform room = FeatureMailTests.Window<UISelfBuiltComAnchorInfoPlayer>();
            Assert.Equal(CardGameServer.AnchorCupTitle, room.Find("ContentRoot/nodeReward/Image/TextDes").GetComponent<Text>().text);
            Assert.False(cup.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.joined);
            FeatureMailTests.Press(room, "btn_playerState");
            Assert.True(Engine.RunUntil(() => cup.ahchorCompetitionGetCodeInfo.anchorCupMatchInfo.joined, 5, paced: true));
            Assert.Single(tips);
        }

        /// <summary>
        /// The lobby's game records icon lists the streamers (AnchorGameRecord) with their recorded hands; a streamer's
        /// go button opens its page (AnchorHomepage) with its hands, and a hand's item plays it back
        /// (ReplayManager.ReplayTable): the record is fetched from the recorded tables' store, the mode's table
        /// (UITableGDY) and the replay window open and the table takes the record's messages, seen from the streamer's
        /// seat; the server is told the hand is watched.
        /// </summary>
        [Fact]
        public void AStreamersRecordedHandPlaysBackFromItsRecord()
        {
            EndgameTests.StartSignedIn(nameof(AStreamersRecordedHandPlaysBackFromItsRecord));
            float progress = 0;
            EventCenter.Instance.Register(400000, new Action<object>(done => progress = (float)done));
            PressIcon("anchorReplay");
            AnchorRecordItem streamer = null;
            Assert.True(Engine.RunUntil(() => (streamer = DDZUIMgr.Instance.GetWindowView<AnchorGameRecord>()?.GetComponentsInChildren<AnchorRecordItem>()
                .FirstOrDefault(item => item.transform.Find("name").GetComponent<Text>().text == "anchor" + CardGameServer.FansMatchAnchor)) != null, 5, paced: true));
            Assert.Equal("0/1", streamer.transform.Find("num").GetComponent<Text>().text);
            FeatureMailTests.Press(streamer.transform, "btnGo");
            GameRecordItem hand = null;
            Assert.True(Engine.RunUntil(() => (hand = DDZUIMgr.Instance.GetWindowView<AnchorHomepage>()?.GetComponentsInChildren<GameRecordItem>().FirstOrDefault()) != null, 5, paced: true));
            Assert.False(hand.transform.Find("watched").gameObject.activeSelf);
            FeatureMailTests.Press(hand.transform, "tableBg");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<ReplayUIComment>() && DDZUIMgr.Instance.GetWindowActive<UITableGDY>(), 10, paced: true));
            Assert.True(Engine.RunUntil(() => progress > 0.2f, 20));
            Assert.Equal(1, MonoSingleton<GDYManager>.Instance.mySeatId);
            // The hand is told watched at the server (anchor_replay_play).
            lock (CardGameStandIns.Server.Requests) Assert.Single(CardGameStandIns.Server.Requests, request => request.Contains("anchor_replay_play"));
        }

        /// <summary>
        /// The lobby's invitational entry (LobbyEnterBtnArenaOB) asks for the invitational's room (invitational_room) and
        /// opens it (DDZArenaOBLobbyDetail) with its title; its enter button readies the player (invitational_ready), whose
        /// ready fills the places: the match starts at the match table as an invitational, a hand is played at the table's
        /// buttons to its settlement (UIJiesuanArenaOB), and the invitational's results (DDZArenaOBFinish) rank the seats by
        /// score. A room no invitational has, asked anyway, is refused with the server's word.
        /// </summary>
        [Fact]
        public void TheInvitationalEntryReadiesThePlayerAndPlaysItsMatchToItsResults()
        {
            EndgameTests.StartSignedIn(nameof(TheInvitationalEntryReadiesThePlayerAndPlaysItsMatchToItsResults));
            LobbyEnterBtn entry = null;
            Assert.True(Engine.RunUntil(() => (entry = FeatureMailTests.Lobby().GetComponentsInChildren<LobbyEnterBtn>().FirstOrDefault(e => e.PlayMode == "yaoqingsai")) != null, 5, paced: true));
            Assert.IsType<LobbyEnterBtnArenaOB>(entry);
            entry.GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<DDZArenaOBLobbyDetail>(), 5, paced: true));
            Transform room = FeatureMailTests.Window<DDZArenaOBLobbyDetail>();
            var invitational = MonoSingleton<DDZArenaOBMgr>.Instance;
            Assert.Equal(CardGameServer.InvitationalTitle, invitational.arenaOBLobbyDetailInfo.name);

            FeatureMailTests.Press(room, "Btn_Enter");
            // The player's ready fills the places: the match starts at the match table as an invitational.
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>() && MonoSingleton<MatchTableManager>.Instance.tableInfo?.mInfos != null, 10, paced: true));
            Assert.Equal(CardGameServer.InvitationalPlaces, invitational.arenaOBReadyInfo.readyCount);
            Assert.True(MonoSingleton<MatchMgr>.Instance.isInvitational);
            Assert.True(MatchAndLiveTests.PlayHand(FeatureMailTests.Window<UITableMatchJD>(), () => DDZUIMgr.Instance.GetWindowActive<UIJiesuanArenaOB>()));
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<DDZArenaOBFinish>(), 15, paced: true));
            Assert.False(DDZUIMgr.Instance.GetWindowActive<UIJiesuanArenaOB>());
            List<DDZArenaOBRankItem> ranks = invitational.rankInfo.rankList;
            Assert.Equal(ranks.OrderByDescending(seat => seat.score).Select(seat => seat.userId), ranks.Select(seat => seat.userId));
            Assert.Contains(ranks, seat => seat.userId == UserData.Instance.userId);

            List<string> tips = FeatureMailTests.Tips();
            invitational.SendOBLobbyDetailMsg(CardGameServer.InvitationalRoom + 1);
            Assert.True(Engine.RunUntil(() => tips.Count == 1, 5, paced: true));
            Assert.Equal("邀请赛不存在", tips[0]);
        }

        /// <summary>
        /// The lobby's fans match icon opens the new fans matches' list (UIFansMatchListView310) with the streamer's
        /// match; its sign-up button opens the pass code window (UIFansMatchSignView310), which refuses a wrong code
        /// itself (its error shows, nothing is sent); the match's code signs the player up and, the start near, enters
        /// the match, which the server's players fill: its table (UITableJD_FansMatch310) deals a hand, played at the
        /// table's buttons, and the match's end opens its settlement (UIFansMatchSettlementView310), the seats ranked by
        /// score.
        /// </summary>
        [Fact]
        public void TheNewFansMatchRefusesAWrongCodeAndPlaysToItsSettlement()
        {
            EndgameTests.StartSignedIn(nameof(TheNewFansMatchRefusesAWrongCodeAndPlaysToItsSettlement));
            PressIcon("fansMatch");
            FansMatchItem310 match = null;
            Assert.True(Engine.RunUntil(() => (match = DDZUIMgr.Instance.GetWindowView<UIFansMatchListView310>()?.GetComponentsInChildren<FansMatchItem310>().FirstOrDefault()) != null, 5, paced: true));
            Assert.Equal(CardGameServer.FansMatch310Title, match.GetComponentsInChildren<Text>(true).First(text => text.name == "matchName").text);
            FeatureMailTests.Press(match.transform, "btnSign");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIFansMatchSignView310>(), 5, paced: true));
            var sign = DDZUIMgr.Instance.GetWindowView<UIFansMatchSignView310>();
            InputField password = sign.GetComponentsInChildren<InputField>(true).First();
            Transform error = sign.GetComponentsInChildren<Transform>(true).First(t => t.name == "btnError");

            int signUps;
            lock (CardGameStandIns.Server.Requests) signUps = CardGameStandIns.Server.Requests.Count(request => request.Contains("fans_match_signin"));
            password.text = "0000";
            FeatureMailTests.Press(sign.transform, "btnSign");
            Assert.True(error.gameObject.activeSelf);
            Engine.RunUntil(() => false, 0.5f, paced: true);
            lock (CardGameStandIns.Server.Requests) Assert.Equal(signUps, CardGameStandIns.Server.Requests.Count(request => request.Contains("fans_match_signin")));

            password.text = CardGameServer.FansMatch310Secret;
            FeatureMailTests.Press(sign.transform, "btnSign");
            // The match starts as the player enters it: its table opens, a hand is played at the table's buttons, and the
            // match's end opens its settlement with the seats ranked by score.
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch310>() && MonoSingleton<FansMatchJDManager310>.Instance.mySeatId == 1, 10, paced: true));
            Assert.True(MatchAndLiveTests.PlayHand(FeatureMailTests.Window<UITableJD_FansMatch310>(), () => DDZUIMgr.Instance.GetWindowActive<UIFansMatchSettlementView310>()));
            FansMatchEndResult310 end = MonoSingleton<FansMatchManager310>.Instance.endResult;
            Assert.Equal(3, end.topPlayers.Count);
            Assert.Equal(end.topPlayers.OrderByDescending(seat => seat.score).Select(seat => seat.userId), end.topPlayers.Select(seat => seat.userId));
            Assert.Equal(UserData.Instance.userId, end.topPlayers[end.rank - 1].userId);
        }

        /// <summary>The player presses the lobby's activity icon of that name.</summary>
        static void PressIcon(string name)
        {
            var lobby = DDZUIMgr.Instance.GetWindowView<UILobbyView>();
            LobbyActivityIconSingle icon = null;
            Assert.True(Engine.RunUntil(() => (icon = lobby.GetComponentsInChildren<LobbyActivityIconSingle>(true).FirstOrDefault(i => i.name == name)) != null, 5, paced: true));
            icon.GetComponent<Button>().onClick.Invoke();
        }
    }
}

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
    public class EndgameTests : EngineTest
    {
        /// <summary>
        /// From the card games' start, signed in: the endgame level list opens with the player's hearts, level 1 starts
        /// (a heart paid), the table refuses a play that is no card type, the landlord answers each play with the
        /// solver's play, and the player's emptied hand wins the level, which the table settles at the server. A loss's result
        /// shows the level's title in the same place each time; from level 1 won again the result's next button leads through
        /// levels 2 and 3, and leaving the last level's result keeps that level selected and progress one past it.
        /// </summary>
        [Fact]
        public void APuzzleLevelIsPlayedAgainstTheSolverAndSettled()
        {
            StartSignedIn();
            var canju = MonoSingleton<DDZCanjuMgr>.Instance;
            // The lobby asked for the endgame's hall info as it opened: the new endgame is on.
            Assert.True(Engine.RunUntil(() => canju.newCanjuSwitch, 5, paced: true));

            // The lobby's endgame entry (LobbyEnterBtnCanju) asks for the levels and opens their list.
            PressEntry("canju");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<DDZCanjuLevelSelView>(), 5, paced: true));
            int hearts = canju.HeartCount;
            Assert.Equal(CardGameServer.EndgameHeartLimit, canju.HeartMaxCount);
            Assert.Equal(1, canju.CurLevelId);

            // The first level's node (CanjuLevelNode.GotoGame), then the start view's start button.
            CanjuLevelNode level = null;
            Assert.True(Engine.RunUntil(() => (level = DDZUIMgr.Instance.GetWindowView<DDZCanjuLevelSelView>().GetComponentsInChildren<CanjuLevelNode>().FirstOrDefault(node => node.name == "1")) != null, 5, paced: true));
            level.transform.Find("panel_touch").GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<DDZCanjuStartView>(), 5, paced: true));
            Assert.Equal(1, canju.CurSelLevel);
            DDZUIMgr.Instance.GetWindowView<DDZCanjuStartView>().transform.Find("ContentRoot/content/bottom/btn_start").GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<DDZCanjuTable>() && Hand(CanjuMgr.PlayerPos.Up).Count == 2, 10, paced: true));
            Assert.Equal(hearts - 1, canju.HeartCount);
            var table = DDZUIMgr.Instance.GetWindowView<DDZCanjuTable>();
            Button play = table.transform.Find("operatePanel/btnOut").GetComponent<Button>();

            // K and 3 together are no card type: the table refuses them and the hand stays.
            Play(play, 12, 2);
            Assert.Equal(3, Hand(CanjuMgr.PlayerPos.Down).Count);

            // The pair of kings: the landlord (A, 4) has no pair and passes; the 3 then empties the hand.
            Play(play, 12, 25);
            Assert.True(Engine.RunUntil(() => !table.IsRobotTurn && table.transform.Find("operatePanel").gameObject.activeSelf, 10, paced: true));
            Assert.Equal(2, Hand(CanjuMgr.PlayerPos.Up).Count);
            Play(play, 2);
            Assert.True(DDZCanjuTableTools.IsWin);
            Assert.True(Engine.RunUntil(() => canju.JiesuanInfo != null, 10, paced: true));
            Assert.Equal(2, canju.JiesuanInfo.playerStatus);

            // The table's replay button: a cleared level costs no heart. Leading the 3 loses: the landlord keeps its A
            // and answers with the 4, takes the king that beats it with the A and empties its hand; the table settles the loss.
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<DDZCanjuJiesuan>() && canju.CurLevelId == 2, 5, paced: true));
            var won = canju.JiesuanInfo;
            table.transform.Find("topLeftBtns/btnReplay").GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => Hand(CanjuMgr.PlayerPos.Down).Count == 3 && Hand(CanjuMgr.PlayerPos.Up).Count == 2, 10, paced: true));
            Assert.Equal(hearts - 1, canju.HeartCount);
            Play(play, 2);
            Assert.True(Engine.RunUntil(() => !table.IsRobotTurn && Hand(CanjuMgr.PlayerPos.Up).Count == 1, 10, paced: true));
            Assert.Equal(0, Hand(CanjuMgr.PlayerPos.Up)[0].cardInfo.ServerNum);
            Play(play, 12);
            Assert.True(Engine.RunUntil(() => canju.JiesuanInfo != won, 10, paced: true));
            Assert.False(DDZCanjuTableTools.IsWin);
            Assert.Equal(3, canju.JiesuanInfo.playerStatus);

            // A second loss shows the level's title where the first one did.
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<DDZCanjuJiesuan>(), 5, paced: true));
            Transform title = DDZUIMgr.Instance.GetWindowView<DDZCanjuJiesuan>().transform.Find("textLevel");
            Vector3 lostAt = title.localPosition;
            var lost = canju.JiesuanInfo;
            table.transform.Find("topLeftBtns/btnReplay").GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => Hand(CanjuMgr.PlayerPos.Down).Count == 3 && Hand(CanjuMgr.PlayerPos.Up).Count == 2, 10, paced: true));
            Play(play, 2);
            Assert.True(Engine.RunUntil(() => !table.IsRobotTurn && Hand(CanjuMgr.PlayerPos.Up).Count == 1, 10, paced: true));
            Play(play, 12);
            Assert.True(Engine.RunUntil(() => canju.JiesuanInfo != lost && DDZUIMgr.Instance.GetWindowActive<DDZCanjuJiesuan>(), 10, paced: true));
            Assert.Equal(lostAt, title.localPosition);

            // Level 1 is won again; the result's next button then leads to level 2 (5 5 5 8, then the 10) and from its result
            // to level 3 (the jokers, then the 7), the last; leaving the last level's result keeps it selected, not one past it,
            // and progress one past it, where the result's refresh from the server put it.
            lost = canju.JiesuanInfo;
            table.transform.Find("topLeftBtns/btnReplay").GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => Hand(CanjuMgr.PlayerPos.Down).Count == 3 && Hand(CanjuMgr.PlayerPos.Up).Count == 2, 10, paced: true));
            Play(play, 12, 25);
            Assert.True(Engine.RunUntil(() => !table.IsRobotTurn && table.transform.Find("operatePanel").gameObject.activeSelf, 10, paced: true));
            Play(play, 2);
            Assert.True(Engine.RunUntil(() => canju.JiesuanInfo != lost && DDZUIMgr.Instance.GetWindowActive<DDZCanjuJiesuan>(), 10, paced: true));
            void Win(int[] first, int last)
            {
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<DDZCanjuStartView>(), 5, paced: true));
                DDZUIMgr.Instance.GetWindowView<DDZCanjuStartView>().transform.Find("ContentRoot/content/bottom/btn_start").GetComponent<Button>().onClick.Invoke();
                Assert.True(Engine.RunUntil(() => Hand(CanjuMgr.PlayerPos.Down).Any(card => card.cardInfo.ServerNum == last), 10, paced: true));
                var before = canju.JiesuanInfo;
                Play(play, first);
                Assert.True(Engine.RunUntil(() => !table.IsRobotTurn && Hand(CanjuMgr.PlayerPos.Down).Count == 1, 10, paced: true));
                Play(play, last);
                Assert.True(Engine.RunUntil(() => canju.JiesuanInfo != before && DDZUIMgr.Instance.GetWindowActive<DDZCanjuJiesuan>(), 10, paced: true));
                Assert.True(DDZCanjuTableTools.IsWin);
            }
            FeatureShopTests.Press(DDZUIMgr.Instance.GetWindowView<DDZCanjuJiesuan>().transform, "btn_continue");
            Win(new[] { 4, 17, 30, 7 }, 9);
            FeatureShopTests.Press(DDZUIMgr.Instance.GetWindowView<DDZCanjuJiesuan>().transform, "btn_continue");
            Win(new[] { 52, 53 }, 6);
            Assert.Equal(canju.MaxLevelNum, canju.CurSelLevel);
            FeatureShopTests.Press(DDZUIMgr.Instance.GetWindowView<DDZCanjuJiesuan>().transform, "btn_back");
            Assert.Equal(canju.MaxLevelNum, canju.CurSelLevel);
            Assert.Equal(canju.MaxLevelNum + 1, canju.CurLevelId);
        }

        /// <summary>
        /// From the card games' start, signed in: the endgame match's page shows its fee and the player's hearts; a fee above
        /// the hearts is refused (the hearts' refill window is asked for), the one the hearts pay lets the player in: the
        /// quick start takes the fee and seats the player at the match's waiting table; the server's match starts its stage,
        /// the player plays it at the match's table against the solver and gets the stage's result from the server.
        /// </summary>
        [Fact]
        public void TheEndgameMatchTakesItsFeeOrRefusesThePlayerThenPlaysAStage()
        {
            StartSignedIn();
            var match = MonoSingleton<DDZCanjuMatchMgr>.Instance;
            // The lobby's match entry (LobbyEnterBtnCanjuMatch).
            PressEntry("canjuMatch");
            Assert.True(Engine.RunUntil(() => match.detailInfo != null, 5, paced: true));
            int hearts = match.detailInfo.curHp;
            int fee = match.detailInfo.feeData[0].count;

            // The page's enroll button, then, once the fee's reply is in, its prompt's confirm button.
            Button enroll = DDZUIMgr.Instance.GetWindowView<DDZCanjuMatchLobbyDetail>().transform.Find("layout/right/Node/bg/Bottom/Btn_Enter").GetComponent<Button>();
            CardGameStandIns.Server.EndgameMatchFee = 9;
            try
            {
                enroll.onClick.Invoke();
                Assert.True(Engine.RunUntil(() => Prompted("fee: 9 hearts"), 5, paced: true));
                Confirm();
                Assert.True(Engine.RunUntil(() => MonoSingleton<DDZCanjuMgr>.Instance.GetHeartInfo != null, 5, paced: true));
                Assert.Null(match.enterWaitInfo);
            }
            finally
            {
                CardGameStandIns.Server.EndgameMatchFee = fee;
            }

            enroll.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => Prompted($"fee: {fee} hearts"), 5, paced: true));
            Confirm();
            Assert.True(Engine.RunUntil(() => match.enterWaitInfo != null, 5, paced: true));
            Assert.Equal(0, match.enterWaitInfo.code);
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<DDZCanjuMatchReady4>(), 5, paced: true));

            // The server's match fills and starts its stage: the table deals the stage's hands after its start animation.
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<DDZCanjuMatchTable>(), 10, paced: true));
            var table = DDZUIMgr.Instance.GetWindowView<DDZCanjuMatchTable>();
            Button play = table.transform.Find("operatePanel/btnOut").GetComponent<Button>();
            Assert.True(Engine.RunUntil(() => MatchHand(CanjuMgr.PlayerPos.Down).Count == 3 && play.gameObject.activeInHierarchy, 15, paced: true));
            Assert.Equal(2, MatchHand(CanjuMgr.PlayerPos.Up).Count);
            // K and 3 together are refused by the table; the pair of kings, which the landlord (A, 4) cannot beat, then the 3.
            Play(MatchHand(CanjuMgr.PlayerPos.Down), play, 12, 2);
            Assert.Equal(3, MatchHand(CanjuMgr.PlayerPos.Down).Count);
            Play(MatchHand(CanjuMgr.PlayerPos.Down), play, 12, 25);
            Assert.True(Engine.RunUntil(() => MatchHand(CanjuMgr.PlayerPos.Down).Count == 1 && match.playerPokerInfo.lastFrom == 1 && play.gameObject.activeInHierarchy, 10, paced: true));
            Assert.Equal(2, MatchHand(CanjuMgr.PlayerPos.Up).Count);
            Play(MatchHand(CanjuMgr.PlayerPos.Down), play, 2);

            // The server settles the stage, the match's last: the player solved it, first with the stage's score.
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<DDZCanjuMatchFinish>(), 10, paced: true));
            Assert.True(match.rankInfoPackage.isMatchOver);
            ScoreBoardItem mine = match.rankInfoPackage.scoreBoard.Single(item => item.userId == match._curUserId);
            Assert.Equal((1, CardGameServer.EndgameMatchWinScore), (mine.totalRank, mine.totalScore));
            // Its confirm button leads back to the match's page, with the hearts the fee left.
            FeatureShopTests.Press(DDZUIMgr.Instance.GetWindowView<DDZCanjuMatchFinish>().transform, "btn");
            Assert.True(Engine.RunUntil(() => match.detailInfo.curHp == hearts - fee, 5, paced: true));
        }

        static List<PokerCard> MatchHand(CanjuMgr.PlayerPos side)
        {
            var table = DDZCanjuMatchTableTools.canjuTable;
            return table == null ? new List<PokerCard>() : table.GetComponent<DDZCanjuMatchTableTools>().handCards[side];
        }

        /// <summary>Whether the prompt shows with that text (a press on its buttons hides it).</summary>
        static bool Prompted(string text) => MonoSingleton<UINoticeTip>.Instance.UIGameObject is { } tip && tip.activeSelf
            && tip.transform.Find("Content").GetComponent<Text>().text.StartsWith(text);

        internal static void Confirm() => MonoSingleton<UINoticeTip>.Instance.UIGameObject.transform.Find("TwoButton/RightButton").GetComponent<Button>().onClick.Invoke();

        static List<PokerCard> Hand(CanjuMgr.PlayerPos side)
        {
            var table = DDZCanjuTableTools.canjuTable;
            return table == null ? new List<PokerCard>() : table.GetComponent<DDZCanjuTableTools>().handCards[side];
        }

        /// <summary>The player picks the cards in the hand and presses the play button.</summary>
        static void Play(Button play, params int[] cards) => Play(Hand(CanjuMgr.PlayerPos.Down), play, cards);

        static void Play(List<PokerCard> hand, Button play, params int[] cards)
        {
            foreach (PokerCard card in hand)
                card.cardClickable.SetSelected(cards.Contains(card.cardInfo.ServerNum));
            play.onClick.Invoke();
        }

        /// <summary>The player presses the lobby's entry of that play mode once it shows.</summary>
        internal static void PressEntry(string playMode)
        {
            LobbyEnterBtn entry = null;
            Assert.True(Engine.RunUntil(() => (entry = DDZUIMgr.Instance.GetWindowView<UILobbyView>().GetComponentsInChildren<LobbyEnterBtn>().FirstOrDefault(e => e.PlayMode == playMode)) != null, 5, paced: true));
            entry.GetComponent<Button>().onClick.Invoke();
        }

        /// <summary>The player presses the lobby's activity icon of that name once it shows.</summary>
        internal static void PressIcon(string icon)
        {
            LobbyActivityIconSingle single = null;
            Assert.True(Engine.RunUntil(() => (single = DDZUIMgr.Instance.GetWindowView<UILobbyView>().GetComponentsInChildren<LobbyActivityIconSingle>().FirstOrDefault(i => i.name == icon)) != null, 5, paced: true));
            single.GetComponent<Button>().onClick.Invoke();
        }

        /// <summary>
        /// The card games left as the app shell leaves them: their data, connection and login cleared, with a frame between, as
        /// in DDZInject.ClearRes, so that the destroys the data's clearing defers (GameMgr's, which makes the login afresh
        /// to drop its handlers) end before the login is cleared, and no login without handlers is left to the next start.
        /// </summary>
        internal static void Leave()
        {
            GamePlugin.DDZInject.CleanData();
            Engine.Step();
            QMsgService.Instance.Destroy();
            LobbyMgr.Instance.DestroySelf();
            UpdateUserData.Instance.DestroySelf();
            PushWindowMgr.Instance.DestroySelf();
            Login.Instance.DestroySelf();
        }

        /// <summary>
        /// The card games' start with the host app's enter parameters, up to the lobby that the login opens; a card game that
        /// an earlier run left is cleared first, its connection and login with it, as the app shell clears them on leaving.
        /// A player named by the host app (snsId) gets an account of its own.
        /// </summary>
        internal static void StartSignedIn(string snsId = null)
        {
            Leave();
            Environment.SetEnvironmentVariable("GAME_ENTER_PARAMS", "{\"token\":\"t\",\"userId\":\"42\"" + (snsId == null ? "" : ",\"snsId\":\"" + snsId + "\"") + "}");
            try
            {
                Assert.True(Program.Start("main"));
                // The lobby shows, then its entries as their prefabs' loads come.
                Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<DDZUIMgr>()?.GetWindowActive<UILobbyView>() == true
                    && DDZUIMgr.Instance.GetWindowView<UILobbyView>().GetComponentsInChildren<LobbyEnterBtn>().Length > 0, 60, paced: true));
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_ENTER_PARAMS", null);
            }
        }
    }
}

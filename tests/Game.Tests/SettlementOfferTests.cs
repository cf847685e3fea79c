using System;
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
    /// <summary>The offers a hand's settlement makes by the rooms' coin bounds, at the tables' own buttons, against the server stand-in.</summary>
    public class SettlementOfferTests : EngineTest
    {
        /// <summary>The player makes no call and passes until the server's landlord has won the hand (paced where what comes
        /// after it is held for real seconds).</summary>
        internal static bool LoseHand(Transform table, Func<bool> done, bool paced = false)
        {
            Transform ops = table.Find("Operatings/MyPlayer/OpParent");
            return Engine.RunUntil(() =>
            {
                if (ops.Find("CallScoreOp").gameObject.activeInHierarchy) ops.Find("CallScoreOp/BtnScore_0").GetComponent<Button>().onClick.Invoke();
                if (ops.Find("PlayCardCanPassOp").gameObject.activeInHierarchy) ops.Find("PlayCardCanPassOp/BtnPass").GetComponent<Button>().onClick.Invoke();
                return done();
            }, 120, paced);
        }

        /// <summary>
        /// The bankrupt revive: a player who comes with the rooms' kick-out line's chips loses a hand in the classic room,
        /// which leaves the player under it, and the settlement pops the classic room's revive (two packs: UIResurgenceGiftBView) in place
        /// of the no-lose card, at its packs' prices, and the infinite-coin offer (UIWXJBGiftView), asked for after a hand
        /// (icPop), whose close applies the relief (UIStartupFundView, its coins come); a pack's buy ends unpaid through
        /// billing, and its close shows the settlement, the relief not applied again.
        /// </summary>
        [Fact]
        public void ALossUnderTheKickOutLineOffersTheRevive()
        {
            CardGameStandIns.Start();
            CardGameStandIns.Server.NewPlayerChips = CardGameStandIns.Server.KickOutCoin;
            try
            {
                int failed = 0;
                Action chargeFailed = () => failed++;
                Transform table = TableSideButtonTests.AtTheClassicTable(nameof(ALossUnderTheKickOutLineOffersTheRevive));
                GamePlugin.Manage.Instance.currentGame = GamePlugin.PluginGameType.DDZ;
                EventCenter.Instance.Register(LorsanexEventType.ChargeFailed, chargeFailed);
                Func<int> reliefs = () => { lock (CardGameStandIns.Server.Requests) return CardGameStandIns.Server.Requests.Count(r => r.Contains("apply_startup_fund")); };
                int reliefsBefore = reliefs();
                Assert.True(LoseHand(table, () => DDZUIMgr.Instance.GetWindowActive<UIResurgenceGiftBView>()));
                Assert.False(DDZUIMgr.Instance.GetWindowActive<UIMianshuVipView>());
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIWXJBGiftView>(), 10, paced: true));
                lock (CardGameStandIns.Server.Requests) Assert.Contains(CardGameStandIns.Server.Requests, r => r.Contains("infinite_coin_info") && r.Contains("\"gameWin\":1"));
                FeatureMailTests.Window<UIWXJBGiftView>().Find("ContentRoot/root/btn_x").GetComponent<Button>().onClick.Invoke();
                Assert.False(DDZUIMgr.Instance.GetWindowActive<UIWXJBGiftView>());
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIStartupFundView>(), 10, paced: true));
                FeatureMailTests.PressButton(DDZUIMgr.Instance.GetWindowView<UIStartupFundView>(), "btn_ok");
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>(), 10, paced: true));
                Assert.Equal(CardGameServer.ReliefChips, UIRewardPopupsMgr.Instance.rewardList.Single().count);
                Transform offer = FeatureMailTests.Window<UIResurgenceGiftBView>();
                for (int i = 0; i < 2; i++)
                    Assert.Equal($"{CardGameServer.RevivePacks[i].price}元", offer.Find($"ContentRoot/right/gift_{i}/buy_btn/price").GetComponent<Text>().text);
                offer.Find("ContentRoot/right/gift_0/buy_btn").GetComponent<Button>().onClick.Invoke();
                Assert.True(Engine.RunUntil(() => failed == 1, 10, paced: true));
                offer.Find("ContentRoot/close_btn").GetComponent<Button>().onClick.Invoke();
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIJiesuanJD>(), 10, paced: true));
                Assert.Equal(reliefsBefore + 1, reliefs());
            }
            finally
            {
                CardGameStandIns.Server.NewPlayerChips = CardGameServer.StartingChips;
            }
        }

        /// <summary>
        /// The repeat bundle: a player who comes with the classic room's most chips loses a hand, which takes the player
        /// under them; the settlement pops the comeback pack (UIChongHuiDianFengView) in place of the no-lose card, and
        /// its close shows the settlement.
        /// </summary>
        [Fact]
        public void ALossFromTheRoomsMostChipsOffersTheRepeatBundle()
        {
            CardGameStandIns.Start();
            CardGameStandIns.Server.NewPlayerChips = CardGameStandIns.Server.LevelUpCoin;
            try
            {
                Transform table = TableSideButtonTests.AtTheClassicTable(nameof(ALossFromTheRoomsMostChipsOffersTheRepeatBundle));
                Assert.True(LoseHand(table, () => DDZUIMgr.Instance.GetWindowActive<UIChongHuiDianFengView>()));
                Assert.True(JingdianManager.Instance.gameWinData.topOnceMoreBundle);
                Assert.False(DDZUIMgr.Instance.GetWindowActive<UIMianshuVipView>());
                Press(FeatureMailTests.Window<UIChongHuiDianFengView>(), 2);
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIJiesuanJD>(), 10, paced: true));
            }
            finally
            {
                CardGameStandIns.Server.NewPlayerChips = CardGameServer.StartingChips;
            }
        }

        /// <summary>
        /// The match's revive: a player who comes under the rooms' kick-out line signs up for the arena and loses its match;
        /// the match's end offers the arena's revive (three packs: UIResurgenceGiftView) beside its reward window.
        /// </summary>
        [Fact]
        public void ALostArenaMatchUnderTheKickOutLineEndsWithItsRevive()
        {
            CardGameStandIns.Start();
            CardGameStandIns.Server.NewPlayerChips = CardGameStandIns.Server.KickOutCoin - 1;
            try
            {
                EndgameTests.StartSignedIn(nameof(ALostArenaMatchUnderTheKickOutLineEndsWithItsRevive));
                EndgameTests.PressEntry("match");
                DDZMatchLobbyNode node = null;
                Assert.True(Engine.RunUntil(() => (node = DDZUIMgr.Instance.GetWindowView<DDZMatchLobby>()?.GetComponentsInChildren<DDZMatchLobbyNode>().FirstOrDefault()) != null, 5, paced: true));
                node.GetComponent<Button>().onClick.Invoke();
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<DDZArenaLobbyDetail>(), 5, paced: true));
                FeatureMailTests.Window<DDZArenaLobbyDetail>().Find("Btn_Enter").GetComponent<Button>().onClick.Invoke();
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>() && MonoSingleton<MatchTableManager>.Instance.tableInfo?.mInfos != null, 10, paced: true));
                Assert.True(LoseHand(FeatureMailTests.Window<UITableMatchJD>(), () => DDZUIMgr.Instance.GetWindowActive<UIResurgenceGiftView>(), paced: true));
                Assert.True(DDZUIMgr.Instance.GetWindowActive<DDZArenaReward>());
                Assert.Equal($"{CardGameServer.RevivePacks[2].price}元", FeatureMailTests.Window<UIResurgenceGiftView>().Find("ContentRoot/right/gift_2/buy_btn/cur_price/Text").GetComponent<Text>().text);
                FeatureMailTests.Window<UIResurgenceGiftView>().Find("ContentRoot/close_btn").GetComponent<Button>().onClick.Invoke();
                Assert.True(Engine.RunUntil(() => !DDZUIMgr.Instance.GetWindowActive<UIResurgenceGiftView>(), 5, paced: true));
            }
            finally
            {
                CardGameStandIns.Server.NewPlayerChips = CardGameServer.StartingChips;
            }
        }

        /// <summary>
        /// The level-up: a player who comes with the classic room's most chips wins a hand, which takes the player past them;
        /// the settlement pops the elite room's prompt (UIUpgradeTableView), whose up button seats the player at the elite
        /// room's table. Its first hand, lost, is marked covered and offers the loss's compensation (UIBaopeiView) for the
        /// coins lost, at the elite room's base. The next hand there, lost under the room's least, offers the entry-ticket
        /// revive (UIGiftRuChangKaZhuanYun), whose coin pack's buy ends unpaid through billing and whose close shows the
        /// settlement.
        /// </summary>
        [Fact]
        public void AWinPastTheRoomsMostChipsPromptsTheEliteRoomWhoseFirstLossIsCompensatedAndNextOffersTheTicketRevive()
        {
            CardGameStandIns.Start();
            CardGameStandIns.Server.NewPlayerChips = CardGameStandIns.Server.LevelUpCoin;
            try
            {
                Transform table = TableSideButtonTests.AtTheClassicTable(nameof(AWinPastTheRoomsMostChipsPromptsTheEliteRoomWhoseFirstLossIsCompensatedAndNextOffersTheTicketRevive));
                Assert.True(MatchAndLiveTests.PlayHand(table, () => DDZUIMgr.Instance.GetWindowActive<UIUpgradeTableView>()));
                Transform prompt = FeatureMailTests.Window<UIUpgradeTableView>();
                Assert.Contains(CardGameServer.UpperRooms["123"].name, prompt.Find("ContentRoot/text_tips").GetComponent<Text>().text);
                prompt.Find("ContentRoot/btn_upgrade").GetComponent<Button>().onClick.Invoke();
                Assert.True(Engine.RunUntil(() => JingdianManager.Instance.tableInfo?.roomId == CardGameServer.UpperRooms["123"].id && JingdianManager.Instance.gameReady != null, 10, paced: true));

                table = FeatureMailTests.Window<UITableJD>();
                Assert.True(LoseHand(table, () => DDZUIMgr.Instance.GetWindowActive<UIBaopeiView>()));
                Assert.True(JingdianManager.Instance.gameWinData.roomLevelUpPromptReward);
                Assert.Equal(-(long)Convert.ToInt64(JingdianManager.Instance.gameWinData.seat1[0]), MonoSingleton<GameFinishGiftMgr>.Instance._baopeiData.baopeiLostCoin);
                Assert.Equal(0, Convert.ToInt64(JingdianManager.Instance.gameWinData.seat1[0]) % (Tables123Base * CardGameServer.UpperMulti));
                FeatureMailTests.Window<UIBaopeiView>().Find("ContentRoot/btn_close").GetComponent<Button>().onClick.Invoke();
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIJiesuanJD>(), 10, paced: true));

                int failed = 0;
                Action chargeFailed = () => failed++;
                GamePlugin.Manage.Instance.currentGame = GamePlugin.PluginGameType.DDZ;
                EventCenter.Instance.Register(LorsanexEventType.ChargeFailed, chargeFailed);
                Engine.RunUntil(() => false, 1, paced: true);
                FeatureMailTests.Press(FeatureMailTests.Window<UIJiesuanJD>(), "btn_jiesuan_continueGame");
                Assert.True(LoseHand(table, () => DDZUIMgr.Instance.GetWindowActive<UIGiftRuChangKaZhuanYun>()));
                Assert.Equal(CardGameServer.EliteTicket, MonoSingleton<RoomMgr>.Instance.entryTicketType);
                Press(FeatureMailTests.Window<UIGiftRuChangKaZhuanYun>(), 2);
                Assert.True(Engine.RunUntil(() => failed == 1, 10, paced: true));
                Press(FeatureMailTests.Window<UIGiftRuChangKaZhuanYun>(), 4);
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIJiesuanJD>(), 10, paced: true));
            }
            finally
            {
                CardGameStandIns.Server.NewPlayerChips = CardGameServer.StartingChips;
            }
        }

        /// <summary>
        /// At the dark-cards tables: a game won in the dark-cards room (the player plays its highest card each round, the
        /// server's seats their lowest) pops the star room's ticket (DarkCardObtainTicket), whose enter button seats the
        /// player in the star room. A game won there auditions for the master match and joins it (DarkCardsKingJoin), whose
        /// yes button opens the master's page with the player in the match.
        /// </summary>
        [Fact]
        public void TheDarkCardsTablesGiveTheStarTicketAndTheMastersAudition()
        {
            EndgameTests.StartSignedIn(nameof(TheDarkCardsTablesGiveTheStarTicketAndTheMastersAudition));
            EndgameTests.PressEntry("dark_cards");
            SecondaryHallItem room = null;
            Assert.True(Engine.RunUntil(() => (room = DDZUIMgr.Instance.GetWindowView<UISecondaryHallView>()?.GetComponentsInChildren<SecondaryHallItem>().FirstOrDefault()) != null, 5, paced: true));
            Engine.RunUntil(() => false, 1, paced: true);
            room.GetComponent<UIRuntimeComponents>().ButtonList.First(button => button != null && button.eventID == 1).OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
            TableBuyTests.SkipTutorial();

            Assert.True(PlayDarkCards(highest: true, () => DDZUIMgr.Instance.GetWindowActive<DarkCardObtainTicket>()));
            Press(FeatureMailTests.Window<DarkCardObtainTicket>(), 2);
            Assert.True(Engine.RunUntil(() => !DDZUIMgr.Instance.GetWindowActive<UIJiesuanDarkCard>() && DarkCardManager.Instance.isDarkCardStarRoom && DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>(), 10, paced: true));

            Assert.True(PlayDarkCards(highest: true, () => DDZUIMgr.Instance.GetWindowActive<DarkCardsKingJoin>()));
            Press(FeatureMailTests.Window<DarkCardsKingJoin>(), 2);
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<DarkCardsKingMain>() && MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardKingInfo?.matchData?.state == 1, 5, paced: true));
            Press(FeatureMailTests.Window<DarkCardsKingMain>(), 1);
            Assert.True(Engine.RunUntil(() => !DDZUIMgr.Instance.GetWindowActive<DarkCardsKingMain>(), 5, paced: true));
        }

        /// <summary>
        /// The xueliu revive: a player who comes a little under the kick-out line (with its skipped tutorial's reward) deals
        /// and wins its first hand at the xueliubabao table, continues, and loses the next (the next seat deals), which leaves
        /// it under the line: the table opens the xueliu revive (UIXLResurgenceGiftView) at its three packs' prices; a pack's
        /// buy ends unpaid through billing, and at the revive's time the hand is given up and its settlement shows.
        /// </summary>
        [Fact]
        public void AXueLiuLossUnderTheKickOutLineOffersItsRevive()
        {
            CardGameStandIns.Start();
            var rules = CardGameServer.XueLiuTables["xueliubabao"];
            // The tutorial it skips gives its reward first.
            CardGameStandIns.Server.NewPlayerChips = CardGameStandIns.Server.KickOutCoin - CardGameServer.GuideRewardChips - (rules.Seats - 1) * rules.BaseChips + rules.BaseChips / 2;
            try
            {
                int failed = 0;
                Action chargeFailed = () => failed++;
                EndgameTests.StartSignedIn(nameof(AXueLiuLossUnderTheKickOutLineOffersItsRevive));
                EndgameTests.PressEntry("xueliubabao");
                SecondaryHallItem room = null;
                Assert.True(Engine.RunUntil(() => (room = DDZUIMgr.Instance.GetWindowView<UISecondaryHallView>()?.GetComponentsInChildren<SecondaryHallItem>().FirstOrDefault()) != null, 5, paced: true));
                Engine.RunUntil(() => false, 1, paced: true);
                room.GetComponent<UIRuntimeComponents>().ButtonList.First(button => button != null && button.eventID == 1).OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
                TableBuyTests.SkipTutorial();
                GamePlugin.Manage.Instance.currentGame = GamePlugin.PluginGameType.DDZ;
                EventCenter.Instance.Register(LorsanexEventType.ChargeFailed, chargeFailed);

                Assert.True(PlayXueLiu(() => DDZUIMgr.Instance.GetWindowActive<UIJiesuanXL>()));
                Assert.False(DDZUIMgr.Instance.GetWindowActive<UIXLResurgenceGiftView>());
                Engine.RunUntil(() => false, 1, paced: true);
                FeatureMailTests.Press(FeatureMailTests.Window<UIJiesuanXL>(), "btn_jiesuan_continueGame");
                Assert.True(PlayXueLiu(() => DDZUIMgr.Instance.GetWindowActive<UIXLResurgenceGiftView>()));
                Transform offer = FeatureMailTests.Window<UIXLResurgenceGiftView>();
                for (int i = 0; i < 3; i++)
                    Assert.Equal($"{CardGameServer.RevivePacks[i].price}", offer.Find($"ContentRoot/bigRoot/right/gift_{i}/buy_btn/cur_price/price").GetComponent<Text>().text);
                // The pack costs diamonds the player lacks: the shortfall's prompt, whose confirm pays for it.
                offer.Find("ContentRoot/bigRoot/right/gift_0/buy_btn").GetComponent<Button>().onClick.Invoke();
                Assert.True(Engine.RunUntil(() => MonoSingleton<UINoticeTip>.Instance.UIGameObject?.GetComponentsInChildren<Text>(true).Any(t => t.text?.Contains("¥") == true) == true, 5, paced: true));
                EndgameTests.Confirm();
                Assert.True(Engine.RunUntil(() => failed == 1, 10, paced: true));
                // Unrevived, the player gives the hand up when the revive's time is up, and the settlement shows.
                Assert.False(DDZUIMgr.Instance.GetWindowActive<UIJiesuanXL>());
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIJiesuanXL>(), CardGameServer.XueLiuReviveSeconds + 5, paced: true));
                Assert.False(DDZUIMgr.Instance.GetWindowActive<UIXLResurgenceGiftView>());
            }
            finally
            {
                CardGameStandIns.Server.NewPlayerChips = CardGameServer.StartingChips;
            }
        }

        /// <summary>Plays the player's xueliu cards, its lowest each turn (touched twice: lifted, then discarded), until done.</summary>
        static bool PlayXueLiu(Func<bool> done) => Engine.RunUntil(() =>
        {
            if (done()) return true;
            var view = DDZUIMgr.Instance.GetWindowView<UITableXL>();
            if (view == null || !view.gameObject.activeInHierarchy || XLManager.Instance.myState != XLTableState.S_SEND) return false;
            var cards = view.myOperator.handCardComponents.Where(card => card.gameObject.activeInHierarchy && card.GetComponent<XLCardButton>() != null).ToArray();
            if (cards.Length > 0) (cards.FirstOrDefault(card => card.isSelected) ?? cards.OrderBy(card => card.ServerNum).First()).GetComponent<XLCardButton>().onClick.Invoke();
            return false;
        }, 120, paced: true);

        /// <summary>Plays the player's dark cards, its highest or lowest card each round, until done.</summary>
        static bool PlayDarkCards(bool highest, Func<bool> done) => Engine.RunUntil(() =>
        {
            if (done()) return true;
            var view = DDZUIMgr.Instance.GetWindowView<UITableDarkCard>();
            Transform play = view?.myOperator?.transform.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == "BtnPlayCard");
            var cards = view?.myOperator?.handCardComponents.ToArray();
            if (play == null || cards.Length == 0 || cards.Any(card => card == null || !card.transform.Find("Panel").gameObject.activeInHierarchy)) return false;
            if (!cards.Any(card => card.IsSelected()))
            {
                var ordered = cards.OrderBy(card => card.GetCardNum() % 10000 >= 52 ? card.GetCardNum() % 10000 - 39 : (card.GetCardNum() % 13 + 11) % 13);
                var touch = EventTriggerListener.GetListener((highest ? ordered.Last() : ordered.First()).gameObject);
                touch.OnPointerDown(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
                touch.OnPointerUp(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
            }
            play.GetComponent<Button>().onClick.Invoke();
            return false;
        }, 120, paced: true);

        /// <summary>The window's button of that event id (its MButtonEventID: 1 its close button, 2 its yes or enter button; the comeback pack's close is its 2).</summary>
        static void Press(Transform window, int id)
        {
            Engine.RunUntil(() => false, 1, paced: true);
            window.GetComponentsInChildren<MButton>().First(button => button.eventID == id).OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
        }

        static long Tables123Base => CardGameServer.Tables["123"].BaseChips;
    }
}

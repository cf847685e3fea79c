using System.Collections.Generic;
using System.Linq;
using DDZ;
using DDZ.UI;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The secondary halls' own buttons, from the lobby's entries, against the server stand-in.</summary>
    public class SecondaryHallButtonTests : EngineTest
    {
        /// <summary>
        /// The classic hall's rules button opens the mode's rules (game_rule_v4) under its name, a tab of each kind; the cards'
        /// tab shows its page. Closed by its own close button and opened again, then from the combo-bomb hall after the back
        /// button, the window shows each reply's tabs alone, under that mode's name, and logs no exception. The hall shows the
        /// buttons its tab names (the play-mode challenge), not the others' (the card-type collection, the dark-cards master
        /// and manual).
        /// </summary>
        [Fact]
        public void TheHallsRulesShowTheModesTabsAtEachOpeningAndItsButtonsFollowItsTab()
        {
            Transform hall = Hall(nameof(TheHallsRulesShowTheModesTabsAtEachOpeningAndItsButtonsFollowItsTab), "123");
            Assert.True(Shown(hall, "btn_playModeChallenge"));
            Assert.False(Shown(hall, "btn_cardTypeCollect"));
            Assert.False(Shown(hall, "btn_darkCardsKing"));
            Assert.False(Shown(hall, "btn_DarkCardBattlePass"));

            FeatureMailTests.PressButton(hall, "_infoBtn");
            Transform[] tabs = null;
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIGameRuleV4View>()
                && (tabs = FeatureMailTests.Window<UIGameRuleV4View>().GetComponentsInChildren<Transform>().Where(t => t.name == "objTabItem(Clone)").ToArray()).Length == CardGameServer.RuleTabs.Length, 5, paced: true));
            Transform rules = FeatureMailTests.Window<UIGameRuleV4View>();
            Assert.Contains(rules.GetComponentsInChildren<Text>(), t => t.text == "Classic");
            Transform play = rules.GetComponentsInChildren<Transform>(true).First(t => t.name == "objPlayPanel(Clone)");
            Transform cards = rules.GetComponentsInChildren<Transform>(true).First(t => t.name == "objCardPanel(Clone)");
            Assert.True(play.gameObject.activeSelf);
            tabs[1].GetComponent<UISoundButton>().onClick.Invoke();
            Assert.False(play.gameObject.activeSelf);
            Assert.True(cards.gameObject.activeSelf);

            var exceptions = new List<string>();
            Application.LogCallback onLog = (text, stack, type) => { if (type == LogType.Exception) exceptions.Add(text); };
            Application.logMessageReceived += onLog;
            try
            {
                FeatureMailTests.Press(rules, "btnClose");
                Assert.True(Engine.RunUntil(() => !DDZUIMgr.Instance.GetWindowActive<UIGameRuleV4View>(), 5, paced: true));
                AssertRules(hall, "Classic");
                FeatureMailTests.Press(FeatureMailTests.Window<UIGameRuleV4View>(), "btnClose");
                FeatureMailTests.PressButton(hall, "_backBtn");
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UILobbyView>(), 5, paced: true));
                AssertRules(Hall(null, "combo_bomb"), "Combo bombs");
            }
            finally
            {
                Application.logMessageReceived -= onLog;
            }
            Assert.Empty(exceptions);
        }

        /// <summary>
        /// A second mode's hall is its own: the dark-cards hall, left by its back button, then the combo-bomb entry shows the
        /// combo-bomb layout's tabs and buttons (its card-type collection, not the dark-cards master), and its first room seats
        /// the player at the combo-bomb table.
        /// </summary>
        [Fact]
        public void ASecondModesHallShowsItsOwnTabsButtonsAndRooms()
        {
            Transform hall = Hall(nameof(ASecondModesHallShowsItsOwnTabsButtonsAndRooms), "dark_cards");
            Assert.True(Shown(hall, "btn_darkCardsKing"));
            FeatureMailTests.PressButton(hall, "_backBtn");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UILobbyView>(), 5, paced: true));

            hall = Hall(null, "combo_bomb");
            var layout = MonoSingleton<SecondaryHallMgr>.Instance.RoomLayoutResult;
            Assert.Contains(layout.tabInfo, tab => tab.playMode == "combo_bomb");
            Assert.DoesNotContain(layout.tabInfo, tab => tab.playMode == "dark_cards");
            Assert.True(Engine.RunUntil(() => Shown(hall, "btn_cardTypeCollect"), 5, paced: true));
            Assert.False(Shown(hall, "btn_darkCardsKing"));
            Assert.False(Shown(hall, "btn_DarkCardBattlePass"));

            SecondaryHallItem room = hall.GetComponentsInChildren<SecondaryHallItem>().First();
            room.GetComponent<UIRuntimeComponents>().ButtonList.First(button => button != null && button.eventID == 1).OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UITableJD>(), 10, paced: true));
            Assert.False(DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>());
            Assert.Equal("combo_bomb", MonoSingleton<RoomMgr>.Instance.selectedSession.playMode);
        }

        /// <summary>
        /// The combo-bomb hall names its card-type collection: its button opens the player's collection of the mode (its four
        /// combo bombs, none collected by a new player), and its red point shows none.
        /// </summary>
        [Fact]
        public void TheComboBombHallsCardTypeCollectionShowsThePlayersCollection()
        {
            Transform hall = Hall(nameof(TheComboBombHallsCardTypeCollectionShowsThePlayersCollection), "combo_bomb");
            Assert.True(Engine.RunUntil(() => Shown(hall, "btn_cardTypeCollect"), 5, paced: true));
            Assert.False(Shown(hall, "btn_playModeChallenge"));
            FeatureMailTests.PressButton(hall, "btn_cardTypeCollect");
            var collection = MonoSingleton<UICardTypeCollectMgr>.Instance;
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UICardTypeCollect>() && collection.fanInfos != null, 5, paced: true));
            Assert.Equal(CardGameServer.CardTypeCollections["combo_bomb"], collection.FindThemeFanInfos().Select(fan => fan.fan));
            Assert.All(collection.FindThemeFanInfos(), fan => Assert.Equal(0, fan.c));
            Assert.All(collection.iconInfo, icon => Assert.Equal(0, icon.redDot));
        }

        /// <summary>
        /// The dark-cards hall names the master match and the game manual: the master's button opens its match tab (the
        /// match's time left), then its rank (the player not ranked) and its rules, each from the server.
        /// </summary>
        [Fact]
        public void TheDarkCardsHallsMasterShowsItsMatchRankAndRules()
        {
            Transform hall = Hall(nameof(TheDarkCardsHallsMasterShowsItsMatchRankAndRules), "dark_cards");
            Assert.True(Shown(hall, "btn_darkCardsKing"));
            Assert.True(Shown(hall, "btn_DarkCardBattlePass"));
            FeatureMailTests.PressButton(hall, "btn_darkCardsKing");
            var master = MonoSingleton<DarkCardsKingMgr>.Instance;
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<DarkCardsKingMain>() && master.MatchData != null, 5, paced: true));
            Transform window = FeatureMailTests.Window<DarkCardsKingMain>();
            Assert.True(Engine.RunUntil(() => window.GetComponentsInChildren<Text>().Any(t => t.text.StartsWith("剩余时间：")), 5, paced: true));
            FeatureMailTests.PressButton(window, "MButton2");
            Assert.True(Engine.RunUntil(() => master.DarkCardKingRankInfo != null, 5, paced: true));
            Assert.Equal(0, master.DarkCardKingRankInfo.rank);
            FeatureMailTests.PressButton(window, "MButton3");
            Assert.True(Engine.RunUntil(() => master.DarkCardKingRuleInfo?.rules.Count == CardGameServer.DarkCardsKingRules.Length, 5, paced: true));
        }

        /// <summary>The lobby's entry of that mode pressed, its secondary hall once it shows its rooms.</summary>
        internal static Transform Hall(string player, string playMode)
        {
            if (player != null) EndgameTests.StartSignedIn(player);
            EndgameTests.PressEntry(playMode);
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowView<UISecondaryHallView>()?.GetComponentsInChildren<SecondaryHallItem>().Any() == true, 5, paced: true));
            Engine.RunUntil(() => false, 1, paced: true);
            return FeatureMailTests.Window<UISecondaryHallView>();
        }

        /// <summary>The hall's rules button pressed, the rules once they show the mode's name and one tab of each kind the reply names.</summary>
        static void AssertRules(Transform hall, string groupName)
        {
            FeatureMailTests.PressButton(hall, "_infoBtn");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIGameRuleV4View>()
                && FeatureMailTests.Window<UIGameRuleV4View>().GetComponentsInChildren<Text>().Any(t => t.text == groupName), 5, paced: true));
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Transform rules = FeatureMailTests.Window<UIGameRuleV4View>();
            Assert.Equal(CardGameServer.RuleTabs.Select(tab => tab.name), rules.GetComponentsInChildren<Transform>().Where(t => t.name == "objTabItem(Clone)").Select(t => t.GetComponentsInChildren<Text>(true).First(text => text.text != "").text));
            Assert.Equal(CardGameServer.RuleTabs.Length, rules.GetComponentsInChildren<Transform>(true).Count(t => t.name == "objPlayPanel(Clone)" || t.name == "objCardPanel(Clone)" || t.name == "objTargetPanel(Clone)" || t.name == "objVideoPanel(Clone)"));
        }

        static bool Shown(Transform root, string name) => root.GetComponentsInChildren<Transform>().Any(t => t.name == name);
    }
}

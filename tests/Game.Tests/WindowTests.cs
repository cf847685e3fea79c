using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DDZ;
using DDZ.UI;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class WindowTests : EngineTest
    {
        /// <summary>
        /// The windows open one after another from one start, as a player goes: the lobby with the entries of the server's
        /// layout (two a row), its features' among them, the secondary hall from the classic entry, and the classic table
        /// from its room.
        /// </summary>
        [Fact]
        public void TheSecondaryHallAndTheClassicTableOpenFromTheLobbysEntries()
        {
            var failures = new List<string>();
            Application.LogCallback onLog = (text, stack, type) => { if (type == LogType.Exception) failures.Add(stack); };
            Application.logMessageReceived += onLog;
            try
            {
                // The start's login, with the host app's enter parameters, opens the lobby.
                Environment.SetEnvironmentVariable("GAME_ENTER_PARAMS", "{\"token\":\"t\",\"userId\":\"42\"}");
                StartCardGames();
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UILobbyView>(), 60, paced: true));
                var lobby = DDZUIMgr.Instance.GetWindowView<UILobbyView>();
                LobbyEnterBtn[] entries = null;
                Assert.True(Engine.RunUntil(() => CardGameServer.FeatureEntries.All((entries = lobby.GetComponentsInChildren<LobbyEnterBtn>(true)).Select(entry => entry.PlayMode).Contains), 5, paced: true));
                Assert.Equal("model_1", entries.Single(entry => entry.PlayMode == CardGameServer.PlayModes[1]).transform.parent.name);

                EndgameTests.PressEntry("123");
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UISecondaryHallView>(), 5, paced: true));
                var hall = DDZUIMgr.Instance.GetWindowView<UISecondaryHallView>();
                Assert.Equal(GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip), hall.transform.Find("m_txtCoin_Text").GetComponent<UnityEngine.UI.Text>().text);

                // The hall's classic room: the classic table opens, its own setup (UITableJD.initView) running through.
                SecondaryHallItem room = null;
                Assert.True(Engine.RunUntil(() => (room = hall.GetComponentsInChildren<SecondaryHallItem>().FirstOrDefault()) != null, 5, paced: true));
                Engine.RunUntil(() => false, 0.5, paced: true);
                room.GetComponent<UIRuntimeComponents>().ButtonList.Single(button => button.eventID == 1).OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UITableJD>(), 5, paced: true));
            }
            finally
            {
                Application.logMessageReceived -= onLog;
                Environment.SetEnvironmentVariable("GAME_ENTER_PARAMS", null);
            }
            // The lobby, the hall and the table's seat parts took all their references: nothing failed on the way.
            Assert.Empty(failures);
        }

        /// <summary>
        /// A new player's sign-in: the game server answers bind_user with the player's user_info, and the lobby shows the
        /// player's name and the chips the server holds.
        /// </summary>
        [Fact]
        public void TheLobbyShowsThePlayersNameAndChipsAfterSignIn()
        {
            EndgameTests.StartSignedIn(nameof(TheLobbyShowsThePlayersNameAndChipsAfterSignIn));
            Text[] texts = FeatureMailTests.Lobby().GetComponentsInChildren<Text>(true);
            Assert.True(Engine.RunUntil(() => texts.First(t => t.name == "txt_userName").text != "", 5, paced: true));
            Assert.Equal(GameCommon.ConvertLongStr2Short("guest" + UserData.Instance.userId, 7), texts.First(t => t.name == "txt_userName").text);
            Assert.Equal(GameCommon.ConvertLongNum2DisplayStr(CardGameServer.StartingChips), texts.First(t => t.name == "txtCoin").text);
        }

        /// <summary>
        /// One window of each feature family opens through DDZUIMgr on its placeholder prefab, and its reader takes every
        /// reference it reads: the prefab's list holds them, and each field that takes one holds it.
        /// </summary>
        [Fact]
        public void EachFeatureFamilysWindowGetsTheReferencesItsReaderTakes()
        {
            StartCardGames();
            foreach (Type type in new[]
            {
                typeof(UIFirstChargeView), typeof(UIBagMain), typeof(UICheckInRuleView), typeof(UITaskInTableTipsView),
                typeof(WelfareTomorrowGift), typeof(UIExchangeCodeView), typeof(UIDoushenStart), typeof(UIBajieTurnTableView),
                typeof(LegendWishBuy), typeof(UIZhuBoPkControlView), typeof(UIVideoView), typeof(UICommonPatFace),
                typeof(UIGameRuleV4View), typeof(UIFiveStarView),
            })
            {
                DDZUIMgr.Instance.OpenWindow(type);
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive(type), 2), type.Name);
                UIBaseView view = Singleton<UGUIConfig>.Instance.UIWindowsConfig[type].ViewScript;
                UnityEngine.Object[] references = view.GetComponent<UIRuntimeComponents>().m_objects;
                Assert.True(references.Length > 0 && references.All(o => o != null), type.Name);
                for (Type t = type; t != typeof(UIBaseView); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (references.Any(o => o.name == f.Name)) Assert.True(f.GetValue(view) is UnityEngine.Object o && o != null, type.Name + "." + f.Name);
            }
        }

        /// <summary>
        /// The card games' start (scene "main"), up to GameMgr's managers and its first windows; a card game that an earlier
        /// run left is cleared first, its connection and login with it, as the app shell clears it on leaving.
        /// </summary>
        static void StartCardGames()
        {
            EndgameTests.Leave();
            Assert.True(Host.Program.Start("main"));
            Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<DDZUIMgr>()?.GetWindowOpened<UIBackgroundView>() == true, 30, paced: true));
        }
    }
}

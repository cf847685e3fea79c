using System;
using System.Collections.Generic;
using System.Linq;
using DDZ;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class LobbyEntryTests : EngineTest, IDisposable
    {
        /// <summary>Each test leaves the card games, so that no reply still under way reaches the next test's start.</summary>
        void IDisposable.Dispose()
        {
            EndgameTests.Leave();
            Engine.Reset();
        }

        /// <summary>
        /// From the card games' start, signed in, the host app reporting its AI help: the lobby's bottom bar shows the
        /// service button, which opens the AI help; the streamer PK icon opens the streamers' list with their PKs; the
        /// arena entry (xtcg) opens the arena's room; the jump icon opens the classic's secondary hall; the more button
        /// opens the mode list (UIModeView).
        /// </summary>
        [Fact]
        public void TheLobbysFeatureEntriesOpenTheirWindows()
        {
            var calls = new List<string>();
            Application.LogCallback onLog = (text, stack, type) => { if (text.StartsWith("[NativeInterface]JavaCall:OpenAIHelp")) calls.Add(text); };
            Environment.SetEnvironmentVariable("GAME_AIHELP", "1");
            Application.logMessageReceived += onLog;
            try
            {
                EndgameTests.StartSignedIn();
                Transform lobby = DDZUIMgr.Instance.GetWindowView<UILobbyView>().transform;
                Button service = null;
                Assert.True(Engine.RunUntil(() => (service = lobby.GetComponentsInChildren<Button>().FirstOrDefault(button => button.name == "btn_service")) != null, 5, paced: true));
                calls.Clear();
                service.onClick.Invoke();
                Assert.Contains("\"type\":\"show\"", Assert.Single(calls));
            }
            finally
            {
                Application.logMessageReceived -= onLog;
                Environment.SetEnvironmentVariable("GAME_AIHELP", null);
            }

            EndgameTests.PressIcon("anchorPk");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UISniperAnchorListView>() && MonoSingleton<ZhuBoPkMgr>.Instance.AnchorPkInfoFans?.anchorList != null, 5, paced: true));

            EndgameTests.PressEntry("xtcg");
            // The server's one arena: its room opens straight away.
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<DDZArenaLobbyDetail>(), 5, paced: true));
            Assert.Equal(GameServer.CardGameServer.ArenaRoom, MonoSingleton<DDZArenaMgr>.Instance.curRoomId);

            EndgameTests.PressIcon("jumpToRoom");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UISecondaryHallView>() && SecondaryHallMgr.Instance.RoomLayoutResult?.tabInfo?[0].playMode == "123", 5, paced: true));

            Button more = DDZUIMgr.Instance.GetWindowView<UILobbyView>().GetComponentsInChildren<Button>(true).Single(button => button.name == "playModeMore");
            Assert.True(more.gameObject.activeSelf);
            more.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIModeView>() && !DDZUIMgr.Instance.GetWindowActive<UILobbyView>(), 5, paced: true));
        }
    }
}

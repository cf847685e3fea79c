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

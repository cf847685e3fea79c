using System.Linq;
using DDZ;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class FeatureEventTests : EngineTest
    {
        /// <summary>
        /// From the card games' start, signed in: the lobby asked for the glory road's config (it is on); the lobby's title
        /// button opens the glory road on its rules, and its rank tab lists the server's ranking with the player's own row.
        /// </summary>
        [Fact]
        public void TheRankListOpensWithThePlayersOwnRow()
        {
            EndgameTests.StartSignedIn();
            var glory = MonoSingleton<GloryRoadMgr>.Instance;
            // The lobby asks for the glory road's config as it opens (UILobbyView.CallOnEnable).
            glory.SendMsgForConfig();
            Assert.True(Engine.RunUntil(() => glory.IsEnable(), 5));
            Press("touxianIcon");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIGloryRoadMainView>(), 5));
            var main = DDZUIMgr.Instance.GetWindowView<UIGloryRoadMainView>();
            Assert.True(Engine.RunUntil(() => main.isRuleDataInitOver, 5));

            main.transform.Find("ContentRoot/LeftTab/Viewport/Content").GetChild(1).GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => glory.ranklist.Count > 0, 5));
            GloryRoadRankInfo own = glory.GetMyRankInfo();
            Assert.Contains(glory.ranklist, row => row.rank == own.rank && row.name == own.name);
            Text ownName = null;
            Assert.True(Engine.RunUntil(() => (ownName = Object.FindObjectOfType<GloryRoadRankView>()?.transform.Find("bottom/GloryRankCell/usernameAndLevel/name").GetComponent<Text>()) != null && ownName.text != "", 5));
            // The bottom row is the player's own (the server's record of the bound name), cut to six letters.
            Assert.Equal(own.name.Substring(0, 6) + "...", ownName.text);
        }

        /// <summary>The player presses the lobby's button of that name.</summary>
        static void Press(string name)
        {
            var lobby = DDZUIMgr.Instance.GetWindowView<UILobbyView>();
            lobby.GetComponentsInChildren<Button>(true).First(b => b.name == name).onClick.Invoke();
        }
    }
}

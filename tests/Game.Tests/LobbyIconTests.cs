using System.Linq;
using DDZ;
using DDZ.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LobbyIconTests : EngineTest
    {
        /// <summary>
        /// From the card games' start, signed in: the lobby's Bajie wheel icon opens the events' collection on the Bajie
        /// wheel (UIBajieTurnTableView) with the server's cells.
        /// </summary>
        [Fact]
        public void TheBajieIconOpensTheCollectionOnItsWheel()
        {
            EndgameTests.StartSignedIn();
            FeatureEventTests.PressIcon("baJieZP");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIActivityCollectionView>() && DDZUIMgr.Instance.GetWindowActive<UIBajieTurnTableView>(), 5, paced: true));
            Assert.Equal(GameServer.CardGameServer.BajieGrids, MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableBasePackageResult.grids.Select(g => g.count));
        }
    }
}

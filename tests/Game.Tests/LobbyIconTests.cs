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

        /// <summary>
        /// From the card games' start, signed in, the events' collection having given its period: the lobby's four-beasts
        /// icon opens the wheel (UISIXiangMain) on the server's plate. Entered again, the card games reach the lobby.
        /// </summary>
        [Fact]
        public void TheFourBeastsIconOpensItsWheel()
        {
            TheBajieIconOpensTheCollectionOnItsWheel();
            DDZUIMgr.Instance.CloseWindow<UIBajieTurnTableView>();
            DDZUIMgr.Instance.CloseWindow<UIActivityCollectionView>();
            FeatureEventTests.PressIcon("sxzp");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UISIXiangMain>(), 5, paced: true));
            Assert.Equal(GameServer.CardGameServer.SiXiangSlotChips, Singleton<SiXiangZhuanPanMgr>.Instance.MainData.plateInfo.bottomChips);

            EndgameTests.Leave();
            Engine.Reset();
            EndgameTests.StartSignedIn();
        }
    }
}

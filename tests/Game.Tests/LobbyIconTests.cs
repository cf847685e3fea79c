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
        /// wheel (UIBajieTurnTableView); then its four-beasts wheel icon opens the wheel (UISIXiangMain) on the server's
        /// plate. The four-beasts icon looks its assets up under the events' period, which only the collection's info
        /// gives (ActivityCollectionMgr.CheckAssets): before the collection has opened once, its press throws.
        /// </summary>
        [Fact]
        public void TheWheelIconsOpenTheirWheels()
        {
            EndgameTests.StartSignedIn();
            FeatureEventTests.PressIcon("baJieZP");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIActivityCollectionView>() && DDZUIMgr.Instance.GetWindowActive<UIBajieTurnTableView>(), 5, paced: true));

            DDZUIMgr.Instance.CloseWindow<UIBajieTurnTableView>();
            DDZUIMgr.Instance.CloseWindow<UIActivityCollectionView>();
            FeatureEventTests.PressIcon("sxzp");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UISIXiangMain>(), 5, paced: true));
            Assert.Equal(GameServer.CardGameServer.SiXiangSlotChips, Singleton<SiXiangZhuanPanMgr>.Instance.MainData.plateInfo.bottomChips);
        }
    }
}

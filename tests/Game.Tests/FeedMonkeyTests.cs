using System.Linq;
using DDZ;
using DDZ.UI;
using GameServer;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FeedMonkeyTests : EngineTest
    {
        /// <summary>
        /// From the card games' start, signed in, while the server runs the collection's period 20240715: the lobby's
        /// feed-the-monkey icon opens the collection, which opens its FeedMonkey tab, the house, with the player's raffle
        /// coin; the single draw uses it for a prize the server picked, which pops up and is paid, and feeds a gourd. The
        /// gourd's first reward, reached, is claimed from its row once. A draw with no coin left asks nothing of the server
        /// and offers the coins' pack (billing answers unpaid).
        /// </summary>
        [Fact]
        public void TheMonkeyHouseDrawsOnTheRaffleCoinFromItsLobbyIcon()
        {
            CardGameStandIns.Start();
            CardGameStandIns.Server.ActivityPeriod = "20240715";
            try
            {
                EndgameTests.StartSignedIn("feedMonkey");
                long chips = FeatureMailTests.Chips();
                FeatureActivityTests.PressIcon("bjrsg");
                var house = MonoSingleton<FeedMonkeyMgr>.Instance;
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIFuHaoBaoBaoWuView>() && house.FeedMonkeyBasePackageResult != null, 10, paced: true));
                Assert.True(DDZUIMgr.Instance.GetWindowActive<UIActivityCollectionView>());
                Assert.Equal("20240715", Singleton<ActivityCollectionMgr>.Instance.periodId);
                var view = DDZUIMgr.Instance.GetWindowView<UIFuHaoBaoBaoWuView>();
                Assert.Equal(CardGameServer.BajieRaffleCoins.ToString(), view.m_txtTicket_Text.text);

                FeatureMailTests.PressButton(view, "_gachaSingleBtn");
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>(), 20, paced: true));
                long prize = UIRewardPopupsMgr.Instance.rewardList.Single().count;
                Assert.Contains(prize, CardGameServer.FeedMonkeyPrizes);
                Assert.Equal(chips + prize, FeatureMailTests.Chips());
                Assert.Equal(0, UserData.Instance.raffleCoin);
                Assert.True(Engine.RunUntil(() => house.FeedMonkeyBasePackageResult?.gourdInfo.count == 1, 5, paced: true));
                // The pond shows the prize fed: its first slot the coins' look, its second the gourd's.
                Assert.True(view.m_FishPondRoot_RectTransform.GetChild(0).GetChild(0).GetChild(0).GetChild(2).gameObject.activeSelf);
                Assert.True(view.m_FishPondRoot_RectTransform.GetChild(1).GetChild(0).GetChild(0).GetChild(5).gameObject.activeSelf);

                UIRewardPopupsMgr.Instance.CloseWindowNormal();

                // The gourd's first reward, reached: its row's claim pays it once and pops it up; the row then shows it taken.
                FeatureMailTests.PressButton(view, "seaShell");
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIFuHaoBaoBaoProgressView>(), 5, paced: true));
                var row = DDZUIMgr.Instance.GetWindowView<UIFuHaoBaoBaoProgressView>().m_seaShellReward_RectTransform.GetChild(0).GetComponent<SeaShellRewarditem>();
                Assert.True(row.m_canGetEff_GameObject.activeSelf);
                chips = FeatureMailTests.Chips();
                FeatureMailTests.PressButton(row, "canGetEff");
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>() && row.m_bg2_GameObject.activeSelf, 5, paced: true));
                Assert.Equal(CardGameServer.FeedMonkeyGourdRewards[0].coins, UIRewardPopupsMgr.Instance.rewardList.Single().count);
                Assert.Equal(chips + CardGameServer.FeedMonkeyGourdRewards[0].coins, FeatureMailTests.Chips());
                Assert.False(row.m_canGetEff_GameObject.activeSelf);
                UIRewardPopupsMgr.Instance.CloseWindowNormal();
                DDZUIMgr.Instance.CloseWindow<UIFuHaoBaoBaoProgressView>();

                int draws = CardGameStandIns.Server.Requests.Count(r => r.Contains("\"acFeedMonkey\""));
                FeatureMailTests.PressButton(view, "_gachaSingleBtn");
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIFestivalZPBuy>(), 5, paced: true));
                Assert.Equal(draws, CardGameStandIns.Server.Requests.Count(r => r.Contains("\"acFeedMonkey\"")));
            }
            finally
            {
                CardGameStandIns.Server.ActivityPeriod = "20240315";
            }
        }
    }
}

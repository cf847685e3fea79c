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
        /// <summary>The player makes no call and passes until the server's landlord has won the hand.</summary>
        static bool LoseHand(Transform table, Func<bool> done)
        {
            Transform ops = table.Find("Operatings/MyPlayer/OpParent");
            return Engine.RunUntil(() =>
            {
                if (ops.Find("CallScoreOp").gameObject.activeInHierarchy) ops.Find("CallScoreOp/BtnScore_0").GetComponent<Button>().onClick.Invoke();
                if (ops.Find("PlayCardCanPassOp").gameObject.activeInHierarchy) ops.Find("PlayCardCanPassOp/BtnPass").GetComponent<Button>().onClick.Invoke();
                return done();
            }, 120, paced: false);
        }

        /// <summary>
        /// The bankrupt revive: a player who comes with the rooms' kick-out line's chips loses a hand in the classic room,
        /// which leaves the player under it, and the settlement pops the classic room's revive (two packs: UIResurgenceGiftBView) in place
        /// of the no-lose card, at its packs' prices; a pack's buy ends unpaid through billing, and its close shows the
        /// settlement.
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
                Assert.True(LoseHand(table, () => DDZUIMgr.Instance.GetWindowActive<UIResurgenceGiftBView>()));
                Assert.False(DDZUIMgr.Instance.GetWindowActive<UIMianshuVipView>());
                Transform offer = FeatureMailTests.Window<UIResurgenceGiftBView>();
                for (int i = 0; i < 2; i++)
                    Assert.Equal($"{CardGameServer.RevivePacks[i].price}元", offer.Find($"ContentRoot/right/gift_{i}/buy_btn/price").GetComponent<Text>().text);
                offer.Find("ContentRoot/right/gift_0/buy_btn").GetComponent<Button>().onClick.Invoke();
                Assert.True(Engine.RunUntil(() => failed == 1, 10, paced: true));
                offer.Find("ContentRoot/close_btn").GetComponent<Button>().onClick.Invoke();
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIJiesuanJD>(), 10, paced: true));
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
        /// coins lost, at the elite room's base.
        /// </summary>
        [Fact]
        public void AWinPastTheRoomsMostChipsPromptsTheEliteRoomWhoseFirstLossIsCompensated()
        {
            CardGameStandIns.Start();
            CardGameStandIns.Server.NewPlayerChips = CardGameStandIns.Server.LevelUpCoin;
            try
            {
                Transform table = TableSideButtonTests.AtTheClassicTable(nameof(AWinPastTheRoomsMostChipsPromptsTheEliteRoomWhoseFirstLossIsCompensated));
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
            }
            finally
            {
                CardGameStandIns.Server.NewPlayerChips = CardGameServer.StartingChips;
            }
        }

        static long Tables123Base => CardGameServer.Tables["123"].BaseChips;
    }
}

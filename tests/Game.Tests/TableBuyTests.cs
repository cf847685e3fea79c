using System;
using System.Linq;
using DDZ;
using DDZ.UI;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The table's buys, from the lobby's classic room and the table's own buttons, against the server stand-in.</summary>
    public class TableBuyTests : EngineTest
    {
        /// <summary>
        /// The no-lose card: with nothing lost the top bar shows no card. The player makes no call, the server's seat takes the
        /// landlord, and the player passes until the hand is lost: the settlement pops the no-lose offer (privilege level 0:
        /// UIMianshuVipView) at the pack's price, whose buy ends unpaid through billing. Closed, the offer stands: the next
        /// table's top bar shows btn_mianshu, whose press opens the offer again.
        /// </summary>
        [Fact]
        public void ALostHandOffersTheNoLoseCardWhichTheNextTableShows()
        {
            int failed = 0;
            Action chargeFailed = () => failed++;
            Transform table = TableSideButtonTests.AtTheClassicTable(nameof(ALostHandOffersTheNoLoseCardWhichTheNextTableShows));
            // The app shell names the game it entered, to which payment results go.
            GamePlugin.Manage.Instance.currentGame = GamePlugin.PluginGameType.DDZ;
            EventCenter.Instance.Register(LorsanexEventType.ChargeFailed, chargeFailed);
            Transform card = table.GetComponentsInChildren<Transform>(true).First(t => t.name == "btn_mianshu");
            Assert.False(card.gameObject.activeSelf);

            Transform ops = table.Find("Operatings/MyPlayer/OpParent");
            Assert.True(Engine.RunUntil(() => ops.Find("CallScoreOp").gameObject.activeInHierarchy, 10, paced: true));
            ops.Find("CallScoreOp/BtnScore_0").GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() =>
            {
                if (ops.Find("PlayCardCanPassOp").gameObject.activeInHierarchy) ops.Find("PlayCardCanPassOp/BtnPass").GetComponent<Button>().onClick.Invoke();
                return DDZUIMgr.Instance.GetWindowActive<UIMianshuVipView>();
            }, 120, paced: false));
            Transform offer = FeatureMailTests.Window<UIMianshuVipView>();
            Assert.True(Engine.RunUntil(() => MianshuMgr.Instance.mianshuInfo?.showIcon == 1, 5, paced: true));
            Assert.Equal($"{CardGameServer.MianshuPack.price}元购买", offer.Find("ContentRoot/rightShow/btn_receive/nowPrice").GetComponent<Text>().text);
            FeatureMailTests.Press(offer, "btn_receive");
            Assert.True(Engine.RunUntil(() => failed == 1, 10, paced: true));
            FeatureMailTests.Press(offer, "btn_close");

            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIJiesuanJD>(), 10, paced: true));
            FeatureMailTests.Press(FeatureMailTests.Window<UIJiesuanJD>(), "btn_jiesuan_continueGame");
            Assert.True(Engine.RunUntil(() => JingdianManager.Instance.gameReady != null && card.gameObject.activeInHierarchy, 10, paced: true));
            card.GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIMianshuVipView>(), 5, paced: true));
        }
    }
}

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
        /// <summary>The mode's tutorial, offered to a new player at the room, skipped: its skip confirmed, the reward window closed.</summary>
        internal static void SkipTutorial()
        {
            foreach (Type popup in new[] { typeof(UIGuideStartPopupView), typeof(UIGuideSkipPopupView), typeof(UIRewardPopupsView) })
            {
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive(popup), 5, paced: true));
                Engine.RunUntil(() => false, 0.5f, paced: true);
                FeatureMailTests.Press(UnityEngine.Object.FindObjectsOfType<UIBaseView>().First(v => v.GetType() == popup && v.gameObject.activeInHierarchy).transform, popup == typeof(UIRewardPopupsView) ? "btn_ok" : "btnSkip");
            }
        }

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

        /// <summary>
        /// The base-card item at the five-joker table (combo_bomb_joker, a tab of the combo-bomb hall): after the deal the top
        /// bar shows the item the player holds; its press shows the base cards (the item hides, the cards' faces show). The
        /// next hand, with no item left, its buy is refused with the server's word, as the player holds no diamonds.
        /// </summary>
        [Fact]
        public void TheFiveJokerTablesBaseCardItemShowsTheBaseCardsAndItsUnpaidBuyIsRefused()
        {
            EndgameTests.StartSignedIn(nameof(TheFiveJokerTablesBaseCardItemShowsTheBaseCardsAndItsUnpaidBuyIsRefused));
            EndgameTests.PressEntry("combo_bomb");
            UISecondaryHallView hall = null;
            Assert.True(Engine.RunUntil(() => (hall = DDZUIMgr.Instance.GetWindowView<UISecondaryHallView>()) != null && SecondaryHallMgr.Instance.RoomLayoutResult?.tabInfo != null, 5, paced: true));
            Engine.RunUntil(() => false, 1, paced: true);
            int tab = SecondaryHallMgr.Instance.RoomLayoutResult.tabInfo.FindIndex(t => t.playMode == "combo_bomb_joker");
            hall.m_TabList_RectTransform.GetChild(tab).GetComponent<MButton>().OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
            SecondaryHallItem room = null;
            Assert.True(Engine.RunUntil(() => (room = hall.GetComponentsInChildren<SecondaryHallItem>().FirstOrDefault(r => r.m_title_Text.text == "combo_bomb_joker")) != null, 10, paced: true));
            Engine.RunUntil(() => false, 1, paced: true);
            room.GetComponent<UIRuntimeComponents>().ButtonList.First(button => button != null && button.eventID == 1).OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
            SkipTutorial();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>() && WuWangZhaManager.Instance.gameReady != null, 10, paced: true));
            Transform table = FeatureMailTests.Window<UITableWuWangZha>();
            Transform show = table.GetComponentsInChildren<Transform>(true).First(t => t.name == "ShowBaseCardView");
            Assert.True(Engine.RunUntil(() => show.gameObject.activeInHierarchy && show.Find("item").gameObject.activeSelf, 5, paced: true));
            Assert.Equal($"{CardGameServer.StartingBaseCardItems}局", show.Find("item/icon/img/countBg/count").GetComponent<Text>().text);
            Engine.RunUntil(() => false, 1, paced: true);
            show.Find("item/icon/img").GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => !show.Find("item").gameObject.activeSelf && show.Find("card/KDPAnimation/Poker1/F").gameObject.activeSelf, 5, paced: true));

            // The hand lost (no call, every turn passed), its settlement's continue deals the next hand, with no item left.
            Transform ops = table.Find("Operatings/MyPlayer/OpParent");
            Assert.True(Engine.RunUntil(() => ops.Find("CallScoreOp").gameObject.activeInHierarchy, 10, paced: true));
            ops.Find("CallScoreOp/BtnScore_0").GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() =>
            {
                if (ops.Find("PlayCardCanPassOp").gameObject.activeInHierarchy) ops.Find("PlayCardCanPassOp/BtnPass").GetComponent<Button>().onClick.Invoke();
                return DDZUIMgr.Instance.GetWindowActive<UIJiesuanWuWangZha>();
            }, 120, paced: false));
            var firstDeal = WuWangZhaManager.Instance.gameReady;
            Engine.RunUntil(() => false, 1, paced: true);
            FeatureMailTests.Press(FeatureMailTests.Window<UIJiesuanWuWangZha>(), "btn_jiesuan_continueGame");
            Assert.True(Engine.RunUntil(() => WuWangZhaManager.Instance.gameReady != firstDeal && show.Find("item/btn").gameObject.activeSelf, 10, paced: true));
            var tips = FeatureMailTests.Tips();
            Engine.RunUntil(() => false, 1, paced: true);
            show.Find("item/btn/buy").GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => tips.Contains(CardGameServer.BaseCardItemRefused), 5, paced: true));
        }
    }
}

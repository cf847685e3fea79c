using System;
using System.IO;
using System.Linq;
using DDZ;
using DDZ.UI;
using GameServer;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ReplayTests : EngineTest
    {
        /// <summary>
        /// From the card games' start, signed in: a recorded table (a five-joker hand) is fetched from the recorded tables'
        /// stand-in (DDZ_REPLAY_URL) through UnityWebRequest, its mode's manager opens the table and the replay window,
        /// and its messages go to the table at four times the recorded speed, to the end of the hand.
        /// </summary>
        [Fact]
        public void ARecordedTableIsFetchedAndPlayedBackAtItsSpeedToTheEnd()
        {
            EndgameTests.StartSignedIn();
            string cached = Path.Combine(Application.persistentDataPath, "Resources", "table_7010001.json");
            if (File.Exists(cached)) File.Delete(cached);
            float progress = 0;
            EventCenter.Instance.Register(400000, new Action<object>(done => progress = (float)done));
            var replay = MonoSingleton<ReplayManager>.Instance;
            replay.playSpeed = 4;
            // The record is seen as its seat 1 saw it: account 10001, whichever account the test process signed in last
            // (the table finds the player's seat by the signed-in account).
            UserData.Instance.userId = 10001;
            replay.ReplayTable("combo_bomb_joker", 10001, Environment.GetEnvironmentVariable("DDZ_REPLAY_URL") + "table_7010001.json");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<ReplayUIComment>(), 10));
            Assert.True(DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>());
            Assert.True(File.Exists(cached));

            float start = Time.time;
            Assert.True(Engine.RunUntil(() => progress >= 1, 60));
            // 26 messages: a second's lead, 0.1 s after each, and the 25 recorded one-second gaps at four times the speed
            // (each wait ends on a frame).
            Assert.InRange(Time.time - start, 1 + 2.6 + 6.25, 1 + 2.6 + 6.25 + 1);
            // Every message went to the table through its manager: the table took the first (the table's seats, the player
            // in seat 1) and played them all, to the hand's end.
            var manager = MonoSingleton<WuWangZhaManager>.Instance;
            Assert.Equal(10001, manager.tableInfo.seat1.uid);
            Assert.True(Engine.RunUntil(() => manager.actionList.Count == 0, 10, paced: true),
                "left at the table: " + string.Join(", ", manager.actionList.Select(message => message.Name)));
        }
        /// <summary>
        /// From the card games' start, signed in: the guide's steps come from the game server (newPlayerGuide), the five-joker
        /// tutorial table (GuideManager.GuideTable) replays its recorded hand through the mode's manager to its guide table,
        /// pausing where the guide waits; the player answers each pause as the guide shows it, and the guide ends with its
        /// reward window.
        /// </summary>
        [Fact]
        public void TheFiveJokerTutorialTablePausesForThePlayerAndEndsWithItsReward()
        {
            EndgameTests.StartSignedIn();
            MonoSingleton<GuideMgr>.Instance.SendMsgForNewPlayerGuide();
            Assert.True(Engine.RunUntil(() => !MonoSingleton<GuideMgr>.Instance.TableGuideIsFinish("combo_bomb_joker"), 10, paced: true));
            var guide = MonoSingleton<GuideManager>.Instance;
            guide.playSpeed = 4;
            guide.GuideTable("combo_bomb_joker", "Config/Guide/combo_bomb_joker.json");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<GuideUITableWuWangZha>(), 10, paced: true));
            Transform table = DDZUIMgr.Instance.GetWindowView<GuideUITableWuWangZha>().transform;
            Text tip = table.Find("GuideUIComment/TipNode/Content/Text").GetComponent<Text>();
            string shown = "";
            // Each pause: the guide shows its step (its tip), the player does what it asks.
            void Step(string expected)
            {
                Assert.True(Engine.RunUntil(() => tip.text != shown && tip.text.Contains(expected), 20, paced: true), expected + " / " + tip.text);
                shown = tip.text;
            }
            void Press(string button) => table.Find(button).GetComponent<Button>().onClick.Invoke();
            // A swipe over the hand's cards from one to another, as the guide's finger shows it.
            void Swipe(int from, int to)
            {
                Transform hand = table.Find("MyHandCard");
                var data = new PointerEventData(EventSystem.current);
                ExecuteEvents.Execute(hand.GetChild(from).gameObject, data, ExecuteEvents.pointerDownHandler);
                for (int card = from + 1; card <= to; card++)
                    ExecuteEvents.Execute(hand.GetChild(card).gameObject, data, ExecuteEvents.pointerEnterHandler);
                ExecuteEvents.Execute(hand.GetChild(to).gameObject, data, ExecuteEvents.pointerUpHandler);
            }
            const string op = "Operatings/MyPlayer/OpParent/";
            Step("看看底牌");
            Press("TopParent/TopCenter/ShowBaseCardView/item/btn/buy");
            Step("我要当地主");
            Press(op + "CallDizhuOp/BtnCallDizhu");
            Step("超级加倍");
            Press(op + "MultiplyOp/BtnSuperJiaBei");
            Step("四带二");
            Swipe(15, 20);
            Step("请点击出牌");
            Press(op + "PlayCardCanNotPassOp/BtnPlayCard");
            Step("三王炸 大于 二连炸");
            Swipe(0, 2);
            Step("请点击出牌");
            Press(op + "PlayCardCanPassOp/BtnPlayCard");
            Step("三连炸大于三王炸");
            Swipe(3, 14);
            Step("请点击出牌");
            Press(op + "PlayCardCanPassOp/BtnPlayCard");
            // The hand's end: the tutorial's settlement reports the guide done, and the server's reward shows in its window.
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<GuideUIJiesuanWuWangZha>(), 20, paced: true));
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIGuideRewardPopupView>(), 10, paced: true));
            Assert.Equal(CardGameServer.GuideRewardChips, MonoSingleton<GuideMgr>.Instance.finishResult.rewards[0].count);
        }
    }
}

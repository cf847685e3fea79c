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
        /// From the card games' start, signed in as a new player: the guide's steps come with the login, the five-joker
        /// tutorial table (GuideManager.GuideTable) replays its recorded hand through the mode's manager to its guide table,
        /// pausing where the guide waits; the player answers each pause as the guide shows it, and the guide ends with its
        /// reward window.
        /// </summary>
        [Fact]
        public void TheFiveJokerTutorialTablePausesForThePlayerAndEndsWithItsReward()
        {
            var tutorial = Tutorial.Start<GuideUITableWuWangZha>("combo_bomb_joker");
            tutorial.Step("看看底牌", "TopParent/TopCenter/ShowBaseCardView/item/btn/buy");
            tutorial.Step("我要当地主", Tutorial.Op + "CallDizhuOp/BtnCallDizhu");
            tutorial.Step("超级加倍", Tutorial.Op + "MultiplyOp/BtnSuperJiaBei");
            tutorial.Play("四带二", 15, 20, "PlayCardCanNotPassOp");
            tutorial.Play("三王炸 大于 二连炸", 0, 2, "PlayCardCanPassOp");
            tutorial.Play("三连炸大于三王炸", 3, 14, "PlayCardCanPassOp");
            tutorial.Finish<GuideUIJiesuanWuWangZha>();
        }

        /// <summary>
        /// The double-landlord tutorial the same way, offered at its room's click: the base cards, two grabs to a double
        /// landlord, the super double, the first lead drawn (a step that goes on by itself), then a plane, a bomb of kings and
        /// the jokers; after it the settlement's continue goes to the mode's table.
        /// </summary>
        [Fact]
        public void TheDoubleLandlordTutorialTablePausesForThePlayerAndEndsWithItsReward()
        {
            var tutorial = Tutorial.Start<GuideUITableJD_DL>("bomb_shuangdizhu", atRoom: true);
            tutorial.Step("看看底牌", "TopParent/TopCenter/ShowBaseCardView/item/btn/buy");
            tutorial.Step("我也当地主", Tutorial.Op + "GrabDizhuOp/BtnGrabDizhu");
            tutorial.Step("一抢到底", Tutorial.Op + "GrabDizhuOp/BtnGrabDizhu");
            tutorial.Step("超级加倍", Tutorial.Op + "MultiplyOp/BtnSuperJiaBei");
            tutorial.Step("随机", "GuideClick");
            tutorial.Step("拿到了首出权", null);
            tutorial.Play("飞机", 10, 19, "PlayCardCanNotPassOp");
            tutorial.Play("4个K", 6, 9, "PlayCardCanPassOp");
            tutorial.Play("王炸", 0, 1, "PlayCardCanPassOp");
            // Its settlement's continue: the room chosen for the mode (choose_room) seats the player at the table.
            tutorial.Finish<GuideUIJiesuanDLJD>("ContentRoot/BtnsParent/btn_jiesuan_continueGame");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UITableJD_DoubleLandlord>(), 30, paced: true));
        }

        /// <summary>
        /// The gandengyan tutorial the same way: a 7 on the 6, two other seats' bombs, the player's bomb of aces with the
        /// wild card, a lead of queens that the three others let through (upstairs), a king, and the 2 that wins the hand.
        /// Then zhahongyan's: a 7 on the 6, a 2 that nobody follows (its trick settled at once), two cards drawn, a bomb
        /// settled at once, the player's bomb of jacks (the second), four cards drawn, a lead of three queens, and the
        /// four aces on a bomb of kings that empty the hand. Then qiwangwuersan's: a 10 stuck on a pair of tens, the left
        /// seat's 7, the player's three aces (two and a wild 3) that nobody follows (the trick settled), the hand filled to
        /// seven, a lead of three 9s, a bomb of four 2s (a 3 in it) and the player's 2 stuck on it, which breaks the others.
        /// Then dark cards': the rates window, a pair of 2s settled in turn, then the jokers dealt and the whole hand played.
        /// Then super guandan's: the sort locks a straight flush, four 9s on the left seat's four 8s, the straight flush on
        /// the right seat's five 10s, four jokers on the left seat's six kings, and four queens led that empty the hand.
        /// Then xueliubabao's: the card types and the rules, the first draw, the 6 played to wait on the 5 (the winnings'
        /// hint), a bomb of aces on the right seat's ace, the 5 drawn and played, the win on the right seat's 5, and the
        /// 5 drawn again (the win by itself). Then the mirror's: the mirror shown, the hand's aces and 2s turned to kings and
        /// queens, the card types and the rules, a king played, a bomb of queens, three bursts, the joker played and the win.
        /// Then the hundred flowers': the 8 chosen of the two points offered, the flowers
        /// told (the 8 kept), a bomb of 8s, two 8s burst and the joker burst, which breaks the room's cap; there the guide
        /// stops (its step's back click continues nothing).
        /// </summary>
        [Fact]
        public void TheGanDengYanTutorialTablePausesForThePlayerAndEndsWithItsReward()
        {
            var tutorial = Tutorial.Start<GuideUITableGDY>("gandengyan", 1);
            tutorial.Pick("7正好压6", 4, "PlayCardCanPassOp");
            tutorial.Step("打出炸弹即时结算", Tutorial.Tap);
            tutorial.Step("二轮炸", Tutorial.Tap);
            tutorial.Pick("出3A炸", 0, "PlayCardCanPassOp", 2);
            tutorial.Pick("出Q", 4, "PlayCardCanNotPassOp");
            tutorial.Step("上楼", Tutorial.Tap);
            tutorial.Pick("出K", 1, "PlayCardCanNotPassOp");
            tutorial.Pick("结束战斗", 0, "PlayCardCanPassOp");
            tutorial.Step("绝杀", Tutorial.Tap);
            tutorial.Finish<GuideUIJiesuanGDY>();

            tutorial = Tutorial.Start<GuideUITableGDY_XL>("zhahongyan", 1);
            tutorial.Pick("7正好管6", 4, "PlayCardCanPassOp");
            tutorial.Step("【2】最大", Tutorial.Tap);
            tutorial.Step("没人接着压", Tutorial.Tap);
            tutorial.Step("每次补2张", Tutorial.Tap);
            tutorial.Step("收金币抢福袋", Tutorial.Tap);
            tutorial.Pick("3张J", 3, "PlayCardCanPassOp", 5);
            tutorial.Step("二轮炸", Tutorial.Tap);
            tutorial.Step("补牌越多", Tutorial.Tap);
            tutorial.Pick("3张Q", 4, "PlayCardCanNotPassOp", 6);
            tutorial.Pick("4张A", 0, "PlayCardCanPassOp", 3);
            tutorial.Step("大获全胜", null);
            tutorial.Finish<GuideUIJiesuanGDY_XL>();

            tutorial = Tutorial.Start<GuideUITableTALVARIO>("qiwangwuersan", 1);
            tutorial.Step("分牌", Tutorial.Tap);
            tutorial.Pick("同数字", 5, "PlayCardCanPassOp");
            tutorial.Step("7最大", Tutorial.Tap);
            tutorial.Pick("出3个A炸他", 0, "PlayCardCanPassOp", 4);
            tutorial.Step("即时结算金币", Tutorial.Tap);
            tutorial.Step("补满7张手牌", Tutorial.Tap);
            tutorial.Pick("请滑动选牌", 4, "PlayCardCanNotPassOp", 6);
            tutorial.Step("四星炸", Tutorial.Tap);
            tutorial.Pick("炸弹也可以被贴", 3, "PlayCardCanPassOp");
            tutorial.Step("收割全场", Tutorial.Tap);
            tutorial.Finish<GuideUIJiesuanTALVARIO>();

            tutorial = Tutorial.Start<GuideUITableDarkCard>("dark_cards", 1);
            tutorial.Hand = "Player0/HandCards";
            tutorial.Ops = "Player0/";
            tutorial.Step("游戏分为五轮", Tutorial.Tap);
            tutorial.Step("此处可查看倍率", null);
            DDZUIMgr.Instance.GetWindowView<DarkCardRateDetail>().transform.Find("ContentRoot/UIWindowMiddleBgNew/bg/btn_close").GetComponent<Button>().onClick.Invoke();
            tutorial.Pick("打出对2试试吧", 0, "Op", 1);
            tutorial.Step("依次结算", Tutorial.Tap);
            tutorial.Step("大对子压小对子", Tutorial.Tap);
            tutorial.Step("顺子暴击单牌", Tutorial.Tap);
            tutorial.Step("压制口诀", Tutorial.Tap);
            tutorial.Pick("拿到了王炸", 0, "Op", 7);
            tutorial.Step("只比炸弹", Tutorial.Tap);
            tutorial.Step("电光天雷炸", Tutorial.Tap);
            tutorial.Step("大获全胜", Tutorial.Tap);
            tutorial.Finish<GuideUIJiesuanDarkCard>();

            tutorial = Tutorial.Start<GuideUITableSuperGuanEgg>("super_guandan");
            tutorial.Ops = "Operatings_vertical/MyPlayer/OpParent/";
            const string column = "MyHandCardVertical/{0}/SuperGuanEggCardGroup(Clone)";
            tutorial.Step("点击理牌按钮", "BottomParent/bottomRight/auto");
            tutorial.Step("同花顺也是炸弹", Tutorial.Tap);
            tutorial.Hand = string.Format(column, 4);
            tutorial.Pick("先打出9炸", 0, "PlayCardCanPassOp", 3);
            // A tap on a locked group picks the whole group.
            tutorial.Hand = string.Format(column, 10001);
            tutorial.Pick("同花顺炸弹", 0, "PlayCardCanPassOp");
            tutorial.Step("天王炸", null);
            tutorial.Swipe(0, 1, string.Format(column, 0));
            tutorial.Hand = string.Format(column, 1);
            tutorial.Pick(null, 0, "PlayCardCanPassOp", 1);
            tutorial.Hand = string.Format(column, 0);
            tutorial.Pick("打出Q炸", 0, "PlayCardCanNotPassOp", 3);
            tutorial.Step("当头游决出后", "GuideClick");
            tutorial.Reward();

            tutorial = Tutorial.Start<GuideUITableXL>("xueliubabao");
            tutorial.Hand = "Player0/HandCards";
            tutorial.Press("可查看更多牌型", "CardTypePanel/Button");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIXLInfo>() && tutorial.Shows("CircleUI"), 10, paced: true));
            DDZUIMgr.Instance.GetWindowView<UIXLInfo>().transform.Find("ContentRoot/bgWindow/UIWindowBigBg/bg/btn_close").GetComponent<Button>().onClick.Invoke();
            tutorial.Step("只差一步", Tutorial.Tap);
            tutorial.Step("打出6", Tutorial.Tap);
            tutorial.Touch("双击出牌", 0, 18);
            tutorial.Press("查看和牌收益", "BottomParent/RightCorner/btn_winHint");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<GuideXLHintPanel>() && tutorial.Shows("RectUI"), 10, paced: true));
            tutorial.Press(null, "BackClick");
            tutorial.Press("可炸", "Player0/Op/op2/zha1");
            tutorial.Touch("双击出牌", 4, 4);
            tutorial.Press("点击和牌", "Player0/Op/op4");
            tutorial.Step("自摸了", Tutorial.Tap);
            tutorial.Finish<GuideUIJiesuanXL>();

            tutorial = Tutorial.Start<GuideUITableXL>("xueliubabao_mirror");
            tutorial.Hand = "Player0/HandCards";
            tutorial.Step("被镜像的牌消失", null);
            Assert.True(DDZUIMgr.Instance.GetWindowActive<GuideUIXLMirrorView>());
            tutorial.Press(null, "Guide/mirr/mirrNextBtn");
            // The mirror's show ends: the hand's aces and 2s turn to kings and queens, shown beside the hand.
            Text mirrored = DDZUIMgr.Instance.GetWindowView<GuideUITableXL>().transform.Find("mirrorCardNode/cardNode/card0/Text").GetComponent<Text>();
            Assert.True(Engine.RunUntil(() => mirrored.text == "K", 10, paced: true));
            tutorial.Press("郎才女貌", "CardTypePanel/Button");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIXLInfo>() && tutorial.Shows("CircleUI"), 10, paced: true));
            DDZUIMgr.Instance.GetWindowView<UIXLInfo>().transform.Find("ContentRoot/bgWindow/UIWindowBigBg/bg/btn_close").GetComponent<Button>().onClick.Invoke();
            tutorial.Step("打出K", null);
            tutorial.Touch("双击出牌", 0, 38);
            tutorial.Press("可炸", "Player0/Op/op2/zha1");
            tutorial.Press("可以爆牌", "Player0/Op/op5");
            tutorial.Press("继续爆", "Player0/Op/op5");
            tutorial.Press("继续爆", "Player0/Op/op5");
            tutorial.Touch("王牌是癞子牌", 0, 52);
            tutorial.Press("自摸了", "Player0/Op/op3");
            tutorial.Finish<GuideUIJiesuanXL>();

            tutorial = Tutorial.Start<GuideUITableXL>("xueliubabao_baihua");
            tutorial.Hand = "Player0/HandCards";
            tutorial.Step("选择自己的祝福牌", null);
            // The first of the two flowers (the 8), in the exchange window the guide frames.
            DDZUIMgr.Instance.GetWindowView<GuideUIHundredFlowerExchangeNode>().GetComponent<UIRuntimeComponents>().ButtonList.First(button => button != null && button.eventID == 1).OnPointerClick(new PointerEventData(EventSystem.current));
            tutorial.Step("会增加到20张", Tutorial.Tap);
            tutorial.Step("八攻八克", Tutorial.Tap);
            tutorial.Press("先炸牌", "Player0/Op/op2/zha1");
            tutorial.Press("可继续爆牌", "Player0/Op/op5");
            tutorial.Press("继续爆", "Player0/Op/op5");
            tutorial.Touch("王牌是万能牌", 0, 52);
            tutorial.Step("破除场次封顶", null);
            Assert.True(DDZUIMgr.Instance.GetWindowView<GuideUITableXL>().transform.Find("Player0/ImageBreak").gameObject.activeSelf);
        }

        /// <summary>A mode's tutorial table from the start, and the player's answers to its guide's steps.</summary>
        sealed class Tutorial
        {
            public const string Op = "Operatings/MyPlayer/OpParent/";
            public const string Tap = "GuideUIComment/CircleNode/CircleMask";
            Transform table;
            Text tip, bubble;
            string shown = "";
            /// <summary>Where the table holds the player's hand and its play buttons.</summary>
            public string Hand = "MyHandCard", Ops = Op;

            /// <summary>
            /// In a fresh engine, signed in as a new player of its own (the game server sends the guide's steps before the
            /// login's reply), then the mode's tutorial as its guide entries start it (atRoom: the start button that its room
            /// offers).
            /// </summary>
            public static Tutorial Start<T>(string mode, float speed = 4, bool atRoom = false) where T : UIBaseView
            {
                Engine.Reset();
                EndgameTests.StartSignedIn("tutorial-" + mode);
                Assert.False(MonoSingleton<GuideMgr>.Instance.TableGuideIsFinish(mode));
                MonoSingleton<GuideManager>.Instance.playSpeed = speed;
                if (atRoom) Offered(mode).GetComponentsInChildren<Button>().First(button => button.name == "btnStart").onClick.Invoke();
                else MonoSingleton<GuideManager>.Instance.GuideTable(mode, "Config/Guide/" + mode + ".json");
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<T>(), 30, paced: true));
                Transform table = DDZUIMgr.Instance.GetWindowView<T>().transform;
                return new Tutorial
                {
                    table = table, tip = table.Find("GuideUIComment/TipNode/Content/Text").GetComponent<Text>(),
                    bubble = table.Find("GuideUIComment/BubbleTip/tip/content").GetComponent<Text>(),
                };
            }

            /// <summary>
            /// The mode's room (its lobby entry, then the secondary hall's first room): a player with the mode's tutorial in
            /// its guide is offered it (UIGuideStartPopupView) in place of the table.
            /// </summary>
            static Transform Offered(string mode)
            {
                FeatureMailTests.Lobby().GetComponentsInChildren<LobbyEnterBtn>().First(entry => entry.PlayMode == mode).GetComponent<Button>().onClick.Invoke();
                SecondaryHallItem room = null;
                Assert.True(Engine.RunUntil(() => (room = DDZUIMgr.Instance.GetWindowView<UISecondaryHallView>()?.GetComponentsInChildren<SecondaryHallItem>().FirstOrDefault()) != null
                    && room.transform.Find("m_title_Text").GetComponent<Text>().text != "", 5, paced: true));
                // The entry's click cooldown as it shows runs out first.
                Engine.RunUntil(() => false, 1, paced: true);
                room.GetComponent<UIRuntimeComponents>().ButtonList.First(button => button != null && button.eventID == 1).OnPointerClick(new PointerEventData(EventSystem.current));
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIGuideStartPopupView>(), 30, paced: true));
                return DDZUIMgr.Instance.GetWindowView<UIGuideStartPopupView>().transform;
            }

            /// <summary>A pause: the guide shows its step (its tip), the player presses what it points at (none: it goes on by itself).</summary>
            public void Step(string expected, string button)
            {
                Assert.True(Engine.RunUntil(() => Shown != shown && Shown.Contains(expected), 20, paced: false), expected + " / " + Shown);
                shown = Shown;
                if (button != null) table.Find(button).GetComponent<Button>().onClick.Invoke();
            }

            /// <summary>Whether the guide shows its part (a circle, a frame).</summary>
            public bool Shows(string part) => table.Find("GuideUIComment/" + part).gameObject.activeSelf;

            /// <summary>A step (none: the one shown) whose button the table shows: the player presses it.</summary>
            public void Press(string expected, string button)
            {
                if (expected != null) Step(expected, null);
                Assert.True(table.Find(button).gameObject.activeInHierarchy, button);
                table.Find(button).GetComponent<Button>().onClick.Invoke();
            }

            /// <summary>A card the guide frames: the player touches it twice (the first lifts it, the second plays it).</summary>
            public void Touch(string expected, int card, int serverNum)
            {
                Step(expected, null);
                var button = table.Find(Hand).GetChild(card).GetComponent<XLCardButton>();
                Assert.Equal(serverNum, button.GetComponent<GuideXLMyCardComponent>().ServerNum);
                button.onClick.Invoke();
                // The guide frames the lifted card again (its next step, a tenth of a second on).
                float lifted = Time.time;
                Assert.True(Engine.RunUntil(() => button.GetComponent<GuideXLMyCardComponent>().isSelected && Time.time > lifted + 0.5f, 10, paced: false), expected);
                button.onClick.Invoke();
            }

            /// <summary>The guide's step as it shows it: its tip and its bubble.</summary>
            string Shown => tip.text + "|" + bubble.text;

            /// <summary>
            /// A play the guide picks the cards of: the player swipes over them (to the last, from the first), then
            /// presses the play button it frames.
            /// </summary>
            public void Pick(string expected, int from, string playOp, int to = -1)
            {
                if (expected != null) Step(expected, null);
                Swipe(from, to < 0 ? from : to);
                Transform play = table.Find(Ops + playOp + "/BtnPlayCard");
                Assert.True(Engine.RunUntil(() => table.Find("GuideUIComment/RectUI2").gameObject.activeSelf && play.gameObject.activeInHierarchy, 10, paced: false), expected);
                play.GetComponent<Button>().onClick.Invoke();
            }

            /// <summary>A swipe over the hand's cards (or another's the table holds), from the first to the last.</summary>
            public void Swipe(int from, int to, string other = null)
            {
                Transform hand = table.Find(other ?? Hand);
                var data = new PointerEventData(EventSystem.current);
                ExecuteEvents.Execute(hand.GetChild(from).gameObject, data, ExecuteEvents.pointerDownHandler);
                for (int card = from + 1; card <= to; card++)
                    ExecuteEvents.Execute(hand.GetChild(card).gameObject, data, ExecuteEvents.pointerEnterHandler);
                ExecuteEvents.Execute(hand.GetChild(to).gameObject, data, ExecuteEvents.pointerUpHandler);
            }

            /// <summary>A play: the player swipes over the hand's cards the guide picks out, then presses the play button it shows.</summary>
            public void Play(string expected, int from, int to, string playOp)
            {
                Step(expected, null);
                Swipe(from, to);
                Step("请点击出牌", Op + playOp + "/BtnPlayCard");
            }

            /// <summary>
            /// The hand's end: the tutorial's settlement reports the guide done, and the server's reward shows in its window;
            /// the player presses the settlement's return button (or the one named).
            /// </summary>
            public void Finish<TSettlement>(string button = "ContentRoot/return") where TSettlement : UIBaseView
            {
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<TSettlement>(), 20, paced: false));
                Reward();
                DDZUIMgr.Instance.GetWindowView<TSettlement>().transform.Find(button).GetComponent<Button>().onClick.Invoke();
            }

            /// <summary>The guide done: the server's reward shows in its window.</summary>
            public void Reward()
            {
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIGuideRewardPopupView>(), 10, paced: true));
                Assert.Equal(CardGameServer.GuideRewardChips, MonoSingleton<GuideMgr>.Instance.finishResult.rewards[0].count);
            }
        }
    }
}

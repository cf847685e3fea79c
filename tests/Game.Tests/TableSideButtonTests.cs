using System.Collections.Generic;
using System.Linq;
using DDZ;
using DDZ.UI;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using DDZ.Table;
using Xunit;

namespace Game.Tests
{
    /// <summary>The classic table's side buttons, at the table after the deal, each against the server stand-in.</summary>
    public class TableSideButtonTests : EngineTest
    {
        /// <summary>
        /// The menu's task button opens the room's table tasks (UITaskInTableView) from the server: the seat taken is done
        /// and its claim button takes its reward once (the reward pops up, the chips grow, the list shows it taken); the
        /// hand not won shows no claim button, and its claim, sent anyway, is refused with the server's word, as is a
        /// second claim of the first.
        /// </summary>
        [Fact]
        public void TheMenusTaskCentreGivesADoneTasksRewardOnce()
        {
            Transform table = AtTheClassicTable(nameof(TheMenusTaskCentreGivesADoneTasksRewardOnce));
            long chips = FeatureMailTests.Chips();
            Press(table, "BtnMenu");
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Press(table, "BtnTask");
            var tasks = MonoSingleton<UITaskInTableMgr>.Instance;
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UITaskInTableView>() && Claims().Count == 1, 5, paced: true));
            Assert.Equal(new[] { 1, 0 }, tasks.TaskInTableInfo.taskList.Select(task => task.state));
            // The claim button's click cooldown as it shows (MButton.OnEnable) runs out first.
            Engine.RunUntil(() => false, 1, paced: true);

            Claims()[0].onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>() && tasks.TaskInTableInfo.taskList[0].state == 2, 5, paced: true));
            Assert.True(Engine.RunUntil(() => UserData.Instance.chip == chips + CardGameServer.TableTaskChips, 5, paced: true));

            List<string> tips = FeatureMailTests.Tips();
            tasks.SendMsgGet("table_task", 2, 1);
            tasks.SendMsgGet("table_task", 1, 1);
            Assert.True(Engine.RunUntil(() => tips.Count == 2, 5, paced: true));
            Assert.Equal(new[] { "任务未完成", "奖励已领取" }, tips);
            Assert.Equal(chips + CardGameServer.TableTaskChips, FeatureMailTests.Chips());
        }

        /// <summary>
        /// A seat's avatar shows that player's card: another seat's the emote card (DDZSendMagicView) with that seat's
        /// name, the player's own its profile (UIPersonalInfoInGameView) with its record's modes from the server. The card
        /// recorder, with no recorder held, offers its item: the carefree cards (UIYueKaView) at their prices. The menu's
        /// settings button opens the settings.
        /// </summary>
        [Fact]
        public void ASeatsAvatarShowsThatPlayersCardAndTheRecorderOffersItsItem()
        {
            Transform table = AtTheClassicTable(nameof(ASeatsAvatarShowsThatPlayersCardAndTheRecorderOffersItsItem));
            Press(Seat(2).transform, "userAvatar");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<DDZSendMagicView>(), 5, paced: true));
            Text name = FeatureMailTests.Window<DDZSendMagicView>().GetComponentsInChildren<Transform>(true).First(t => t.name == "name" && t.parent.name == "userInfo").GetComponent<Text>();
            Assert.Equal(GameCommon.ConvertLongStr2Short(JingdianManager.Instance.tableInfo.seat2.name, 5), name.text);
            DDZUIMgr.Instance.CloseWindow<DDZSendMagicView>();

            Press(Seat(1).transform, "userAvatar");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIPersonalInfoInGameView>()
                && Singleton<PersonalInfoMgr>.Instance.otherUserZhanJiInfo?.playmodes.Single().name == "123", 5, paced: true));
            DDZUIMgr.Instance.CloseWindow<UIPersonalInfoInGameView>();

            Assert.False(CardPlayerMgr.Instance.IsCardRecorderAvailable());
            Press(table, "BtnCardRecorder");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIYueKaView>(), 5, paced: true));
            Assert.Equal(CardGameServer.MonthlyCards.Select(card => card.price.ToString()), new[] { YueKaMgr.Instance.MainData.normal.price, YueKaMgr.Instance.MainData.advanced.price });
            DDZUIMgr.Instance.CloseWindow<UIYueKaView>();

            Press(table, "BtnMenu");
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Press(table, "BtnSetting");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UISettingView>(), 5, paced: true));
        }

        /// <summary>
        /// The menu's refresh button asks for the table again (refresh_table): the table comes back as it stands, the
        /// seats bidding (its state, the player's seventeen cards) and the player's call with it; a second refresh within
        /// five seconds is refused by the table itself (点击过于频繁...).
        /// </summary>
        [Fact]
        public void TheMenusRefreshBringsTheHandUnderWayBack()
        {
            Transform table = AtTheClassicTable(nameof(TheMenusRefreshBringsTheHandUnderWayBack));
            var jd = MonoSingleton<JingdianManager>.Instance;
            Transform call = table.Find("Operatings/MyPlayer/OpParent/CallScoreOp");
            Assert.True(Engine.RunUntil(() => call.gameObject.activeInHierarchy, 10, paced: true));
            TableInfo before = jd.tableInfo;
            List<string> tips = FeatureMailTests.Tips();
            Press(table, "BtnMenu");
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Press(table, "BtnRefrash");
            Assert.True(Engine.RunUntil(() => jd.tableInfo != before, 5, paced: true));
            Assert.Equal(15, jd.tableInfo.stat.state);
            Assert.Equal(17, jd.tableInfo.seat1.card.Count);
            Assert.True(Engine.RunUntil(() => call.gameObject.activeInHierarchy && table.GetComponentsInChildren<JDCardEndgameClickable>().Length == 17, 5, paced: true));
            Assert.Empty(tips);

            Press(table, "BtnMenu");
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Press(table, "BtnRefrash");
            Assert.Equal(new[] { "点击过于频繁..." }, tips);
        }

        /// <summary>
        /// The table's return after a hand: the settlement's return, then the table's own, lead to the secondary hall,
        /// whose room seats the player again at the kept table window; it takes the new table's info and deals the hand,
        /// logging no exception.
        /// </summary>
        [Fact]
        public void TheTablesReturnLeadsToTheHallWhoseRoomSeatsThePlayerAgain()
        {
            Transform table = AtTheClassicTable(nameof(TheTablesReturnLeadsToTheHallWhoseRoomSeatsThePlayerAgain));
            Assert.True(SettlementOfferTests.LoseHand(table, () => DDZUIMgr.Instance.GetWindowActive<UIJiesuanJD>()));
            Press(FeatureMailTests.Window<UIJiesuanJD>(), "return");
            Assert.True(Engine.RunUntil(() => !DDZUIMgr.Instance.GetWindowActive<UIJiesuanJD>(), 5, paced: true));
            Press(table, "BtnReturn");
            SecondaryHallItem room = null;
            Assert.True(Engine.RunUntil(() => !DDZUIMgr.Instance.GetWindowActive<UITableJD>()
                && (room = DDZUIMgr.Instance.GetWindowView<UISecondaryHallView>()?.GetComponentsInChildren<SecondaryHallItem>().FirstOrDefault()) != null, 5, paced: true));
            Engine.RunUntil(() => false, 1, paced: true);
            var exceptions = new List<string>();
            Application.LogCallback onLog = (text, stack, type) => { if (type == LogType.Exception) exceptions.Add(text); };
            Application.logMessageReceived += onLog;
            try
            {
                room.GetComponent<UIRuntimeComponents>().ButtonList.First(button => button != null && button.eventID == 1).OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UITableJD>() && table.GetComponentsInChildren<JDCardEndgameClickable>().Length == 17, 30, paced: false));
            }
            finally
            {
                Application.logMessageReceived -= onLog;
            }
            Assert.Empty(exceptions);
        }

        /// <summary>The lobby's classic entry, the secondary hall's first room, the table once dealt.</summary>
        internal static Transform AtTheClassicTable(string player)
        {
            EndgameTests.StartSignedIn(player);
            FeatureMailTests.Lobby().GetComponentsInChildren<LobbyEnterBtn>().First(entry => entry.PlayMode == "123").GetComponent<Button>().onClick.Invoke();
            SecondaryHallItem room = null;
            Assert.True(Engine.RunUntil(() => (room = DDZUIMgr.Instance.GetWindowView<UISecondaryHallView>()?.GetComponentsInChildren<SecondaryHallItem>().FirstOrDefault()) != null
                && room.transform.Find("m_title_Text").GetComponent<Text>().text != "", 5, paced: true));
            // The entry's click cooldown as it shows (MButton.OnEnable) runs out first.
            Engine.RunUntil(() => false, 1, paced: true);
            room.GetComponent<UIRuntimeComponents>().ButtonList.First(button => button != null && button.eventID == 1).OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UITableJD>() && JingdianManager.Instance.gameReady != null, 10, paced: true));
            Engine.RunUntil(() => false, 1, paced: true);
            return FeatureMailTests.Window<UITableJD>();
        }

        /// <summary>The task list's claim buttons shown.</summary>
        static List<MButton> Claims() => FeatureMailTests.Window<UITaskInTableView>().GetComponentsInChildren<MButton>()
            .Where(button => button.paramObject is TaskItemInfo).ToList();

        static JDHeadPlayerInfo Seat(int seatId) => FeatureMailTests.Window<UITableJD>().GetComponentsInChildren<JDHeadPlayerInfo>()
            .First(head => (int)typeof(JDHeadPlayerInfo).GetField("thisSeatId", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(head) == seatId);

        /// <summary>The player presses the button of that name under root, shown or not (a menu's entry as it opens).</summary>
        static void Press(Transform root, string name)
            => root.GetComponentsInChildren<Transform>(true).First(t => t.name == name).GetComponent<Button>().onClick.Invoke();
    }
}

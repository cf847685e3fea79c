using System;
using System.IO;
using System.Linq;
using DDZ;
using DDZ.UI;
using UnityEngine;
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
    }
}

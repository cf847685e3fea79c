// Plain stand-in for the game server's answers to a table's side buttons (dizhu "table_task_center_info",
// "table_task_reward", "game_history_playmode", "game_history_tabs", game "refresh_table"), a part of CardGameServer. The
// task centre lists a room's table tasks (TableTasks), worked out from the player's record: "sit at a table of the
// room" is done while the player sits at one, "win a hand" once the player has won a hand (glory points). A done task
// shows its reward to take (state 1), taken once (TableTaskChips, state 2); a claim of one not done or taken already is
// refused with the server's word. The carefree cards (the card recorder's item) are the monthly cards
// (CardGameServer.MonthlyCard.cs). A seat's record (game_history_playmode) names the mode of the player's table with
// the glory points won. The menu's refresh (refresh_table) sends the player's table again as it stands, the hand under
// way (its state, each seat's hand and plays), then the turn.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int TableTaskChips = 300;

        /// <summary>The table tasks: id and name.</summary>
        public static readonly (int id, string name)[] TableTasks = { (1, "Sit at a table of the room"), (2, "Win a hand") };

        /// <summary>Table tasks taken, by player and room.</summary>
        private readonly HashSet<(int userId, int roomId, int task)> tableTasksTaken = new HashSet<(int, int, int)>();

        private static bool IsTableButtonRequest(string cmd, string action)
            => (cmd == "game" && action == "refresh_table")
               || (cmd == "dizhu" && (action == "table_task_center_info" || action == "table_task_reward" || action == "game_history_playmode" || action == "game_history_tabs"));

        private void AnswerTableButton(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            if (action == "refresh_table")
            {
                Table table = player.table;
                if (table == null || table.over || table.tableId != ((int?)parameters?["tableId"] ?? 0)) return;
                JsonObject info = TableInfo(table, userId);
                BaseCardItemInfo(table, info);
                bool bidding = table.dizhu == 0;
                info["result"]["stat"] = bidding
                    ? new JsonObject { ["state"] = 15, ["call"] = table.call, ["ccrc"] = table.ccrc, ["dizhu"] = 0, ["basecard"] = new JsonArray(), ["topcard"] = new JsonArray(), ["topseat"] = 0, ["nowop"] = table.nowop }
                    : Stat(table, 20);
                for (int seat = 1; seat <= table.rules.Seats; seat++)
                {
                    info["result"]["seat" + seat]["card"] = Ids(table.hands[seat]);
                    info["result"]["seat" + seat]["outCards"] = new JsonArray(table.outCards[seat].Select(group => (JsonNode)group.DeepClone()).ToArray());
                }
                pushes.Add(info);
                Turn(table, pushes);
                return;
            }
            if (action == "game_history_tabs")
            {
                // The player's own record (the profile's): one tab of the classic, with the glory points won so far.
                long points;
                lock (glory) points = glory.TryGetValue(userId, out var g) ? g.score : 0;
                result["tabs"] = new JsonArray(new JsonObject
                {
                    ["name"] = "Card games",
                    ["playmodes"] = new JsonArray(new JsonObject { ["name"] = "123", ["gameHistory"] = new JsonArray(new JsonArray("Points", points.ToString())) }),
                });
                return;
            }
            if (action == "game_history_playmode")
            {
                // The asked player's record: the glory points won so far, under the mode of the player's table.
                long points;
                lock (glory) points = glory.TryGetValue((int?)parameters?["targetUserId"] ?? userId, out var g) ? g.score : 0;
                result["playmodes"] = new JsonArray(new JsonObject
                {
                    ["name"] = player.table?.playMode ?? "", ["gameHistory"] = new JsonArray(new JsonArray("Points", points.ToString())),
                });
                return;
            }
            int roomId = player.table?.roomId ?? player.lastRoomId;
            int State(int task)
            {
                lock (tableTasksTaken)
                    if (tableTasksTaken.Contains((userId, roomId, task))) return 2;
                bool done;
                lock (glory) done = task == 1 ? player.table != null : glory.TryGetValue(userId, out var g) && g.score > 0;
                return done ? 1 : 0;
            }
            if (action == "table_task_center_info")
            {
                result["isOk"] = 1;
                result["tips"] = "";
                result["isPlaying"] = 0;
                result["taskList"] = new JsonArray(TableTasks.Select(task => (JsonNode)new JsonObject
                {
                    ["taskId"] = task.id, ["subTaskId"] = 1, ["act"] = "table_task", ["actName"] = task.name, ["desc"] = task.name,
                    ["state"] = State(task.id), ["progress"] = State(task.id) == 0 ? 0 : 1, ["totalProgress"] = 1, ["todo"] = "",
                    ["rewards"] = new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["count"] = TableTaskChips, ["desc"] = "coins" }),
                }).ToArray());
                return;
            }
            int asked = (int?)parameters?["taskId"] ?? 0;
            result["act"] = parameters?["act"]?.DeepClone();
            result["taskId"] = asked;
            result["subTaskId"] = parameters?["subTaskId"]?.DeepClone();
            if (TableTasks.All(task => task.id != asked) || State(asked) != 1)
            {
                result["isOk"] = 0;
                result["tips"] = TableTasks.Any(task => task.id == asked) && State(asked) == 2 ? "奖励已领取" : "任务未完成";
                return;
            }
            lock (tableTasksTaken) tableTasksTaken.Add((userId, roomId, asked));
            player.chip += TableTaskChips;
            result["isOk"] = 1;
            result["tips"] = "";
            result["rewards"] = new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["count"] = TableTaskChips, ["desc"] = "coins" });
            Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
        }
    }
}

// Plain stand-in for the game server's friend rooms (dizhu "ft_*"), a part of CardGameServer. The friend room's page
// (ft_get_conf) shows the player's room cards and no records; the friend list (ft_get_friendList) is empty. A created
// room (ft_create) gets the next six-digit number and keeps its owner and settings; entering it (ft_enter) by its number
// seats the player at its table (quick_start of table type "friend", room FriendRoom), whose seats fill with the
// server's own and play a hand as the classic table does (CardGameServer.Table.cs), the table_info carrying the room's
// number and rounds (ftInfo); a number no room has is refused (ft_enter code -1).
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int FriendRoom = 701, FriendRoomCards = 0;

        private readonly Dictionary<string, FriendTable> friendTables = new Dictionary<string, FriendTable>();

        private class FriendTable
        {
            public int owner;
            public JsonNode conf;
        }

        private static bool IsFriendRoomRequest(string cmd, string action) => cmd == "dizhu" && action.StartsWith("ft_");

        /// <summary>Answers a friend-room request.</summary>
        private void AnswerFriendRoom(string action, JsonNode parameters, JsonObject result, int userId, Player player, List<JsonObject> replies)
        {
            replies.Add(new JsonObject { ["cmd"] = "dizhu", ["result"] = result });
            string ftId = (string)parameters?["ftId"];
            FriendTable table = null;
            lock (friendTables)
            {
                if (action == "ft_create")
                {
                    ftId = (100000 + friendTables.Count + 1).ToString();
                    friendTables[ftId] = new FriendTable { owner = userId, conf = parameters?["conf"]?.DeepClone() };
                }
                if (ftId != null) friendTables.TryGetValue(ftId, out table);
            }
            switch (action)
            {
                case "ft_get_conf":
                    result["conf"] = new JsonObject
                    {
                        ["rounds"] = new JsonArray(), ["playModes"] = new JsonArray(), ["cardPrice"] = 0, ["cardProduct"] = "", ["roomList"] = new JsonArray(),
                    };
                    result["cardCount"] = FriendRoomCards;
                    result["canCreateByVideo"] = false;
                    result["friendList"] = new JsonArray();
                    result["ftRecord"] = new JsonArray();
                    result["ftNewRecord"] = new JsonArray();
                    break;
                case "ft_get_friendList":
                    result["friendType"] = (int?)parameters?["friendType"] ?? 0;
                    result["friendList"] = new JsonArray();
                    break;
                case "ft_create":
                    result["ftId"] = ftId;
                    result["cardCount"] = FriendRoomCards;
                    result["code"] = 0;
                    break;
                case "ft_enter":
                    result["ftId"] = ftId;
                    if (table == null)
                    {
                        result["code"] = -1;
                        result["info"] = $"room {ftId} does not exist";
                        break;
                    }
                    result["code"] = 0;
                    result["playMode"] = "123";
                    Table at = player.table = Deal(Tables["123"], "123", FriendRoom, userId, player);
                    replies.Add(Message("quick_start", null, new JsonObject
                    {
                        ["roomId"] = FriendRoom, ["mixId"] = "", ["isOK"] = true, ["resCode"] = 0, ["resMsg"] = "", ["tableType"] = "friend",
                        ["playMode"] = "123", ["seatId"] = 1, ["tableId"] = at.tableId,
                    }));
                    JsonObject info = TableInfo(at, userId);
                    info["result"]["ftInfo"] = new JsonObject
                    {
                        ["ftId"] = ftId, ["creator"] = table.owner, ["curRound"] = 1, ["totalRound"] = (int?)table.conf?["nRound"] ?? 1,
                        ["playMode"] = new JsonObject { ["name"] = "123", ["displayName"] = "123" }, ["double"] = 0,
                    };
                    replies.Add(info);
                    replies.Add(GameReady(at));
                    Turn(at, replies);
                    break;
            }
        }
    }
}

// Plain stand-in for the game server's friend rooms (dizhu "ft_*"), a part of CardGameServer. The friend room's page
// (ft_get_conf) shows the player's room cards and no records; the friend list (ft_get_friendList) is empty. A created
// room (ft_create) gets the next six-digit number and keeps its owner and settings; entering it (ft_enter) by its number
// seats the player at its table (a quick_start reply of table type "friend", room FriendRoom, the table numbered as
// the room); a number no room has is refused (ft_enter code -1).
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

        /// <summary>Fills the reply to a friend-room request and gives the reply's cmd.</summary>
        private string AnswerFriendRoom(string cmd, string action, JsonNode parameters, JsonObject result, int userId)
        {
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
                    result.Remove("action");
                    result["roomId"] = FriendRoom;
                    result["mixId"] = "";
                    result["isOK"] = true;
                    result["resCode"] = 0;
                    result["resMsg"] = "";
                    result["tableType"] = "friend";
                    result["playMode"] = (string)table.conf?["playMode"] ?? "123";
                    result["seatId"] = 0;
                    result["tableId"] = long.Parse(ftId);
                    return "quick_start";
            }
            return cmd;
        }
    }
}

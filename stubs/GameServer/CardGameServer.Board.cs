// Plain stand-in for the game server's notice and activity board and the collection, the lobby's bottom bar (dizhu
// "act_wx_activity", act_wx "getProclaimInfo"; dizhu "collectionInfo", "roleCollectInfo", "roleCollectSingleReward"),
// a part of CardGameServer. The board lists the activities BoardActivities (its activity tabs, each opening its own
// content) and the notices BoardNotices (its notice tabs), each notice's text told when it is asked for. The collection
// has one tab, the roles: its shelves (RoleShelves) each reward the player for owning their roles; the player owns the
// role a player record starts with, so the first shelf's reward is reached and the second's not. A shelf's reward is
// paid once, when reached; a second claim, or one not reached, is refused (no reward).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The board's activities: actId, typeId and the tab's text.</summary>
        public static readonly (string actId, string typeId, string desc)[] BoardActivities =
        {
            ("wenjuandiaocha", "ddz.act.wenjuandiaocha", "Survey"),
            ("carnival", "ddz.act.wx.carnival", "Carnival"),
            ("treasure", "ddz.act.treasure", "Dragon palace"),
            ("activity_anchor_role", "ddz.act.common_one_button", "Redeem code"),
        };

        /// <summary>The board's notices: actId, the tab's text and the notice's text.</summary>
        public static readonly (string actId, string desc, string content)[] BoardNotices =
        {
            ("notice_update", "Update", "The new season's tables are open."),
            ("notice_fair_play", "Fair play", "Tables watch for collusion; report a table from its menu."),
        };

        /// <summary>The role shelves: id, name, the roles on it, the coins for owning them all.</summary>
        public static readonly (string id, string name, string[] roles, long coins)[] RoleShelves =
        {
            ("starter", "Starter", new[] { StartingRole }, 3000),
            ("classic", "Classic", new[] { StartingRole, "item:18001" }, 8000),
        };

        /// <summary>The role shelves whose reward each player took, by user id.</summary>
        private readonly Dictionary<int, HashSet<string>> roleShelvesTaken = new Dictionary<int, HashSet<string>>();

        private static bool IsBoardRequest(string cmd, string action)
            => (cmd == "dizhu" && (action == "act_wx_activity" || action == "collectionInfo" || action.StartsWith("roleCollect")))
                || (cmd == "act_wx" && action == "getProclaimInfo");

        private static int RolesOwned(string[] roles) => roles.Count(r => r == StartingRole);

        private void AnswerBoard(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            HashSet<string> taken;
            lock (roleShelvesTaken)
                if (!roleShelvesTaken.TryGetValue(userId, out taken))
                    roleShelvesTaken[userId] = taken = new HashSet<string>();
            switch (action)
            {
                case "act_wx_activity":
                    result["activityList"] = new JsonObject
                    {
                        ["act"] = new JsonArray(BoardActivities.Select(a => (JsonNode)new JsonObject
                        {
                            ["actId"] = a.actId, ["typeId"] = a.typeId, ["desc"] = a.desc, ["pic"] = "", ["url"] = "", ["hasReward"] = 1,
                        }).ToArray()),
                        ["proclaim"] = new JsonArray(BoardNotices.Select(n => (JsonNode)new JsonObject
                        {
                            ["actId"] = n.actId, ["typeId"] = "ddz.act.wx.proclaim", ["desc"] = n.desc, ["pic"] = "", ["hasReward"] = false,
                        }).ToArray()),
                    };
                    break;
                case "getProclaimInfo":
                    string actId = (string)parameters?["actId"] ?? "";
                    var notice = BoardNotices.FirstOrDefault(n => n.actId == actId);
                    result["actId"] = actId;
                    result["errcode"] = notice.actId == null ? 1 : 0;
                    result["errmsg"] = notice.actId == null ? "No such notice." : "";
                    result["result"] = new JsonObject { ["proclaimDesc"] = notice.desc ?? "", ["proclaimPic"] = "", ["proclaimContent"] = notice.content ?? "" };
                    break;
                case "collectionInfo":
                    result["isOk"] = true;
                    result["tabs"] = new JsonArray(new JsonObject
                    {
                        ["tabId"] = "role_collect", ["tabName"] = "Roles", ["show"] = 1, ["isNew"] = 0,
                        ["redPoint"] = RoleShelves.Any(s => !taken.Contains(s.id) && RolesOwned(s.roles) >= s.roles.Length) ? 1 : 0,
                    });
                    break;
                case "roleCollectInfo":
                    result["isOk"] = true;
                    result["shelves"] = new JsonArray(RoleShelves.Select(s => (JsonNode)new JsonObject
                    {
                        ["shelfId"] = s.id, ["shelfName"] = s.name,
                        ["roles"] = new JsonArray(s.roles.Select(r => (JsonNode)new JsonObject { ["itemId"] = r, ["owned"] = r == StartingRole ? 1 : 0 }).ToArray()),
                    }).ToArray());
                    var targets = new JsonObject();
                    foreach (var s in RoleShelves)
                        targets[s.id] = new JsonArray(new JsonObject
                        {
                            ["shelfId"] = s.id, ["rewardId"] = 1, ["rewards"] = new JsonArray(Reward("user:chip", s.coins)), ["ownedCount"] = RolesOwned(s.roles),
                            ["targetNum"] = s.roles.Length, ["received"] = taken.Contains(s.id) ? 1 : 0,
                            ["redPoint"] = !taken.Contains(s.id) && RolesOwned(s.roles) >= s.roles.Length ? 1 : 0,
                        });
                    result["targets"] = targets;
                    break;
                case "roleCollectSingleReward":
                    string shelfId = (string)parameters?["queryShelfId"] ?? "";
                    var shelf = RoleShelves.FirstOrDefault(s => s.id == shelfId);
                    bool paid;
                    lock (roleShelvesTaken)
                        paid = shelf.id != null && RolesOwned(shelf.roles) >= shelf.roles.Length && taken.Add(shelf.id);
                    if (paid)
                    {
                        player.chip += shelf.coins;
                        Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                    }
                    result["isOk"] = paid;
                    result["errCode"] = paid ? 0 : 1;
                    result["queryShelfId"] = shelfId;
                    result["queryRewardId"] = (int?)parameters?["queryRewardId"] ?? 0;
                    result["rewards"] = paid ? new JsonArray(Reward("user:chip", shelf.coins)) : new JsonArray();
                    break;
            }
        }
    }
}

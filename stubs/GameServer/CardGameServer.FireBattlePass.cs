// Plain stand-in for the game server's events' battle pass, an event of the seasonal collection (dizhu
// "acBattlePassInfo", "acBattlePassGetSingleReward", "acBattlePassGetAllReward"), a part of CardGameServer. The pass
// runs its own period, FirePassPeriod (the server's running pass, beside the collection's ActivityPeriod), and has
// FirePassLevels levels, level n reached at FirePassLevelExp times n - 1 experience; each level's free reward is
// FirePassLevelCoins coins times the level, the paid ones need the pass bought through billing, which answers unpaid:
// they stay locked. The player's experience comes from the events' tasks, none open here (the collection's
// battlePassExp, 0): level 1. Each player's record holds the levels whose free reward was taken. A free reward is given
// once and only on a level reached; a locked or taken one is refused with its message.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int FirePassLevels = 10, FirePassLevelExp = 100;
        public const long FirePassLevelCoins = 1000;
        public const string FirePassPeriod = "20240415";
        public const string FirePassLocked = "This level is not reached yet.";

        /// <summary>Each player's pass levels (from 0) whose free reward was taken, by user id.</summary>
        private readonly Dictionary<int, HashSet<int>> firePassTaken = new Dictionary<int, HashSet<int>>();

        private static bool IsFirePassRequest(string cmd, string action)
            => cmd == "dizhu" && (action == "acBattlePassInfo" || action == "acBattlePassGetSingleReward" || action == "acBattlePassGetAllReward");

        private static JsonArray FirePassReward(long count) => new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["count"] = count, ["canShow"] = true });

        private void AnswerFirePass(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            HashSet<int> taken;
            lock (firePassTaken)
                if (!firePassTaken.TryGetValue(userId, out taken))
                    firePassTaken[userId] = taken = new HashSet<int>();
            const int exp = 0;
            bool Reached(int index) => index >= 0 && index < FirePassLevels && index * FirePassLevelExp <= exp;
            result["code"] = 0;
            result["errMsg"] = "";
            switch (action)
            {
                case "acBattlePassInfo":
                    result["firstOpen"] = false;
                    result["leftTime"] = 7 * 24 * 3600;
                    result["exp"] = exp;
                    result["lastExp"] = exp;
                    result["buyExpPrice"] = 10;
                    result["paid"] = false;
                    result["periodId"] = FirePassPeriod;
                    result["tabRedPointState"] = new JsonObject
                    {
                        ["battlePass"] = Enumerable.Range(0, FirePassLevels).Any(i => Reached(i) && !taken.Contains(i)) ? 1 : 0, ["tasks"] = 0,
                    };
                    result["rewards"] = new JsonArray(Enumerable.Range(0, FirePassLevels).Select(i => (JsonNode)new JsonObject
                    {
                        ["exp"] = i * FirePassLevelExp, ["deltaExp"] = FirePassLevelExp,
                        ["free"] = FirePassReward(FirePassLevelCoins * (i + 1)), ["pay"] = FirePassReward(FirePassLevelCoins * (i + 1) * 3),
                        ["recvStat"] = new JsonArray(taken.Contains(i) ? 1 : 0, 0),
                    }).ToArray());
                    break;
                case "acBattlePassGetSingleReward":
                    int index = (int?)parameters?["index"] ?? -1, column = (int?)parameters?["colIndex"] ?? -1;
                    bool given = column == 0 && Reached(index) && taken.Add(index);
                    result["index"] = index;
                    result["colIndex"] = column;
                    result["rewards"] = given ? FirePassReward(FirePassLevelCoins * (index + 1)) : new JsonArray();
                    if (given)
                        player.chip += FirePassLevelCoins * (index + 1);
                    else
                    {
                        result["code"] = 1;
                        result["errMsg"] = column != 0 ? "The advanced pass is not bought." : Reached(index) ? "This reward is taken." : FirePassLocked;
                    }
                    break;
                case "acBattlePassGetAllReward":
                    var levels = Enumerable.Range(0, FirePassLevels).Where(i => Reached(i) && taken.Add(i)).ToList();
                    player.chip += levels.Sum(i => FirePassLevelCoins * (i + 1));
                    result["rewards"] = new JsonArray(levels.Select(i => FirePassReward(FirePassLevelCoins * (i + 1))[0].DeepClone()).ToArray());
                    break;
            }
        }
    }
}

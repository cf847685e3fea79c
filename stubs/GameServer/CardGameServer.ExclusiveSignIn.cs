// Plain stand-in for the game server's exclusive sign-in (dizhu "exclusiveSignInInfo", "exclusiveSignInReward"), a part of
// CardGameServer. Its ExclusiveSignInDays days each give their coins (ExclusiveSignInCoins times the day's number):
// each player's record holds the days signed and whether today's is taken. Today's day is given once; another claim
// the same day, or one past the last day, is refused with its message.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int ExclusiveSignInDays = 3;
        public const long ExclusiveSignInCoins = 2000;
        public const string ExclusiveSignInTaken = "Today's sign-in is taken: come back tomorrow.";

        private readonly Dictionary<int, (int days, bool today)> exclusiveSignIns = new Dictionary<int, (int days, bool today)>();

        private static bool IsExclusiveSignInRequest(string cmd, string action) => cmd == "dizhu" && action.StartsWith("exclusiveSignIn");

        private static JsonArray ExclusiveSignInReward(int day) => new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["count"] = ExclusiveSignInCoins * day, ["levelType"] = 1 });

        private void AnswerExclusiveSignIn(string action, JsonObject result, Player player, int userId)
        {
            (int days, bool today) record;
            bool paid = false;
            lock (exclusiveSignIns)
            {
                exclusiveSignIns.TryGetValue(userId, out record);
                if (action == "exclusiveSignInReward" && !record.today && record.days < ExclusiveSignInDays)
                {
                    exclusiveSignIns[userId] = record = (record.days + 1, true);
                    paid = true;
                }
            }
            result["isOk"] = true;
            result["errMsg"] = "";
            if (action == "exclusiveSignInInfo")
            {
                result["signInDays"] = record.days;
                result["todayReceived"] = record.today ? 1 : 0;
                result["leftTime"] = 7 * 24 * 3600;
                result["rewards"] = new JsonArray(Enumerable.Range(1, ExclusiveSignInDays).Select(d => (JsonNode)ExclusiveSignInReward(d)).ToArray());
                return;
            }
            result["isOk"] = paid;
            result["errMsg"] = paid ? "" : ExclusiveSignInTaken;
            result["rewards"] = paid ? ExclusiveSignInReward(record.days) : new JsonArray();
            if (paid)
            {
                player.chip += ExclusiveSignInCoins * record.days;
                Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
            }
        }
    }
}

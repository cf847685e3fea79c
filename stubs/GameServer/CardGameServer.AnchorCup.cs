// Plain stand-in for the game server's streamer cups (dizhu "getAnchorCupMatchInfo", "chooseAnchorCupMatch"), a part of
// CardGameServer. The live streamer holds one cup (AnchorCupTitle), open for sign-up, found by its pass code
// (AnchorCupCode). The first look (infoType 1) names the cup when the player has signed up for it, else none, on which
// the client asks for the code; a look by the cup's code gives the cup, any other code none (code 0). A sign-up
// (actionType 1) of the cup's code signs the player up, a withdrawal (2) takes it back; another code is refused with
// the server's word (errCode 1).
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int AnchorCupCode = 246810;
        public const string AnchorCupTitle = "The streamer's cup";
        public const long AnchorCupCost = 100000;

        private readonly HashSet<int> anchorCupPlayers = new HashSet<int>();

        private static bool IsAnchorCupRequest(string cmd, string action)
            => cmd == "dizhu" && (action == "getAnchorCupMatchInfo" || action == "chooseAnchorCupMatch");

        private void AnswerAnchorCup(string action, JsonNode parameters, JsonObject result, int userId)
        {
            int code = (int?)parameters?["code"] ?? 0;
            bool joined;
            lock (anchorCupPlayers) joined = anchorCupPlayers.Contains(userId);
            if (action == "getAnchorCupMatchInfo")
            {
                int infoType = (int?)parameters?["infoType"] ?? 1;
                result["infoType"] = infoType;
                result["haveJoined"] = joined;
                result["anchorCupMatchInfo"] = (infoType == 1 ? joined : code == AnchorCupCode) ? AnchorCup(joined) : new JsonObject { ["code"] = 0, ["state"] = 0 };
                return;
            }
            int actionType = (int?)parameters?["actionType"] ?? 0;
            result["actionType"] = actionType;
            result["matchType"] = 1;
            result["matchId"] = "";
            if (code != AnchorCupCode)
            {
                result["errCode"] = 1;
                result["errMsg"] = "无法找到对应的主播赛！";
                return;
            }
            lock (anchorCupPlayers)
                if (actionType == 1) anchorCupPlayers.Add(userId);
                else anchorCupPlayers.Remove(userId);
            result["errCode"] = 0;
            result["errMsg"] = "";
        }

        /// <summary>The cup as the player sees it: open for sign-up (state 2), its rules and its prize pool's shares.</summary>
        private static JsonObject AnchorCup(bool joined) => new JsonObject
        {
            ["icon"] = "", ["name"] = AnchorCupTitle, ["code"] = AnchorCupCode, ["state"] = 2, ["joined"] = joined, ["matchCost"] = AnchorCupCost,
            ["tickets"] = 0, ["isFull"] = false, ["signUpStartExpire"] = 0, ["matchStartExpire"] = 3600, ["matchEndExpire"] = 7200,
            ["matchModeDesc"] = "classic", ["introduce"] = new JsonArray("Sign up with the streamer's pass code."),
            ["matchRules"] = new JsonArray("The highest score wins the pool."), ["limitConditionsDesc"] = new JsonArray("Everyone may sign up."),
            ["distributionRules"] = new JsonArray(new JsonObject
            {
                ["rankDesc"] = "1", ["rewards"] = new JsonArray(new JsonObject { ["count"] = 1, ["ratio"] = 1.0, ["itemId"] = "user:chip" }),
            }),
            ["matchRecord"] = new JsonObject { ["winCount"] = 0, ["topRank"] = 0 }, ["rewardsList"] = new JsonArray(),
        };
    }
}

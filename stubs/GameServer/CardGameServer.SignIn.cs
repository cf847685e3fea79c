// Plain stand-in for the game server's daily sign-in (dizhu "signInBasicInfo", "signInGetRewards"), a part of
// CardGameServer. It keeps each player's days signed in a row and the date of the last one: the week's seven days
// show as signed (2), today's to claim (1) once a day, or to come (0); day n gives n * SignInDayChips chips. A claim
// of today's day adds its chips to the player's record and tells the client that the player's data changed; any
// other claim (a day signed already, a day to come, today's a second time) gets no rewards.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int SignInDayChips = 500, SignInWeek = 7;

        private readonly Dictionary<int, SignIn> signIns = new Dictionary<int, SignIn>();

        private class SignIn
        {
            public int days;
            public DateTime last;
        }

        private static bool IsSignInRequest(string cmd, string action) => cmd == "dizhu" && action.StartsWith("signIn");

        private void AnswerSignIn(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            SignIn signIn;
            lock (signIns)
                if (!signIns.TryGetValue(userId, out signIn))
                    signIns[userId] = signIn = new SignIn();
            bool today = signIn.last == DateTime.Today;
            if (action == "signInBasicInfo")
            {
                result["addUpDays"] = signIn.days;
                result["help"] = "";
                result["lotteryMsg"] = $"sign in {SignInWeek} days to draw";
                result["series"] = new JsonArray(Enumerable.Range(0, SignInWeek).Select(day => (JsonNode)new JsonObject
                {
                    ["state"] = day < signIn.days ? 2 : day == signIn.days && !today ? 1 : 0,
                    ["rewards"] = SignInReward(day),
                }).ToArray());
                result["lottery"] = new JsonArray();
                result["addUp"] = new JsonArray();
                return;
            }
            int index = (int?)parameters?["signInIndex"] ?? -1;
            bool claims = (int?)parameters?["signInType"] == 2 && index == signIn.days && index < SignInWeek - 1 && !today;
            result["bigRewards"] = false;
            result["rewards"] = claims ? SignInReward(index) : new JsonArray();
            if (!claims)
                return;
            signIn.days++;
            signIn.last = DateTime.Today;
            player.chip += (index + 1) * SignInDayChips;
            Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
        }

        private static JsonArray SignInReward(int day)
            => new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["count"] = (day + 1) * SignInDayChips, ["desc"] = "chips", ["pic"] = "" });
    }
}

// Plain stand-in for the game server's chip challenge (dizhu "chip_challenge_*"), a part of CardGameServer. Its tiers
// (ChipChallengeTiers) each take players whose chips lie in their range and set a day's winnings to reach; a sign-up
// to a tier the player's chips fit signs the player up (its info then names the tier), one they do not fit is refused
// with its message; a sign-out clears it. The day's winnings count won games (none here), so a reward not reached is
// refused; a tier's rank lists the players signed up to it; the exchange shop lists nothing.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public static readonly (string name, long startChip, long endChip, long target)[] ChipChallengeTiers =
        {
            ("Novice", 0, 50000, 20000), ("Elite", 50000, 500000, 200000), ("Peak", 500000, -1, 2000000),
        };
        public const string ChipChallengeOutOfRange = "Your coins do not fit this tier.";

        /// <summary>The tier each player signed up to, by user id.</summary>
        private readonly Dictionary<int, int> chipChallengeSignUps = new Dictionary<int, int>();

        private static bool IsChipChallengeRequest(string cmd, string action) => cmd == "dizhu" && action.StartsWith("chip_challenge_");

        private static bool ChipChallengeFits(int tier, long chips)
            => tier >= 0 && tier < ChipChallengeTiers.Length && chips >= ChipChallengeTiers[tier].startChip && (ChipChallengeTiers[tier].endChip == -1 || chips < ChipChallengeTiers[tier].endChip);

        private static JsonObject ChipChallengeCoins(long count) => new JsonObject { ["itemId"] = "user:chip", ["count"] = count, ["desc"] = count + " coins", ["pic"] = "", ["tip"] = "" };

        private void AnswerChipChallenge(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            int signed;
            lock (chipChallengeSignUps)
                if (!chipChallengeSignUps.TryGetValue(userId, out signed)) signed = -1;
            result["errCode"] = 0;
            result["errMsg"] = "";
            switch (action)
            {
                case "chip_challenge_info":
                    int tier = signed >= 0 ? signed : Enumerable.Range(0, ChipChallengeTiers.Length).FirstOrDefault(t => ChipChallengeFits(t, player.chip));
                    result["signState"] = signed >= 0 ? 1 : 0;
                    result["matchIndex"] = tier;
                    result["rank"] = 0;
                    result["dailyWinChip"] = 0;
                    result["targetWinCount"] = 0;
                    result["dayLeftSeconds"] = 12 * 3600;
                    result["timeStr"] = "10:00-22:00";
                    result["title"] = "Chip challenge";
                    result["rulePic"] = "";
                    result["ruleDesc"] = "";
                    result["exItemCount"] = 0;
                    result["targetWinState"] = 0;
                    result["targetWinCountRewards"] = new JsonArray(new[] { 1, 3, 5 }.Select(c => (JsonNode)new JsonObject { ["count"] = c, ["state"] = 0, ["rewards"] = new JsonArray(ChipChallengeCoins(1000 * c)) }).ToArray());
                    result["challengeMatches"] = new JsonArray(ChipChallengeTiers.Select(t => (JsonNode)new JsonObject
                    {
                        ["name"] = t.name, ["startChip"] = t.startChip, ["endChip"] = t.endChip, ["playMode"] = "123", ["targetWinChip"] = t.target,
                        ["targetRewards"] = new JsonArray(ChipChallengeCoins(t.target / 10)),
                    }).ToArray());
                    break;
                case "chip_challenge_signup":
                    int wanted = (int?)parameters?["matchIndex"] ?? -1;
                    bool fits = signed < 0 && ChipChallengeFits(wanted, player.chip);
                    if (fits)
                        lock (chipChallengeSignUps) chipChallengeSignUps[userId] = wanted;
                    result["matchIndex"] = wanted;
                    result["errCode"] = fits ? 0 : 1;
                    result["errMsg"] = fits ? "" : ChipChallengeOutOfRange;
                    break;
                case "chip_challenge_signout":
                    lock (chipChallengeSignUps) chipChallengeSignUps.Remove(userId);
                    result["errMsg"] = "Signed out.";
                    break;
                case "chip_challenge_get_reward":
                case "chip_challenge_target_rewards":
                    // No winnings are counted here: no reward is reached.
                    result["errCode"] = 1;
                    result["errMsg"] = "The day's target is not reached.";
                    result["rewards"] = new JsonArray();
                    result["targetRewards"] = new JsonArray();
                    break;
                case "chip_challenge_ranklist":
                    // A tier's rank: the players signed up to it, none with winnings counted, in sign-up order.
                    int index = (int?)parameters?["matchIndex"] ?? 0;
                    int[] signedUp;
                    lock (chipChallengeSignUps) signedUp = chipChallengeSignUps.Where(s => s.Value == index).Select(s => s.Key).ToArray();
                    result["page"] = (int?)parameters?["page"] ?? 1;
                    result["totalPage"] = 1;
                    result["perPageCount"] = 20;
                    result["matchIndex"] = index;
                    result["rank"] = System.Array.IndexOf(signedUp, userId) + 1;
                    result["rankShow"] = signed == index ? 1 : 0;
                    result["roomName"] = index >= 0 && index < ChipChallengeTiers.Length ? ChipChallengeTiers[index].name : "";
                    result["winChip"] = 0;
                    result["rewards"] = new JsonArray();
                    result["rankList"] = new JsonArray(signedUp.Select((id, i) => (JsonNode)new JsonObject
                    {
                        ["rank"] = i + 1, ["userId"] = id, ["name"] = "player" + id, ["winChip"] = 0, ["avatar"] = "", ["roomName"] = result["roomName"].DeepClone(),
                        ["rewards"] = new JsonArray(),
                    }).ToArray());
                    break;
                case "chip_challenge_store_list":
                    result["items"] = new JsonArray();
                    break;
            }
        }
    }
}

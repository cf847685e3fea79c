// Plain stand-in for the game server's marbles (dizhu "marbles_info", "marbles_draw"), a part of CardGameServer. Its
// nine holes hold MarblesHoles coins; each player holds MarblesBalls colourful marbles at the start (more bought through
// billing, which answers unpaid). A fire from a launcher uses one marble for a hole at random, whose coins are paid at
// once; one with no marble left is refused. Its hits, turntable, pass and rank ("marbles_hit_block", "marbles_turn",
// "marbles_battle_rws_info", "marbles_rank_info") are not answered.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int MarblesBalls = 1;
        public static readonly long[] MarblesHoles = { 100, 200, 500, 1000, 5000, 1000, 500, 200, 100 };

        private readonly Dictionary<int, int> marbles = new Dictionary<int, int>();

        private static bool IsMarblesRequest(string cmd, string action) => cmd == "dizhu" && (action == "marbles_info" || action == "marbles_draw");

        private void AnswerMarbles(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            result["battleState"] = -1;
            lock (marbles)
            {
                if (!marbles.TryGetValue(userId, out int balls))
                    marbles[userId] = balls = MarblesBalls;
                if (action == "marbles_info")
                {
                    result["status"] = 1;
                    result["remainTimes"] = 7 * 24 * 3600;
                    result["probInfoH"] = new JsonObject { ["id"] = "marbles", ["name"] = "", ["price"] = "6", ["buy_type"] = "", ["items"] = new JsonArray() };
                    result["turn_reward_list"] = new JsonArray();
                    result["turn"] = 0;
                    result["turn_rewards"] = new JsonArray();
                    result["pay"] = new JsonObject(new[] { "left", "right", "mid" }.Select(side => KeyValuePair.Create(side,
                        (JsonNode)new JsonObject { ["rewards"] = new JsonArray(), ["max_p"] = 1, ["process"] = 0 })));
                    result["pHoleData"] = new JsonArray(MarblesHoles.Select(coins => (JsonNode)coins).ToArray());
                }
                else
                {
                    int launcher = (int?)parameters?["drawIndex"] ?? 0;
                    var rewards = new JsonArray();
                    string drawRet = "";
                    if (balls > 0 && launcher >= 1 && launcher <= 5)
                    {
                        int hole;
                        lock (turnplateRandom)
                            hole = turnplateRandom.Next(MarblesHoles.Length);
                        marbles[userId] = --balls;
                        player.chip += MarblesHoles[hole];
                        Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                        rewards.Add(Reward("user:chip", MarblesHoles[hole]));
                        drawRet = launcher + ":" + (hole + 1);
                    }
                    result["rewards"] = rewards;
                    result["drawRet"] = drawRet;
                    result["ballCount"] = rewards.Count;
                }
                result["colorfulBallCount"] = balls;
            }
        }
    }
}

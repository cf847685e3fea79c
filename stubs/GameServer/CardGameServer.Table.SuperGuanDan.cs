// The card-game server stand-in's super guandan table (not rebuilt): the team table's hand (CardGameServer.Table.GuanDan.cs),
// its lock messages named for the mode (super_guandan_lock_cards, super_guandan_unlock_cards, super_guandan_lock_cards_info).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>Answers a request at the super guandan table as the team table does, under the mode's lock names; false when it is not one.</summary>
        private bool AnswerSuperTeamTable(string cmd, string action, JsonNode parameters, int userId, Player player, List<JsonObject> replies)
        {
            string playMode = cmd == "quick_start" ? PlayModeOf((int?)parameters?["roomId"] ?? 0) : player.table?.playMode;
            if (playMode != "super_guandan") return false;
            int from = replies.Count;
            if (!AnswerTeamTable(cmd, action?.Replace("super_guandan_", "guandan_"), parameters, userId, player, replies)) return false;
            foreach (JsonObject reply in replies.Skip(from))
            {
                JsonNode result = reply["result"];
                if ((string)result?["action"] == "guandan_lock_cards_info") result["action"] = "super_guandan_lock_cards_info";
                // The table takes the player's locks and unlocked cards from where it sits down: none yet.
                if ((string)reply["cmd"] == "table_info")
                {
                    result["lockCardsGroups"] = new JsonArray();
                    result["unlockCards"] = new JsonArray();
                }
            }
            return true;
        }
    }
}

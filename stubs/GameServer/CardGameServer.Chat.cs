// Plain stand-in for the game server's table chat (table "chat_box", "chat"), a part of CardGameServer. The chat box
// lists the server's phrases (ChatPhrases: the normal ones free, the privilege ones locked, as the player has no
// privilege here) and its emoji; a chat sent at a table is answered with table_chat from the sender's seat, with the
// text of the phrase its message names (none for a phrase the server does not have or the player has not unlocked).
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The phrases of the chat box: id, its tab (chatType) and text.</summary>
        public static readonly (string id, string chatType, string text)[] ChatPhrases =
        {
            ("normal_1", "normal", "Hurry up, please"), ("normal_2", "normal", "Well played"), ("vip1_1", "vip", "Nice one, partner"),
        };

        private static bool IsChatRequest(string cmd, string action) => cmd == "table" && (action == "chat_box" || action == "chat");

        /// <summary>Fills the reply to a chat request and gives the reply's cmd.</summary>
        private static string AnswerChat(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            if (action == "chat_box")
            {
                result["chatBoxData"] = new JsonObject
                {
                    ["voice"] = ChatSection(ChatPhrases.Select(p => new JsonObject
                    {
                        ["id"] = p.id, ["chatType"] = p.chatType, ["text"] = p.text, ["unlock"] = p.chatType == "normal", ["desc"] = "", ["kindId"] = 0,
                    }).ToArray(), "normal", "vip"),
                    ["emoji"] = ChatSection(new[] { new JsonObject { ["id"] = "zan", ["chatType"] = "normal", ["text"] = "", ["unlock"] = true, ["desc"] = "", ["kindId"] = 0 } }, "normal"),
                };
                return "table";
            }
            string msg = (string)parameters?["msg"] ?? "";
            var phrase = ChatPhrases.FirstOrDefault(p => p.id == msg.Split(':')[0] && p.chatType == "normal");
            result.Remove("action");
            result["userId"] = userId;
            result["seatId"] = player.table == null ? 0 : 1;
            result["msg"] = msg;
            result["text"] = phrase.text ?? "";
            foreach (string key in new[] { "voiceIdx", "kindId", "ignoreGender", "voiceId" })
                result[key] = parameters?[key]?.DeepClone();
            return "table_chat";
        }

        /// <summary>A chat box section: its entries and the tabs "all" and those named.</summary>
        private static JsonObject ChatSection(JsonObject[] list, params string[] tabs) => new JsonObject
        {
            ["show"] = new JsonObject { ["normal"] = true },
            ["list"] = new JsonArray(list),
            ["tabList"] = new JsonArray(new[] { "all" }.Concat(tabs).Select(tab => (JsonNode)new JsonObject
            {
                ["chatType"] = tab, ["tabName"] = tab, ["desc"] = "", ["expire"] = 0, ["tips"] = "", ["lockTips"] = "",
            }).ToArray()),
        };
    }
}

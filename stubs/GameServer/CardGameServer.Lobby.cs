// The card-game server stand-in's lobby (not rebuilt): the login reply with the lobby layout and one room per play
// mode whose table is in the client, the entries of the features beside them (FeatureEntries) with the matches'
// sessions, the replies the login and the lobby's opening ask for (the player's record,
// empty lists where the server has nothing; a streamer's login names its streamer's code), and the way to a room (get_room_layout, entry_ticket_animation).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>
        /// The play modes whose tables the client holds and that have a lobby entry, in the order their sessions stand in
        /// the client's RoomMgr (xueliubabao_duobao is xueliubabao's variant, entered from its rooms); each has one room,
        /// numbered from 601 in this order.
        /// </summary>
        public static readonly string[] PlayModes =
        {
            "123", "bomb", "pdk", "erdou", "xueliubabao", "xueliubabao_mirror", "xueliubabao_zhulu",
            "BigBang", "combo_bomb", "gandengyan", "zhahongyan", "combo_bomb_laizi", "guandan", "super_guandan",
            "bomb_shuangdizhu", "combo_bomb_joker", "qiwangwuersan", "bdk", "chip_bdk", "xueliubabao_baihua",
            "tiandi_laizi", "normal4", "fkzd", "dragon_king",
            "bxp_guandan", "dark_cards",
        };

        /// <summary>
        /// The lobby's entries of the features beside the play modes, after them in its layout: the matches, the friend
        /// rooms, the endgame puzzles and their match, the arena's levels and the mode list (heji, as the more button).
        /// </summary>
        public static readonly string[] FeatureEntries = { "match", "friend", "canju", "canjuMatch", "xtcg", "heji" };

        /// <summary>The modes with no lobby entry, each a room of another mode's session (its kind its subPlayMode); their rooms are numbered after PlayModes'.</summary>
        public static readonly Dictionary<string, string> RoomVariants = new Dictionary<string, string> { ["xueliubabao_duobao"] = "xueliubabao" };

        /// <summary>The play modes by room, from 601.</summary>
        static readonly string[] Rooms = PlayModes.Concat(RoomVariants.Keys).ToArray();

        /// <summary>The room of a play mode.</summary>
        public static int RoomOf(string playMode) => 601 + System.Array.IndexOf(Rooms, playMode);

        /// <summary>The play mode of a room, or null.</summary>
        public static string PlayModeOf(int roomId) =>
            roomId >= 601 && roomId < 601 + Rooms.Length ? Rooms[roomId - 601] : UpperRooms.FirstOrDefault(room => room.Value.id == roomId).Key;

        /// <summary>The players the server knows as streamers, by user id: their login names their streamer's code (anchorInfo).</summary>
        public readonly HashSet<int> Streamers = new HashSet<int>();

        /// <summary>The bottom bar's buttons, each with its text.</summary>
        static readonly string[] DownButtons = { "chipStore", "decorStore", "bag", "activity", "benefit", "service", "setting", "collect" };

        /// <summary>Fills result for a lobby request; gives the cmd the reply goes back under.</summary>
        private string AnswerLobby(string cmd, string action, JsonNode parameters, int userId, Player player, JsonObject result)
        {
            switch (cmd + "/" + action)
            {
                case "dizhu/login":
                    result["ok"] = 1;
                    result["hall_info"] = HallInfo();
                    result["userTitleInfo"] = new JsonObject { ["title"] = 0, ["medals"] = 0, ["totalMedals"] = 0 };
                    int lastRoom = player.lastRoomId != 0 ? player.lastRoomId : RoomOf("123");
                    result["lastQuickStartInfo"] = new JsonObject { ["roomId"] = lastRoom, ["mixId"] = "" };
                    lock (Streamers)
                        if (Streamers.Contains(userId)) result["anchorInfo"] = new JsonObject { ["exchangeCode"] = "anchor" + userId };
                    break;
                case "hall/info":
                    // hall_info is a push of its own: no action, as the client registers it.
                    result.Remove("action");
                    foreach (var field in HallInfo()) result[field.Key] = field.Value?.DeepClone();
                    result["iconLayout"] = new JsonObject { ["topRight"] = ActivityIcons(), ["left"] = new JsonArray() };
                    var buttons = new JsonArray();
                    foreach (string button in DownButtons)
                        buttons.Add(new JsonObject { ["button"] = button, ["text"] = button, ["showType"] = 0 });
                    result["downButton"] = buttons;
                    return "hall_info";
                case "decoration/oneKindProductInfo":
                    result["decorationInfo"] = new JsonObject
                    {
                        ["tabId"] = parameters?["tabId"]?.DeepClone(), ["items"] = new JsonArray(), ["products"] = Products((int?)parameters?["tabId"] ?? 0),
                    };
                    break;
                case "decoration/all_itemId_new":
                    result["decorations"] = new JsonArray();
                    break;
                case "dizhu/userProfile_userInfo":
                    result["tableUserId"] = parameters?["tableUserId"]?.DeepClone();
                    result["user_info"] = new JsonObject
                    {
                        ["name"] = player.name, ["chip"] = player.chip, ["sex"] = player.sex,
                        ["designation"] = new JsonObject { ["id"] = 0 },
                        ["titleInfo"] = new JsonObject { ["title"] = 0, ["medals"] = 0, ["totalMedals"] = 0 },
                        ["avatarFrame"] = new JsonArray(), ["avatarPendant"] = new JsonArray(),
                    };
                    break;
                case "dizhu/get_custom_avatars":
                    // The avatars the player uploaded: none; the choice offers the upload and the server's avatars.
                    result["switchOn"] = 1;
                    result["verifyState"] = 0;
                    result["wearIndex"] = -1;
                    result["avatarUrlList"] = new JsonArray();
                    break;
                case "dizhu/sfr2_info":
                    result["rewardInfo"] = new JsonArray();
                    result["bannerInfo"] = new JsonArray();
                    break;
                case "hall/integration_info":
                    result["integration"] = new JsonObject();
                    break;
                case "dizhu/userProfile_settings":
                    result["user_switch"] = new JsonObject();
                    break;
                case "dizhu/login_popwnd":
                case "dizhu/ddz_subHall_popwnd":
                    result["popwndList"] = new JsonArray();
                    break;
                case "bag/query_count":
                    result["queryInfo"] = new JsonArray();
                    break;
                case "bag/update":
                    result["normal_list"] = new JsonArray();
                    break;
                case "dizhu/getTableBuyItemsInfo":
                    // The table items the player holds: none; the card counter is offered for chips.
                    result["tableBuyItemsInfo"] = new JsonObject
                    {
                        ["showBaseCard"] = new JsonObject { ["count"] = 0 }, ["superJiabei"] = new JsonObject { ["count"] = 0 },
                        ["cardMarker"] = new JsonObject
                        {
                            ["count"] = 0, ["productInfo"] = new JsonObject
                            {
                                ["id"] = "cardMarker", ["name"] = "cardMarker", ["pic"] = "", ["price"] = "1000", ["desc"] = "", ["buy_type"] = "chip",
                                ["cost"] = new JsonObject { ["itemId"] = "user:chip", ["count"] = 1000 },
                            },
                        },
                        ["refundCard"] = new JsonObject { ["count"] = 0 },
                    };
                    break;
                case "dizhu/get_room_layout":
                    string playMode = (string)parameters?["playMode"] ?? "123";
                    result["roomName"] = playMode;
                    result["highlightTabIndex"] = 0;
                    result["tabInfo"] = new JsonArray(HallTabs(playMode).Select(mode => (JsonNode)new JsonObject
                    {
                        ["tabType"] = 1, ["tabName"] = mode, ["playMode"] = mode, ["highlightRoomIndex"] = 0,
                        // The hall's buttons of the tab's features: the card-type collection, the play-mode challenge (the
                        // classic's), the dark-cards master and game manual (the dark cards').
                        ["fanCollect"] = CardTypeCollections.ContainsKey(CollectionOf(mode)) ? CollectionOf(mode) : "",
                        ["playModeChallenge"] = mode == "123" ? "play_mode_challenge" : "",
                        ["darkCardsKing"] = mode == "dark_cards" ? "dark_cards_king" : "", ["gameManual"] = mode == "dark_cards" ? "gameManual" : "",
                        ["roomList"] = new JsonArray(new[] { mode }.Concat(RoomVariants.Where(v => v.Value == mode).Select(v => v.Key)).Select(room => (JsonNode)new JsonObject
                        {
                            ["roomId"] = RoomOf(room), ["mixId"] = "", ["name"] = room, ["playerCount"] = 3, ["downTip"] = new JsonArray(),
                        }).ToArray()),
                    }).ToArray());
                    break;
                case "dizhu/entry_ticket_animation":
                    JsonNode quickStart = parameters?["quickStartParams"];
                    result["showAnimation"] = false;
                    result["roomId"] = quickStart?["roomId"]?.DeepClone();
                    result["quickStartParams"] = quickStart?.DeepClone();
                    break;
            }
            return cmd;
        }

        /// <summary>The lobby's info: the layout (two play modes a row) and the sessions, one room each.</summary>
        private JsonObject HallInfo()
        {
            var layout = new JsonArray();
            var sessions = new JsonArray();
            JsonArray row = null;
            foreach (string entry in PlayModes.Concat(FeatureEntries))
            {
                if (row == null || row.Count == 2) layout.Add(row = new JsonArray());
                row.Add(new JsonObject { ["playMode"] = entry, ["showType"] = 1 });
            }
            foreach (string playMode in PlayModes)
            {
                sessions.Add(new JsonObject
                {
                    ["session"] = playMode, ["playMode"] = playMode,
                    ["rooms"] = new JsonArray(new JsonObject
                    {
                        ["id"] = RoomOf(playMode), ["name"] = playMode, ["mixId"] = "", ["minCoin"] = 0, ["maxCoin"] = 0,
                        ["roomFee"] = 0, ["basemulti"] = 1, ["specialRules"] = "",
                    }),
                });
                // A variant's room names its kind, which its table reads (RoomMgr.isMirrorPlayMode and the like).
                if (XueLiuKinds.Contains(playMode)) sessions[sessions.Count - 1]["rooms"][0]["subPlayMode"] = playMode;
                foreach (var variant in RoomVariants.Where(v => v.Value == playMode))
                    sessions[sessions.Count - 1]["rooms"].AsArray().Add(new JsonObject
                    {
                        ["id"] = RoomOf(variant.Key), ["name"] = variant.Key, ["mixId"] = "", ["minCoin"] = 0, ["maxCoin"] = 0,
                        ["roomFee"] = 0, ["basemulti"] = 1, ["specialRules"] = "", ["subPlayMode"] = variant.Key,
                    });
                RoomBounds(playMode, sessions[sessions.Count - 1]["rooms"].AsArray());
            }
            // The matches' sessions, a room each: the arena's, the endgame match's and the fans match's (a score table).
            foreach (var (session, room) in new[] { ("match", ArenaRoom), ("end_game_match", EndgameMatchRoom), (FansMatchMode, FansMatchRoom) })
                sessions.Add(new JsonObject
                {
                    ["session"] = session, ["playMode"] = session,
                    ["rooms"] = new JsonArray(new JsonObject { ["id"] = room, ["name"] = session, ["mixId"] = "", ["is_score_table"] = session == FansMatchMode ? 1 : 0 }),
                });
            // The match session holds the invitational's room beside the arena's (CardGameServer.Invitational.cs).
            sessions.First(s => (string)s["session"] == "match")["rooms"].AsArray().Add(new JsonObject { ["id"] = InvitationalRoom, ["name"] = InvitationalTitle, ["mixId"] = "" });
            // The new fans match's session: its room, a score table, entered from its match (CardGameServer.FansMatch310.cs).
            sessions.Add(new JsonObject
            {
                ["session"] = FansMatch310Mode, ["playMode"] = FansMatch310Mode,
                ["rooms"] = new JsonArray(new JsonObject { ["id"] = FansMatch310Room, ["name"] = FansMatch310Title, ["mixId"] = "", ["is_score_table"] = 1 }),
            });
            foreach (string entry in LobbyEntries)
            {
                if (row.Count == 2) layout.Add(row = new JsonArray());
                row.Add(new JsonObject { ["playMode"] = entry, ["showType"] = 1 });
            }
            // A row holds two cells (UILobbyView.LoadLobbyEnterBtn): a last one alone leaves its second empty (no prefab).
            if (row.Count == 1) row.Add(new JsonObject { ["playMode"] = "", ["showType"] = 1 });
            // The mode list (heji, the more button): the lobby's other entries, keyed from 1, each on the first background
            // (bgType, whose font material the list caches by it).
            var modeList = new JsonObject();
            foreach (string entry in PlayModes.Concat(FeatureEntries).Where(entry => entry != "heji"))
                modeList[(modeList.Count + 1).ToString()] = new JsonObject { ["playMode"] = entry, ["showType"] = 1, ["name"] = entry, ["bgType"] = "1" };
            return new JsonObject
            {
                // The profile's avatar button is on (newHeadSwitch).
                ["switchConf"] = new JsonObject { ["newHeadSwitch"] = 1 }, ["payFailedConf"] = new JsonObject(), ["gamePlayCountCtrl"] = new JsonObject(),
                ["hallLayoutAll"] = new JsonObject { ["hasMoreButton"] = 1, ["layout"] = layout }, ["sessions"] = sessions, ["subHallLayout"] = modeList,
            };
        }
    }
}

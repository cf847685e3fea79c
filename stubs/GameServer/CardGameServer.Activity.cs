// Plain stand-in for the game server's seasonal events (dizhu "check_icon_lock", "activityCollection*", "acSignIn*"),
// a part of CardGameServer. The lobby shows the activity icons LobbyIcons (its hall info's icon layout), each open to
// check_icon_lock; any other icon is locked. The server runs one period of the events' collection at a time, its
// setting ActivityPeriod (20240315 unless set; the host's DDZ_ACTIVITY_PERIOD), with the events PeriodEvents lists for
// it, all shown: 20240315 has ActivityEvents, 20240715 the feed-the-monkey house (CardGameServer.FeedMonkey.cs), whose
// lobby icon bjrsg the layout offers, open, while that period runs. Its puzzle sign-in has PuzzlePieces pieces in a
// row (each the neighbour of the next), a piece of PuzzlePieceCoins coins a day (the rewards for ten pieces and for
// the whole puzzle are shown, no privilege adds to them): each player's record holds the pieces taken and whether
// today's is taken. Today's piece is given once, on a piece that is open (the first, or a neighbour of one taken);
// another claim the same day is refused with its message.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The period of the events' collection that the server runs.</summary>
        public string ActivityPeriod { get; set; } = "20240315";
        public static readonly string[] ActivityEvents = { "sign_in", "battle_pass", "ba_jie_zhuan_pan", "si_xiang_zhuan_pan", "monopoly" };
        /// <summary>The events each period of the collection lists, by period.</summary>
        public static readonly Dictionary<string, string[]> PeriodEvents = new Dictionary<string, string[]>
        {
            ["20240315"] = ActivityEvents, ["20240715"] = new[] { "feed_monkey" },
        };
        public const int PuzzlePieces = 21, PuzzleSmallRewardTarget = 10;

        /// <summary>The privilege's levels, one a tab of the privilege window (UIPrivilege's sixteen).</summary>
        public const int PrivilegeLevels = 16;
        public const long PuzzlePieceCoins = 2000;
        public const string PuzzleTakenToday = "Today's piece is taken: come back tomorrow.";

        private readonly Dictionary<int, Puzzle> puzzles = new Dictionary<int, Puzzle>();

        private class Puzzle
        {
            public readonly HashSet<int> taken = new HashSet<int>();
            public bool takenToday;
        }

        /// <summary>The activity icons the lobby shows (its icon layout's top right, one icon a cell), all open.</summary>
        public static readonly string[] LobbyIcons = { "doushen", "activityCollection", "firstChargeV2", "gameManual", "blindBox", "infiniteCoin", "douYiDou",
            "mondayGift", "mysteryShopV2", "alipay1fengou", "topOnceMore", "zeroDiamondBundle", "accumulatePay",
            "infiniteSurpriseBundle", "gemWorkshop", "bhdfGift", "goBackBundle", "surveySystem", "activityCarnival",
            "exclusiveSignIn", "yearCollect", "luckyEgg", "signIn", "sxzp", "baJieZP", "anchorCupMatch", "anchorReplay",
            "live", "peakMatch", "friendlyMatch", "jumpToRoom", "sniping", "anchorPk", "defendingAnchor", "pokerUnion",
            "goBackBundleV3", "dailyGacha", "chipChallenge", "newcomerGuideAct", "advancedGuideAct", "excellentGuideAct",
            "hyll", "fansMatch", "playModeChallenge", "luckyHunt", "cumulativeRecharge", "legendWish", "rolePieceInfo",
            "treasure", "marblesGame" };

        /// <summary>The room list the jump icon (jumpToRoom) opens: the classic's, by the client's list index.</summary>
        public const int JumpToRoomList = 1;

        /// <summary>The icons the lobby shows: LobbyIcons, and the feed-the-monkey house's while the period running has it.</summary>
        private string[] OfferedIcons() => PeriodEvents[ActivityPeriod].Contains("feed_monkey") ? LobbyIcons.Append("bjrsg").ToArray() : LobbyIcons;

        private JsonArray ActivityIcons() => new JsonArray(OfferedIcons().Select(icon => (JsonNode)new JsonObject
        {
            ["showType"] = 1, ["iconList"] = new JsonArray(new JsonObject { ["icon"] = icon, ["sessionIndex"] = icon == "jumpToRoom" ? JumpToRoomList : 0 }),
        }).ToArray());

        private static bool IsActivityRequest(string cmd, string action)
            => cmd == "dizhu" && (action == "check_icon_lock" || action == "activityCollectionInfo" || action.StartsWith("acSignIn"));

        private static JsonObject Reward(string itemId, long count) => new JsonObject { ["itemId"] = itemId, ["count"] = count, ["desc"] = "", ["pic"] = "" };

        private static JsonArray PieceReward() => new JsonArray(Reward("user:chip", PuzzlePieceCoins));

        private void AnswerActivity(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            Puzzle puzzle;
            lock (puzzles)
                if (!puzzles.TryGetValue(userId, out puzzle))
                    puzzles[userId] = puzzle = new Puzzle();
            result["isOk"] = true;
            result["periodId"] = ActivityPeriod;
            switch (action)
            {
                case "check_icon_lock":
                    string icon = (string)parameters?["icon"] ?? "";
                    result["icon"] = icon;
                    result["isLocked"] = OfferedIcons().Contains(icon) ? 0 : 1;
                    result["tips"] = "";
                    break;
                case "activityCollectionInfo":
                    result["battlePassExp"] = 0;
                    result["startTime"] = "";
                    result["endTime"] = "";
                    string[] events = PeriodEvents[ActivityPeriod];
                    result["activeActivities"] = new JsonArray(events.Select(e => (JsonNode)e).ToArray());
                    result["showState"] = new JsonArray(events.Select(e => (JsonNode)1).ToArray());
                    result["redPointState"] = new JsonArray(events.Select(e => (JsonNode)0).ToArray());
                    break;
                case "acSignInInfo":
                    result["todayCanReceive"] = !puzzle.takenToday;
                    result["tomorrowCountdown"] = 0;
                    result["bigRewardState"] = 0;
                    result["smallRewardState"] = 0;
                    result["bigReward"] = new JsonArray(Reward("user:chip", 50000), Reward("item:1311", 10));
                    result["smallReward"] = new JsonArray(Reward("user:chip", 10000));
                    result["smallRewardTarget"] = PuzzleSmallRewardTarget;
                    result["leftTime"] = 7 * 24 * 3600;
                    result["vipRewardK"] = new JsonArray(Enumerable.Range(0, PrivilegeLevels).Select(l => (JsonNode)0).ToArray());
                    result["canPayToUnlockAll"] = false;
                    result["pieces"] = new JsonArray(Enumerable.Range(0, PuzzlePieces).Select(id => (JsonNode)new JsonObject
                    {
                        ["id"] = id, ["rewards"] = PieceReward(), ["isTurnTable"] = false, ["turnTableAvailable"] = false,
                        ["neighbors"] = new JsonArray(new[] { id - 1, id + 1 }.Where(n => n >= 0 && n < PuzzlePieces).Select(n => (JsonNode)n).ToArray()),
                        ["state"] = puzzle.taken.Contains(id) ? 2 : id == 0 || puzzle.taken.Contains(id - 1) || puzzle.taken.Contains(id + 1) ? 1 : 0,
                    }).ToArray());
                    break;
                case "acSignInPieceReward":
                    int piece = (int?)parameters?["pieceId"] ?? -1;
                    bool open = piece == 0 || puzzle.taken.Contains(piece - 1) || puzzle.taken.Contains(piece + 1);
                    bool given = !puzzle.takenToday && piece >= 0 && piece < PuzzlePieces && open && puzzle.taken.Add(piece);
                    if (given)
                    {
                        puzzle.takenToday = true;
                        player.chip += PuzzlePieceCoins;
                    }
                    result["isOk"] = given;
                    result["errMsg"] = given ? "" : puzzle.takenToday ? PuzzleTakenToday : "This piece is not open.";
                    result["pieceId"] = piece;
                    result["rewards"] = given ? PieceReward() : new JsonArray();
                    result["isTurnTable"] = false;
                    result["unlockWindowCanPoppedUp"] = false;
                    break;
            }
        }
    }
}

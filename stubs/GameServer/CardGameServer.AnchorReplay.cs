// Plain stand-in for the game server's streamers' game records (dizhu "anchor_replay_main_list",
// "anchor_replay_round_list", "anchor_replay_follow", "anchor_replay_play"), a part of CardGameServer. The records list
// the streamers (LiveStreamers) with how many recorded hands each has and how many the player has watched; a streamer's
// page lists its recorded hands (AnchorRecords: the record's name at the recorded tables' store, DDZ_REPLAY_URL, its
// room and the streamer's win), each marked watched once the player has played it back (anchor_replay_play); a
// follow is kept per player.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The streamers' recorded hands: the streamer, the record's name, its room's mode, the streamer's win, when.</summary>
        public static readonly (int anchorUid, string record, string playMode, long winChips, long createTime)[] AnchorRecords =
        {
            (FansMatchAnchor, "table_6100001.json", "gandengyan", 80, 1700000000),
        };

        private readonly HashSet<(int userId, long createTime)> recordsWatched = new HashSet<(int, long)>();
        private readonly HashSet<(int userId, int anchorUid)> anchorsFollowed = new HashSet<(int, int)>();

        private static bool IsAnchorReplayRequest(string cmd, string action) => cmd == "dizhu" && action.StartsWith("anchor_replay_");

        private void AnswerAnchorReplay(string action, JsonNode parameters, JsonObject result, int userId)
        {
            int anchorUid = (int?)parameters?["anchorUid"] ?? 0;
            bool Watched(long createTime) { lock (recordsWatched) return recordsWatched.Contains((userId, createTime)); }
            switch (action)
            {
                case "anchor_replay_main_list":
                    result["anchorList"] = new JsonArray(LiveStreamers.Select(s =>
                    {
                        var records = AnchorRecords.Where(r => r.anchorUid == s.userId).ToList();
                        bool followed;
                        lock (anchorsFollowed) followed = anchorsFollowed.Contains((userId, s.userId));
                        return (JsonNode)new JsonObject
                        {
                            ["anchorUid"] = s.userId, ["avatar"] = "", ["nickname"] = "anchor" + s.userId, ["follow"] = followed,
                            ["redPoint"] = records.Any(r => !Watched(r.createTime)), ["N"] = records.Count, ["N1"] = records.Count(r => Watched(r.createTime)),
                        };
                    }).ToArray());
                    break;
                case "anchor_replay_round_list":
                    result["anchorUid"] = anchorUid;
                    result["roundList"] = new JsonArray(AnchorRecords.Where(r => r.anchorUid == anchorUid).Select(r => (JsonNode)new JsonObject
                    {
                        ["roomId"] = RoomOf(r.playMode), ["winChips"] = r.winChips, ["createTime"] = r.createTime,
                        ["url"] = Environment.GetEnvironmentVariable("DDZ_REPLAY_URL") + r.record, ["hasWatched"] = Watched(r.createTime),
                        ["playModeName"] = r.playMode, ["roomLevelName"] = r.playMode,
                    }).ToArray());
                    break;
                case "anchor_replay_follow":
                    lock (anchorsFollowed)
                        if ((bool?)parameters?["follow"] ?? false) anchorsFollowed.Add((userId, anchorUid));
                        else anchorsFollowed.Remove((userId, anchorUid));
                    break;
                case "anchor_replay_play":
                    lock (recordsWatched) recordsWatched.Add((userId, (long?)parameters?["createTime"] ?? 0));
                    break;
            }
        }
    }
}

/*
 * Wraps one anchor's replay round list, where each round gives the room id, chips won as a long,
 * creation time, a url, a watched flag and display names for play mode and room level.
 */
using DDZ;
using System.Collections.Generic;

    public class AnchorReplayRoundListPackage : BaseNetReadPackage
    {
        public AnchorReplayRoundList result { get; set; }
    }

    public class AnchorReplayRoundList
    {
        public int anchorUid { get; set; }
        public List<AnchorReplayRoundInfo> roundList { get; set; }
    }

    public class AnchorReplayRoundInfo
    {
        public int roomId { get; set; }
        public long winChips { get; set; }
        public long createTime { get; set; }
        public string url { get; set; }
        public bool hasWatched { get; set; }
        public string playModeName { get; set; }
        public string roomLevelName { get; set; }
    }

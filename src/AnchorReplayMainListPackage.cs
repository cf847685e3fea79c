/*
 * Wraps the list of anchors offered for replay, each with uid, avatar, nickname, a follow flag, a
 * red-point flag and the integers N and N1, as plain data with no logic.
 */
using DDZ;
using System.Collections.Generic;

    public class AnchorReplayMainListPackage : BaseNetReadPackage
    {
        public AnchorReplayMainList result { get; set; }
    }

    public class AnchorReplayMainList
    {
        public List<AnchorReplayInfo> anchorList { get; set; }
    }

    public class AnchorReplayInfo
    {
        public int anchorUid { get; set; }
        public string avatar { get; set; }
        public string nickname { get; set; }
        public bool follow { get; set; }
        public bool redPoint { get; set; }

        public int N { get; set; } //N 为正整数时代表收集了N条回访
        public int N1 { get; set; } //N1代表收集了满老虎机的局数N1/18-毫无波澜-波澜不惊
    }

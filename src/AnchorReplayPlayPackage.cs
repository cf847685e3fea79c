/*
 * Wraps a replay-play reply holding the anchor uid and a long creation time.
 */
using DDZ;
    public class AnchorReplayPlayPackage : BaseNetReadPackage
    {
        public AnchorReplayPlay result { get; set; }
    }

    public class AnchorReplayPlay
    {
        public int anchorUid { get; set; }
        public long createTime { get; set; }
    }

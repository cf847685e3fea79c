/*
 * Wraps a follow-state reply that pairs an anchor uid with a follow flag.
 */
using DDZ;
    public class AnchorReplayFollowPackage : BaseNetReadPackage
    {
        public AnchorReplayFollow result { get; set; }
    }

    public class AnchorReplayFollow
    {
        public int anchorUid { get; set; }
        public bool follow { get; set; } //是否关注
    }

/*
 * Request bodies for anchor replays: a bare main-list request, a follow toggle, an anchor's round
 * list, and playback chosen by anchorUid plus createTime.
 */
namespace DDZ
{
    public class AnchorReplayMainListSendVo : BaseSendActionVo
    {
    }

    public class AnchorReplayFollowSendVo : BaseSendActionVo
    {
        public int anchorUid { set; get; }

        public bool follow { get; set; }
    }

    public class AnchorReplayRoundListSendVo : BaseSendActionVo
    {
        public int anchorUid { set; get; }
    }

    public class AnchorReplayPlaySendVo : BaseSendActionVo
    {
        public int anchorUid { set; get; }
        public long createTime { set; get; }
    }
}

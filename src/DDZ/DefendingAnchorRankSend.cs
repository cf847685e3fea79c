/*
 * Rank request with a room, an anchor and a DefendingAnchorRankType tab value.
 */
using DDZ.UI;

namespace DDZ
{
    public class DefendingAnchorRankSend : BaseSendActionVo
    {
        public int anchorId;
        public int roomId;
        public DefendingAnchorRankType tabId;
    }
}

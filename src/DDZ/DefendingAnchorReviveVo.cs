/*
 * Revive request that names the room, anchor, reviveId and groupIndex as public ints.
 */
using Newtonsoft.Json;

namespace DDZ
{
    public class DefendingAnchorReviveVo : BaseSendActionVo
    {
        public int roomId;
        public int reviveId;
        public int anchorId;
        public int groupIndex;
    }
}

/*
 * Pick request that carries a defenderIdList for one room and anchor.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class DefendingAnchorPickVo : BaseSendActionVo
    {
        public int roomId;
        public int anchorId;
        public List<int> defenderIdList;
    }
}

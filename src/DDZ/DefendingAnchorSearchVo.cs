/*
 * Search request with a room, an anchor, an int searchType and a name string.
 */
using DDZ.UI;

namespace DDZ
{
    public class DefendingAnchorSearchVo : BaseSendActionVo
    {
        public int roomId;
        public int anchorId;
        public int searchType;
        public string name;
    }
}

/*
 * Select-or-not request that names one defenderId and its groupIndex in a room.
 */
namespace DDZ
{
    public class DefendingAnchorSelectOrNotVo : BaseSendActionVo
    {
        public int roomId;
        public int anchorId;
        public int defenderId;

        public int groupIndex;
    }
}

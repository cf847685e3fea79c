/*
 * Request whose only addition to the base fields is roomId.
 */
namespace DDZ
{
    public class DefendingAnchorSheNiuVo : BaseSendActionVo
    {
        public int roomId;
    }
}

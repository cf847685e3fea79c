/*
 * Village personal request that sends the inherited id plus an otherUserId.
 */
namespace DDZ
{
    public class GetVillagePersonalSendVo : GetVillageDataBaseSendVo
    {
        public int otherUserId { get; set; }
    }
}

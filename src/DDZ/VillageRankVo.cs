/*
 * Inherits SelectVillageSendVo unchanged, so it carries its id and type fields.
 */
namespace DDZ
{
    public class VillageRankVo : SelectVillageSendVo
    {
    }
}

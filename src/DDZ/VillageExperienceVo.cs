/*
 * Adds nothing, so it sends only the inherited village id and base fields.
 */
namespace DDZ
{
    public class VillageExperienceVo : GetVillageDataBaseSendVo
    {
        
    }
}

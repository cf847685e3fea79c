/*
 * Adds an int type and redeclares id, which hides the inherited id.
 */
namespace DDZ
{
    public class SelectVillageSendVo : GetVillageDataBaseSendVo
    {
        public int id { get; set; }
        public int type { get; set; }
    }
}

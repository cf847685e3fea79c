/*
 * Village request base that holds an int id; other village requests extend it.
 */
namespace DDZ
{
    public class GetVillageDataBaseSendVo :BaseSendActionVo
    {
        public int id { get; set; }
    }
}

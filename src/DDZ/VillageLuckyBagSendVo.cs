/*
 * Three request types: a lucky-bag list by listType and anchor, a single bag by bagId and typeId,
 * and an honor rank by rankType.
 */
namespace DDZ
{
    public class VillageLuckyBagListSendVo : BaseSendActionVo
    {
        public int listType { set; get; }
        public int anchorId { set; get; }
    }

    public class VillageLuckyBagSendVo : BaseSendActionVo
    {
        public string bagId { set; get; }
        public string typeId { set; get; }
        public int anchorId { set; get; }
    }

    public class VillageHonorVo : BaseSendActionVo
    {
        public int anchorId { get; set; }

        public string rankType { get; set; }
    }
}

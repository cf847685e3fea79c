/*
 * Defines four request bodies for a box-based feature: three name a box by boxName, two add an int
 * index, and one holds only an isEnterWind flag.
 */
namespace DDZ
{
    public class LuckyHuntBoxActionVo : BaseSendActionVo
    {
        public string boxName { get; set; }
        public int boxIndex { get; set; }
    }

    public class LuckyHuntGiftActionVo : BaseSendActionVo
    {
        public string boxName { get; set; }
    }

    public class LuckyHuntOptionalRewardActionVo : BaseSendActionVo
    {
        public string boxName { get; set; }
        public int index { get; set; }
    }

    /** 幸运猎手信息 */
    public class LuckyHuntInfoActionVo : BaseSendActionVo
    {
        public int isEnterWind { get; set; }
    }
}

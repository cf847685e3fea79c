/*
 * Defines request bodies for a map-based feature. Most carry a string mapType that selects the
 * map. The dice request adds a dice type, a use count and a point value. ZNDFWTSmallTargetActionVo
 * is the exception, naming a room and a mixId instead of a map.
 */
namespace DDZ
{
    /**
     * 地宫寻宝图片信息
     */
    public class ZNDFWMapInfoActionVo : BaseSendActionVo
    {
        /** 图片类型 */
        public string mapType { get; set; }
    }

    /**
     * 地宫寻宝任务信息
     */
    public class ZNDFWTaskInfoActionVo : BaseSendActionVo
    {
        public string mapType { get; set; }
        /// <summary>
        /// An int round paired with mapType; it reads as zero when not set.
        /// </summary>
        public int round { get; set; }
    }

    public class ZNDFWTTaskRewardAllActionVo : BaseSendActionVo
    {
        public string mapType { get; set; }
    }

    public class ZNDFWTSmallTargetActionVo : BaseSendActionVo
    {
        public int roomId { get; set; }
        public string mixId { get; set; }
    }

    /**
     * 地宫寻宝使用骰子
     */
    public class ZNDFWUseDiceActionVo : BaseSendActionVo
    {
        /** 图片类型 */
        public string mapType { get; set; }
        /** 骰子类型 */
        public string diceType { get; set; }
        /** 可用次数 */
        public int useCount { get; set; }
        /** 骰子点数 */
        public int dicePoint { get; set; }
        
    }
    
    /**
     * 地宫寻宝骰子道具剩余情况请求
     */
    public class ZNDFWDiceProductActionVo : BaseSendActionVo
    {
        /** 图片类型 */
        public string mapType { get; set; }
    }

    /**
     * 地宫寻宝转盘
     */
    public class ZNDFWUseTurnTableActionVo : BaseSendActionVo
    {
        /** 图片类型 */
        public string mapType { get; set; }
    }
}

using System.Collections.Generic;

namespace DDZ
{
    public class GoFastMatchSpinWheelPackage : BaseNetReadPackage
    {
        public GoFastMatchSpinWheelResult result;
    }
    /// <summary>
    /// firstOpen is named in the comments but has no field here, so it is not read from this
    /// message.
    /// </summary>
    public class GoFastMatchSpinWheelResult
    {
        // 充值信息
        // 匹配类型(超级)王霸争霸:   firstOpen 1 -- 获取翻牌结果  2 -- 都已经翻过牌了   0 -- 选择场次出现滚动图
        //firstOpen==0:playerMultiIndex 代表本人应该选择的倍率的index， multiList 代表可选的倍率，-1代表此次没有翻牌结果
        // firstOpen==1:signInChip 为本人匹配的场次 -1代表此次没有翻牌结果，playerMultiIndex代表本人应该选择的倍率的index， multiList 代表可选的倍率， jackpot为争霸池金额
        //firstOpen==2:直接进房间了
        public string matchType { get; set; }
        public int playerMultiIndex { get; set; }
        public List<string> multiList { get; set; }
        /// <summary>
        /// -1 means no flip result this time.
        /// </summary>
        public long signInChip { get; set; }
        public long jackpot { get; set; }
    }
}

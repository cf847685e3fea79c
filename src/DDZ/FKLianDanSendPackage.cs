using Newtonsoft.Json;

namespace DDZ
{
    /// <summary>
    /// Despite its name, count is a display mode, as listed below.
    /// </summary>
    public class FKLianDanSendPackage : BaseSendActionVo
    {
        /// <summary>
        /// 0显示个数 1显示连胜局数
        /// </summary>
        public int count { get; set; }
    }
}

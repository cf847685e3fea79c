namespace DDZ
{
    /// <summary>
    /// 设置赛事响应信息
    /// </summary>
    public class FansMatchCreatePackage : BaseNetReadPackage
    {
        public FansMatchCreateResult result { get; set; }
    }

    /// <summary>
    /// 设置赛事数据模型
    /// </summary>
    public class FansMatchCreateResult
    {
        /// <summary>
        /// 创建失败
        /// </summary>
        public int errCode { get; set; }

        /// <summary>
        /// errCode reads 0 if absent. matchInfo is expected on success and is null when its key is
        /// absent.
        /// </summary>
        public string errMsg { get; set; }

        /// <summary>
        /// 成功
        /// </summary>
        public FansMatchMatchInfo matchInfo { get; set; }
    }
}

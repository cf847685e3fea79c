namespace DDZ
{
    /// <summary>
    /// 赛事报名响应信息
    /// </summary>
    public class FansMatchSignPackage : BaseNetReadPackage
    {
        public FansMatchSignResult result { get; set; }
    }

    /// <summary>
    /// 赛事报名数据模型
    /// </summary>
    public class FansMatchSignResult
    {
        /// <summary>
        /// 创建失败
        /// </summary>
        public int errCode { get; set; }

        /// <summary>
        /// errCode reads 0 if absent. matchInfo is null when its key is absent.
        /// </summary>
        public string errMsg { get; set; }

        /// <summary>
        /// 成功
        /// </summary>
        public FansMatchMatchInfo matchInfo { get; set; }
    }
}

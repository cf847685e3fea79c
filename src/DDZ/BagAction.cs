namespace DDZ
{
    /// <summary>
    /// 请求背包数据的类型
    /// </summary>
    public enum BagAction
    {
        /// <summary>
        /// It is 0, so a default value also means Normal.
        /// </summary>
        Normal = 0,//普通
        OpenView = 1, // the bag button opens the bag view
    }
}

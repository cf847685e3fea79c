namespace DDZ
{
    /// <summary>
    /// None is 0, the value an unassigned state field holds.
    /// </summary>
    public enum NetStateEnum
    {
        None = 0,      // 无
        Conneting = 1, // 连接中
        Conneted = 2,  // 连接成功
        Error = 3,     // 连接失败
        Close = 4      // 关闭连接
    }
}

namespace DDZ
{
    /// <summary>
    /// HHMMSS is 0, so it is the default; higher values show fewer units.
    /// </summary>
    public enum CountdownFormat
    {
        HHMMSS = 0,     // 小时分钟秒钟
        HHMM = 1,     // 小时分钟
        MMSS = 2,     // 分钟秒钟
        SS = 3      // 秒钟
    }
}

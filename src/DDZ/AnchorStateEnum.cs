namespace DDZ
{
    /// <summary>
    /// DEFAULT is -1, so a zero-initialised field reads as WAITING, not DEFAULT.
    /// </summary>
    public enum AnchorStateEnum
    {
        DEFAULT = -1,       // 默认值 一般用于没有设置刚进表现面板的时候
        WAITING = 0,        // 等待中
        MATCHING = 1,       // 匹配中
        PLAYING = 2,        // 游戏中
        REVIVING = 3,       // 复活中
        ELIMINATED = 4,      // 被淘汰
        OK = 5              // the anchor is defending
    }
}

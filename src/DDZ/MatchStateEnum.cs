namespace DDZ
{
    /// <summary>
    /// Shares names with AnchorStateEnum but the numbers differ, e.g. WAITING is 4 here and 0
    /// there.
    /// </summary>
    public enum MatchStateEnum
    {
        SIGNIN = 0,         // 报名中
        MATCHING = 1,       // 匹配中
        PLAYING = 2,       // 游戏中
        REVIVING = 3,       // 复活中
        WAITING = 4,       // 等待中
        RESULT = 5,        // 结果
        NOTBEGIN = 6,       // the defending match has not begun
        UNMATCH = 7,        // signed up but not drawn
        WAIT_HEROES = 8     // the anchor waits for challengers
    }
}

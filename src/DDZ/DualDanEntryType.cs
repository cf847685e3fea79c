namespace DDZ
{
    /// <summary>
    /// HALL is 0, so an unset entry point reads as the main screen.
    /// </summary>
    public enum DualDanEntryType
    {
        HALL = 0,        // 主界面
        SPRINT = 1,      // 巅峰冲刺
        TASK = 2,        // 任务中心
        TURNTABLE = 3,   // 转盘
    }
}

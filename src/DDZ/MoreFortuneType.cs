namespace DDZ
{
    /// <summary>
    /// None is 0, so unset values select no fortune entry.
    /// </summary>
    public enum MoreFortuneType
    {
        None = 0,  // 无
        Turntable = 1,  // 转盘
        Dice = 2,  // 骰子
        GoodLuck = 3,  // （好运）按钮
        LittleLuck = 4,  // （小运）按钮
    }
}

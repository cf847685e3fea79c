namespace DDZ
{
    /// <summary>
    /// EMPTY is 0, the value an unassigned result holds.
    /// </summary>
    public enum ResultType
    {
        EMPTY = 0,
        DIRECT_REWARD = 1,//直接获取奖励
        COLLECT = 2,//存储类型
        EXTRA_STEP = 3,//额外步数
        DICE_BONUS = 4,//骰子奖励
        TINY_GAME = 5,//小游戏奖励 jackpot 灰色 star_box
    }
}

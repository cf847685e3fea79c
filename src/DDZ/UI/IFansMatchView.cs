namespace DDZ.UI
{
    /// <summary>
    /// 粉丝赛 - 准备状态
    /// </summary>
    public enum FansMatchReadyState
    {
        /// <summary>
        /// Null is the default value, meaning no ready state yet.
        /// </summary>
        Null,

        /// <summary>
        /// 正在准备
        /// </summary>
        Ready,

        /// <summary>
        /// 准备完成
        /// </summary>
        Prepare,
    }

    /// <summary>
    /// This copy has the same members in the same order, so a value can be cast between the two;
    /// keep them matched.
    /// </summary>
    public enum FansMatchReadyState310
    {
        Null,

        /// <summary>
        /// 正在准备
        /// </summary>
        Ready,

        /// <summary>
        /// 准备完成
        /// </summary>
        Prepare,
    }

    /// <summary>
    /// 粉丝赛 - 开局状态
    /// </summary>
    public enum FansMatchPlayState
    {
        /// <summary>
        /// Null is the default value, meaning no round state yet.
        /// </summary>
        Null,

        /// <summary>
        /// 开局
        /// </summary>
        Start,

        /// <summary>
        /// 等待
        /// </summary>
        Wait,

        /// <summary>
        /// 胜利/失败
        /// </summary>
        End,

        /// <summary>
        /// 超时
        /// </summary>
        TimeOut
    }

    /// <summary>
    /// This copy has the same members and order, so a value can be cast between the two; change
    /// both together.
    /// </summary>
    public enum FansMatchPlayState310
    {
        Null,

        /// <summary>
        /// 开局
        /// </summary>
        Start,

        /// <summary>
        /// 等待
        /// </summary>
        Wait,

        /// <summary>
        /// 胜利/失败
        /// </summary>
        End,

        /// <summary>
        /// 超时
        /// </summary>
        TimeOut
    }

    /// <summary>
    /// 粉丝赛 - 开牌状态
    /// </summary>
    public enum FansMatchTableState
    {
        /// <summary>
        /// Null is the default value, meaning no table state yet.
        /// </summary>
        Null,

        /// <summary>
        /// 进行中
        /// </summary>
        Playing,

        /// <summary>
        /// 赢
        /// </summary>
        GameWin,
    }

    /// <summary>
    /// This copy has the same members and order, so casts between the two stay valid only if both
    /// are changed together.
    /// </summary>
    public enum FansMatchTableState310
    {
        Null,

        /// <summary>
        /// 进行中
        /// </summary>
        Playing,

        /// <summary>
        /// 赢
        /// </summary>
        GameWin,
    }
}

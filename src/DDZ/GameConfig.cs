using DDZ.UI;

namespace DDZ
{
/// <summary>
/// Holds shared static state for the process.
/// </summary>
public class GameConfig
{
    /// <summary>
    /// 称号信息
    /// </summary>
    public static UserTitleInfoVo UserTitleInfo;
}
}

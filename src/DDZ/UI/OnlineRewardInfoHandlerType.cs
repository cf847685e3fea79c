/*
 * Update is 0, and Open implicitly gets 1.
 */
namespace DDZ.UI
{
    public enum OnlineRewardInfoHandlerType
    {
        Update = 0,//更新事件
        Open,//面板打开事件
    }
}

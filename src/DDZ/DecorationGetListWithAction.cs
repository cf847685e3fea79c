/*
 * Action tags sent with a decoration list request, numbered 0 to 8.
 */
namespace DDZ
{
    public enum DecorationGetListWithAction
    {
        WithNull = 0,   // 空
        WithViewShow = 1,   // 团队皮肤，装饰商城界面
        WithTabRefreshBuy = 2,   // 装饰购买更新
        WithTabRefreshWear = 3,   // 佩戴装饰
        WithTabRefreshScene = 4,  // 更新场景列表（装饰布局）
        WithOpenPersonalInfoWin = 5,   // 打开个人信息界面(个人信息，个人装饰，个人称号)
        WithOpenDescorationInGame = 6,   // 打开游戏中中的装饰，已购列表
        WithOpenPersonalInHall =  7, // 打开个人资料界面(个人信息，个人装饰，个人称号)
        /// <summary>
        /// The newest tag; a new action should take 9 so that no existing number is reused.
        /// </summary>
        WithUpdateItemss=8,
    }
}

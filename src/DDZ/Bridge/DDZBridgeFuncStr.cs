/*
 * String constants, grouped by region. Every value is spelled the same as its identifier except
 * JumpToNS, whose value is JumpToNotificationSetting, and EventLoginsuccess, whose value is
 * Event_LOGIN_SUCCESS. Because the members are const, the compiler copies each value into the code
 * that reads it, so a changed value reaches other assemblies only after they are rebuilt.
 */
namespace DDZ.Bridge
{
    /// <summary>
    /// Static class, so it holds no state and cannot be instantiated; members are read as
    /// DDZBridgeFuncStr.Name.
    /// </summary>
    public static class DDZBridgeFuncStr
    {
        public const string AIhelpFuncEx = "AIhelpFuncEx";
        //斗地主-清理数据   斗钱商店close使用
        public const string CleanDataForPlugin = "CleanDataForPlugin";
        //斗地主-通知太极清理图层   斗钱商店close使用
        public const string CleanNodeForPlugin = "CleanNodeForPlugin";
        //关闭斗地主插件页面
        public const string ExitDDZPlugin = "ExitDDZPlugin";
        //斗地主-获取客户端id
        public const string GetDDZClientId = "GetDDZClientId";
        //斗地主-调用插件获取设备的UUID
        public const string GetDDZDeviceUUID = "GetDDZDeviceUUID";
        //斗地主-获取服务器地址
        public const string GetDDZServerAddr = "GetDDZServerAddr";
        //斗地主-调用插件获取渠道名
        public const string GetDDZChannelName = "GetDDZChannelName";
        //斗地主-更换梦游多提示语一
        public const string DDZUINoticeTipOne = "DDZUINoticeTipOne";
        //斗地主-更换梦游多提示语二
        public const string DDZUINoticeTipTwo= "DDZUINoticeTipTwo";
        //斗地主-梦游调用登录结果处理
        public const string DDZMJLoginResultHandler = "DDZMJLoginResultHandler";
        //斗地主-梦游充值--梦游调用，插件回掉lua
        public const string DDZMJPay = "DDZMJPay";
        //斗地主-梦游登录
        public const string DDZDDZMJLogin = "DDZDDZMJLogin";
        //斗地主-使用插件传递的UserID登录
        public const string DDZUserID = "DDZUserID";

        //斗地主-捕鱼充值
        public const string DDZFishPay = "DDZFishPay";
        //斗地主-登录捕鱼
        public const string DDZLoginByBuyu = "DDZLoginByBuyu";
        //斗地主-退出捕鱼    
        public const string DDZExitBuyu = "DDZExitBuyu";
        //斗地主-推未监听
        public const string IsOpenedMessage = "IsOpenedMessage";
        //斗地主-跳转到通知设置界面
        public const string JumpToNS = "JumpToNotificationSetting";
        //斗地主-设置splash状态
        public const string SetSplashState = "SetSplashState";
        //登录成功事件
        public const string EventLoginsuccess = "Event_LOGIN_SUCCESS";
        #region 捕鱼相关
        public const string FishUserIdKey = "FishUserIdKey";
        public const string FishMessageBox = "FishMessageBox";
        /// <summary>
        /// PostionInit is spelled the same in name and value, so any lookup by this string must use
        /// that exact spelling.
        /// </summary>
        public const string PostionInit = "PostionInit";
        /// <summary>
        /// The four exit steps are separate strings that differ only in their trailing digit, so
        /// each step is told apart by an exact match.
        /// </summary>
        public const string ExitBuyuStep1 = "ExitBuyuStep1";
        public const string ExitBuyuStep2 = "ExitBuyuStep2";
        public const string ExitBuyuStep3 = "ExitBuyuStep3";
        public const string ExitBuyuStep4 = "ExitBuyuStep4";
        public const string SetGlobalUrl = "SetGlobalUrl";
        #endregion
        #region 梦游相关
        public const string MJCloseUI = "MJCloseUI";
        public const string MJUserIdKey = "MJUserIdKey";
        /// <summary>
        /// EnterMjLuaClear and ExitMjLuaClear are distinct values even though they share the
        /// LuaClear suffix.
        /// </summary>
        public const string EnterMjLuaClear = "EnterMjLuaClear";
        public const string EnterMjInit = "EnterMjInit";
        public const string ExitMjLuaClear = "ExitMjLuaClear";   
        /// <summary>
        /// As with the fish exit steps, these four values differ only in their trailing digit.
        /// </summary>
        public const string ExitMjClear1 = "ExitMjClear1";
        public const string ExitMjClear2 = "ExitMjClear2";
        public const string ExitMjClear3 = "ExitMjClear3";
        public const string ExitMjClear4 = "ExitMjClear4";
        #endregion
        #region 推送相关
        public const string NotificationListen = "NotificationListen";
        public const string NotificationRemove = "NotificationRemove";
        #endregion
        #region 其它
        public const string MJLoginResult = "MJLoginResult";
        public const string SetMJUrl = "SetMJUrl";
        #endregion
    }
}

namespace DDZ.Bridge
{
    /// <summary>
    /// 传输方式
    /// </summary>
    public enum INEventType
    {
        /// <summary>
        /// Member names are lower case, which suggests the name itself may be used as text, so
        /// renaming one could change what is sent.
        /// </summary>
        track,  //用户打点
        game,   //游戏每局
        coin,   //游戏货币
        login,  //每次登录
        pay,    //游戏支付
        push,   //推送
        profile, //额外信息
    }
}

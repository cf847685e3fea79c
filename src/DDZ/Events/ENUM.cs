namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class ENUM
    {
        public static class EventCenterMsg
        {
            public const int 变灰逻辑数据层决艇展示 = 4205;
            public const int 情景模式结算页面中牌发生了选择变动 = 800000207;
            public const int 情景模式结算页面弹出收牌弹底板 = 4204;
            public const int 情景模式结算页面更新牌背 = 15004;
        }
    }
}

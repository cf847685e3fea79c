namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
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

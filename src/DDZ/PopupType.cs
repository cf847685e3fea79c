namespace DDZ
{
    /// <summary>
    /// Backed by ushort, so values must stay within 0 to 65535.
    /// </summary>
    public enum PopupType : ushort
    {
        WORD = 0,//字
        WORD_WITH_BOX = 1,//字+框
        BUBBLE = 2,//气泡
        WARNING_TIP = 3,//警告系统
        WARNING_TIP_WITHWINCHANGE = 4,//警告系统带胜场变化次数
        RECONNECTING = 5,//短线重连
        WARNING_TIP_WITH_CANCEL = 6,//警告提示带取消按钮
    }
}

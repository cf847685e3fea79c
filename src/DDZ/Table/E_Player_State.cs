namespace DDZ
{
    /// <summary>A seat's state in the server's table reply, as the fast-run tables switch on it.</summary>
    public enum E_Player_State
    {
        空位 = 0,
        坐下 = 10,
        已准备 = 20,
        正常 = 30,
        游戏结束 = 40,
        全关结束 = 50,
    }

    /// <summary>Operation data the fast-run table's turn bar is opened with: the countdown in seconds.</summary>
    public enum E_Operate_Data
    {
        操作倒计时 = 5,
    }
}

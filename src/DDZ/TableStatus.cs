namespace DDZ
{
    /// <summary>
    /// Table states that the seat and tip views compare with the server's stat.state: the GoFast table's
    /// idle 10 and play 20 (as UITableGoFast passes them), the dragon-king table's calling 15 and doubling
    /// 18 (as LWDLeftPlayerComment reads them).
    /// </summary>
    public enum TableStatus
    {
        TABLE_STATUS_IDLE = 10,
        LWD_T_PREPARE = 15,
        LWD_T_JIABEI = 18,
        TABLE_STATUS_PLAY = 20,
        TABLE_STATUS_RESULT
    }
}

namespace DDZ
{
    /// <summary>
    /// Seconds on a seat's clock when a reconnect restores it, as DDZSuperGuanEggLeftPlayerComment gives
    /// them: 10 to call, 3 to double, 10 to play.
    /// </summary>
    public enum TimeConst
    {
        OPT_TIME_JIAOFEN_CONFIRM = 10,
        OPT_TIME_JIABEI_CONFIRM = 3,
        OPT_TIME_PLAY_CARD = 10
    }
}

namespace DDZ.UI
{
    /// <summary>
    /// The server's table states of a gandengyan table (stat.state) as the GDY_XL table reads them on
    /// reconnect, numbered as its seat, bottom and tip views switch on them: 10 the call, 12 to 14 and
    /// 20 the hand in play (20 the state the seats play out cards in), 199 the settlement.
    /// </summary>
    public enum GDYStateType
    {
        CALL = 10,
        CHIP_BEAT = 12,
        BEAT = 13,
        PLAY = 14,
        COUNTDOWN = 20,
        BALANCE = 199,
    }
}

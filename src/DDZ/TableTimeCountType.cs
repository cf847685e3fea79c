namespace DDZ
{
    /// <summary>
    /// Countdown seconds a seat view shows while another seat acts: 10 to call or play, 3 to
    /// choose doubling (the four-player seat views' clocks).
    /// </summary>
    public enum TableTimeCountType
    {
        OP = 10,
        ASKVIDEODOUBLE = 3,
    }
}

namespace DDZ.UI
{
    /// <summary>
    /// Card type ids of the seven-card table's top card; 14 is the four kings.
    /// </summary>
    public enum FanCardType
    {
        SIWANG = 14,
    }
}

namespace DDZ.UI
{
    /// <summary>
    /// The state a gandengyan table hands its seat operation views, numbered as the other gandengyan
    /// tables pass it: 10 waiting for the next hand, 21 bankrupt.
    /// </summary>
    public enum GDYPlayerStatus
    {
        Wait = 10,
        Bankrupt = 21,
    }
}

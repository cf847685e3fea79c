namespace DDZ.UI
{
    /// <summary>
    /// The state a gandengyan table hands its tip view, numbered as the other gandengyan tables pass
    /// it: 10 waiting for the next hand.
    /// </summary>
    public enum GDYTopStatus
    {
        Wait = 10,
    }
}

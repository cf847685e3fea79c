namespace DDZ
{
    /// <summary>
    /// The table family a result window belongs to, sent with EvtType.PlayOverWindowDone once the
    /// dark-card settlement has opened its window.
    /// </summary>
    public enum GroupType
    {
        DARK,
    }
}

namespace DDZ.UI
{
    /// <summary>
    /// The state a gandengyan table hands its seat, tip and bar views through UpdateState, numbered as
    /// the other gandengyan tables pass them: 10 on entering, 11 while matching, 199 at the settlement.
    /// </summary>
    public enum ViewState
    {
        Normal = 10,
        Querying = 11,
        Init = 199,
    }
}

namespace DDZ
{
    /// <summary>A seat's state in the gan-deng-yan table's reply, as its sibling seats number it.</summary>
    public enum stateEnum
    {
        Prepare = 10,
        End = 12,
        Playing = 20,
        SitOut = 21,
        Settle = 199,
    }
}

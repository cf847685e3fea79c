namespace DDZ.UI
{
    /// <summary>
    /// What a bag item's use button says, by the item's showDesButton.
    /// </summary>
    public enum DescUserage
    {
        Open,
    }
}

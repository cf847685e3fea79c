namespace DDZ.UI
{
    /// <summary>
    /// Kinds of a Doushen drop popup (popupsInfo.type), as the other Doushen view tests them: 1 coin, 2 material, 3 character.
    /// </summary>
    public enum DoushenDropType
    {
        coin = 1,
        Material = 2,
        Character = 3,
    }
}

namespace DDZ.UI
{
    /// <summary>
    /// Tab ids of the Doushen jackpot rewards, as the other Doushen view tests them (1, 17, 9).
    /// </summary>
    public enum DoushenJptTabType
    {
        character = 1,
        avatarFrame = 9,
        item = 17,
    }
}

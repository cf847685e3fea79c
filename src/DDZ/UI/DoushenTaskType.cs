namespace DDZ.UI
{
    /// <summary>
    /// Doushen task tabs, as the other Doushen view opens them: 1 daily, 2 weekly.
    /// </summary>
    public enum DoushenTaskType
    {
        daily = 1,
        weekly = 2,
    }
}

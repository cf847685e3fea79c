namespace DDZ.UI
{
    /// <summary>
    /// State of the puzzle's small and big rewards (bigRewardState, smallRewardState): the view
    /// opens a reward from 0 to 1 when its target is reached, and a claim reply sets 2.
    /// </summary>
    public enum CollectState
    {
        NotArrived = 0,
        CanCollect = 1,
        Collected = 2,
    }
}

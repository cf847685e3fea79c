namespace DDZ.UI
{
    /// <summary>
    /// States of the dark-card table's tip panel (DarkCardTipComponent.UpdateState): 20 hides the
    /// table controls while a new game is prepared, 31 shows only the start button again.
    /// </summary>
    public enum DarkCardStatus
    {
        PrepareStart = 20,
        TableInit = 31,
    }
}

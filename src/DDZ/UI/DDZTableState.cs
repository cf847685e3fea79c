namespace DDZ.UI
{
    /// <summary>
    /// Stages of the dark-card king match, numbered as its matchStages list is indexed: 0 not
    /// started, 1 the open round, 2 the final.
    /// </summary>
    public enum DDZTableState
    {
        DDZTableState_Stage0 = 0,
        DDZTableState_Stage1 = 1,
        DDZTableState_Stage2 = 2,
    }
}

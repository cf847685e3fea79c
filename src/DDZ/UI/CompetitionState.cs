namespace DDZ.UI
{
    /// <summary>
    /// States of the table competitions (NewYearCompetitionMgr, AnchorCompetitionMgr) that the tables test;
    /// 0 is closed, as the other tables compare it.
    /// </summary>
    public static class CompetitionState
    {
        public const int Closed = 0;
    }
}

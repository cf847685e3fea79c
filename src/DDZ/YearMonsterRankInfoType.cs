namespace DDZ
{
    /// <summary>
    /// How a year-monster ranking is fetched: Total asks from page 1, which clears the cached pages and
    /// then pulls the following pages one by one.
    /// </summary>
    public static class YearMonsterRankInfoType
    {
        public const int Total = 1;
    }
}

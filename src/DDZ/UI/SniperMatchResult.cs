namespace DDZ.UI
{
    /// <summary>
    /// Results of an anchor match (MatchResult.result), as the other tables read them.
    /// </summary>
    public static class SniperMatchResult
    {
        public const int Fail = 0;
        public const int Matching = 1;
        public const int Success = 2;
    }
}

namespace DDZ
{
    /// <summary>
    /// A manager's innerTable flag: the tables set 1 when a hand starts and 0 when it ends.
    /// </summary>
    public static class InnerTableFlag
    {
        public const int Playing = 1;
    }
}

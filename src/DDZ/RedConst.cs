namespace DDZ
{
    /// <summary>
    /// Red point module names, as RedPointMgr lists and queries them.
    /// </summary>
    public static class RedConst
    {
        public const string GoBackBundle = "goBackBundle";
        public const string Decoration = "decoration";
        public const string TreasureBox = "treasureBox";
    }
}

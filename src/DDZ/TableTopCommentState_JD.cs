namespace DDZ
{
    /// <summary>
    /// The classic table's top-bar states, the server's table phases: 10 and 99 wait, 15, 18 and 20
    /// are a running game, 199 the settlement (the other tables' top bars switch on the same numbers).
    /// </summary>
    public static class TableTopCommentState_JD
    {
        public const int JingdianQiangdizhu = 10;
        public const int Invalid = 99;
        public const int StartGame = 15;
        public const int BasecardAnimation = 18;
        public const int Battle = 20;
        public const int FinishGame = 199;
    }
}

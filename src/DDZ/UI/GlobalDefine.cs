namespace DDZ.UI
{
    /// <summary>
    /// Shared state numbers of the lobby views.
    /// </summary>
    public static class GlobalDefine
    {
        /// <summary>
        /// A fans match's state, as FansMatchItem310 shows it: 0 not created, 1 waiting, 2 and 3 in play,
        /// 4 settling, 5 ranking.
        /// </summary>
        public static class FansMatchState
        {
            public const int STATE_BEGIN = 2;
            public const int STATE_RANKING = 5;
        }
    }
}

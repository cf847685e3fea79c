namespace DDZ.UI
{
    /// <summary>
    /// Game constants the tables hand to the shared managers.
    /// </summary>
    public static class GameConstDefine
    {
        /// <summary>
        /// Game types as DDZ3DTableMgr.SetTableActive takes them.
        /// </summary>
        public static class GameType
        {
            public const int DDZLongWangDou = 0;
        }
    }
}

namespace DDZ.UI
{
    /// <summary>
    /// Play modes as TableManager.CurPlayMode and the server name them.
    /// </summary>
    public static class TableMode
    {
        public const string tiandi_laizi = "tiandi_laizi";
    }
}

namespace DDZ
{
    /// <summary>
    /// Where a play reaches a seat view from (the issvr argument): 1 when the socket server sent it, as
    /// WuWangZhaMyPlayerComment.OutCardsHandler reads it.
    /// </summary>
    public static class DDZConst
    {
        public const int Ctrl_From_SCoketServer = 1;
    }
}

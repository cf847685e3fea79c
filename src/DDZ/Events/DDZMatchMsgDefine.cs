namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class DDZMatchMsgDefine
    {
        public const int UpdateRound = 800000090;
    }
}

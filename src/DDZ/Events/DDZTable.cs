namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class DDZTable
    {
        public const int CARDBACKOK = 15004;
        public const int UPDATEMYDECORATION = 4206;
    }
}

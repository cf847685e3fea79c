namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class MsgRouter
    {
        public const int SniperChampionShipTableStarted = 800001326;
    }
}

namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class TableConst
    {
        public static class Event
        {
            public const int CantAffordUIOP_XL = 800001447;
        }
    }
}

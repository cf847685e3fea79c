namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class EventTypeExtension
    {
        public static class EventTypeExtensionEnums
        {
            public const int Charge_success = 800001108;
        }
    }
}

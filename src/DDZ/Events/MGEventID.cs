namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class MGEventID
    {
        public const int Client_RefreshGuide = 800001302;
        public const int Client_UpdateWatchCardInfo = 4011;
        public const int Event_DXXYG_Refresh_Store = 800001303;
        public const int Event_NewMaindDeliveryShark = 46000;
        public const int Event_ToggleChange_Store = 800001304;
    }
}

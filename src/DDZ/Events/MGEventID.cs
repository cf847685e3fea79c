namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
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

namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class ErDouEvent
    {
        public const int SetLostCtrlLayerShow = 800000231;
        public const int SetShowCtrlBtnGroup = 800000232;
    }
}

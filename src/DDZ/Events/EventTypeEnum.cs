namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class EventTypeEnum
    {
        public const int CheckPlayCardsTypeTALVARIO = 800001101;
        public const int CloseJiesuanEffect = 800001102;
        public const int EvtModuleCommon_P2C_NoticeUpdateCardTheme = 4206;
        public const int EvtModuleCommon_P2C_NoticeUpdateGameTheme = 15004;
        public const int OnJiesuanAnimationEnd = 20202;
        public const int OpenGeneralAd = 800001104;
        public const int SQGetJiesuanPluginInfo = 800001105;
        public const int UpdateBaeCardItemEnableInfo = 800001106;
        public const int UpdateBaseCardInfo = 800001107;
    }
}

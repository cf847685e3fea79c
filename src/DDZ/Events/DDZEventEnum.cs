namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class DDZEventEnum
    {
        public const int BankruptPushDlgSure = 400301;
        public const int BuyItemInTable = 800000065;
        public const int DEALER_DISPLAY_SPRING = 800000066;
        public const int DZ_ENDGAME_COMPLETE = 800000067;
        public const int GDY_GAME_READY = 800000068;
        public const int MianshuStateChanged = 46000;
        public const int SwitchPageStoreView = 800000069;
    }
}

namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class ClientEvent
    {
        public const int BANKRUPT_WINDOW = 400300;
        public const int Bf_ReceiveFinalReward = 40600;
        public const int Bf_ReceiveForeverLuckGet = 40601;
        public const int Bf_ReceiveTryoutInfo = 40602;
        public const int BoomEmoteUpdate = 4206;
        public const int CLOSE_BLOCK = 800000023;
        public const int GDY_BaseHideCardShow = 20130;
        public const int GDY_QuickStartError = 1312;
        public const int GDY_Reconnect2Game_Event = 1311;
        public const int GDY_Reconnect2Lobby_Event = 800000024;
        public const int GDY_ReturnFakeTable = 61001;
        public const int GDY_SelectCardPlayCard = 20203;
        public const int GDY_ShowSelectCardsTypeAniEvent = 60001;
        public const int Info_ChipsChange = 1100;
        public const int JIE_SHAN_RECEIVE = 12008;
        public const int JinbibuzuClose = 800000026;
        public const int RefrashBuyCoin = 20302;
        public const int RegisterGuideCantAfford = 4201;
        public const int RegisterGuideReSelectCards = 4202;
        public const int ResumeTable = 800000093;
        public const int SNIPER_ANCHOR_PLAY_EFF = 49005;
        public const int SNIPER_ANCHOR_PUSH_GAME_RESULT = 49004;
        public const int SNIPER_ANCHOR_PUSH_MATCH_RESULT = 49003;
        public const int SNIPER_ANCHOR_RADAR_EMPTY = 49020;
        public const int TargetTask_Show = 71400;
    }
}

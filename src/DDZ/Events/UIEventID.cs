namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class UIEventID
    {
        public const int Guide_TALVARIO_Tran_chat_Period = 40601;
        public const int Guide_TALVARIO_Tran_chat_Reward = 40600;
        public const int Guide_TALVARIO_Tran_chat_TryOut = 40602;
        public const int LUCKYHUNT_BOX_TO_REWARD_BY_GUIDE = 300412;
        public const int LUCKYHUNT_CALL_SHOW_GUIDE = 800001473;
        public const int LUCKYHUNT_CHANGE_CUR_GUIDE = 800001474;
        public const int LUCKYHUNT_END_FIRST_GUIDE = 300413;
        public const int LUCKYHUNT_END_REWARD_TIP_GUIDE = 800001476;
        public const int LUCKYHUNT_GUIDE_REWARD = 800001477;
        public const int LUCKYHUNT_INFO_RES = 800001478;
        public const int LUCKYHUNT_SHOW_REWARD_TIP = 160007;
        public const int LUCKYHUNT_SWITCH_GUIDE = 800001479;
        public const int SHOW_ADVANCED_TIP = 800001480;
        public const int SHOW_DEFENDING_ANCHOR_TIP = 800001481;
        public const int SHOW_HANDS_CARD_TIP = 800001482;
        public const int SHOW_NORMAL_TIP = 400209;
        public const int SHOW_TARGET_TASK_TIP = 800001483;
        public const int TABLE_TASK_UPDATE = 404000;
        public const int UPDATE_INTO_GAME_CHOOSE_SESSION = 800001484;
        public const int UpdateBankruptBuyType = 5121;
        public const int UpdateBankruptSureType = 5122;
        public const int UpdateUIHomeRedpoint = 800001485;
    }

    /// <summary>
    /// Event ids for EventCenter, in the one int space all events share; an event that a listener or sender
    /// also names by number or by another name has that same number.
    /// </summary>
    public static class UIEventId
    {
        public const int OPEN_NEW_SIGN_IN_WINDOW = 800001486;
        public const int OPEN_NEW_SIGN_IN_WINDOW_REWARD_VIEW = 800001487;
        public const int PUSH_WINDOW_PROCESS = 800001488;
        public const int REFRESH_NEW_SIGN_IN_VIEW = 800001489;
        public const int REFRESH_SIGNIN_GET_REWARD_VIEW = 800001490;
    }
}

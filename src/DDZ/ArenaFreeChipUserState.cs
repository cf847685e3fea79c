namespace DDZ
{
    /// <summary>
    /// A player's unlimited-chip state (userInfiniteCoinInfo.userState); in 3 and 4 the revival offers
    /// stay away, as the other revival views read it.
    /// </summary>
    public enum ArenaFreeChipUserState
    {
        USER_STATE_PLAY_GAME = 3,
        USER_STATE_CAN_CLAIM = 4,
    }
}

namespace DDZ.Table
{
    /// <summary>
    /// The server's table and seat states (stat.state, seat.state) under the names each mode's
    /// seat and tip panels switch on. The numbers are the ones the modes' managers (TABLE_STATE_*,
    /// ST_*) and the sibling panels use for the same states; where two modes share a name they
    /// share the number.
    /// </summary>
    public static class TableState
    {
        // gandengyan table: ready, deal, play, the round's close and the game's end
        public const int TABLE_STAT_GDY_READY_GAME = 10;
        public const int TABLE_STAT_GDY_TRADE = 12;
        public const int TABLE_STAT_GDY_PLAY = 20;
        public const int TABLE_STAT_GDY_CL = 21;
        public const int TABLE_STAT_GDY_GAMEEND = 198;

        // friends' table (FriendJingdianManager): seat states and the call and double stages
        public const int STAT_INIT = 0;
        public const int STAT_SEAT_SITED = 10;
        public const int STAT_CALL = 15;
        public const int STAT_STARTDOUBLE = 18;
        public const int STAT_SEAT_READY = 20;
        public const int STAT_PLAYCARD = 30;

        // big bang table (DDZBigBangManager): the top bar's stages and the seats' call, double and play stages
        public const int Inited = 10;
        public const int NoShuffle = 11;
        public const int Shuffling = 12;
        public const int Shuffled = 13;
        public const int DChoose = 15;
        public const int DDouble = 18;
        public const int DOut = 20;
        public const int DealCards = 20;
        public const int PreGame = 99;
        public const int Jiesuan = 199;

        // run-fast table (GoFastManager): seat states (ST_*) and the bottom bar's table states
        public const int WAIT = 0;
        public const int READY = 10;
        public const int READYOFF = 20;
        public const int CHUPAI = 30;
        public const int JIESUAN = 40;
        public const int JIABEI = 50;
        public const int GAMING = 20;
        public const int WAITING_RECOVER = 40;
        public const int GAMESET = 199;

        // super guan-egg table (DDZSuperGuanEggManager): the tip bar's states and the guide seat's stages
        public const int gameing = 10;
        public const int waitingPlayer = 20;
        public const int waitingTeam = 99;
        public const int gameEnd = 199;
        public const int STATE_NOT_START = 0;
        public const int STATE_CALL = 15;
        public const int STATE_DOUBLE = 18;
        public const int STATE_PLAYCARD = 20;
        public const int STATE_GAMEOVER = 199;

        // four-player table (Normal4Manager)
        public const int LicenseParty = 15;
        public const int Doubling = 18;
        public const int Playing = 20;

        // gandengyan seats (GDYManager)
        public const int None = 10;
        public const int Waiting = 12;
        public const int MatchStart = 20;
        public const int WaitingNext = 21;
        public const int MatchEnd = 199;
    }
}

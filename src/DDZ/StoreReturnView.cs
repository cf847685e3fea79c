/*
 * Views the store can return to, numbered 0 to 26. Callers pass one of these so the store knows
 * which screen to reopen. A new entry should take 27 so that no stored or sent value is reused.
 */
namespace DDZ
{
    public enum StoreReturnView
    {
        Lobby = 0,
        Mode = 1,
        SecondLobby = 2,
        Exchange = 3,
        Arena = 4,
        RankMatchInitial = 5,
        RankMatchSecond = 6,
        Character = 7,
        PDKRoom = 8,
        QipaiHeji = 9,
        ToDoTask = 10,
        HappyFish = 11,
        MatchRoom = 12,
        MatchSignRoom = 13,
        CanjuSel = 14,
        CanjuMatchDetail = 15,
        QingMing = 16,
        ArenaLobby = 17,
        ArenaLobbyDetail = 18,
        Match = 19,
        ArenaOBLobby = 20,
        ArenaOBLobbyDetail = 21,
        TotalRecharge = 22,
        Doushen = 23,
        CoinGoReady = 24,
        GoFast = 25,
        MyBag = 26
    }
}

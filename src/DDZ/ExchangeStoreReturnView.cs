/*
 * Views to return to after the exchange store closes, numbered 0 to 8.
 */
namespace DDZ
{
    public enum ExchangeStoreReturnView
    {
        Lobby = 0,
        SecondLobby = 1,
        Store = 2,
        Arena = 3,
        RankMatchInitial = 4,
        RankMatchSecond = 5,
        Decoration = 6,
        PDKRoom = 7,
        QipaiHeji = 8,
    }
}

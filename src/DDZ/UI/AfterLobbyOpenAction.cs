/*
 * Values are implicit, running from Null at 0 through CandyTask at 4.
 */
namespace DDZ.UI
{
    public enum AfterLobbyOpenAction
    {
        Null,
        SignInForChangE,
        Rank,
        Buyu,
        CandyTask
    }
}

namespace DDZ
{
    /// <summary>
    /// The table states that the fans-match 310 top bar's buttons follow, numbered as the server's table
    /// states that the fans-match top bar switches on: idle 10, calling 15, bidding 18, play 20, rematch 99,
    /// leaving 199.
    /// </summary>
    public enum INGAME_BTN_STATUS
    {
        NONE = 10,
        JIAODIZHU = 15,
        JIAOFEN = 18,
        START = 20,
        CANCEL_TO_START = 99,
        EXITING = 199,
    }
}

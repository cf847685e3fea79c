namespace DDZ
{
    /// <summary>
    /// The double-landlord tip bar's table states, numbered as DLJingdianManager's TABLE_STATE_*
    /// values that the classic tip bars switch on: idle 10, calling 15, doubling 18, playing 20,
    /// waiting for the next hand 99, settled 199.
    /// </summary>
    public enum GameStatusType
    {
        wait = 10,
        outCard = 15,
        roomResult = 18,
        deal = 20,
        allWrong = 99,
        gameOver = 199,
    }
}

namespace DDZ
{
    /// <summary>
    /// The gandengyan XL table stages that the top bar switches on, with the numbers of GDYTopComment's
    /// STATE_* constants (10, 11, 12, 13, 14, 20 and the round's end 199); the two later stages follow on.
    /// </summary>
    public enum GameStatus_GDY
    {
        WAIT_JOIN = 10,
        WAIT_READY = 11,
        DEAL = 12,
        UPGRADE = 13,
        PLAYING = 14,
        BOMB = 20,
        VIDEO = 199,
        FINISH,
        RESULT
    }
}

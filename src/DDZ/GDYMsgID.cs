namespace DDZ
{
    /// <summary>
    /// The gandengyan table stages that the tip bar switches on, with the numbers GDYTipComment_XL uses:
    /// ready 10, waiting for the match 11, the hand's start 12, play 13 and pass 14, the round's close 20
    /// and the end of the game 199.
    /// </summary>
    public enum GDYMsgID
    {
        READY = 10,
        QIANGZHU_REQ = 11,
        GAME_START_REQ = 12,
        CHUPAI_RESP = 13,
        BUCHU_RESP = 14,
        RESP_END_ROUND = 20,
        END_ROUND_RESP = 199
    }
}

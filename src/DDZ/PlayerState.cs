namespace DDZ
{
    /// <summary>
    /// The gandengyan XL seat's states as the opposite seat names them; the numbers are those the other
    /// XL seat views switch on (waiting 10, managed 12, playing 20, ready 21, the round's end 199).
    /// </summary>
    public enum PlayerState
    {
        WAIT = 10,
        TUOGUAN = 12,
        DAPAI = 20,
        READY = 21,
        BUPAI = 199
    }
}

namespace DDZ
{
    /// <summary>
    /// The invitational spectator lobby's request, as the lobby detail request carries it: the
    /// arena reward view asks for the same lobby with 6770.
    /// </summary>
    public enum OBMsgID
    {
        MSG_VERIFY_OB_ROOM_REQ = 6770,
    }
}

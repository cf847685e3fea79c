namespace DDZ.UI
{
    /// <summary>
    /// Code sent with AnchorCompetitionMgr.SendReqSendPassWord; 0 asks for the private-match
    /// password flow without a code.
    /// </summary>
    public enum JJZB_PASSWORD
    {
        JJZB_PASSWORD_REQUEST = 0,
    }
}

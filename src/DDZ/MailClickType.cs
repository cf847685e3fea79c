namespace DDZ
{
    /// <summary>
    /// Where a mail button was pressed, sent with MailEventConst.BTN_CLICK_IN_GAMING_EVENT.
    /// </summary>
    public enum MailClickType
    {
        IN_GAMING,
    }
}

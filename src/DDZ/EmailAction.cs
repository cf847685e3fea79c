namespace DDZ
{
    /// <summary>
    /// Normal is 0, so default values already mean Normal.
    /// </summary>
    public enum EmailAction
    {
        Normal = 0,// 普通邮件信息领取
        OpenView = 1, // the mail button opens the mail view
    }
}

namespace DDZ
{
    /// <summary>
    /// This is the only member and it is 0, so default values already mean Normal.
    /// </summary>
    public enum EmailAction
    {
        Normal = 0// 普通邮件信息领取
    }
}

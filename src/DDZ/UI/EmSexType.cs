namespace DDZ.UI
{
    /// <summary>
    /// A player's sex as the server sends it in user_info.sex: 0 is a man.
    /// </summary>
    public enum EmSexType
    {
        CT_MEN = 0,
    }
}

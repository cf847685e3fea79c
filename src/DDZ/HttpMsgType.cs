namespace DDZ
{
    /// <summary>
    /// Starts at 1, so zero matches no message type.
    /// </summary>
    public enum HttpMsgType
    {
        TyDesencodeMac = 1, // Mac号
        TyDesencodeUrl = 2,// Url
        TyDesencodeToken = 3,// Token
        CreateGuest = 4,// 创建游客
        LoginByToken = 5// 游客登录
    }
}

namespace Hall
{
    /// <summary>
    /// A result of the account service login, sent on to the listeners: SDKLoginResponse or SDKLoginFailed.
    /// </summary>
    public interface ILoginResult
    {
    }
}

namespace DDZ.UI
{
    /// <summary>
    /// Connect states that Login hands on with the socket-state event: 1 a first connect, 3 a
    /// reconnect.
    /// </summary>
    public enum LifeDT
    {
        SocketState_ReConnected = 3,
    }
}

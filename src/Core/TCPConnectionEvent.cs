namespace Core
{
    /// <summary>
    /// These are the kinds of state change reported for the TCP connection.
    /// </summary>
    public enum TCPEvent
    {
        Connected,
        Disconnected,
        Reconnected,
        SendData,
        ReceiveData
    }

    public class TCPConnectionEvent
    {
        public TCPEvent type;
    }
}

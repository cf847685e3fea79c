/*
 * TCP connection states, and the events a TCP connection raises for messages and connection
 * changes.
 */
using UnityEngine;

namespace Core
{
    public enum TCPState
    {
        None,
        Connecting,
        Connected,
        Disconnect,
        Error
    }

    public enum TCPEvent
    {
        Msg,
        Connected,
        Disconnected,
        ConnectFailed
    }
}

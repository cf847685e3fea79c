namespace Core
{
    /// <summary>
    /// Levels for NetManager.SetLogLevel: TcpConnection logs only the lines whose level is at or below it
    /// (1 connection, 2 messages, 3 partial reads, 4 heartbeats); Error leaves only the errors.
    /// </summary>
    public static class NetLogLevel
    {
        public const int Error = 0;
    }
}

namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class NetMessage
    {
        public static class ProtoCode
        {
            public const int SCMirrorUserSeeTing = 800001335;
        }
    }
}

namespace DDZ
{
    /// <summary>
    /// Event ids for EventCenter; each id is unique in the one int space all events share.
    /// </summary>
    public static class GlobleFuncIDs
    {
        public const int GUIDE_RET2MAINANDCLEAR_HANDLER = 800001254;
    }
}

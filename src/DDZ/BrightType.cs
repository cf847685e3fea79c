namespace DDZ
{
    /// <summary>
    /// The big bang seat's bright-identity label: none 0, declined 1, shown 2, as the sibling seats
    /// compare them.
    /// </summary>
    public static class BrightType
    {
        public const int NotShow = 0;
        public const int Close = 1;
        public const int Open = 2;
    }
}

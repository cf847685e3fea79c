namespace DDZ
{
    /// <summary>
    /// Why a defending-anchor match was destroyed (destroyReason); 1 is the revival money running short.
    /// </summary>
    public static class DefendingAnchorDestroyReasonEnum
    {
        public const int none = 0;
        public const int DEFENDERNOTENOUGH = 1;
    }
}

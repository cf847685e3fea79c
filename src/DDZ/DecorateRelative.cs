namespace DDZ
{
    /// <summary>
    /// Sorting offsets of decoration layers above their view's canvas; a pendant draws 4 above it,
    /// over the head frame's effect, as the other head views place it.
    /// </summary>
    public enum DecorateRelative
    {
        PicFrameEffect = 4,
    }
}

namespace DDZ
{
    /// <summary>
    /// A seat's doubling choice (tseat.double), as the other seats read it: 1 no, 2 double, 4 super double.
    /// </summary>
    public enum MultiplyType
    {
        NO_MULTIPLY = 1,
        MULTIPLY = 2,
        SUPER_MULTIPLY = 4,
    }
}

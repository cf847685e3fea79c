namespace DDZ.UI
{
    /// <summary>
    /// The seat flags a tutorial table's operators pass to GuideXLBaseOperator.Init: the right seat is 1, the top
    /// seat 2 and the left seat 3, as the operators of the playing table number them.
    /// </summary>
    public static class GuideXLBaseTable
    {
        public const int Up = 2;
    }
}

namespace DDZ
{
    /// <summary>
    /// A seat's doubling choice (seat.double) as the seat panels show it: no double 1, double 2,
    /// super double 4, the values the sibling seats switch on.
    /// </summary>
    public static class LandlordDouble
    {
        public const int No_String_4 = 1;
        public const int KaXiaoDi_2 = 2;
        public const int String_4 = 4;
    }
}

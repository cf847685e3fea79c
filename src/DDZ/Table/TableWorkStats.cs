namespace DDZ
{
    /// <summary>A seat's state in the server's table reply: 0 ready, 10 dealing, 20 showing cards, 30 playing, 40 ranking, 50 left midway.</summary>
    public static class TableWorkStats
    {
        public const int START = 0;
        public const int PAIXU = 10;
        public const int LIANGPAI = 20;
        public const int GAMING = 30;
        public const int JIESUAN = 40;
        public const int END = 50;
    }
}

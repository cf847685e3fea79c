/*
 * Wraps two exchange cooldown values, exmallCD and gamewinCD, under one tips-control object.
 */
namespace DDZ.UI
{
    public class TipsControl{
        public ExchangePhoneFee exchangePhoneFee { get; set; }
    }

    public class ExchangePhoneFee
    {
        public int exmallCD { get; set; }
        public int gamewinCD { get; set; }
    }
}

/*
 * Holds today's accumulated copper coin total for a view; ClearData resets it to zero.
 */
using DDZ.UI;

namespace DDZ
{
    // 界面数据
    public class CoinExchangeData : UIBaseViewData
    {
        // 今日累计铜币
        public long totalCoinCount = 0;

        public override void ClearData()
        {
            totalCoinCount = 0;
        }
    }
}

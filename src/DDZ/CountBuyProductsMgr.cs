/*
 * Records the chosen purchase mode and resets the count to 1 before opening a purchase window:
 * Diamond2Coin opens the diamond-to-coin exchange window, and any other type opens the generic
 * count-buy view.
 */
using DDZ.UI;

namespace DDZ
{
    public class CountBuyProductsMgr : MonoSingleton<CountBuyProductsMgr>
    {
        public CountBuyType buyType;
        public string subStoreName;

        //商品
        public StoreProductItem buyProductItem;
        public ExchangeItemVo exchangeItem;

        //按钮滚动变量
        public int CountNumber;

        /// <summary>
        /// Starts the count at 1; each open resets it to 1 again.
        /// </summary>
        protected override void Init()
        {
            CountNumber = 1;
        }

        public void OpenCountBuyProductsView(CountBuyType type = CountBuyType.StoreBuy)
        {
            buyType = type;
            CountNumber = 1;
            if (type == CountBuyType.Diamond2Coin)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIExchangeDiamondToCoin>();
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICountBuyProductsView>();
            }
        }
    }
}

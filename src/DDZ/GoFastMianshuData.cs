/*
 * Plain data holder for mianshu product, price, coin, VIP and timing values; the string fields
 * start empty, showConfirmation starts false, and the class has no logic.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace DDZ
{
public class GoFastMianshuData
{
    public string mianshuBuyType = "";
    public string mianshuProductId = "";
    public string mianshuProductPrice = "";
    public string mianshuProductName = "";
    public long mianshuReturnCoin;
    public int mianshuGiftCoin;
    public long mianshuTotalCoin;
    public int mianshuCloseSeconds;
    public int mianshuOriginalPrice;
    public int mianshuLastTimes;

    public int mianshuVipLevel;
    public long mianshuVipExtraCoinNum;
    public long mianshuVipTotalCoinNum;
    public int mianshuIsBaochang;
    //补位二期添加标志位
    public bool showConfirmation = false;
}
}

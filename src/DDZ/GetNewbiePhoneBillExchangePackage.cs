
/*
 * Holds the newbie phone bill exchange reply: one Vo with an error code, an error message and an
 * itemId.
 */
namespace DDZ
{
    public class GetNewbiePhoneBillExchangePackage :BaseNetReadPackage
    {
        public GetNewbiePhoneBillExchangeVo result { get; set; }

    }

    public class GetNewbiePhoneBillExchangeVo
    {
        public int errCode { get; set; }   //1：参数错误，2：手机活动已关闭或未在活动期间，3：话费领取次数已用完，4：服务器异常，兑换失败;
                                           // 其他：后台返回错误提示
        public string errMsg { get; set; }  //错误提示
        /// <summary>
        /// An int here, while AssetRewards.itemId and ActivityReward.itemId are strings.
        /// </summary>
        public int itemId { get; set; }
    }
}

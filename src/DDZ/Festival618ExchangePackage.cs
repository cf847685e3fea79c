/*
 * Card exchange response: result reports a status code with its text, the exchangeId it concerns
 * and the rewards granted.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    // 卡牌兑换响应包
    public class Festival618ExchangePackage : BaseNetReadPackage
    {
        public Festival618ExchangeResp result { get; set; }
    }

    // 卡牌兑换数据类
    public class Festival618ExchangeResp
    {
        public int code { get; set; }

        public string info { get; set; }
        
        public int exchangeId { get; set; }

        public List<Reward> reward { get; set; }
    }
}

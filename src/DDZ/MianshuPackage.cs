/*
 * MianshuPackage carries a MianshuInfo whose mianshu property holds a Mianshu object. Its @params
 * path descends through Params, SubActionIcon and Params3 to reach an id, a name and a price. The
 * rest of Mianshu holds coin totals as long values, along with int counters and bool flags.
 */
namespace DDZ
{
    public class MianshuPackage : BaseNetReadPackage
    {
        public MianshuInfo result { get; set; }
    }

    public class MianshuInfo
    {
        public int showIcon { get; set; }
        public int showTimestamp { get; set; }
        public Mianshu mianshu { get; set; }
    }

    public class Params3
    {
        public string id { get; set; }
        public string name { get; set; }
        public string price { get; set; }
    }

    public class SubActionIcon
    {
        /// <summary>
        /// The @ verbatim prefix is needed because params is a C# keyword; the member name itself
        /// stays params.
        /// </summary>
        public Params3 @params { get; set; }
    }

    public class Params
    {
        public SubActionIcon sub_action { get; set; }
    }

    public class Mianshu
    {
        public Params @params { get; set; }
        public int packageCount { get; set; }
        public bool visiable { get; set; }
        public long lostCoin { get; set; } // 累计损失金币
        public long totalCoin { get; set; } // 比赛所得金币
        public int closeSeconds { get; set; } // 距离结算时间
        public int remainReturnShowTimes { get; set; } // 免输弹框剩余显示次数
        public int originalPrice { get; set; } // 抹零后的免输价格，用于免输比赛描述
        public int privilegeLevel { get; set; } // 特权等级
        public long privilegeExtraCoin { get; set; } // 特权额外金币
        public long privilegeTotalCoin { get; set; } // 特权总返还金币
        public int isBaochang { get; set; } // 是否包场比赛
        public bool showConfirmation { get; set; } // 是否增加购买二次确认
        public string buyType { get; set; }
    }
}

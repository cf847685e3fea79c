/*
 * Response shape for a fortune screen: guide text, VIP text, two daily limits, ticket rewards, a
 * module list and VIP bonus numbers. Each MoreFortuneItemInfo pairs a module type with product
 * info, reward and buff objects, plus progress and a countdown.
 */
using System.Collections.Generic;
using DDZ.UI;
namespace DDZ{
    public class MoreFortuneInfoPackage : BaseNetReadPackage{
        public MoreFortuneInfoResult result{ get; set; }
    }

    public class MoreFortuneInfoResult{
        public string manual;           //界面的攻略
        public string vipText;      //VIP文案
        public long kyReceiveLimit;     //财神每日次数
        public long hyReceiveLimit;     //好运每日次数
        public List<Reward> gameTickets;
        public List<MoreFortuneItemInfo> moduleList;
        public List<int> vipBonusList;
    }

    public class MoreFortuneItemInfo{
        /// <summary>
        /// The empty-string defaults keep name and text non-null when the payload omits them.
        /// </summary>
        public string name = "";
        public string text = "";
        public int moduleType;  //模块对应的类型
        public StoreProductExchangeItem productInfo { get; set; }    //充值券的数据
        public Reward reward;   //物品的数据对象
        public Reward buffItem; //BUFF物品
        public int[] progress;
        public int countDown;
    }
}

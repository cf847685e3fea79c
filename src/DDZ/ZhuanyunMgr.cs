/*
 * Lazily created singleton holding the details of one purchase: coin amount, product id, price and
 * name, plus extra fields for custom pages selected by extraType. UpdateZhuanyunMgrData overwrites
 * all nine values in one call. Init and Destroy call registration methods whose bodies are empty.
 */
using UnityEngine;

namespace DDZ
{
    public class ZhuanyunMgr
    {
        private static ZhuanyunMgr _instance;
        /// <summary>
        /// Creates the instance on the first read and returns the same object on every later read.
        /// </summary>
        public static ZhuanyunMgr Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ZhuanyunMgr();
                }
                return _instance;
            }
        }
        /// <summary>
        /// coinNum and the product fields change only through UpdateZhuanyunMgrData in this class.
        /// </summary>
        public long coinNum = 0;
        //金额
        public string productId;
        //购买成功后发放的道具id
        public string productPrice;
        public string productName;
        //购买成功后的道具名字
        //以下为自定义页面的数据，额外增加一个额外的类型判断
        public string extraType = "empty";//这是自定义不同页面的类型
        public string roomName = "";
        public int vipLevel = 0;
        public long coinVipExtra = 0;
        public long coinVipTotal = 0;
        public bool productFlag = false;
        public void Init()
        {
            RegisterEvent();
            RegisterMsg();
        }
        public void Destroy()
        {
            UnRegisterEvent();
            UnRegisterMsg();
        }
        /// <summary>
        /// 初始化事件
        /// </summary>
        public void RegisterEvent()
        {

        }
        /// <summary>
        /// 注销事件
        /// </summary>
        public void UnRegisterEvent()
        {

        }
        /// <summary>
        /// 初始化消息
        /// </summary>
        public void RegisterMsg()
        {

        }
        public void UnRegisterMsg()
        {

        }
        /// <summary>
        /// Omitted optional arguments reset the custom fields. Example: a call with only the four
        /// required values sets extraType back to "empty", roomName to "", and vipLevel,
        /// coinVipExtra and coinVipTotal to 0, even if an earlier call set them.
        /// </summary>
        public void UpdateZhuanyunMgrData(long coinNum, string productId, string productPrice, string productName, string extraType = "empty", string roomName = "", int vipLevel = 0, long coinVipExtra = 0, long coinVipTotal = 0)
        {
            this.productId = productId;
            this.productPrice = productPrice;
            this.productName = productName;
            this.coinNum = coinNum;
            //以下为自定义数据
            this.extraType = extraType;
            this.roomName = roomName;
            this.vipLevel = vipLevel;
            this.coinVipExtra = coinVipExtra;
            this.coinVipTotal = coinVipTotal;
        }
    }
}

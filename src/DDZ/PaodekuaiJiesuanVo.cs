/*
 * Plain data holders for the paodekuai no-loss and compensation settlement pop-ups, with no
 * behavior of their own.
 */
using DDZ.Table;

namespace DDZ
{
    /// <summary>
    /// 跑的快免输结算弹窗数据
    /// </summary>
    public class MianshuData
    {
        public string mianshuBuyType = "";
        public string mianshuProductId = "";
        public string mianshuProductPrice = "";
        public string mianshuProductName = "";

        public long mianshuReturnCoin = 0;     //返钻返金币数
        public int mianshuGiftCoin = 0;//保底返金币数
        public long mianshuTotalCoin = 0;      //返利返还总数
        public int mianshuCloseSeconds = 0;         //弹窗关闭时间
        public int mianshuOriginalPrice = 0;//原价金额
        public int mianshuLastTimes = 0;//今日剩余次数
        /// <summary>
        /// Has no initializer, so like the other int fields it starts at 0.
        /// </summary>
        public int mianshuVipLevel;//vip等级
        public long mianshuVipExtraCoinNum = 0;//vip额外返金币数量
        public long mianshuVipTotalCoinNum = 0;//vip返现总金币数

        public int mianshuIsBaochang = 0;
        public bool showConfirmation = false;
    }

    /// <summary>
    /// 跑的快包赔弹窗数据
    /// </summary>
    public class BaopeiData
    {
        public long baopeiLostCoin = 0;
        public long baopeiLastTimes = 0;    //剩余次数
        public int baopeiCloseSeconds = 0;       //弹窗关闭时间
    }
}

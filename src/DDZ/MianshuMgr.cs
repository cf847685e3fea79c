/*
 * Fetches and applies the no-loss offer. SendReqMianshuInfo asks for mianshu_icon on the "dizhu"
 * channel. The handler stores the reply in mianshuInfo. When the offer is present, it copies the
 * product, coin, timing and privilege fields into a new MianshuData on GameFinishGiftMgr and then
 * raises MIANSHU_BUY_WINDOW_OPEN, so the window reads that data rather than the event. Init
 * registers the handler and Destroy removes it.
 */
using DDZ.Table;
using LitJson;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// 免输Mgr类
    /// </summary>
    public class MianshuMgr : Singleton<MianshuMgr>
    {
        /// <summary>
        /// 免输信息包装对象
        /// </summary>
        public MianshuInfo mianshuInfo;

        protected override void Init()
        {
            RegisterMsg();
        }

        public void Destroy()
        {
            UnRegisterMsg();
        }
        /// <summary>
        /// 消息注册
        /// </summary>
        public void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", RecvMsg_DiZhu_Handler);
        }
        /// <summary>
        /// 消息解绑
        /// </summary>
        public void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", RecvMsg_DiZhu_Handler);
        }

        /// <summary>
        /// 针对dizhu信息的处理方式
        /// </summary>
        /// <param name="netpackage"></param>
        private void RecvMsg_DiZhu_Handler(TMsgBody netpackage)
        {

            switch (netpackage.ActionName)
            {

                // 领取免输活动信息 初始化免输数据
                case "mianshu_icon":
                    // mianshuInfo is overwritten by every reply, even one with no offer; in that
                    // case GameFinishGiftMgr keeps its earlier data and no window event is sent.
                    mianshuInfo = ( netpackage.registerObj as MianshuPackage).result;
                    if (this.mianshuInfo != null && mianshuInfo.mianshu != null)
                    {
                        // The product details sit deep in the offer's params; its id, price and
                        // name are turned into strings below.
                        var productInfo = this.mianshuInfo.mianshu.@params.sub_action.@params;
                        //初始化免输数据 免输包信息
                        GameFinishGiftMgr.Instance._mianshuData = new MianshuData();
                        GameFinishGiftMgr.Instance._mianshuData.mianshuBuyType = mianshuInfo.mianshu.buyType;
                        GameFinishGiftMgr.Instance._mianshuData.mianshuProductId = productInfo.id.ToString();
                        GameFinishGiftMgr.Instance._mianshuData.mianshuProductPrice = productInfo.price.ToString();
                        GameFinishGiftMgr.Instance._mianshuData.mianshuProductName = productInfo.name.ToString();
                        GameFinishGiftMgr.Instance._mianshuData.mianshuReturnCoin = mianshuInfo.mianshu.lostCoin;
                        GameFinishGiftMgr.Instance._mianshuData.mianshuGiftCoin = mianshuInfo.mianshu.packageCount;
                        GameFinishGiftMgr.Instance._mianshuData.mianshuTotalCoin = mianshuInfo.mianshu.totalCoin;
                        GameFinishGiftMgr.Instance._mianshuData.mianshuCloseSeconds = mianshuInfo.mianshu.closeSeconds;
                        GameFinishGiftMgr.Instance._mianshuData.mianshuOriginalPrice = mianshuInfo.mianshu.originalPrice;
                        GameFinishGiftMgr.Instance._mianshuData.mianshuLastTimes = mianshuInfo.mianshu.remainReturnShowTimes;
                        //VIP相关的初始化
                        GameFinishGiftMgr.Instance._mianshuData.mianshuVipLevel = mianshuInfo.mianshu.privilegeLevel;
                        GameFinishGiftMgr.Instance._mianshuData.mianshuVipExtraCoinNum = mianshuInfo.mianshu.privilegeExtraCoin;
                        GameFinishGiftMgr.Instance._mianshuData.mianshuVipTotalCoinNum = mianshuInfo.mianshu.privilegeTotalCoin;
                        GameFinishGiftMgr.Instance._mianshuData.mianshuIsBaochang = mianshuInfo.mianshu.isBaochang;
                         


                        // 显示界面
                        EventCenter.Instance.SendEvent(EventDefine.MIANSHU_BUY_WINDOW_OPEN);
                        Debug.Log("--------------------------免输礼包派发监听----------------------------------");
                    }
                    break;
              
            }

        }

        /// <summary>
        /// 获取免输信息  判断是否要进行免输礼包的派发
        /// </summary>
        public void SendReqMianshuInfo()
        {
            // The request carries no parameters beyond its channel and action name.
            BaseNetSendPackage sendPackage =  QMessageTools.GetBaseSendPackage("dizhu", "mianshu_icon");
            QMsgService.Instance.SendMsg(sendPackage);
        }


    }
}

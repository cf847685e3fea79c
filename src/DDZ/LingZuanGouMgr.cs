/*
 * Requests the zero-diamond bundle info on demand. On a successful reply it stores the result and
 * opens one of two windows chosen by giftState. GetBoxId separately scans a reward list for the
 * first item that is one of a fixed set of box ids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DDZ.UI;
using System.Linq;
using DDZ;

namespace DDZ
{
    public class LingZuanGouMgr : Singleton<LingZuanGouMgr>
    {
        public LingZuanGouMainResult MainData;
        public List<int> BoxIdList;

        public LingZuanGouMgr()
        {
            // Fixed box item ids, set in the constructor, that GetBoxId matches reward ids
            // against.
            BoxIdList = new List<int>() { 18308, 18309, 18310, 18311, 18312, 18313, 18330, 18331, 18350, 18351 };
        }

        protected override void Init()
        {
            RegisterMsg();
        }


        public void Destroy()
        {
            UnRegisterMsg();
        }

        public void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", new QMsgService.MsgHandler(BagMgrItemDatahandler));
        }

        public void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", new QMsgService.MsgHandler(BagMgrItemDatahandler));
        }

        /// <summary>
        /// 请求零钻购信息
        /// </summary>
        public void SendLingZuanGouMsg()
        {
            BaseNetSendPackage msg = QMessageTools.GetBaseSendPackage<BaseSendActionVoImpl>("dizhu", "zeroDiamondBundleInfo");

            QMsgService.Instance.SendMsg(msg);
        }

        /// <summary>
        /// Like the other managers on "dizhu", receives every message of that module and handles
        /// only zeroDiamondBundleInfo. MainData is replaced even when the reply is not ok.
        /// </summary>
        protected void BagMgrItemDatahandler(TMsgBody netpackage)
        {
            if (netpackage.registerObj != null)
            {
                if ("zeroDiamondBundleInfo".Equals(netpackage.ActionName))
                {
                    MainData = (netpackage.registerObj as LingZuanGouMainPackage).result;

                    // A failed reply only shows errMsg. Otherwise giftState 1 opens
                    // DDZ_UI_0zuangou and any other value opens UILingZuanGouView.
                    if (!MainData.isOk)
                    {
                        GameCommon.ShowTips(MainData.errMsg);
                    }
                    else
                    {
                        //弹窗
                        if (MainData.giftState == 1)
                        {
                            DDZUIMgr.Instance.OpenWindow<DDZ_UI_0zuangou>();
                        }
                        else
                        {
                            DDZUIMgr.Instance.OpenWindow<UILingZuanGouView>();
                        }

                    }
                }
            }
        }

        /// <summary>
        /// 获取宝箱itemid 用于二次奖励
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public int GetBoxId(List<RewardItem> list)
        {
            // Returns the first entry whose id contains "item:" and whose rest, after every
            // "item:" is removed, is a listed box id; an empty or unmatched list gives -1. That
            // rest must be an integer or int.Parse throws. Example: item:100, item:18310,
            // item:18312 returns 18310.
            foreach (var item in list)
            {
                if (item.itemId.Contains("item:"))//所有奖励都是item:的形式
                {
                    int boxId = int.Parse(item.itemId.Replace("item:", ""));

                    if (BoxIdList.Contains(boxId))
                    {
                        return boxId;
                    }
                }
            }
            return -1;
        }
    }
}

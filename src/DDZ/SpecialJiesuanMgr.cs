/*
 * Handles the special settlement reward request and reply for the "dizhu" message channel.
 * SendMsgSpecialSettlementReward sends a room id. The matching reply comes back into
 * RecvMsg_Handler, which turns the server code into a success or failure UI event. Init registers
 * the handler and Destroy removes it, so each Init needs a matching Destroy. The public fields
 * only hold settlement data for other code to read.
 */
using DDZ.UI;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class SpecialJiesuanMgr : Singleton<SpecialJiesuanMgr>
    {
        public int multiType;
        public List<CardInfo> cards;
        public long rewardCount;
        public long multiCount;
        public bool isDizhu;
        public long diamondCount;
        public ProductInfo product;
        public int roomId;

        public bool payForSettlementReward;
        public bool getReward;

        /// <summary>
        /// Both wild counts start at -1.
        /// </summary>
        public int diWildNum = -1;
        public int tianWildNum = -1;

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
            QMsgService.Instance.RegisterMsg("dizhu", RecvMsg_Handler);
        }

        public void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", RecvMsg_Handler);
        }

        /// <summary>
        /// Every action other than special_settlement_reward on the shared channel falls to the
        /// empty default branch and is ignored.
        /// </summary>
        void RecvMsg_Handler(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "special_settlement_reward":
                    {
                        var package = netpackage.registerObj as SpecialSettlementRewardPackage;
                        GetSpecialSettlementRewardVo getRewardVo = package.result;

                        // A code of 0 means success, and the chip count is passed to listeners as
                        // a string; any other code raises the failure event without data.
                        if (getRewardVo.code == 0)
                        {
                            EventCenter.Instance.SendEvent(UIEventType.UI_SPECIAL_JIESUAN_GET_SETTLEMENT_REWARD_SUCCESS, getRewardVo.chipCount.ToString());
                        }
                        else
                        {
                            EventCenter.Instance.SendEvent(UIEventType.UI_SPECIAL_JIESUAN_GET_SETTLEMENT_REWARD_FAILED);
                        }
                    }
                    break;
                default:
                    {
                        break;
                    }
            }
        }
        /// <summary>
        /// The request uses the roomId argument, not the roomId field.
        /// </summary>
        public void SendMsgSpecialSettlementReward(int roomId)
        {
            var netPackage = QMessageTools.GetBaseSendPackage<SpecialSettlementRewardVo>("dizhu", "special_settlement_reward");
            var specialSettlementRewardVo = (netPackage.@params as SpecialSettlementRewardVo);

            specialSettlementRewardVo.roomId = roomId;

            QMsgService.Instance.SendMsg(netPackage);
        }
    }
}

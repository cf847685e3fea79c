/*
 * Keeps bomb-charge state for the run-fast table in one lazily created shared instance, and sends
 * the player's charge choice to the server.
 */
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;
using QFramework;

namespace DDZ
{
    public class GoFastBombChargeMgr
    {
        private static GoFastBombChargeMgr _instance = null;
        public static GoFastBombChargeMgr Instance
        {
            // The instance is created on first access, and later calls return that same object.
            get { return _instance??(_instance = new GoFastBombChargeMgr()); }
        }

        public List<BombChargeInfo> bombChargeInfos;
        public int opTime;

        public ProductInfo productInfo;
        public DiamondProduct diamondProductInfo;
        
        public void SendBombChargeResult(int result)
        {
            // The params object is created as a BombChargeVo and filled with the current room,
            // table and seat before sending, so GoFastManager.tableInfo must already be set.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<BombChargeVo>("table_call", "bomb_charge");
            BombChargeVo chargeVo = package.@params as BombChargeVo;
            chargeVo.roomId = MonoSingleton<RoomMgr>.Instance.curRoomId;
            chargeVo.tableId = MonoSingleton<GoFastManager>.Instance.tableInfo.tableId;
            chargeVo.seatId = MonoSingleton<GoFastManager>.Instance.mySeatId;
            chargeVo.charge = result;
            QMsgService.Instance.SendMsg(package);
        }


    }

    public class GoFastBombChargeVo:BaseSendActionVo
    {
        public object roomId { get; set; }

        public object tableId { get; set; }

        public int seatId { get; set; }
        public int charge { get; set; }
    }
}

/*
 * Lazily created singleton that builds a "table_call"/"bomb_charge" message and sends the player's
 * room, table and seat with a chosen charge value through QMsgService. The bombChargeInfos, opTime
 * and product fields are public state kept here for other code; SendBombChargeResult does not read
 * them.
 */
using System.Collections.Generic;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ
{
    public class PDKBombChargeMgr
    {
        private static PDKBombChargeMgr _instance;

        public static PDKBombChargeMgr Instance
        {
            get
            {
                if (_instance == null) _instance = new PDKBombChargeMgr();
                return _instance;
            }
        }

        public List<BombChargeInfo> bombChargeInfos;
        public int opTime;
        
        public DDZ.UI.ProductInfo productInfo;
        public DDZ.UI.DiamondProduct diamondProductInfo;


        public void SendBombChargeResult(int result)
        {
            var baseVo =
                QMessageTools.GetBaseSendPackage<BombChargeVo>("table_call", "bomb_charge");
            // The cast expects GetBaseSendPackage to have filled params with a BombChargeVo;
            // otherwise "as" yields null and the next assignment throws.
            var bombChargeVo = baseVo.@params as BombChargeVo;
            bombChargeVo.roomId = MonoSingleton<DDZ.UI.RoomMgr>.Instance.curRoomId;
            // Needs PaodekuaiManager.tableInfo to be set already, so this can only be sent once a
            // table has been joined.
            bombChargeVo.tableId =
                MonoSingleton<PaodekuaiManager>.Instance.tableInfo.tableId;
            bombChargeVo.seatId = MonoSingleton<PaodekuaiManager>.Instance.mySeatId;
            bombChargeVo.charge = result;
            QMsgService.Instance.SendMsg(baseVo);
        }
    }

    /// <summary>
    /// roomId and tableId are typed object, so whatever id type the managers hold is passed
    /// straight into the message.
    /// </summary>
    public class BombChargeVo : BaseSendActionVo
    {
        public object roomId { get; set; }
        public object tableId { get; set; }
        public int seatId { get; set; }
        public int charge { get; set; }
    }
}

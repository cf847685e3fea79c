/*
 * Holds the data an arena exchange view is opened with: room entry tickets and two server results.
 * ClearData empties the ticket list in place and drops both results so the instance can be
 * refilled.
 */
using DDZ.UI;
using QFramework;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class ArenaExchangeViewData : UIBaseViewData
    {
        public List<EnterRoomTickets> enterRoomTickets;
        public GetRoomBaseConfVo roomBaseConfVo;
        public QuickStartResReadVo quickStartResReadVo;
        public override void ClearData()
        {
            enterRoomTickets.Clear();
            roomBaseConfVo = null;
            quickStartResReadVo = null;
        }
    }

}

/*
 * Listens on the "dizhu" channel for "get_room_baseConf" replies and caches their product list in
 * fakeTableProducts. Init registers the handler, and Destroy unregisters it.
 */
using System.Collections.Generic;
using UnityEngine;
using DDZ.UI;

namespace DDZ
{
    public class RoomBaseConfMgr : Singleton<RoomBaseConfMgr>
    {
        public List<fakeTableProduct> fakeTableProducts;
        protected override void Init()
        {
            RegisterMsg();
        }

        public void Destroy()
        {
            UnRegisterMsg();
        }

        //反注册
        private void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", DiZhuMsgRspHandler);
        }

        //消息注册
        private void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", DiZhuMsgRspHandler); //斗地主
        }

        private void DiZhuMsgRspHandler(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "get_room_baseConf":
                    GetRoomBaseConfVo vo = (netpackage.registerObj as GetRoomBaseConfPackage).result;
                    // Only a reply with non-zero status replaces the list. A zero status leaves
                    // the previous list in place, which is null until a non-zero reply arrives.
                    if (vo.status != 0)
                    {
                        fakeTableProducts = vo.productList;
                    }
                    break;
            }
        }
    }
}

/*
 * An arena-spectating entry: after the base click handling it records a tracking event and sends
 * MSG_VERIFY_OB_ROOM_REQ through DDZArenaOBMgr.
 */
using DDZ.UI;
using EvmeTia;
using UnityEngine;

namespace DDZ
{
    public class LobbyEnterBtnArenaOB : LobbyEnterBtn
    {
        protected override void OnClickBtn()
        {
            base.OnClickBtn();
            //打点
            MonoSingleton<GAManager>.Instance.track("ClickBigFishingIcon");
            MonoSingleton<DDZ.UI.DDZArenaOBMgr>.Instance.SendOBLobbyDetailMsg((ushort)OBMsgID.MSG_VERIFY_OB_ROOM_REQ);
        }
    }
}

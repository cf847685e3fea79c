/*
 * Entry button for the Qiwangwuersan mode. A click stores RoomModeLaizi_Qiwangwuersan, then either
 * sends a user-title refresh request and stops, or closes the lobby view, opens the
 * "qiwangwuersan" secondary hall and requests its pop-up windows. InitUI caches three tip
 * children, and Show loads the background sprite.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DDZ
{
    public class LobbyEnterBtnQiwangwuersan : LobbyEnterBtn
    {
        private GameObject _tipL;
        private GameObject _tipM;
        private GameObject _tipS;

        protected override void InitUI()
        {
            base.InitUI();

            // The prefab must contain all three tip paths; Transform.Find returns null otherwise,
            // and .gameObject throws.
            _tipL = transform.Find("tip/tip_l").gameObject;
            _tipM = transform.Find("tip/tip_m").gameObject;
            _tipS = transform.Find("tip/tip_s").gameObject;
        }

        protected override void OnClickBtn()
        {
            base.OnClickBtn();
            
            Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
            HallInfo.Instance.roomList.selectModeInit = RoomModeLaizi.RoomModeLaizi_Qiwangwuersan;

            // The mode and the title-refresh target are already stored when this early return is
            // taken.
            if (UserData.Instance.userTitleInfo.needRefresh)
            {
                Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();
                return;
            }
            
            DDZUIMgr.Instance.CloseWindow<DDZ.UI.UILobbyView>();
            SecondaryHallMgr.Instance.OpenSecondaryHall("qiwangwuersan");

            Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "qiwangwuersan");
        }

        protected override void Show()
        {
            base.Show();
            LoadSprite(_bgImage);
        }
    }
}

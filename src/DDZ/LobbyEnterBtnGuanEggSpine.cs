/*
 * Runs the same click flow as the plain Guandan entry button: it stores RoomModeLaizi_Guandan and,
 * unless a title refresh is needed, closes the lobby view and opens the "guandan" secondary hall.
 * Show runs only the base display, with no LoadSprite call. InitUI also caches three tip children,
 * which must exist in the prefab.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DDZ
{
    public class LobbyEnterBtnGuanEggSpine : LobbyEnterBtn
    {
        private GameObject _tipL;
        private GameObject _tipM;
        private GameObject _tipS;
        
        protected override void InitUI()
        {
            base.InitUI();
            
            // Transform.Find yields null for a missing path, which makes .gameObject throw during
            // InitUI.
            _tipL = transform.Find("tip/tip_l").gameObject;
            _tipM = transform.Find("tip/tip_m").gameObject;
            _tipS = transform.Find("tip/tip_s").gameObject;
        }
        
        protected override void OnClickBtn()
        {
            base.OnClickBtn();
            
            Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
            HallInfo.Instance.roomList.selectModeInit = RoomModeLaizi.RoomModeLaizi_Guandan;

            // When a title refresh is needed, the click stops after sending the request, and the
            // mode stored above is kept.
            if (UserData.Instance.userTitleInfo.needRefresh)
            {
                Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();
                return;
            }
            
            DDZUIMgr.Instance.CloseWindow<DDZ.UI.UILobbyView>();
            SecondaryHallMgr.Instance.OpenSecondaryHall("guandan");
            
            Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "guandan");
        }

        protected override void Show()
        {
            base.Show();
        }
    }
}

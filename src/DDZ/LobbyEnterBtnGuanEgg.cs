/*
 * Lobby entry button for the Guandan mode. A click stores the mode, then either requests a
 * user-title refresh and stops, or closes the lobby view, opens the "guandan" secondary hall and
 * asks for that hall's pop-up windows. Show calls LoadSprite on _bgImage after the base display.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DDZ
{
    public class LobbyEnterBtnGuanEgg : LobbyEnterBtn
    {
        protected override void OnClickBtn()
        {
            base.OnClickBtn();
            
            Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
            HallInfo.Instance.roomList.selectModeInit = RoomModeLaizi.RoomModeLaizi_Guandan;

            // Returns before any navigation, so the lobby view stays open on this path while the
            // mode set above remains stored.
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
            LoadSprite(_bgImage);
        }
    }
}

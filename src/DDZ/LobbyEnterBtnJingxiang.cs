/*
 * Entry button for the mirror Xueliubabao mode. A click stores RoomModeLaizi_XueliubabaoMirror,
 * then either sends a user-title refresh request and stops, or closes the lobby view, opens the
 * "xueliubabao_mirror" secondary hall and requests its pop-up windows. InitUI caches three tip
 * children, and Show loads the background sprite.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DDZ
{
    public class LobbyEnterBtnJingxiang : LobbyEnterBtn
    {
        private GameObject _tipL;
        private GameObject _tipM;
        private GameObject _tipS;

        protected override void InitUI()
        {
            base.InitUI();

            // All three paths must exist under this transform; a missing one makes Find return
            // null and .gameObject throw.
            _tipL = transform.Find("tip/tip_l").gameObject;
            _tipM = transform.Find("tip/tip_m").gameObject;
            _tipS = transform.Find("tip/tip_s").gameObject;
        }

        protected override void OnClickBtn()
        {
            base.OnClickBtn();

            Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
            HallInfo.Instance.roomList.selectModeInit = RoomModeLaizi.RoomModeLaizi_XueliubabaoMirror;

            // Both fields are set before this check, so they persist when the method returns early
            // without opening the hall.
            if (UserData.Instance.userTitleInfo.needRefresh)
            {
                Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();
                return;
            }

            DDZUIMgr.Instance.CloseWindow<DDZ.UI.UILobbyView>();
            SecondaryHallMgr.Instance.OpenSecondaryHall("xueliubabao_mirror");
            
            Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "xueliubabao_mirror");
        }

        protected override void Show()
        {
            base.Show();
            LoadSprite(_bgImage);
        }
    }
}

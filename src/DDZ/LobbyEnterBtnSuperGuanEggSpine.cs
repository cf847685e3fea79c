/*
 * Spine variant of the Super Guandan entry. Its click flow matches the image variant: it stores
 * RoomModeLaizi_SuperGuandan and, unless a title refresh is needed, closes the lobby view and
 * opens the "super_guandan" secondary hall. Show runs only the base display, with no LoadSprite
 * call.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DDZ
{
    public class LobbyEnterBtnSuperGuanEggSpine : LobbyEnterBtn
    {
        private GameObject _tipL;
        private GameObject _tipM;
        private GameObject _tipS;

        protected override void InitUI()
        {
            base.InitUI();

            // The prefab must provide all three tip paths, because Find returns null for a missing
            // one and .gameObject then throws.
            _tipL = transform.Find("tip/tip_l").gameObject;
            _tipM = transform.Find("tip/tip_m").gameObject;
            _tipS = transform.Find("tip/tip_s").gameObject;
        }

        protected override void OnClickBtn()
        {
            base.OnClickBtn();

            Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
            HallInfo.Instance.roomList.selectModeInit = RoomModeLaizi.RoomModeLaizi_SuperGuandan;

            // On this path only the refresh request is sent; the mode stored above stays set.
            if (UserData.Instance.userTitleInfo.needRefresh)
            {
                Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();
                return;
            }
            
            DDZUIMgr.Instance.CloseWindow<DDZ.UI.UILobbyView>();
            SecondaryHallMgr.Instance.OpenSecondaryHall("super_guandan");
            
            Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "super_guandan");
        }

        protected override void Show()
        {
            base.Show();
        }
    }
}

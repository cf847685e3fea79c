/*
 * A lobby entry button that sets room-selection mode 24. Unless a title refresh is pending, it
 * closes the lobby and opens the "dark_cards" secondary hall and its push-window list. Show loads
 * the static background sprite.
 */
using DDZ;

using UnityEngine;

namespace DDZ
{
    public class LobbyEnterBtnDarkCard : LobbyEnterBtn
    {
        private GameObject _tipL;
        private GameObject _tipM;
        private GameObject _tipS;

        protected override void InitUI()
        {
            base.InitUI();
            // This lookup throws if the tip path is missing.
            _tipL = transform.Find("tip/tip_l").gameObject;
            _tipM = transform.Find("tip/tip_m").gameObject;
            _tipS = transform.Find("tip/tip_s").gameObject;



        }

        protected override void OnClickBtn()
        {
            base.OnClickBtn();
            // Both fields are set before the refresh check, so they hold even when the click ends
            // with only the refresh request.
            Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
            HallInfo.Instance.roomList.selectModeInit = 24;

            if (UserData.Instance.userTitleInfo.needRefresh)
            {
                Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();
                return;
            }
            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<DDZ.UI.UILobbyView>();
            MonoSingleton<DDZ.UI.SecondaryHallMgr>.Instance.OpenSecondaryHall("dark_cards");

            Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "dark_cards");
        }

        protected override void Show()
        {
            base.Show();
            LoadSprite(_bgImage);
        }
    }
}

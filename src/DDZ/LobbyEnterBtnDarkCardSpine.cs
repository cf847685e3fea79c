/*
 * A lobby entry button with the same click path as the other dark-card button: mode 24 and the
 * "dark_cards" hall and push-window key. It also has the same static-sprite Show, but caches only
 * tip_l.
 */
using DDZ;

using UnityEngine;

namespace DDZ
{
    public class LobbyEnterBtnDarkCardSpine : LobbyEnterBtn
    {
        private GameObject _tipL;

        protected override void InitUI()
        {
            base.InitUI();
            // This lookup throws if tip/tip_l is missing.
            _tipL = transform.Find("tip/tip_l").gameObject;



        }

        protected override void OnClickBtn()
        {
            base.OnClickBtn();
            Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
            HallInfo.Instance.roomList.selectModeInit = 24;

            // On a pending refresh only the request is sent, and the lobby stays open.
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

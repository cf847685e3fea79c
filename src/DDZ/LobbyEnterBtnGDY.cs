/*
 * A lobby entry button that sets room-selection mode 13. Unless a title refresh is pending, it
 * closes the lobby, opens the "gandengyan" secondary hall and requests its push-window list. Show
 * loads the static sprite.
 */
using DDZ;

using UnityEngine;

namespace DDZ
{
    public class LobbyEnterBtnGDY : LobbyEnterBtn
    {
        private GameObject _tipL;
        private GameObject _tipM;
        private GameObject _tipS;
        protected override void InitUI()
        {
            base.InitUI();
            // Each lookup throws if its tip path is missing from the prefab.
            _tipL = transform.Find("tip/tip_l").gameObject;
            _tipM = transform.Find("tip/tip_m").gameObject;
            _tipS = transform.Find("tip/tip_s").gameObject;



        }

        protected override void OnClickBtn()
        {
            base.OnClickBtn();
            // These writes come before the refresh check, so the early-return path still leaves
            // them set.
            Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
            HallInfo.Instance.roomList.selectModeInit = 13;

            if (UserData.Instance.userTitleInfo.needRefresh)
            {
                Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();
                return;
            }
            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<DDZ.UI.UILobbyView>();
            MonoSingleton<DDZ.UI.SecondaryHallMgr>.Instance.OpenSecondaryHall("gandengyan");

            Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "gandengyan");
        }

        protected override void Show()
        {
            base.Show();
            LoadSprite(_bgImage);
        }
    }
}

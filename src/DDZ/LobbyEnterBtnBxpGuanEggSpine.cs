/*
 * A lobby entry button that sets room-selection mode 26. Unless a title refresh is pending, it
 * closes the lobby, opens the "bxp_guandan" secondary hall and requests push windows. Show keeps
 * only the base display.
 */
using DDZ;
using Spine.Unity;
using UnityEngine;

namespace DDZ
{
    public class LobbyEnterBtnBxpGuanEggSpine : LobbyEnterBtn
    {
        private GameObject _tipL;
        private GameObject _tipM;
        private GameObject _tipS;

        protected override void InitUI()
        {
            base.InitUI();
            // Each lookup throws if the prefab lacks that tip path.
            _tipL = transform.Find("tip/tip_l").gameObject;
            _tipM = transform.Find("tip/tip_m").gameObject;
            _tipS = transform.Find("tip/tip_s").gameObject;


        }

        protected override void OnClickBtn()
        {
            base.OnClickBtn();
            Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
            HallInfo.Instance.roomList.selectModeInit = 26;

            if (UserData.Instance.userTitleInfo.needRefresh)
            {
                Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();
                return;
            }
            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<DDZ.UI.UILobbyView>();
            MonoSingleton<DDZ.UI.SecondaryHallMgr>.Instance.OpenSecondaryHall("bxp_guandan");

            // This request is keyed "guandan", while the hall above is opened as "bxp_guandan".
            Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "guandan");
        }

        protected override void Show()
        {
            base.Show();
        }
    }
}

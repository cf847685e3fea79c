/*
 * A lobby entry button that stores room-selection state when clicked. It then either asks for a
 * title refresh or closes the lobby and opens the secondary hall keyed "xueliubabao_baihua". Show
 * adds nothing to the base display.
 */
using DDZ;

using Spine.Unity;

using UnityEngine;

namespace DDZ
{
    public class LobbyEnterBtnBaiHuaSpine : LobbyEnterBtn
    {
        private GameObject _tipL;
        private GameObject _tipM;
        private GameObject _tipS;

        protected override void InitUI()
        {
            base.InitUI();
            // Each lookup throws if the prefab lacks that child path.
            _tipL = transform.Find("tip/tip_l").gameObject;
            _tipM = transform.Find("tip/tip_m").gameObject;
            _tipS = transform.Find("tip/tip_s").gameObject;




        }

        protected override void OnClickBtn()
        {
            base.OnClickBtn();
            Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
            HallInfo.Instance.roomList.selectModeInit = 21;

            // When a refresh is needed, the click ends after the request, leaving the lobby open
            // and skipping the push-window request.
            if (UserData.Instance.userTitleInfo.needRefresh)
            {
                Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();
                return;
            }
            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<DDZ.UI.UILobbyView>();
            MonoSingleton<DDZ.UI.SecondaryHallMgr>.Instance.OpenSecondaryHall("xueliubabao_baihua");

            Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "xueliubabao_baihua");
        }

        protected override void Show()
        {
            base.Show();
        }

    }
}

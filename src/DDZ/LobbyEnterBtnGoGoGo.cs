/*
 * A lobby entry button that enters the "combo_bomb" secondary hall through EnterRoom. EnterRoom is
 * reached both by the button's own click and by any LobbyEnterBtnClick event carrying a game name.
 * It acts only for "lianzha": it sets mode 11 and sends a title refresh request if one is pending.
 * Otherwise it closes the lobby, opens the hall and requests push windows. Show always loops the
 * lianzhadoudizhu animation, with no show-type check.
 */
using DDZ;
using Spine.Unity;
using UnityEngine;


namespace DDZ
{
    public class LobbyEnterBtnGoGoGo : LobbyEnterBtn
    {
        private GameObject _tipL;
        private GameObject _tipM;
        private GameObject _tipS;
        SkeletonGraphic _ske = null;

        protected override void InitUI()
        {
            base.InitUI();

            _ske = _selfTrans.Find("bg/ske").GetComponent<SkeletonGraphic>();

            _tipL = transform.Find("tip/tip_l").gameObject;
            _tipM = transform.Find("tip/tip_m").gameObject;
            _tipS = transform.Find("tip/tip_s").gameObject;



        }

        protected override void OnClickBtn()
        {
            base.OnClickBtn();
            EnterRoom("lianzha");
        }

        private void EnterRoom(string gameName)
        {
            // Any other name is ignored, so the event does nothing here unless it carries
            // "lianzha".
            if (gameName.Equals("lianzha"))
            {
                GameCommon.ColorDebug("tester say enter doudizhu");

                Singleton<UserTitleMgr>.Instance.titleRewardAndRefreshGo = InheritGo.TitleInheritRoom;
                HallInfo.Instance.roomList.selectModeInit = 11;

                if (UserData.Instance.userTitleInfo.needRefresh)
                {
                    Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();
                    return;
                }
                MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<DDZ.UI.UILobbyView>();
                MonoSingleton<DDZ.UI.SecondaryHallMgr>.Instance.OpenSecondaryHall("combo_bomb");
                Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "combo_bomb");
            }
        }

        protected override void Show()
        {
            base.Show();
            _ske?.AnimationState.ClearTracks();
            _ske?.AnimationState.SetAnimation(0, "lianzhadoudizhu", true);
        }

        protected override void AddListener()
        {
            base.AddListener();
            // The handler is registered after the base listeners and paired with the Unregister
            // call in RemoveListener.
            EventCenter.Instance.Register(EventCenterEnum.LobbyEnterBtnClick, EnterRoom);
        }

        protected override void RemoveListener()
        {
            base.RemoveListener();
            EventCenter.Instance.Unregister(EventCenterEnum.LobbyEnterBtnClick, EnterRoom);
        }
    }
}

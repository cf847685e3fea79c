/*
 * A lobby entry button with the same "gandengyan" click path as the static GDY button, mode 13
 * included. Its Show loops the skeleton's loop animation when the lobby show type is 1, and
 * otherwise hides the skeleton and loads a static sprite. InitUI must run before Show so that the
 * skeleton is cached.
 */
using DDZ;

using Spine.Unity;

using UnityEngine;

namespace DDZ
{
    public class LobbyEnterBtnGDYNew : LobbyEnterBtn
    {
        private GameObject _tipL;
        private GameObject _tipM;
        private GameObject _tipS;
        SkeletonGraphic _ske = null;

        protected override void InitUI()
        {
            base.InitUI();

            // A missing bg/ske path throws here; a missing component leaves _ske null, which the
            // null-conditional calls in Show skip.
            _ske = _selfTrans.Find("bg/ske").GetComponent<SkeletonGraphic>();

            _tipL = transform.Find("tip/tip_l").gameObject;
            _tipM = transform.Find("tip/tip_m").gameObject;
            _tipS = transform.Find("tip/tip_s").gameObject;



        }

        protected override void OnClickBtn()
        {
            base.OnClickBtn();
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

            // Show type 1 selects the animation, and any other value, such as 0 or 2, takes the
            // sprite branch.
            if (MonoSingleton<LobbyEnterMgr>.Instance.GetLobbyEnterShowType(_index, _index1) == 1)
            {
                _ske?.AnimationState.ClearTracks();
                _ske?.AnimationState.SetAnimation(0, "loop", true);

            }
            else
            {
                _ske?.gameObject.SetActive(false);
                LoadSprite(_bgImage);
            }
        }
    }
}
